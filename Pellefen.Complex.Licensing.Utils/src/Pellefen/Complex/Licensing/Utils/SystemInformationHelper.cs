/*
 * Turns a SystemInformation snapshot into a fingerprint string. The OS serial, CPU serial, joined
 * disk serials and joined RAM serials are each SHA-512 hashed, Base64-encoded and joined with
 * semicolons in that order. LicenseDecoder takes its key from this string, so changing the fields,
 * order or encoding breaks existing licenses.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Numerics;
using Pellefen.Complex.Licensing.Utils;

namespace Pellefen.Complex.Licensing.Utils {
    public static class SystemInformationHelper {
        private static BigInteger GetHashOfString(HashAlgorithm hashAlgorithm, string value) {
            var hashOs = hashAlgorithm.ComputeHash(Encoding.Unicode.GetBytes(value));
            // The hash bytes are read as a signed little-endian number and made non-negative, so
            // ToByteArray can return bytes that differ from the raw hash.
            var bi = new BigInteger(hashOs);

            if (bi < 0) {
                bi *= -1;
            }

            return bi;
        }

        public static string AsString(this SystemInformation source) {
            var hashAlg = HashAlgorithm.Create("SHA512");
            var biHashOs = GetHashOfString(hashAlg, source.OperatingSystemSerialNumber);
            var strOs = Convert.ToBase64String(biHashOs.ToByteArray());

            biHashOs = GetHashOfString(hashAlg, source.CpuSerialNumber);
            var strCpu = Convert.ToBase64String(biHashOs.ToByteArray());

            // The serials are concatenated without a separator, in list order.
            biHashOs = GetHashOfString(hashAlg, string.Join(string.Empty, source.HddSerialNumbers));
            var strHdd = Convert.ToBase64String(biHashOs.ToByteArray());

            biHashOs = GetHashOfString(hashAlg, string.Join(string.Empty, source.RamSerialNumbers));
            var strRam = Convert.ToBase64String(biHashOs.ToByteArray());

            var result = strOs + ";" + strCpu + ";" + strHdd + ";" + strRam;
            return result;
        }
    }
}
