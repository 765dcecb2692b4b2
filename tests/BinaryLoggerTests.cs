/*
 * Exercises the binary licence logger in two ways. The first test runs its executable, which must
 * append to the per-user log file under the application data folder. The second builds a file by
 * hand from Record.ToByteArray and reads it back. The first test shares that file with anything
 * else that logs there; the second uses a unique temporary file and deletes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using Pellefen.Complex.Licensing.BinaryLogger;
using Xunit;
using Record = Pellefen.Complex.Licensing.BinaryLogger.Record;

public class BinaryLoggerTests
{
    /// <summary>
    /// The executable writes to this same file, and the test compares its length before and after
    /// the run. Any other writer during the run breaks the size check.
    /// </summary>
    private static readonly string LogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Pellefen/License/license.bin";

    [Fact]
    public void ProgramAppendsThreeRecordsThatReadBack()
    {
        long before = File.Exists(LogPath) ? new FileInfo(LogPath).Length : 0;
        var info = new ProcessStartInfo("mono", "Pellefen.Complex.Licensing.BinaryLogger.exe") { UseShellExecute = false, RedirectStandardInput = true };
        using (var process = Process.Start(info))
        {
            process.StandardInput.WriteLine("x");
            Assert.True(process.WaitForExit(60000));
            Assert.Equal(0, process.ExitCode);
        }
        // Each run must add exactly three records of 61 bytes each; for example, a 122-byte file
        // grows to 305 bytes.
        Assert.Equal(before + 3 * 61, new FileInfo(LogPath).Length);

        // Read reports a damaged file through the out parameter rather than by throwing.
        var records = new BinaryLogger().Read(LogPath, out Exception exception);
        Assert.Null(exception);
        Record last = records[records.Count - 1];
        Assert.Equal("test", last.Login);
        Assert.Equal("Test message", last.Message);
        Assert.Equal(Pellefen.Complex.Licensing.BinaryLogger.Types.ActionMode.Rollback, last.ActionMode);
    }

    [Fact]
    public void ReadRefusesMissingFileAndReturnsRecordsBeforeACutOffOne()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
        // A missing file is the one case where Read throws an IOException instead.
        Assert.Throws<IOException>(() => new BinaryLogger().Read(path, out Exception _));

        var record = new Record { DateTime = DateTime.Now, ActionMode = Pellefen.Complex.Licensing.BinaryLogger.Types.ActionMode.NewActivation, LicenseKey = Guid.NewGuid(), Login = "Анна", Message = "m" };
        byte[] raw = record.ToByteArray();
        using (var file = File.Create(path))
        {
            file.Write(raw, 0, raw.Length);
            // The second copy is written 3 bytes short, so Read must stop with
            // EndOfStreamException yet still return the one complete record before it.
            file.Write(raw, 0, raw.Length - 3);
        }
        var records = new BinaryLogger().Read(path, out Exception exception);
        File.Delete(path);
        Assert.IsType<EndOfStreamException>(exception);
        Assert.Single(records);
        Assert.Equal(record.LicenseKey, records[0].LicenseKey);
        Assert.Equal(record.DateTime, records[0].DateTime);
        // The Cyrillic login checks that non-ASCII text survives the round trip through the byte
        // form.
        Assert.Equal("Анна", records[0].Login);
    }
}
