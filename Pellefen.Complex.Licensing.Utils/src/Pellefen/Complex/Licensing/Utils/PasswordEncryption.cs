/*
 * Encrypts a string with a freshly generated AES key and IV and packs both next to the ciphertext,
 * so the output alone is enough to decrypt it. EncryptPassword returns that package as Base64,
 * while DecryptPassword takes raw bytes, so callers must Base64-decode before decrypting.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System;

namespace Pellefen.Complex.Licensing.Utils {
    /// <summary>
    /// Static class for encrypting and decrypting passwords with AES encrypter.
    /// </summary>
    public static class PasswordEncryption {
        /// <summary>
        /// Encrypts the parameter password.
        /// </summary>
        /// <returns>The encrypted password.</returns>
        /// <param name="password">Password to encrypt.</param>
        public static string EncryptPassword(string password) {
            var bytePasswordData = EncryptToByteData(password);
            var base64EncryptedPassword = Convert.ToBase64String(bytePasswordData);
            return base64EncryptedPassword;
        }

        /// <summary>
        /// Decrypts the password from byte data.
        /// </summary>
        /// <returns>The decrypted password.</returns>
        /// <param name="data">Data to decrypt.</param>
        public static string DecryptPassword(Byte[] data) {
            var passwordResult = DecryptFromByteData(data);
            return passwordResult;
        }

        /// <summary>
        /// Encrypts data to convert into a string.
        /// </summary>
        /// <returns>The encrypted data.</returns>
        /// <param name="content">Content.</param>
        private static byte[] EncryptToByteData(string content) {
            // A new key and IV are made on every call, so encrypting the same text twice gives
            // different output.
            var aes = Aes.Create();
            var byteData = new List<byte>();
            var encryptor = aes.CreateEncryptor();
            var keyBytes = aes.Key;
            var keyLength = keyBytes.Length;
            // BitConverter uses machine byte order; DecryptFromByteData reads the lengths back
            // with BitConverter.ToInt32, so both ends must share endianness.
            var byteKeyLength = BitConverter.GetBytes(keyLength);
            var ivLength = aes.IV.Length;
            var byteIvLength = BitConverter.GetBytes(ivLength);

            // Layout: key length (4 bytes), IV length (4 bytes), key, IV, ciphertext. With the
            // default 32-byte key and 16-byte IV, the key sits at bytes 8 to 39, the IV at 40 to
            // 55, and the ciphertext starts at 56.
            byteData.AddRange(byteKeyLength);
            byteData.AddRange(byteIvLength);
            byteData.AddRange(keyBytes);
            byteData.AddRange(aes.IV);
            using (var ms = new MemoryStream()) {
                using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write)) {
                    using (var sw = new StreamWriter(cs)) {
                        sw.Write(content);
                    }

                    // This is read only after the StreamWriter is disposed, which also closes the
                    // CryptoStream and writes the final padded block; reading earlier would miss
                    // that block. ToArray still works on a closed MemoryStream.
                    var bytePasswordData = ms.ToArray();

                    byteData.AddRange(bytePasswordData);
                }
            }

            var result = byteData.ToArray();
            return result;
        }

        /// <summary>
        /// Decrypts from encrypted byte data to a string.
        /// </summary>
        /// <returns>The decrypted string.</returns>
        /// <param name="byteData">Byte data.</param>
        private static string DecryptFromByteData(Byte[] byteData) {
            var aes = Aes.Create();
            var keyLength = new byte[4];
            var ivLength = new byte[4];

            Array.Copy(byteData, keyLength, keyLength.Length);
            // This reads the second 4-byte field; keyLength.Length serves as the count because
            // both fields are 4 bytes.
            Array.Copy(byteData, keyLength.Length, ivLength, 0, keyLength.Length);

            var lengthKey = BitConverter.ToInt32(keyLength, 0);
            var lengthIv = BitConverter.ToInt32(ivLength, 0);

            var key = new Byte[lengthKey];
            var iv = new Byte[lengthIv];

            var prefixLenth = keyLength.Length + ivLength.Length;

            // The ciphertext is whatever follows the header, key and IV. Example: 72 bytes total
            // with a 32-byte key and 16-byte IV gives 72 - 32 - 16 - 8 = 16 bytes.
            var content = new Byte[byteData.Length - lengthKey - lengthIv - prefixLenth];

            // The literal 8 equals prefixLenth, the two 4-byte length fields.
            Array.Copy(byteData, 8, key, 0, lengthKey);
            Array.Copy(byteData, lengthKey + 8, iv, 0, lengthIv);
            Array.Copy(byteData, lengthKey + lengthIv + prefixLenth, content, 0, byteData.Length - lengthKey - lengthIv - prefixLenth);

            aes.Key = key;
            aes.IV = iv;

            var decryptor = aes.CreateDecryptor();
            var result = "";
            using (MemoryStream ms = new MemoryStream(content)) {
                using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read)) {
                    // StreamReader's default UTF-8 decoding matches the default UTF-8 encoding of
                    // the StreamWriter used in EncryptToByteData.
                    using (StreamReader sw = new StreamReader(cs)) {
                        result = sw.ReadToEnd();
                    }
                }
            }

            return result;
        }
    }
}
