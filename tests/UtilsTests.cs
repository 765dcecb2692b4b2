/*
 * Unit tests for the Utils helpers: the hardware fingerprint, INI file access, password
 * encryption, licence decoding, the static Validator and the property filter. Only the Validator
 * test depends on the order of its calls, because Validator keeps its outcome between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Pellefen.Complex.Licensing.Utils;
using Xunit;

public class UtilsTests
{
    [Fact]
    public async Task HardwareHashIsFourBase64PartsAndStable()
    {
        // Synchronous and asynchronous retrieval must give the same string, made of four Base64
        // parts joined by semicolons.
        string first = SystemInformation.RetrieveInformation().AsString();
        string second = (await SystemInformation.RetrieveInformationAsync()).AsString();
        Assert.Equal(first, second);
        string[] parts = first.Split(';');
        Assert.Equal(4, parts.Length);
        Assert.All(parts, part => Assert.NotEmpty(Convert.FromBase64String(part)));
    }

    [Fact]
    public void IniFileWritesReadsAndDeletes()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
        // The file mixes \n and \r\n line endings and has a comment line, spaces around '=' and a
        // blank line, and all of these must parse.
        File.WriteAllText(path, "; settings\n[Server]\r\nIP = 10.1.2.3\nPort=12345\n\n[Other]\nName=Ünïcode\n");
        var ini = new IniFile(path);
        // Section and key lookup ignores case, so "server" and "ip" find "Server" and "IP".
        Assert.Equal("10.1.2.3", ini.ReadString("server", "ip"));
        Assert.Equal(12345, ini.ReadInteger("Server", "Port"));
        Assert.Equal("Ünïcode", ini.ReadString("Other", "Name"));

        ini.WriteString("Server", "IP", "127.0.0.1");
        ini.WriteInteger("Server", "Timeout", 30);
        ini.WriteFloat("New", "Ratio", 1.5f);
        ini.WriteBoolean("New", "On", true);
        Assert.Equal("127.0.0.1", ini.ReadString("Server", "IP"));
        Assert.Equal(30, ini.ReadInteger("Server", "Timeout"));
        Assert.Equal(1.5f, ini.ReadFloat("New", "Ratio"));
        Assert.True(ini.ReadBoolean("New", "On"));
        Assert.True(ini.KeyExists("Server", "Port"));

        // Deleting one key must leave the other keys in its section.
        ini.DeleteKey("Server", "Port");
        Assert.False(ini.KeyExists("Server", "Port"));
        Assert.True(ini.KeyExists("Server", "Timeout"));
        ini.DeleteSection("Server");
        Assert.False(ini.KeyExists("Server", "Timeout"));
        Assert.Equal("Ünïcode", ini.ReadString("Other", "Name"));

        // After DeleteSection, reads fall back to the default that is passed in.
        Assert.Equal("none", ini.ReadString("Server", "IP", "none"));
        Assert.Equal(7, ini.ReadInteger("Missing", "Port", 7));
        Assert.False(ini.ReadBoolean("Missing", "On", false));
        // Without a default, a missing key makes ReadInteger throw FormatException.
        Assert.Throws<FormatException>(() => ini.ReadInteger("Missing", "Port"));
        File.Delete(path);
        // Reading with a default from a missing file returns the default and must not create the
        // file.
        Assert.Equal(8, new IniFile(path).ReadInteger("Server", "Port", 8));
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void PasswordDecryptsToWhatWasEncrypted()
    {
        string encrypted = PasswordEncryption.EncryptPassword("pässword 123");
        Assert.Equal("pässword 123", PasswordEncryption.DecryptPassword(Convert.FromBase64String(encrypted)));
    }

    [Fact]
    public void DecodeRefusesPayloadNotMadeForThisMachine()
    {
        byte[] raw = Enumerable.Range(0, 48).Select(i => (byte)(i * 7)).ToArray();
        // These 48 bytes, generated by the test, were not encoded for this machine, so Decode must
        // throw CryptographicException.
        Assert.Throws<CryptographicException>(() => LicenseDecoder.Decode(Convert.ToBase64String(raw)));
    }

    [Fact]
    public void ValidatorRefusesOnceAFieldFailed()
    {
        // Validate reports false while a failure is recorded. Validation(() => true) leaves that
        // failure in place, a successful ValidRequiredToFill clears it, and Validation(() =>
        // false) records a new one.
        Assert.False(Validator.ValidRequiredToFill(string.Empty, out string message));
        Assert.NotEmpty(message);
        Assert.True(Validator.Validation(() => true));
        Assert.False(Validator.Validate());
        Assert.True(Validator.ValidRequiredToFill("x", out message));
        Assert.Empty(message);
        Assert.True(Validator.Validate());
        Assert.False(Validator.Validation(() => false));
        Assert.False(Validator.Validate());
    }

    [Fact]
    public void FilterSelectsByNamedProperty()
    {
        string[] words = { "a", "bb", "cc", "ddd" };
        Func<object, object, bool> sameLength = (value, filter) => value.ToString() == (string)filter;
        // Property values are compared as text, so Length 2 matches the filter "2" for "bb" and
        // "cc".
        Assert.Equal(new[] { "bb", "cc" }, Filter.FilteredByProperty(words, "Length", "2", sameLength));
        // A whitespace-only filter returns the same array instance, unfiltered.
        Assert.Same(words, Filter.FilteredByProperty(words, "Length", " ", sameLength));
        // An unknown property name makes FilteredByProperty throw ArgumentException.
        Assert.Throws<ArgumentException>(() => Filter.FilteredByProperty(words, "Size", "2", sameLength));
    }
}
