/*
 * Appends license activation records to a binary file and reads them back. Record.ToByteArray
 * turns one record into a 4-byte length prefix followed by its fields. BinaryLogger.Write appends
 * that block to a fixed file, and BinaryLogger.Read walks a file block by block, passing each
 * block without its prefix to Record.FromByteArray. Write and Read share no state, so the reader
 * depends only on both sides using the same field layout and byte order.
 */
namespace Pellefen.Complex.Licensing.BinaryLogger
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Бинарный файл-логгер
    /// </summary>
    public sealed class BinaryLogger
    {
#pragma warning disable IDE0032
        private const int MAX_MESSAGE_SIZE = 2046;
#pragma warning restore IDE0032

        /// <summary>
        /// Entries go to ApplicationData/Pellefen/License/license.bin. Readers must build the same
        /// path.
        /// </summary>
        private readonly string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Pellefen/License";
        private readonly string fileName = "license.bin";

        /// <summary>
        /// Записать в файл-логгер
        /// </summary>
        public void Write(Record record)
        {
            // The folder is created on first use because opening the file in append mode creates a
            // missing file but not a missing directory.
            if (!Directory.Exists(this.path))
            {
                Directory.CreateDirectory(this.path);
            }

            byte[] recordRawData = record.ToByteArray();

            // Append mode creates the file if needed and puts each record after the existing ones,
            // so the file becomes a plain sequence of length-prefixed blocks.
            using (FileStream fileStream = new FileStream(this.path + "/" + this.fileName, FileMode.Append, FileAccess.Write))
            {
                fileStream.Write(recordRawData, 0, recordRawData.Length);
            }
        }

        /// <summary>
        /// A missing file throws instead of being reported through exception. Any later failure is
        /// caught and stored in exception, and the records parsed before it are still returned.
        /// </summary>
        public List<Record> Read(string path, out Exception exception)
        {
            if (!File.Exists(path))
            {        
                throw new IOException("Указанный файл не существует");
            }

            exception = null;

            var records = new List<Record>();

            try
            {
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(fileStream))
                    {
                        while (fileStream.Position < fileStream.Length)
                        {
                            // The Int32 size written by ToByteArray counts only the bytes after
                            // these 4 prefix bytes.
                            int length = reader.ReadInt32();

                            byte[] RawData = reader.ReadBytes(length);

                            // ReadBytes returns fewer bytes at the end of the stream instead of
                            // throwing, so a truncated last block is caught here.
                            if (RawData.Length != length)
                            {
                                throw new EndOfStreamException("Файл повреждён или содержит неполные записи");
                            }

                            records.Add(Record.FromByteArray(RawData));
                        }
                    }
                }

                return records;
            }
            catch (Exception exc)
            {
                exception = exc;
                return records;
            }
        }
    }

    public class Record
    {
        public DateTime DateTime { get; set; }

        public Types.ActionMode ActionMode { get; set; }

        public Guid LicenseKey { get; set; }

        public string Login { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// After the prefix come 8 bytes of DateTime.ToBinary, 1 byte of ActionMode and 16 bytes of
        /// Guid. Login and message each follow as an Int32 length and then that many Base64
        /// characters encoded as UTF-8. Base64 text is ASCII, so its character count equals its
        /// byte count. For example, login "test" is 4 UTF-8 bytes, Base64 turns it into 8
        /// characters, and the length field holds 8.
        /// </summary>
        public byte[] ToByteArray()
        {
            byte[] dateTimeRawData = BitConverter.GetBytes(this.DateTime.ToBinary());
            // Only one byte of the enum value is stored, which is enough for ActionMode's four
            // values.
            byte actionModeRawData = (byte)this.ActionMode;
            byte[] guidRawData = this.LicenseKey.ToByteArray();
            string base64Login = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(this.Login));
            byte[] loginLengthRawData = BitConverter.GetBytes(base64Login.Length);
            byte[] loginRawData = System.Text.Encoding.UTF8.GetBytes(base64Login);

            string base64Message = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(this.Message));
            byte[] messageLengthRawData = BitConverter.GetBytes(base64Message.Length);
            byte[] messageRawData = System.Text.Encoding.UTF8.GetBytes(base64Message);

            var combinedData = new List<byte>();
            combinedData.AddRange(dateTimeRawData);
            combinedData.Add(actionModeRawData);
            combinedData.AddRange(guidRawData);
            combinedData.AddRange(loginLengthRawData);
            combinedData.AddRange(loginRawData);
            combinedData.AddRange(messageLengthRawData);
            combinedData.AddRange(messageRawData);

            byte[] combinedDataRawData = combinedData.ToArray();

            return BitConverter.GetBytes(combinedDataRawData.Length)
                .Concat(combinedDataRawData)
                .ToArray();
        }

        /// <summary>
        /// Expects the block without its 4-byte prefix, as Read supplies it. The mode is at 8, the
        /// Guid at 9 to 24, the login length at 25 and the login text from 29, with the message
        /// length right after the login text.
        /// </summary>
        public static Record FromByteArray(byte[] rawData)
        {
            DateTime dateTime = DateTime.FromBinary(BitConverter.ToInt64(rawData, 0));

            byte actionModeRaw = rawData[8];
            byte[] guidRawData = new byte[16];
            Array.Copy(rawData, 9, guidRawData, 0, 16);
            Guid licenseKey = new Guid(guidRawData);

            // BitConverter uses the platform byte order, the same one ToByteArray wrote with.
            int loginLength = BitConverter.ToInt32(rawData, 25);
            byte[] loginRawData = Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(rawData, 29, loginLength));
            string login = System.Text.Encoding.UTF8.GetString(loginRawData);

            int messageLength = BitConverter.ToInt32(rawData, 29 + loginLength);
            byte[] messageRawData = Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(rawData, 29 + loginLength + 4, messageLength));
            string message = System.Text.Encoding.UTF8.GetString(messageRawData);

            return new Record()
            {
                DateTime    = dateTime,
                ActionMode  = (Types.ActionMode)actionModeRaw,
                LicenseKey  = licenseKey,
                Login       = login,
                Message     = message
            };
        }
    }
}
