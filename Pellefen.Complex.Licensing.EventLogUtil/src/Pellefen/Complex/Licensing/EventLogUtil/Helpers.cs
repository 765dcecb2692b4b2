/*
 * Converts activation keys to a LicenseEntity, or to and from a text block between BEGIN and END
 * ACTIVATION KEY markers, with the base64 body wrapped at 27 characters per line.
 */
using System;
using System.Linq;

namespace Pellefen.Complex.Licensing.EventLogUtil
{
    public static class Helpers

    {
        public static LicenseEntity ConvertInstallationOrActivationKeyToLicenseEntity(InstallationOrActivationKey key)
        {
            var entity = new LicenseEntity
            {
                Username = key.UserName,
                Password = key.Password,
                LicenseKey = key.LicenseNumber,
                RandomKey = key.RandomValue,
                OperationCode = (int)key.ActionMode,
                Payload = key.Payload
            };
            return entity;
        }
        public static string ConvertInstallationOrActivationKeyToEmailFormat(InstallationOrActivationKey key)
        {
            string text = key.ToString();
            // Breaks are inserted from the end backwards, so positions earlier in the string are
            // not shifted. A 60-character key gets breaks at 54 and then 27, which gives lines of
            // 27, 27 and 6. A length that is an exact multiple of 27 also gets a break at the very
            // end.
            for (int i = text.Length / 27; i > 0; i--)
            {
                int startIndex = 27 * i;
                text = text.Insert(startIndex, Environment.NewLine);
            }
            string activationKeyPieces = "-----BEGIN ACTIVATION KEY-----" + Environment.NewLine + text + Environment.NewLine + "-----END ACTIVATION KEY-----";
            return activationKeyPieces;
        }

        public static byte[] ConvertInstallationOrActivationKeyFromEmailFormatToArrayOfByte(string base64Key)
        {
            try
            {
                // Any exception in this block is rethrown as a plain Exception that carries the
                // original message and the raw input. Newlines are stripped so
                // Convert.FromBase64String sees one continuous base64 string.
                int startIndex = base64Key.IndexOf("-----BEGIN ACTIVATION KEY-----") + "-----BEGIN ACTIVATION KEY-----".Length;
                int index = base64Key.IndexOf("-----END ACTIVATION KEY-----");

                string stringWithStripedDividers =
                    base64Key.Substring(startIndex, index - startIndex)
                             .Trim()
                             .Replace(Environment.NewLine, string.Empty);

                return Convert.FromBase64String(stringWithStripedDividers);
            }
            catch (Exception e)
            {
                throw new Exception("Can't convert activation key from email format use raw key format instead of email format. Error: " + e.Message + " Raw Key " + base64Key);
            }
        }
    }
}
