/*
 * Drives the licence activation wizard through its real form. It opens the wizard with no licence
 * event log, clicks Next and Back by their captions, and fills the private editors through
 * reflection. After each click it pumps the message loop until the expected page shows. Pages and
 * controls are looked up by private field names, so renaming a field in the wizard breaks these
 * tests. The tests cover navigation, validation errors, pasting a licence number and the
 * installation key built for manual activation.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Pellefen.Complex.Licensing.EventLogUtil;
using Pellefen.Complex.Licensing.Utils;
using Xunit;
using SystemInformation = Pellefen.Complex.Licensing.Utils.SystemInformation;

/// <summary>
/// Drives the wizard as a user would, under Xvfb, on paths that show no message box. Buttons are
/// found by their captions: TextResources' stand-in gives each id's number as text.
/// </summary>
public class WizardTests
{
    /// <summary>
    /// Buttons are found by caption text, so these values must equal the text the wizard gives its
    /// Next and Back buttons.
    /// </summary>
    private const string Next = "-2095344562";
    private const string Back = "-2095344537";

    private static LicenseActivationWizard Open()
    {
        var log = new EventLogLicense();
        if (log.IsLicenseLogExist())
            log.RemoveEventLog();
        // A Windows Forms synchronization context lets work the wizard posts back to the UI thread
        // run on this thread while DoEvents pumps.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var wizard = new LicenseActivationWizard();
        wizard.Show();
        Application.DoEvents();
        return wizard;
    }

    private static T Field<T>(LicenseActivationWizard wizard, string name)
    {
        // Reads a private instance field by name; if the name is wrong, GetField returns null and
        // this line throws NullReferenceException.
        return (T)typeof(LicenseActivationWizard).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
    }

    private static Control Find(Control parent, string text)
    {
        foreach (Control child in parent.Controls)
        {
            // Searches depth first and matches only Button controls, so an editor showing the same
            // text is ignored.
            Control found = child is Button && child.Text == text ? child : Find(child, text);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>Clicks a wizard button, then lets the wizard work until the page is the one expected.</summary>
    private static void Click(LicenseActivationWizard wizard, string button, string expectedPage)
    {
        ((Button)Find(wizard, button)).PerformClick();
        var watch = Stopwatch.StartNew();
        // Pumps messages until the expected page is selected or 30 seconds pass. The assertion
        // after the loop turns a timeout into a page mismatch failure.
        do
            Application.DoEvents();
        while (Field<WizardControl>(wizard, "wizardControl").SelectedPage != Field<BaseWizardPage>(wizard, expectedPage) && watch.ElapsedMilliseconds < 30000);
        Assert.Same(Field<BaseWizardPage>(wizard, expectedPage), Field<WizardControl>(wizard, "wizardControl").SelectedPage);
    }

    private static void ToPasswordPage(LicenseActivationWizard wizard, int keySource)
    {
        Click(wizard, Next, "actionPage");
        Click(wizard, Next, "licenseDetailsPage");
        Field<TextEdit>(wizard, "txtUserName").Text = "Анна";
        // The four parts form licence number 0123ABCD-4567-89AB-CDEF-0123456789AB, which the
        // manual activation test expects to get back.
        Field<TextEdit>(wizard, "txtLicensePart1").Text = "0123ABCD";
        Field<TextEdit>(wizard, "txtLicensePart2").Text = "456789AB";
        Field<TextEdit>(wizard, "txtLicensePart3").Text = "CDEF0123";
        Field<TextEdit>(wizard, "txtLicensePart4").Text = "456789AB";
        Click(wizard, Next, "keySourcePage");
        // keySource is the radio index; the manual activation test passes 1.
        Field<RadioGroup>(wizard, "keySourceRadioGroup").SelectedIndex = keySource;
        Click(wizard, Next, "passwordPage");
    }

    [Fact]
    public void WalksForwardAndBack()
    {
        using (LicenseActivationWizard wizard = Open())
        {
            ToPasswordPage(wizard, 0);
            Click(wizard, Back, "keySourcePage");
            Click(wizard, Back, "actionPage");
            Click(wizard, Next, "licenseDetailsPage");
            Click(wizard, Back, "actionPage");
        }
    }

    [Fact]
    public void EmptyFieldsAndShortPasswordKeepThePageAndPasteFillsTheLicenseNumber()
    {
        using (LicenseActivationWizard wizard = Open())
        {
            var errors = Field<ErrorProvider>(wizard, "errorProvider");
            Click(wizard, Next, "actionPage");
            Click(wizard, Next, "licenseDetailsPage");
            // Next with empty fields must stay on licenseDetailsPage and set errors on the user
            // name and the last licence part.
            Click(wizard, Next, "licenseDetailsPage");
            Assert.NotEmpty(errors.GetError(Field<TextEdit>(wizard, "txtUserName")));
            Assert.NotEmpty(errors.GetError(Field<TextEdit>(wizard, "txtLicensePart4")));

            MethodInfo onKeyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string number in new[] { "fedcba98-7654-3210-0123-456789abcdef", "0123ABCD4567890ABCDEF0123456789A" })
            {
                Clipboard.SetText(number);
                // Calls OnKeyUp with Ctrl+V directly. The paste must strip dashes and spread the
                // 32 hex digits over the four parts, even though it lands in the third part.
                onKeyUp.Invoke(Field<TextEdit>(wizard, "txtLicensePart3"), new object[] { new KeyEventArgs(Keys.Control | Keys.V) });
                Assert.Equal(number.Replace("-", string.Empty), Field<TextEdit>(wizard, "txtLicensePart1").Text + Field<TextEdit>(wizard, "txtLicensePart2").Text + Field<TextEdit>(wizard, "txtLicensePart3").Text + Field<TextEdit>(wizard, "txtLicensePart4").Text);
            }

            Field<TextEdit>(wizard, "txtUserName").Text = "anna";
            Click(wizard, Next, "keySourcePage");
            Click(wizard, Next, "passwordPage");
            // "seven77" has 7 characters, which fails the length rule, so the page stays and the
            // exact error text is checked.
            Field<TextEdit>(wizard, "txtPassword").Text = "seven77";
            Click(wizard, Next, "passwordPage");
            Assert.Equal("Password must contains more than 7 chars", errors.GetError(Field<TextEdit>(wizard, "txtPassword")));
        }
    }

    [Fact]
    public void ManualActivationShowsTheInstallationKeyAndNeedsAnActivationKey()
    {
        using (LicenseActivationWizard wizard = Open())
        {
            ToPasswordPage(wizard, 1);
            Field<TextEdit>(wizard, "txtPassword").Text = "password1";
            Click(wizard, Next, "manualActivationPage");

            // The installation key shown must parse back into the user, the licence number and
            // NewActivation mode. It must also carry the encrypted password and the hardware
            // string as Base64 of its UTF-16 bytes.
            var key = new InstallationOrActivationKey(Field<MemoEdit>(wizard, "txtInstallationKey").Text);
            Assert.Equal("Анна", key.UserName);
            Assert.Equal(Guid.Parse("0123ABCD-4567-89AB-CDEF-0123456789AB"), key.LicenseNumber);
            Assert.Equal(ActionMode.NewActivation, key.ActionMode);
            Assert.Equal("password1", PasswordEncryption.DecryptPassword(Convert.FromBase64String(key.Password)));
            Assert.Equal(SystemInformation.RetrieveInformation().AsString(), Encoding.Unicode.GetString(Convert.FromBase64String(key.Payload)));

            // Next with an empty activation key field must stay on this page and flag
            // txtLicenseKey.
            Click(wizard, Next, "manualActivationPage");
            Assert.NotEmpty(Field<ErrorProvider>(wizard, "errorProvider").GetError(Field<MemoEdit>(wizard, "txtLicenseKey")));
        }
    }
}
