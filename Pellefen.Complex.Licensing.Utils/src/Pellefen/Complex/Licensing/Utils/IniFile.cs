/*
 * Reads and writes key/value pairs in an INI file through the Win32 private-profile functions.
 * Every typed accessor converts to or from the text that ReadValue and WriteValue pass to the
 * native calls. Each overload that takes a default value catches any failure and returns that
 * default instead.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Pellefen.Complex.Licensing.Utils {
    public sealed class IniFile {
        /// <summary>
        /// The path goes to the native calls unchanged on every read and write; this class opens
        /// and holds nothing.
        /// </summary>
        private readonly string _path;

        public IniFile(string filePath) {
            _path = filePath;
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string value,
            string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder retVal,
            int size, string filePath);

        protected string ReadValue(string section, string key) {
            var temp = new StringBuilder(255);
            // The buffer holds 255 characters, so longer values come back cut short, and a missing
            // key yields the empty default.
            GetPrivateProfileString(section, key, string.Empty, temp, 255, _path);
            return temp.ToString();
        }

        protected void WriteValue(string section, string key, string value) {
            WritePrivateProfileString(section, key, value, _path);
        }

        public void DeleteKey(string section, string key) {
            // A null value makes WritePrivateProfileString remove the key; in DeleteSection a null
            // key removes the whole section.
            WriteValue(section, key, null);
        }

        public void DeleteSection(string section) {
            WriteValue(section, null, null);
        }

        public bool KeyExists(string section, string key) {
            // A key stored with an empty value also reads as empty, so it counts as absent here.
            return ReadValue(section, key).Length > 0;
        }

        public string ReadString(string section, string key) {
            return ReadValue(section, key);
        }

        public string ReadString(string section, string key, string defaultValue) {
            try {
                var value = ReadString(section, key);
                // A missing key and an empty stored value both produce the default.
                return value.Length == 0
                    ? defaultValue
                    : value;
            } catch {
                return defaultValue;
            }
        }

        public int ReadInteger(string section, string key) {
            // int.Parse uses the current culture and throws on an empty string, so a missing key
            // raises FormatException here.
            return int.Parse(ReadValue(section, key));
        }

        public int ReadInteger(string section, string key, int defaultValue) {
            try {
                return ReadInteger(section, key);
            } catch {
                return defaultValue;
            }
        }

        public float ReadFloat(string section, string key) {
            return float.Parse(ReadValue(section, key));
        }

        public float ReadFloat(string section, string key, float defaultValue) {
            try {
                return ReadFloat(section, key);
            } catch {
                return defaultValue;
            }
        }

        public bool ReadBoolean(string section, string key) {
            // bool.Parse accepts "True" or "False" in any case, which matches what WriteBoolean
            // writes through bool.ToString.
            return bool.Parse(ReadValue(section, key));
        }

        public bool ReadBoolean(string section, string key, bool defaultValue) {
            try {
                return ReadBoolean(section, key);
            } catch {
                return defaultValue;
            }
        }

        public void WriteString(string section, string key, string value) {
            WriteValue(section, key, value);
        }

        public void WriteInteger(string section, string key, int value) {
            WriteValue(section, key, value.ToString());
        }

        public void WriteFloat(string section, string key, float value) {
            // ToString uses the current culture, so 1.5 written as "1,5" under a comma-decimal
            // culture fails float.Parse in ReadFloat if the culture later differs.
            WriteValue(section, key, value.ToString());
        }

        public void WriteBoolean(string section, string key, bool value) {
            WriteValue(section, key, value.ToString());
        }
    }
}
