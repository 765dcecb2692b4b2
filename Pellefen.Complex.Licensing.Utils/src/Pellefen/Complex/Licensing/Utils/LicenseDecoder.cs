/*
 * Decrypts a Base64 license with AES. The first 16 bytes are the IV, and the key comes from this
 * machine's hardware fingerprint, so a license decodes only where SystemInformationHelper.AsString
 * gives the same string used to encrypt it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Pellefen.Complex.Licensing.Utils;

namespace Pellefen.Complex.Licensing.Utils {
    /// <summary>
    /// Класс-декодер данных лицензии.
    /// </summary>
    public static class LicenseDecoder {
        public static string Decode(string encoded) {
            var raw = Convert.FromBase64String(encoded);
            var hardwareId = SystemInformationHelper.AsString(SystemInformation.RetrieveInformation());

            var iv = new byte[16];
            var key = new byte[32];
            // The input must hold at least 16 bytes; otherwise the length is negative and the
            // allocation throws.
            var cipher = new byte[raw.Length - iv.Length];

            // Splitting raw key:

            Array.Copy(raw, iv, iv.Length);
            Array.Copy(raw, iv.Length, cipher, 0, cipher.Length);
            // The key is the first 32 bytes of the UTF-16 fingerprint, that is, its first 16
            // characters; a shorter fingerprint makes this copy throw.
            Array.Copy(Encoding.Unicode.GetBytes(hardwareId), key, key.Length);

            using (var aes = Aes.Create()) {
                aes.IV = iv;
                aes.Key = key;

                var decryptor = aes.CreateDecryptor();

                using (var ms = new MemoryStream(cipher))
                using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                using (var sr = new StreamReader(cs)) {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
