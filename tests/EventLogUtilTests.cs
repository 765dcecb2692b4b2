/*
 * Tests the licence event log and the general event log manager against the machine's real event
 * log. Because the tests delete and recreate logs, they must run one at a time. The licence log is
 * read through a second instance, which shows that its state lives in the log and not in the
 * object. The manager is tested on a log that does not exist yet, so its first write has to create
 * it.
 */
using System;
using System.Diagnostics;
using Pellefen.Complex.Licensing.EventLogUtil;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventLogUtilTests
{
    [Fact]
    public void LicenseLogKeepsItsEventsAcrossInstances()
    {
        var log = new EventLogLicense();
        // Starting with no log makes RegisterLicense the first write, so the event counts checked
        // below are exact.
        if (log.IsLicenseLogExist())
            log.RemoveEventLog();

        log.RegisterLicense("first");
        Assert.True(log.IsLicenseLogExist());
        Assert.True(log.IsLicenseSourceExist());
        // Registration is expected to write event id 2 in category 2.
        Assert.Equal(2, log.GetLicense().InstanceId);
        Assert.Equal(2, log.GetLicense().CategoryNumber);
        log.AddLicenseMessage("second\nline");
        Assert.True(log.IsActualLicenseExits());
        log.AddRollbackLicense("rollback");

        var later = new EventLogLicense();
        // A fresh instance returns the later message, with its newline kept, as the current
        // licence.
        Assert.Equal("second\nline", later.GetLicense().Message);
        Assert.Equal("rollback", later.GetRollbackInfo().Message);
        Assert.Equal(3, later.GetLastEvent().InstanceId);
        // Three events are expected: the registration, the added message and the rollback. Once
        // the rollback is written, IsActualLicenseExits turns false.
        Assert.Equal(3, later.GetAllEvents().Count);
        Assert.False(later.IsActualLicenseExits());
    }

    [Fact]
    public void FirstWriteToAMissingLogIsKept()
    {
        var log = new EventLogLicense();
        if (log.IsLicenseLogExist())
            log.RemoveEventLog();
        log.AddRollbackLicense("rollback");
        Assert.Equal("rollback", log.GetRollbackInfo().Message);
        log.RemoveEventLog();

        var manager = new EventLogManager();
        // The manager's log is deleted so that Write has to create it before writing.
        if (EventLog.Exists("Pellefen Complex"))
            EventLog.Delete("Pellefen Complex");
        Assert.True(manager.Write("detailed", EventLogEntryType.Information, 2, 2));
        Assert.Equal("detailed", manager.Read(false, 2, 2).Message);
        // Nothing was written with id 3, so the search returns null in both directions.
        Assert.Null(manager.Read(true, 3, 2));
        Assert.Null(manager.Read(false, 3, 2));
        EventLog.Delete("Pellefen Complex");
        manager.Write("plain");
        Assert.Equal("plain", manager.Read(true).Message);
        EventLog.Delete("Pellefen Complex");
    }

    [Fact]
    public void ProgramDeletesTheLicenseLog()
    {
        var log = new EventLogLicense();
        log.RegisterLicense("to delete");
        Assert.True(log.IsLicenseLogExist());

        var info = new ProcessStartInfo("mono", "Pellefen.Complex.Licensing.EventLogUtil.exe") { UseShellExecute = false, RedirectStandardInput = true };
        using (var process = Process.Start(info))
        {
            process.StandardInput.WriteLine();
            Assert.True(process.WaitForExit(60000));
            Assert.Equal(0, process.ExitCode);
        }
        Assert.False(log.IsLicenseLogExist());
        // Once the executable has removed the log, GetAllEvents returns null rather than an empty
        // list.
        Assert.Null(log.GetAllEvents());
    }

    [Fact]
    public void KeyKeepsAllFieldsThroughEmailFormatAndEntity()
    {
        // A 120-character payload and a Cyrillic user name check that long and non-ASCII fields
        // survive the email wrapping.
        var key = new InstallationOrActivationKey
        {
            UserName = "Анна",
            Password = "secret",
            LicenseNumber = Guid.NewGuid(),
            RandomValue = Guid.NewGuid(),
            ActionMode = ActionMode.BackupRestoreActivation,
            Payload = new string('p', 120)
        };
        string email = Helpers.ConvertInstallationOrActivationKeyToEmailFormat(key);
        Assert.StartsWith("-----BEGIN ACTIVATION KEY-----" + Environment.NewLine, email);
        Assert.EndsWith(Environment.NewLine + "-----END ACTIVATION KEY-----", email);

        LicenseEntity entity = Helpers.ConvertInstallationOrActivationKeyToLicenseEntity(new InstallationOrActivationKey(email));
        Assert.Equal(key.UserName, entity.Username);
        Assert.Equal(key.Password, entity.Password);
        Assert.Equal(key.LicenseNumber, entity.LicenseKey);
        Assert.Equal(key.RandomValue, entity.RandomKey);
        Assert.Equal((int)key.ActionMode, entity.OperationCode);
        Assert.Equal(key.Payload, entity.Payload);
        string hex = key.LicenseNumber.ToString("N").ToUpper();
        // The activation key is the licence Guid as 32 upper-case hex digits in four groups of
        // eight, for example 0123ABCD-456789AB-CDEF0123-456789AB.
        Assert.Equal(hex.Substring(0, 8) + "-" + hex.Substring(8, 8) + "-" + hex.Substring(16, 8) + "-" + hex.Substring(24, 8), entity.ToActivationKey());
    }

    [Fact]
    public void ActivationKeyWithoutEmailMarkersIsRefused()
    {
        // Text without the BEGIN and END markers must make the constructor throw exactly
        // System.Exception.
        Assert.Throws<Exception>(() => new InstallationOrActivationKey("not a key"));
    }
}
