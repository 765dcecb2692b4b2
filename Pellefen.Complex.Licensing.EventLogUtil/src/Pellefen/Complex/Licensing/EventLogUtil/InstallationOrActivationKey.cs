/*
 * Holds the fields of an installation or activation key and packs them into a single base64
 * string, or reads them back from one. ToString writes an 8-byte header followed by the UTF-16
 * bytes of each field. The string constructor removes the email markers through Helpers and then
 * reads the same layout in the same order. The other constructors copy from another key or from a
 * LicenseEntity, and ToLicenseEntity maps the fields back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
namespace Pellefen.Complex.Licensing.EventLogUtil
{
    public class InstallationOrActivationKey
    {

        /// <summary>
        /// Byte 0 holds the action mode. Bytes 1 to 3 hold the byte lengths of the user name, the
        /// license number text and the random value text. Bytes 4 to 7 hold the payload and
        /// password lengths as 16-bit values in machine byte order. The fields follow in that
        /// order, with the password last. Each Guid in its default 36-character form takes 72
        /// bytes, and a null UserName, Password or Payload makes GetBytes throw.
        /// </summary>
        public override string ToString()
        {
            Encoding encodingUNICODE = Encoding.Unicode;
            byte actionMode = (byte)ActionMode;
            byte[] userName = encodingUNICODE.GetBytes(UserName);
            byte[] password = encodingUNICODE.GetBytes(Password);
            byte[] licenseNumber = encodingUNICODE.GetBytes(LicenseNumber.ToString());
            byte[] randomValue = encodingUNICODE.GetBytes(RandomValue.ToString());
            byte[] payload = encodingUNICODE.GetBytes(Payload);
            ushort payloadLength = (ushort)payload.Length;
            ushort passwordLength = (ushort)password.Length;
            List<byte> bytes = new List<byte> { actionMode, (byte)userName.Length, (byte)licenseNumber.Length, (byte)randomValue.Length };
            bytes.AddRange(BitConverter.GetBytes(payloadLength));
            bytes.AddRange(BitConverter.GetBytes(passwordLength));
            bytes.AddRange(userName);
            bytes.AddRange(licenseNumber);
            bytes.AddRange(randomValue);
            bytes.AddRange(payload);
            bytes.AddRange(password);
            return Convert.ToBase64String(bytes.ToArray());
        }

        public InstallationOrActivationKey(InstallationOrActivationKey source)
        {
            UserName = source.UserName;
            Password = source.Password;
            LicenseNumber = source.LicenseNumber;
            RandomValue = source.RandomValue;
            ActionMode = source.ActionMode;
            Payload = source.Payload;
        }
        public InstallationOrActivationKey(string data)
        {
            int index = 0; byte[] arr; Encoding encodingUNICODE = Encoding.Unicode;
            arr = Helpers.ConvertInstallationOrActivationKeyFromEmailFormatToArrayOfByte(data);
            // The reader must mirror ToString exactly: each field is sliced from a running index
            // that starts after the 8-byte header and advances by that field's length.
            byte actionMode = arr[0], userNameLength = arr[1], licenseNumberLength = arr[2], randomValueLength = arr[3];
            short encryptedPayloadLength = BitConverter.ToInt16(arr, 4), encryptedPasswordLength = BitConverter.ToInt16(arr, 6);
            index += 8;
            ActionMode = (ActionMode)actionMode;
            UserName = encodingUNICODE.GetString(arr, index, userNameLength); index += userNameLength;
            // Hyphens are removed before parsing, and Guid.Parse accepts the resulting 32-digit
            // form. The random value is parsed as written.
            LicenseNumber = Guid.Parse(encodingUNICODE.GetString(arr, index, licenseNumberLength).Replace("-", string.Empty)); index += licenseNumberLength;
            RandomValue = Guid.Parse(encodingUNICODE.GetString(arr, index, randomValueLength)); index += randomValueLength;
            Payload = encodingUNICODE.GetString(arr, index, encryptedPayloadLength); index += encryptedPayloadLength;
            Password = encodingUNICODE.GetString(arr, index, encryptedPasswordLength);
        }

        public LicenseEntity ToLicenseEntity()
        {
            var licenseEntity = new LicenseEntity
            {
                Username = UserName,
                LicenseKey = LicenseNumber,
                Password = Password,
                RandomKey = RandomValue,
                OperationCode = (int)ActionMode,
                Payload = Payload
            };


            return licenseEntity;
        }

        public InstallationOrActivationKey(LicenseEntity licenseEntity)
        {
            UserName = licenseEntity.Username;
            Password = licenseEntity.Password;
            LicenseNumber = licenseEntity.LicenseKey;
            RandomValue = licenseEntity.RandomKey;
            this.ActionMode = (ActionMode)licenseEntity.OperationCode;
            Payload = licenseEntity.Payload;
        }
        public InstallationOrActivationKey() { }
        public string UserName { get; set; }
        public string Password { get; set; }
        public Guid RandomValue { get; set; }
        public ActionMode ActionMode { get; set; }
        public Guid LicenseNumber { get; set; }
        public string Payload { get; set; }
    }
}
