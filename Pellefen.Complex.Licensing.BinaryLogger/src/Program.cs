/*
 * Exercises the logger by round-tripping a sample record in memory, appending it three times to
 * the license file, and reading the file back.
 */
namespace Pellefen.Complex.Licensing.BinaryLogger
{
    using System;
    using System.Linq;

    class Program
    {
        /// <summary>
        /// This path must match the folder and file name BinaryLogger writes to, because Read takes
        /// an explicit path.
        /// </summary>
        private static string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Pellefen/License/license.bin";

        public static void Main(string[] args)
        {
            var rec = new Record()
            {
                DateTime = DateTime.Now,
                ActionMode = Types.ActionMode.Rollback,
                LicenseKey = Guid.NewGuid(),
                Login = "test",
                Message = "Test message",
            };

            BinaryLogger binaryLogger = new BinaryLogger();
            // Skip(4) drops the length prefix, giving FromByteArray the same input Read passes it.
            Record.FromByteArray(rec.ToByteArray().Skip(4).ToArray());

            binaryLogger.Write(rec);
            binaryLogger.Write(rec);
            binaryLogger.Write(rec);
            binaryLogger.Read(path, out Exception exception);

            Console.ReadKey();
        }
    }
}
