/*
 * Holds license data as a mutable property bag: username and password strings, a license GUID, a
 * second random GUID, an integer operation code and a string payload. Each property reads and
 * writes its own private field with no validation, and the backing fields are hidden from debugger
 * variable windows. The only logic turns the license GUID into a display activation key.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Security.Principal;
using System.Security.Cryptography;

namespace Pellefen.Complex.Licensing.EventLogUtil
{
    public class LicenseEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string username;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string password;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid licenseKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid randomKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int operationCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string payload;
        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public Guid LicenseKey
        {
            get
            {
                return licenseKey;
            }
            set
            {
                licenseKey = value;
            }
        }

        public Guid RandomKey
        {
            get
            {
                return randomKey;
            }
            set
            {
                randomKey = value;
            }
        }

        public int OperationCode
        {
            get
            {
                return operationCode;
            }
            set
            {
                operationCode = value;
            }
        }

        public string Payload
        {
            get
            {
                return payload;
            }
            set
            {
                payload = value;
            }
        }

        /// <summary>
        /// Regroups LicenseKey from the 8-4-4-4-12 GUID layout into four uppercase groups of eight
        /// hex digits, e.g. 12345678-9abc-def0-1234-56789abcdef0 becomes
        /// 12345678-9ABCDEF0-12345678-9ABCDEF0.
        /// </summary>
        public string ToActivationKey()
        {
            int i;
            string text = LicenseKey.ToString().Replace("-", string.Empty);
            for (i = 0; i < 3; i++)
            {
                // Each hyphen inserted shifts later text right by one, so the offset adds i:
                // hyphens land at 8, 17 and 26 in the 32-character string, giving 35 characters.
                text = text.Insert(8 * (i + 1) + i, "-");
            }
            return text.ToUpper();
        }
    }
}
