/*
 * Runs a wizard that takes the user through choosing a license action, entering a user name, a
 * license number split across four boxes and a password, and then either contacting a license
 * server or swapping installation and activation keys by hand. WizardControl_NextClick fixes the
 * page order and hands the work to the install and validate methods. Those run on thread-pool
 * threads through Task.Run wrappers while the wizard is disabled. Every outcome is written to one
 * shared EventLogLicense, whose latest entries are read back to prefill fields, spot duplicates
 * and check rollback keys. Radio-button indices are cast straight to LicenseAction, KeySource and
 * ActionMode, so item order and enum order must stay in step.
 */
#nullable disable
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;
using Pellefen.Complex.Licensing.EventLogUtil;
using Pellefen.Complex.Licensing.Protocol;
using ClientPackages = Pellefen.Complex.Licensing.Protocol.Packages.Client;
using ServerPackages = Pellefen.Complex.Licensing.Protocol.Packages.Server;
using Pellefen.Complex.Licensing.Protocol.Types;
using Pellefen.Complex.Licensing.Utils;
using SystemInformation = Pellefen.Complex.Licensing.Utils.SystemInformation;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

public sealed class LicenseActivationWizard : Form
{
  private IContainer components;
  private WizardControl wizardControl;
  private WelcomeWizardPage welcomeWizardPage;
  private CompletionWizardPage completionWizardPage;
  private WizardPage actionPage;
  /// <summary>
  /// Its SelectedIndex is cast directly to LicenseAction, and from there to ActionMode, so
  /// reordering its items changes which action runs.
  /// </summary>
  private RadioGroup actionRadioGroup;
  private WizardPage keySourcePage;
  /// <summary>
  /// Its SelectedIndex is cast directly to KeySource, which decides between the manual key exchange
  /// and the online server call.
  /// </summary>
  private RadioGroup keySourceRadioGroup;
  private WizardPage manualActivationPage;
  private LabelControl lblActivationKey;
  private LabelControl lblInstallationKey;
  private TextBox txtManualHint;
  private WizardPage licenseDetailsPage;
  private LabelControl lblDash3;
  private LabelControl lblDash2;
  private LabelControl lblDash1;
  private LabelControl lblLicenseNumber;
  /// <summary>
  /// The four part boxes each take eight uppercase characters, and their concatenation is parsed as
  /// a Guid to form the 32-hex-digit license number.
  /// </summary>
  private TextEdit txtLicensePart4;
  private TextEdit txtLicensePart3;
  private TextEdit txtLicensePart2;
  private TextEdit txtLicensePart1;
  private LabelControl lblUserName;
  private TextEdit txtUserName;
  /// <summary>
  /// Holds the activation key the user pastes in during the manual flow; it is parsed as an
  /// InstallationOrActivationKey by both validation methods.
  /// </summary>
  private MemoEdit txtLicenseKey;
  /// <summary>
  /// Read-only output box, filled on the Password page with the installation key text the user
  /// sends off by hand.
  /// </summary>
  private MemoEdit txtInstallationKey;
  private WizardPage passwordPage;
  private TextEdit txtPassword;
  private LabelControl lblPassword;
  private ErrorProvider errorProvider;
  /// <summary>
  /// The one log store shared by all license steps: registration, appends, rollback entries and the
  /// last-event lookups all go through this instance.
  /// </summary>
  private readonly EventLogLicense eventLogLicense = new EventLogLicense();

  public LicenseActivationWizard()
  {
    this.InitializeComponent();
  }

  /// <summary>
  /// Maps the selected page to a WizardPageKind by reference comparison, so the Next and Prev
  /// handlers can switch on it; any page not listed here throws.
  /// </summary>
  private WizardPageKind PageId()
  {
    if (this.wizardControl.SelectedPage == this.welcomeWizardPage)
      return WizardPageKind.Welcome;
    if (this.wizardControl.SelectedPage == this.actionPage)
      return WizardPageKind.ActionSelection;
    if (this.wizardControl.SelectedPage == this.licenseDetailsPage)
      return WizardPageKind.LicenseDetails;
    if (this.wizardControl.SelectedPage == this.keySourcePage)
      return WizardPageKind.KeySourceSelection;
    if (this.wizardControl.SelectedPage == this.passwordPage)
      return WizardPageKind.Password;
    if (this.wizardControl.SelectedPage == this.manualActivationPage)
      return WizardPageKind.ManualActivation;
    if (this.wizardControl.SelectedPage == this.completionWizardPage)
      return WizardPageKind.Completion;
    throw new ArgumentOutOfRangeException(TextResources.dl(-2095342169));
  }

  /// <summary>
  /// A cast with no range check; the default branches in InstallTheKey and CheckError throw if the
  /// index matches no enum value.
  /// </summary>
  private LicenseAction GetLicenseAction()
  {
    return (LicenseAction) this.actionRadioGroup.SelectedIndex;
  }

  private KeySource GetKeySource()
  {
    return (KeySource) this.keySourceRadioGroup.SelectedIndex;
  }

  [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)")]
  private string GetInstallationKey()
  {
    Guid.TryParse(this.txtLicensePart1.Text + this.txtLicensePart2.Text + this.txtLicensePart3.Text + this.txtLicensePart4.Text, out Guid licenseNumber);
    return Helpers.ConvertInstallationOrActivationKeyToEmailFormat(new InstallationOrActivationKey()
    {
      UserName = this.txtUserName.Text,
      Password = PasswordEncryption.EncryptPassword(this.txtPassword.Text),
      ActionMode = (ActionMode) this.GetLicenseAction(),
      RandomValue = Guid.NewGuid(),
      LicenseNumber = licenseNumber,
      Payload = Convert.ToBase64String(Encoding.Unicode.GetBytes(SystemInformationHelper.AsString(SystemInformation.RetrieveInformation())))
    });
  }

  /// <summary>
  /// Moves key building, including gathering the system information, off the UI thread so the
  /// awaiting Next handler keeps the form responsive.
  /// </summary>
  private async Task<string> GetInstallationKeyAsync()
  {
    return await Task.Run<string>(new Func<string>(this.GetInstallationKey));
  }

  /// <summary>
  /// Any exception thrown while connecting counts as unreachable. The connection is opened on the
  /// same listener that the caller then sends its packages through.
  /// </summary>
  private bool CheckServerStatus(ProtocolListener protocol)
  {
    try
    {
      protocol.Connect();
      return protocol.ConnectionState == ProtocolListener.ConnectedState.Connected;
    }
    catch
    {
      return false;
    }
  }

  /// <summary>
  /// Recoverable problems get an exclamation icon; FormFatalError below uses the hand icon for the
  /// same kind of dialog.
  /// </summary>
  private void FormError(string message)
  {
    MessageBox.Show(message, TextResources.dl(-2095342252), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
  }

  private void FormFatalError(string message)
  {
    MessageBox.Show(message, "Usage warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
  }

  private ProtocolListener InitProtocolListener()
  {
    // Server settings come from Out.ini, placed next to the running assembly; missing entries fall
    // back to the local loopback address and port 12345.
    IniFile iniFile = new IniFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Out.ini"));
    string server = iniFile.ReadString("Server", "IP", "127.0.0.1");
    int port = iniFile.ReadInteger("Server", "Port", 12345);
    return new ProtocolListener()
    {
      Server = server,
      Port = port,
      UserName = this.txtUserName.Text,
      Password = this.txtPassword.Text
    };
  }

  private void RollbackLicense(LicenseEntity license)
  {
    // The rollback entry is stored in the same key text format as the other log messages, so
    // LastRegisteredLicense can parse it again later.
    string rollbackMessage = Helpers.ConvertInstallationOrActivationKeyToEmailFormat(new InstallationOrActivationKey(license));
    this.eventLogLicense.AddRollbackLicense(rollbackMessage);
  }

  /// <summary>
  /// Refuses a license whose key equals the last registered one. If no log exists yet, it registers
  /// the log with this license and returns true. Otherwise it appends the message and returns
  /// false, so true only means the log was newly created.
  /// </summary>
  private bool RequestOfActivation(LicenseEntity license)
  {
    if (this.eventLogLicense.IsActualLicenseExits() && this.LastRegisteredLicense().LicenseKey == license.LicenseKey)
    {
      this.FormError("This license key is already registered");
      return false;
    }
    string licenseMessage = Helpers.ConvertInstallationOrActivationKeyToEmailFormat(new InstallationOrActivationKey(license));
    if (!this.eventLogLicense.IsLicenseLogExist())
    {
      this.eventLogLicense.RegisterLicense(licenseMessage);
      return true;
    }
    this.eventLogLicense.AddLicenseMessage(licenseMessage);
    return false;
  }

  private LicenseEntity LastRegisteredLicense()
  {
    // Parses the message of the most recent log event, so whatever was written last, rollback
    // entries included, counts as the registered license.
    return Helpers.ConvertInstallationOrActivationKeyToLicenseEntity(new InstallationOrActivationKey(this.eventLogLicense.GetLastEvent().Message));
  }

  /// <summary>
  /// Upgrade and backup-restore results can only be appended to a log that already exists; without
  /// one, nothing is recorded and the user gets an error.
  /// </summary>
  private void RequestOfBackupRestore(LicenseEntity license)
  {
    if (this.eventLogLicense.IsLicenseLogExist())
    {
      string licenseMessage = Helpers.ConvertInstallationOrActivationKeyToEmailFormat(new InstallationOrActivationKey(license));
      this.eventLogLicense.AddLicenseMessage(licenseMessage);
    }
    else
      this.FormFatalError("Action not permitted");
  }

  /// <summary>
  /// Only a CryptographicException counts as an invalid payload; any other exception from decoding
  /// propagates to the caller.
  /// </summary>
  private bool IsLicensePayloadValid(string payload)
  {
    try
    {
      LicenseDecoder.Decode(payload);
      return true;
    }
    catch (CryptographicException)
    {
      return false;
    }
  }

  [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)")]
  private bool InstallTheKey()
  {
    ProtocolListener protocol = this.InitProtocolListener();
    if (protocol == null)
      return false;
    if (!this.CheckServerStatus(protocol))
    {
      this.FormFatalError("Can not connect to server. Please verify settings");
      return false;
    }
    if (!Guid.TryParse(this.txtLicensePart1.Text + this.txtLicensePart2.Text + this.txtLicensePart3.Text + this.txtLicensePart4.Text, out Guid _))
    {
      this.FormError("Wrong license number.");
      return false;
    }
    // The generated key text is parsed back, so the random value, action mode and license number
    // stored later are exactly the ones sent to the server.
    InstallationOrActivationKey orActivationKey = new InstallationOrActivationKey(this.GetInstallationKey());
    ClientPackages.KeyActivationPackage package = new ClientPackages.KeyActivationPackage()
    {
      Username = this.txtUserName.Text,
      InstallationKey = orActivationKey.Payload,
      Key = orActivationKey.LicenseNumber
    };
    ServerPackages.KeyActivationPackage responses;
    // Activation results go through RequestOfActivation, which checks for duplicates. Upgrade and
    // BackupRestore results are appended through RequestOfBackupRestore, which needs an existing
    // log.
    switch (this.GetLicenseAction())
    {
      case LicenseAction.Activation:
        responses = protocol.ActivateKey(package);
        // CheckError shows the server's failure message and returns true only for Success, so a
        // local record is written only after the server accepts.
        if (this.CheckError(responses.Error))
        {
          LicenseEntity license = new LicenseEntity()
          {
            Username = orActivationKey.UserName,
            Password = PasswordEncryption.EncryptPassword(this.txtPassword.Text),
            LicenseKey = orActivationKey.LicenseNumber,
            RandomKey = orActivationKey.RandomValue,
            OperationCode = (int) orActivationKey.ActionMode,
            Payload = responses.License
          };
          this.RequestOfActivation(license);
          break;
        }
        break;
      case LicenseAction.Upgrade:
        responses = protocol.ActivateKey(package);
        if (this.CheckError(responses.Error))
        {
          LicenseEntity license = new LicenseEntity()
          {
            Username = orActivationKey.UserName,
            LicenseKey = orActivationKey.LicenseNumber,
            Password = PasswordEncryption.EncryptPassword(this.txtPassword.Text),
            RandomKey = orActivationKey.RandomValue,
            OperationCode = (int) orActivationKey.ActionMode,
            Payload = responses.License
          };
          this.RequestOfBackupRestore(license);
          break;
        }
        break;
      case LicenseAction.BackupRestore:
        responses = protocol.BackupRestoreKey(package);
        if (this.CheckError(responses.Error))
        {
          LicenseEntity license = new LicenseEntity()
          {
            Username = orActivationKey.UserName,
            LicenseKey = orActivationKey.LicenseNumber,
            Password = PasswordEncryption.EncryptPassword(this.txtPassword.Text),
            RandomKey = orActivationKey.RandomValue,
            OperationCode = (int) orActivationKey.ActionMode,
            Payload = responses.License
          };
          this.RequestOfBackupRestore(license);
          break;
        }
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }
    // The return value reflects only the server's error code, not whether the local record was
    // written.
    return responses.Error == ErrorCode.Success;
  }

  [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)")]
  private bool InstallTheKeyrollback()
  {
    ProtocolListener protocolListener = this.InitProtocolListener();
    if (protocolListener == null)
      return false;
    if (!this.CheckServerStatus(protocolListener))
    {
      this.FormFatalError("Can not connect to server. Please verify settings");
      return false;
    }
    if (!Guid.TryParse(this.txtLicensePart1.Text + this.txtLicensePart2.Text + this.txtLicensePart3.Text + this.txtLicensePart4.Text, out Guid _))
    {
      this.FormError("Wrong license number.");
      return false;
    }
    InstallationOrActivationKey orActivationKey = new InstallationOrActivationKey(this.GetInstallationKey());
    ClientPackages.KeyRollbackPackage rollbackPackage = new ClientPackages.KeyRollbackPackage()
    {
      Username = this.txtUserName.Text,
      Key = orActivationKey.LicenseNumber
    };
    ServerPackages.KeyRollbackPackage responses = protocolListener.RollbackKey(rollbackPackage);
    if (responses.Error == ErrorCode.Success)
      return true;
    // Called only to show the failure message; its return value is already known to be false here.
    this.CheckError(responses.Error);
    return false;
  }

  private async Task<bool> InstallTheKeyAsync()
  {
    return await Task.Run<bool>(new Func<bool>(this.InstallTheKey));
  }

  private async Task<bool> InstallTheKeyrollbackAsync()
  {
    return await Task.Run<bool>(new Func<bool>(this.InstallTheKeyrollback));
  }

  /// <summary>
  /// Turns a server error code into a dialog and returns true only for Success. The user-not-found
  /// and wrong-credentials messages depend on the action, and Rollback gets no dialog for them.
  /// Unrecognised codes throw.
  /// </summary>
  private bool CheckError(ErrorCode error)
  {
    switch (error)
    {
      case ErrorCode.Success:
        return true;
      case ErrorCode.UnknownErrorCode:
      case ErrorCode.Maintenance:
        this.FormError("The server is currently unavailable. Try again later");
        return false;
      case ErrorCode.WrongActivationKey:
        this.FormError("Wrong license number.");
        return false;
      case ErrorCode.UserNotFound:
      case ErrorCode.WrongUsernameOrPassword:
        if (this.GetLicenseAction() == LicenseAction.Activation)
          this.FormError("The activation key or license number is not correct. If you don't know what you are doing please contact Administrator.");
        if (this.GetLicenseAction() == LicenseAction.Upgrade || this.GetLicenseAction() == LicenseAction.BackupRestore)
          this.FormError("The activation key or license number is not correct. If you don't know what you are doing please contact Administrator. You can also try one more time");
        return false;
      case ErrorCode.LicenseNumberNotFound:
        this.FormFatalError("License number was not found in DB. Please check the license number");
        return false;
      case ErrorCode.LicenseAlreadyRegistered:
        this.FormFatalError("The license was registered before. Please use serial with type 'Backup Restore' if you are reinstalling your Azure V2 Release Agent.");
        return false;
      default:
        throw new ArgumentOutOfRangeException();
    }
  }

  /// <summary>
  /// Manual path for actions other than Rollback. The checks run in order and the first one to fail
  /// shows its dialog: the random-value match in IfActionCanByAccepted, the action mode, the
  /// license number format, and whether the payload decodes. Only after all of them pass is the
  /// license recorded, through the same two methods the online path uses.
  /// </summary>
  private bool ValidateLicenseWithActivationKey()
  {
    InstallationOrActivationKey activationKey = new InstallationOrActivationKey(this.txtLicenseKey.Text);
    // A true result here means the key's random value matches both the last registered license and
    // the stored license, and the last event has ID 3; the key is rejected in that case.
    if (this.IfActionCanByAccepted(activationKey.RandomValue))
    {
      int num1 = (int) MessageBox.Show("Activation key does not match server side database.\r\nIf you are trying something smart it will not work here.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }
    // Compares as integers, because LicenseAction and ActionMode share numbering through the radio
    // index cast.
    if ((int) this.GetLicenseAction() != (int) activationKey.ActionMode)
    {
      int num2 = (int) MessageBox.Show("Operation mode does not match activation code.", "Usage warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }
    if (!Guid.TryParse(this.txtLicensePart1.Text + this.txtLicensePart2.Text + this.txtLicensePart3.Text + this.txtLicensePart4.Text, out Guid _))
    {
      MessageBox.Show(TextResources.dl(-2095343788), "Usage warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }
    bool payloadValid = this.IsLicensePayloadValid(activationKey.Payload);
    if (!payloadValid)
    {
      MessageBox.Show(TextResources.dl(-2095343851), "Usage warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }
    LicenseEntity license = new LicenseEntity()
    {
      Username = activationKey.UserName,
      Password = PasswordEncryption.EncryptPassword(this.txtPassword.Text),
      LicenseKey = activationKey.LicenseNumber,
      RandomKey = activationKey.RandomValue,
      OperationCode = (int) activationKey.ActionMode,
      Payload = activationKey.Payload
    };
    if (this.GetLicenseAction() == LicenseAction.Activation)
      this.RequestOfActivation(license);
    else
      this.RequestOfBackupRestore(license);
    return payloadValid;
  }

  /// <summary>
  /// Accepts a rollback activation key only when all of these hold: its action mode equals the
  /// selected action, the four boxes parse as a Guid, that Guid equals the key's license number,
  /// and its random value equals the stored license's. Any mismatch shows the same single message.
  /// </summary>
  private bool ValidateRollbackKey()
  {
    InstallationOrActivationKey registeredKey = new InstallationOrActivationKey(this.eventLogLicense.GetLicense().Message);
    InstallationOrActivationKey enteredKey = new InstallationOrActivationKey(this.txtLicenseKey.Text);
    if ((int) this.GetLicenseAction() != (int) enteredKey.ActionMode
        || !Guid.TryParse(this.txtLicensePart1.Text + this.txtLicensePart2.Text + this.txtLicensePart3.Text + this.txtLicensePart4.Text, out Guid licenseNumber)
        || licenseNumber != enteredKey.LicenseNumber
        || registeredKey.RandomValue != enteredKey.RandomValue)
    {
      MessageBox.Show(TextResources.dl(-2095343902), "Usage warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }
    return true;
  }

  private Task<bool> ValidateRollbackKeyAsync()
  {
    return Task.Run<bool>(new Func<bool>(this.ValidateRollbackKey));
  }

  private async Task<bool> ValidateLicenseWithActivationKeyAsync()
  {
    return await Task.Run<bool>(new Func<bool>(this.ValidateLicenseWithActivationKey));
  }

  /// <summary>
  /// Reacts only to Ctrl+V, and then overwrites all four boxes, replacing whatever the focused box
  /// received from the paste. A dashed 36-character GUID loses its four dashes to leave 32 hex
  /// digits, which are split at 0, 8, 16 and 24. Braced forms still have 34 characters after
  /// stripping and are ignored.
  /// </summary>
  private void TxtLicensePart_KeyUp(object sender, KeyEventArgs e)
  {
    if (e.KeyData != (Keys.V | Keys.Control))
      return;
    string licenseNumber = Clipboard.GetText().Replace("-", string.Empty);
    if (!Guid.TryParse(licenseNumber, out Guid _) || licenseNumber.Length != 32)
      return;
    this.txtLicensePart1.Text = licenseNumber.Substring(0, 8);
    this.txtLicensePart2.Text = licenseNumber.Substring(8, 8);
    this.txtLicensePart3.Text = licenseNumber.Substring(16, 8);
    this.txtLicensePart4.Text = licenseNumber.Substring(24, 8);
  }

  /// <summary>
  /// An empty or null log returns false at once. Otherwise it needs the last event ID to be 3 and
  /// the given value to equal the random key of both the last registered license and the stored
  /// license.
  /// </summary>
  private bool IfActionCanByAccepted(Guid randomValue)
  {
    if (this.eventLogLicense.GetAllEvents() == null || this.eventLogLicense.GetAllEvents().Count == 0)
      return false;
    Guid randomValue1 = this.LastRegisteredLicense().RandomKey;
    EventLogEntry lastEvent = this.eventLogLicense.GetLastEvent();
    LicenseEntity entityLicenseNumber = Helpers.ConvertInstallationOrActivationKeyToLicenseEntity(new InstallationOrActivationKey(this.eventLogLicense.GetLicense().Message));
    return lastEvent.EventID == 3 && randomValue1 == randomValue && entityLicenseNumber.RandomKey == randomValue;
  }

  private void WizardControl_FinishClick(object sender, CancelEventArgs e)
  {
    this.Close();
  }

  private void WizardControl_CancelClick(object sender, CancelEventArgs e)
  {
    // No is the default button, and any answer other than Yes sets e.Cancel, which keeps the
    // wizard open.
    e.Cancel = MessageBox.Show("Are you sure to quit activation process?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes;
    if (!e.Cancel)
      this.Close();
  }

  /// <summary>
  /// Runs each time the user leaves the action page. It makes the detail fields editable and clears
  /// the license boxes, then, if a license exists, prefills the user name. For any action other
  /// than Activation it also fills in the registered license number and locks the fields, so the
  /// action applies to that license. Substring needs at least 32 characters left after the dashes
  /// are removed.
  /// </summary>
  private bool OperationOfBackupRestore()
  {
    this.txtLicensePart1.ReadOnly = false;
    this.txtLicensePart2.ReadOnly = false;
    this.txtLicensePart3.ReadOnly = false;
    this.txtLicensePart4.ReadOnly = false;
    this.txtUserName.ReadOnly = false;
    this.txtLicensePart1.Text = string.Empty;
    this.txtLicensePart2.Text = string.Empty;
    this.txtLicensePart3.Text = string.Empty;
    this.txtLicensePart4.Text = string.Empty;
    if (this.eventLogLicense.IsActualLicenseExits())
    {
      LicenseEntity licenseEntity = this.LastRegisteredLicense();
      this.txtUserName.Text = licenseEntity.Username;
      if (this.GetLicenseAction() != LicenseAction.Activation)
      {
        string licenseNumber = licenseEntity.ToActivationKey().Replace("-", string.Empty);
        this.txtLicensePart1.Text = licenseNumber.Substring(0, 8);
        this.txtLicensePart2.Text = licenseNumber.Substring(8, 8);
        this.txtLicensePart3.Text = licenseNumber.Substring(16, 8);
        this.txtLicensePart4.Text = licenseNumber.Substring(24, 8);
        this.txtLicensePart1.ReadOnly = true;
        this.txtLicensePart2.ReadOnly = true;
        this.txtLicensePart3.ReadOnly = true;
        this.txtLicensePart4.ReadOnly = true;
        this.txtUserName.ReadOnly = true;
      }
      return true;
    }
    return false;
  }

  private bool FinalQuestion()
  {
    // Only Rollback asks for confirmation here; answering No sends the user back to the action
    // page and stops the Next step.
    if (this.GetLicenseAction() == LicenseAction.Rollback && MessageBox.Show("If you confirm your action this computer will be uninstalled from server." + Environment.NewLine + "Remember this computer can not work on the server until you confirm the next step.", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
    {
      this.wizardControl.SelectedPage = this.actionPage;
      return false;
    }
    // The rollback entry is logged as soon as the user confirms, before any key is exchanged,
    // using the last registered license's key and random value with a fixed text payload.
    if (this.GetLicenseAction() == LicenseAction.Rollback)
    {
      LicenseEntity license = this.LastRegisteredLicense();
      LicenseEntity newLicense = new LicenseEntity()
      {
        Username = license.Username,
        Password = PasswordEncryption.EncryptPassword(this.txtPassword.Text),
        LicenseKey = license.LicenseKey,
        RandomKey = license.RandomKey,
        Payload = "Computer uninstalled from server",
        OperationCode = (int) this.GetLicenseAction()
      };
      this.RollbackLicense(newLicense);
    }
    return true;
  }

  /// <summary>
  /// Setting e.Handled stops the wizard's own navigation, so every page change happens here.
  /// Because the method is async void, exceptions thrown after an await surface on the UI context
  /// rather than to a caller. The wizard is disabled around each await so a second click cannot
  /// start another run.
  /// </summary>
  private async void WizardControl_NextClick(object sender, WizardCommandButtonClickEventArgs e)
  {
    e.Handled = true;
    switch (this.PageId())
    {
      case WizardPageKind.Welcome:
        this.wizardControl.SelectedPage = this.actionPage;
        break;
      case WizardPageKind.Completion:
        break;
      case WizardPageKind.ActionSelection:
        // Upgrade and Rollback need an existing license; Activation and BackupRestore may go ahead
        // without one.
        if (!this.eventLogLicense.IsActualLicenseExits() && this.GetLicenseAction() != LicenseAction.Activation && this.GetLicenseAction() != LicenseAction.BackupRestore)
        {
          int num = (int) MessageBox.Show("No license found. If you don't know what you are doing please contact Administrator.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          break;
        }
        this.OperationOfBackupRestore();
        this.wizardControl.SelectedPage = this.licenseDetailsPage;
        // The dialog appears only for Activation when a license already exists; answering No
        // returns to the action page, and any other answer stays on the details page.
        if (this.GetLicenseAction() != LicenseAction.Activation || !this.eventLogLicense.IsActualLicenseExits() || MessageBox.Show("Wrong license number? If you accept this action will reset your license." + Environment.NewLine + "Actual license number will be restored." + Environment.NewLine + "Manus Agent service need to be restarted." + Environment.NewLine + "Service will back in service after the backup process is done.", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
          break;
        this.wizardControl.SelectedPage = this.actionPage;
        break;
      case WizardPageKind.LicenseDetails:
        // ValidateChildren raises the Validating handlers below, which set the error icons;
        // Validator.Validate then decides whether to go on.
        this.ValidateChildren();
        if (!Validator.Validate() || !this.FinalQuestion())
          break;
        this.wizardControl.SelectedPage = this.keySourcePage;
        break;
      case WizardPageKind.KeySourceSelection:
        this.wizardControl.SelectedPage = this.passwordPage;
        break;
      case WizardPageKind.ManualActivation:
        this.ValidateChildren();
        if (!Validator.Validate())
          break;
        this.wizardControl.Enabled = false;
        bool accepted;
        if (this.GetLicenseAction() == LicenseAction.Rollback)
          accepted = await this.ValidateRollbackKeyAsync();
        else
          accepted = await this.ValidateLicenseWithActivationKeyAsync();
        if (accepted)
          this.wizardControl.SelectedPage = this.completionWizardPage;
        this.wizardControl.Enabled = true;
        break;
      case WizardPageKind.Password:
        this.ValidateChildren();
        if (!Validator.Validate())
          break;
        // Manual Rollback reuses the stored license's key text with its action mode switched to
        // Rollback, while other actions get a freshly generated installation key.
        if (this.GetKeySource() == KeySource.Manual)
        {
          this.wizardControl.Enabled = false;
          if (this.GetLicenseAction() == LicenseAction.Rollback)
          {
            InstallationOrActivationKey orActivationKey = new InstallationOrActivationKey(this.eventLogLicense.GetLicense().Message);
            orActivationKey.ActionMode = (ActionMode) LicenseAction.Rollback;
            this.txtInstallationKey.Text = Helpers.ConvertInstallationOrActivationKeyToEmailFormat(orActivationKey);
          }
          else
            this.txtInstallationKey.Text = await this.GetInstallationKeyAsync();
          this.wizardControl.SelectedPage = this.manualActivationPage;
          this.wizardControl.Enabled = true;
        }
        // After the Manual branch has already moved to the manual page, this test stops it, so
        // only the Online choice goes on to contact the server.
        if (this.GetKeySource() != KeySource.Online)
          break;
        this.wizardControl.Enabled = false;
        bool installed;
        if (this.GetLicenseAction() == LicenseAction.Rollback)
          installed = await this.InstallTheKeyrollbackAsync();
        else
          installed = await this.InstallTheKeyAsync();
        if (installed)
          this.wizardControl.SelectedPage = this.completionWizardPage;
        this.wizardControl.Enabled = true;
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }
  }

  /// <summary>
  /// Also suppresses default navigation. Going back from key source selection returns to the action
  /// page rather than the details page, so the details are refilled when the user moves forward
  /// again.
  /// </summary>
  private void WizardControl_PrevClick(object sender, WizardCommandButtonClickEventArgs e)
  {
    e.Handled = true;
    switch (this.PageId())
    {
      case WizardPageKind.Welcome:
      case WizardPageKind.LicenseDetails:
        this.wizardControl.SelectedPage = this.actionPage;
        break;
      case WizardPageKind.KeySourceSelection:
        this.wizardControl.SelectedPage = this.actionPage;
        break;
      case WizardPageKind.Password:
        this.wizardControl.SelectedPage = this.keySourcePage;
        break;
      case WizardPageKind.ManualActivation:
      case WizardPageKind.Processing:
        this.wizardControl.SelectedPage = this.keySourcePage;
        break;
      case WizardPageKind.ActionSelection:
      case WizardPageKind.Completion:
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }
  }

  /// <summary>
  /// The Validating handlers only set or clear an error icon and never set e.Cancel, so focus can
  /// always leave the field.
  /// </summary>
  private void TxtUserName_Validating(object sender, CancelEventArgs e)
  {
    if (!Validator.ValidRequiredToFill(this.txtUserName.Text, out string errorMessage))
      this.errorProvider.SetError(this.txtUserName, errorMessage);
    else
      this.errorProvider.SetError(this.txtUserName, string.Empty);
  }

  private void TxtLicensePart1_Validating(object sender, CancelEventArgs e)
  {
    if (!Validator.ValidRequiredToFill(this.txtLicensePart1.Text, out string errorMessage))
      this.errorProvider.SetError(this.txtLicensePart1, errorMessage);
    else
      this.errorProvider.SetError(this.txtLicensePart1, string.Empty);
  }

  private void TxtLicensePart2_Validating(object sender, CancelEventArgs e)
  {
    if (!Validator.ValidRequiredToFill(this.txtLicensePart2.Text, out string errorMessage))
      this.errorProvider.SetError(this.txtLicensePart2, errorMessage);
    else
      this.errorProvider.SetError(this.txtLicensePart2, string.Empty);
  }

  private void TxtLicensePart3_Validating(object sender, CancelEventArgs e)
  {
    if (!Validator.ValidRequiredToFill(this.txtLicensePart3.Text, out string errorMessage))
      this.errorProvider.SetError(this.txtLicensePart3, errorMessage);
    else
      this.errorProvider.SetError(this.txtLicensePart3, string.Empty);
  }

  private void TxtLicensePart4_Validating(object sender, CancelEventArgs e)
  {
    if (!Validator.ValidRequiredToFill(this.txtLicensePart4.Text, out string errorMessage))
      this.errorProvider.SetError(this.txtLicensePart4, errorMessage);
    else
      this.errorProvider.SetError(this.txtLicensePart4, string.Empty);
  }

  private void TxtPassword_Validating(object sender, CancelEventArgs e)
  {
    if (!Validator.ValidRequiredToFill(this.txtPassword.Text, out string errorMessage))
      this.errorProvider.SetError(this.txtPassword, errorMessage);
    else
      this.errorProvider.SetError(this.txtPassword, string.Empty);
    // This second check overwrites the first one's icon. An empty entry ends up with the length
    // message, "abc" also gets the length message, and the eight characters "abcdefgh" clear it.
    if (!Validator.Validation(new Func<bool>(this.ValidatePasswordLength)))
      this.errorProvider.SetError(this.txtPassword, "Password must contains more than 7 chars");
    else
      this.errorProvider.SetError(this.txtPassword, string.Empty);
  }

  private void txtLicenseKey_Validating(object sender, CancelEventArgs e)
  {
    if (!Validator.ValidRequiredToFill(this.txtLicenseKey.Text, out string errorMessage))
      this.errorProvider.SetError(this.txtLicenseKey, errorMessage);
    else
      this.errorProvider.SetError(this.txtLicenseKey, string.Empty);
  }

  protected override void Dispose(bool disposing)
  {
    // components holds non-control components such as the ErrorProvider; the controls themselves
    // are released by base.Dispose through the control tree.
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds and lays out every page and control, and wires the event handlers. The action radio
  /// items carry values 0 to 3 and the key source items 0 and 1; their order must match
  /// LicenseAction and KeySource, because both are read back by index. The license boxes are
  /// limited to eight uppercase characters each, and the Pages order sets the wizard's own default
  /// sequence.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new Container();
    ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseActivationWizard));
    this.wizardControl = new WizardControl();
    this.welcomeWizardPage = new WelcomeWizardPage();
    this.completionWizardPage = new CompletionWizardPage();
    this.actionPage = new WizardPage();
    this.actionRadioGroup = new RadioGroup();
    this.keySourcePage = new WizardPage();
    this.keySourceRadioGroup = new RadioGroup();
    this.manualActivationPage = new WizardPage();
    this.txtLicenseKey = new MemoEdit();
    this.txtManualHint = new TextBox();
    this.txtInstallationKey = new MemoEdit();
    this.lblActivationKey = new LabelControl();
    this.lblInstallationKey = new LabelControl();
    this.licenseDetailsPage = new WizardPage();
    this.lblDash3 = new LabelControl();
    this.lblDash2 = new LabelControl();
    this.lblDash1 = new LabelControl();
    this.lblLicenseNumber = new LabelControl();
    this.txtLicensePart4 = new TextEdit();
    this.txtLicensePart3 = new TextEdit();
    this.txtLicensePart2 = new TextEdit();
    this.txtLicensePart1 = new TextEdit();
    this.lblUserName = new LabelControl();
    this.txtUserName = new TextEdit();
    this.passwordPage = new WizardPage();
    this.lblPassword = new LabelControl();
    this.txtPassword = new TextEdit();
    this.errorProvider = new ErrorProvider(this.components);
    ((ISupportInitialize) this.wizardControl).BeginInit();
    this.wizardControl.SuspendLayout();
    this.actionPage.SuspendLayout();
    ((ISupportInitialize) this.actionRadioGroup.Properties).BeginInit();
    this.keySourcePage.SuspendLayout();
    ((ISupportInitialize) this.keySourceRadioGroup.Properties).BeginInit();
    this.manualActivationPage.SuspendLayout();
    ((ISupportInitialize) this.txtLicenseKey.Properties).BeginInit();
    ((ISupportInitialize) this.txtInstallationKey.Properties).BeginInit();
    this.licenseDetailsPage.SuspendLayout();
    ((ISupportInitialize) this.txtLicensePart4.Properties).BeginInit();
    ((ISupportInitialize) this.txtLicensePart3.Properties).BeginInit();
    ((ISupportInitialize) this.txtLicensePart2.Properties).BeginInit();
    ((ISupportInitialize) this.txtLicensePart1.Properties).BeginInit();
    ((ISupportInitialize) this.txtUserName.Properties).BeginInit();
    this.passwordPage.SuspendLayout();
    ((ISupportInitialize) this.txtPassword.Properties).BeginInit();
    ((ISupportInitialize) this.errorProvider).BeginInit();
    this.SuspendLayout();
    // wizardControl
    this.wizardControl.CancelText = TextResources.dl(-2095344401);
    this.wizardControl.Controls.Add(this.welcomeWizardPage);
    this.wizardControl.Controls.Add(this.completionWizardPage);
    this.wizardControl.Controls.Add(this.actionPage);
    this.wizardControl.Controls.Add(this.keySourcePage);
    this.wizardControl.Controls.Add(this.manualActivationPage);
    this.wizardControl.Controls.Add(this.licenseDetailsPage);
    this.wizardControl.Controls.Add(this.passwordPage);
    this.wizardControl.Dock = DockStyle.Fill;
    this.wizardControl.FinishText = TextResources.dl(-2095344484);
    this.wizardControl.ImageOptions.Image = (Image) resources.GetObject(TextResources.dl(-2095344463));
    this.wizardControl.Name = TextResources.dl(-2095344550);
    this.wizardControl.NextText = TextResources.dl(-2095344562);
    this.wizardControl.Pages.AddRange(new BaseWizardPage[] { this.welcomeWizardPage, this.actionPage, this.licenseDetailsPage, this.keySourcePage, this.passwordPage, this.manualActivationPage, this.completionWizardPage });
    this.wizardControl.PreviousText = TextResources.dl(-2095344537);
    this.wizardControl.Size = new Size(800, 453);
    this.wizardControl.Text = TextResources.dl(-2095344616);
    this.wizardControl.CancelClick += new CancelEventHandler(this.WizardControl_CancelClick);
    this.wizardControl.FinishClick += new CancelEventHandler(this.WizardControl_FinishClick);
    this.wizardControl.NextClick += new WizardCommandButtonClickEventHandler(this.WizardControl_NextClick);
    this.wizardControl.PrevClick += new WizardCommandButtonClickEventHandler(this.WizardControl_PrevClick);
    // welcomeWizardPage
    this.welcomeWizardPage.IntroductionText = TextResources.dl(-2095346721);
    this.welcomeWizardPage.Name = TextResources.dl(-2095347068);
    this.welcomeWizardPage.ProceedText = TextResources.dl(-2095347014);
    this.welcomeWizardPage.Size = new Size(583, 321);
    this.welcomeWizardPage.Text = TextResources.dl(-2095347101);
    // completionWizardPage
    this.completionWizardPage.AllowBack = false;
    this.completionWizardPage.AllowCancel = false;
    this.completionWizardPage.FinishText = TextResources.dl(-2095347196);
    this.completionWizardPage.Name = TextResources.dl(-2095347321);
    this.completionWizardPage.ProceedText = TextResources.dl(-2095347274);
    this.completionWizardPage.Size = new Size(583, 321);
    this.completionWizardPage.Text = TextResources.dl(-2095347441);
    // actionPage
    this.actionPage.AllowBack = false;
    this.actionPage.Controls.Add(this.actionRadioGroup);
    this.actionPage.DescriptionText = TextResources.dl(-2095347496);
    this.actionPage.Name = TextResources.dl(-2095347531);
    this.actionPage.Size = new Size(768, 310);
    this.actionPage.Text = TextResources.dl(-2095347538);
    // actionRadioGroup
    this.actionRadioGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.actionRadioGroup.EditValue = (short) 0;
    this.actionRadioGroup.Location = new Point(3, 3);
    this.actionRadioGroup.Name = TextResources.dl(-2095347597);
    this.actionRadioGroup.Properties.Items.AddRange(new RadioGroupItem[]
    {
      new RadioGroupItem((short) 0, TextResources.dl(-2095347615)),
      new RadioGroupItem((short) 1, TextResources.dl(-2095347670)),
      new RadioGroupItem((short) 2, TextResources.dl(-2095345785)),
      new RadioGroupItem((short) 3, TextResources.dl(-2095345818))
    });
    this.actionRadioGroup.Properties.ItemVertAlignment = RadioItemVertAlignment.Top;
    this.actionRadioGroup.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
    this.actionRadioGroup.Size = new Size(762, 304);
    this.actionRadioGroup.TabIndex = 0;
    // keySourcePage
    this.keySourcePage.Controls.Add(this.keySourceRadioGroup);
    this.keySourcePage.DescriptionText = TextResources.dl(-2095345885);
    this.keySourcePage.Name = TextResources.dl(-2095346082);
    this.keySourcePage.Size = new Size(768, 310);
    this.keySourcePage.Text = TextResources.dl(-2095346049);
    // keySourceRadioGroup
    this.keySourceRadioGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.keySourceRadioGroup.EditValue = (short) 0;
    this.keySourceRadioGroup.Location = new Point(3, 3);
    this.keySourceRadioGroup.Name = TextResources.dl(-2095346138);
    this.keySourceRadioGroup.Properties.Items.AddRange(new RadioGroupItem[]
    {
      new RadioGroupItem((short) 0, TextResources.dl(-2095346214)),
      new RadioGroupItem((short) 1, TextResources.dl(-2095346177))
    });
    this.keySourceRadioGroup.Properties.ItemVertAlignment = RadioItemVertAlignment.Top;
    this.keySourceRadioGroup.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
    this.keySourceRadioGroup.Size = new Size(762, 304);
    this.keySourceRadioGroup.TabIndex = 1;
    // manualActivationPage
    this.manualActivationPage.Controls.Add(this.txtLicenseKey);
    this.manualActivationPage.Controls.Add(this.txtManualHint);
    this.manualActivationPage.Controls.Add(this.txtInstallationKey);
    this.manualActivationPage.Controls.Add(this.lblActivationKey);
    this.manualActivationPage.Controls.Add(this.lblInstallationKey);
    this.manualActivationPage.DescriptionText = TextResources.dl(-2095346296);
    this.manualActivationPage.Name = TextResources.dl(-2095346401);
    this.manualActivationPage.Size = new Size(768, 310);
    this.manualActivationPage.Text = TextResources.dl(-2095346372);
    // txtLicenseKey
    this.txtLicenseKey.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.txtLicenseKey.Location = new Point(474, 3);
    this.txtLicenseKey.Name = TextResources.dl(-2095346463);
    this.txtLicenseKey.Properties.Appearance.Font = new Font(TextResources.dl(-2095346535), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
    this.txtLicenseKey.Properties.Appearance.Options.UseFont = true;
    this.txtLicenseKey.Size = new Size(280, 253);
    this.txtLicenseKey.TabIndex = 7;
    this.txtLicenseKey.Validating += new CancelEventHandler(this.txtLicenseKey_Validating);
    // txtManualHint
    this.txtManualHint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.txtManualHint.BackColor = SystemColors.ButtonFace;
    this.txtManualHint.BorderStyle = BorderStyle.None;
    this.txtManualHint.Location = new Point(4, 262);
    this.txtManualHint.Multiline = true;
    this.txtManualHint.Name = TextResources.dl(-2095346550);
    this.txtManualHint.ReadOnly = true;
    this.txtManualHint.Size = new Size(761, 45);
    this.txtManualHint.TabIndex = 6;
    this.txtManualHint.Text = resources.GetString(TextResources.dl(-2095346607));
    // txtInstallationKey
    this.txtInstallationKey.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.txtInstallationKey.Location = new Point(90, 4);
    this.txtInstallationKey.Name = TextResources.dl(-2095346589);
    this.txtInstallationKey.Properties.Appearance.Font = new Font(TextResources.dl(-2095346535), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
    this.txtInstallationKey.Properties.Appearance.Options.UseFont = true;
    this.txtInstallationKey.Properties.ReadOnly = true;
    this.txtInstallationKey.Size = new Size(280, 252);
    this.txtInstallationKey.TabIndex = 4;
    // lblActivationKey
    this.lblActivationKey.Location = new Point(387, 5);
    this.lblActivationKey.Name = TextResources.dl(-2095346662);
    this.lblActivationKey.Size = new Size(81, 13);
    this.lblActivationKey.TabIndex = 2;
    this.lblActivationKey.Text = TextResources.dl(-2095346637);
    // lblInstallationKey
    this.lblInstallationKey.Location = new Point(4, 5);
    this.lblInstallationKey.Name = TextResources.dl(-2095348784);
    this.lblInstallationKey.Size = new Size(80, 13);
    this.lblInstallationKey.TabIndex = 0;
    this.lblInstallationKey.Text = TextResources.dl(-2095348792);
    // licenseDetailsPage
    this.licenseDetailsPage.Controls.Add(this.lblDash3);
    this.licenseDetailsPage.Controls.Add(this.lblDash2);
    this.licenseDetailsPage.Controls.Add(this.lblDash1);
    this.licenseDetailsPage.Controls.Add(this.lblLicenseNumber);
    this.licenseDetailsPage.Controls.Add(this.txtLicensePart4);
    this.licenseDetailsPage.Controls.Add(this.txtLicensePart3);
    this.licenseDetailsPage.Controls.Add(this.txtLicensePart2);
    this.licenseDetailsPage.Controls.Add(this.txtLicensePart1);
    this.licenseDetailsPage.Controls.Add(this.lblUserName);
    this.licenseDetailsPage.Controls.Add(this.txtUserName);
    this.licenseDetailsPage.DescriptionText = TextResources.dl(-2095348755);
    this.licenseDetailsPage.Name = TextResources.dl(-2095348962);
    this.licenseDetailsPage.Size = new Size(768, 310);
    this.licenseDetailsPage.Text = TextResources.dl(-2095348958);
    // lblDash3
    this.lblDash3.Location = new Point(540, 147);
    this.lblDash3.Name = TextResources.dl(-2095349117);
    this.lblDash3.Size = new Size(4, 13);
    this.lblDash3.TabIndex = 20;
    this.lblDash3.Text = "-";
    // lblDash2
    this.lblDash2.Location = new Point(434, 147);
    this.lblDash2.Name = TextResources.dl(-2095349072);
    this.lblDash2.Size = new Size(4, 13);
    this.lblDash2.TabIndex = 19;
    this.lblDash2.Text = "-";
    // lblDash1
    this.lblDash1.Location = new Point(328, 147);
    this.lblDash1.Name = TextResources.dl(-2095349083);
    this.lblDash1.Size = new Size(4, 13);
    this.lblDash1.TabIndex = 18;
    this.lblDash1.Text = "-";
    // lblLicenseNumber
    this.lblLicenseNumber.Location = new Point(141, 147);
    this.lblLicenseNumber.Name = TextResources.dl(-2095349158);
    this.lblLicenseNumber.Size = new Size(85, 13);
    this.lblLicenseNumber.TabIndex = 17;
    this.lblLicenseNumber.Text = TextResources.dl(-2095349172);
    // txtLicensePart4
    this.txtLicensePart4.Location = new Point(550, 144);
    this.txtLicensePart4.Name = TextResources.dl(-2095349225);
    this.txtLicensePart4.Properties.CharacterCasing = CharacterCasing.Upper;
    this.txtLicensePart4.Properties.MaxLength = 8;
    this.txtLicensePart4.Size = new Size(90, 20);
    this.txtLicensePart4.TabIndex = 16;
    this.txtLicensePart4.KeyUp += new KeyEventHandler(this.TxtLicensePart_KeyUp);
    this.txtLicensePart4.Validating += new CancelEventHandler(this.TxtLicensePart4_Validating);
    // txtLicensePart3
    this.txtLicensePart3.Location = new Point(444, 144);
    this.txtLicensePart3.Name = TextResources.dl(-2095349247);
    this.txtLicensePart3.Properties.CharacterCasing = CharacterCasing.Upper;
    this.txtLicensePart3.Properties.MaxLength = 8;
    this.txtLicensePart3.Size = new Size(90, 20);
    this.txtLicensePart3.TabIndex = 15;
    this.txtLicensePart3.KeyUp += new KeyEventHandler(this.TxtLicensePart_KeyUp);
    this.txtLicensePart3.Validating += new CancelEventHandler(this.TxtLicensePart3_Validating);
    // txtLicensePart2
    this.txtLicensePart2.Location = new Point(338, 144);
    this.txtLicensePart2.Name = TextResources.dl(-2095349197);
    this.txtLicensePart2.Properties.CharacterCasing = CharacterCasing.Upper;
    this.txtLicensePart2.Properties.MaxLength = 8;
    this.txtLicensePart2.Size = new Size(90, 20);
    this.txtLicensePart2.TabIndex = 14;
    this.txtLicensePart2.KeyUp += new KeyEventHandler(this.TxtLicensePart_KeyUp);
    this.txtLicensePart2.Validating += new CancelEventHandler(this.TxtLicensePart2_Validating);
    // txtLicensePart1
    this.txtLicensePart1.EditValue = string.Empty;
    this.txtLicensePart1.Location = new Point(232, 144);
    this.txtLicensePart1.Name = TextResources.dl(-2095349187);
    this.txtLicensePart1.Properties.CharacterCasing = CharacterCasing.Upper;
    this.txtLicensePart1.Properties.MaxLength = 8;
    this.txtLicensePart1.Size = new Size(90, 20);
    this.txtLicensePart1.TabIndex = 13;
    this.txtLicensePart1.KeyUp += new KeyEventHandler(this.TxtLicensePart_KeyUp);
    this.txtLicensePart1.Validating += new CancelEventHandler(this.TxtLicensePart1_Validating);
    // lblUserName
    this.lblUserName.Location = new Point(89, 108);
    this.lblUserName.Name = TextResources.dl(-2095349201);
    this.lblUserName.Size = new Size(137, 13);
    this.lblUserName.TabIndex = 10;
    this.lblUserName.Text = TextResources.dl(-2095349282);
    // txtUserName
    this.txtUserName.Location = new Point(232, 105);
    this.txtUserName.Name = TextResources.dl(-2095349349);
    this.txtUserName.Size = new Size(408, 20);
    this.txtUserName.TabIndex = 9;
    this.txtUserName.Validating += new CancelEventHandler(this.TxtUserName_Validating);
    // passwordPage
    this.passwordPage.Controls.Add(this.lblPassword);
    this.passwordPage.Controls.Add(this.txtPassword);
    this.passwordPage.DescriptionText = TextResources.dl(-2095349367);
    this.passwordPage.Name = TextResources.dl(-2095349530);
    this.passwordPage.Size = new Size(768, 310);
    this.passwordPage.Text = TextResources.dl(-2095344616);
    // lblPassword
    this.lblPassword.Location = new Point(124, 135);
    this.lblPassword.Name = TextResources.dl(-2095349602);
    this.lblPassword.Size = new Size(123, 13);
    this.lblPassword.TabIndex = 1;
    this.lblPassword.Text = TextResources.dl(-2095349619);
    // txtPassword
    this.txtPassword.EditValue = string.Empty;
    this.txtPassword.Location = new Point(253, 132);
    this.txtPassword.Name = TextResources.dl(-2095349694);
    this.txtPassword.Properties.PasswordChar = '•';
    this.txtPassword.Size = new Size(366, 20);
    this.txtPassword.TabIndex = 0;
    this.txtPassword.Validating += new CancelEventHandler(this.TxtPassword_Validating);
    // errorProvider
    this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
    this.errorProvider.ContainerControl = this;
    this.errorProvider.Icon = (Icon) resources.GetObject(TextResources.dl(-2095349648));
    // LicenseActivationWizard
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(800, 453);
    this.Controls.Add(this.wizardControl);
    this.Font = new Font(TextResources.dl(-2095349649), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
    this.FormBorderStyle = FormBorderStyle.FixedSingle;
    this.Icon = (Icon) resources.GetObject(TextResources.dl(-2095349734));
    this.MaximizeBox = false;
    this.Name = TextResources.dl(-2095349751);
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = TextResources.dl(-2095349702);
    ((ISupportInitialize) this.wizardControl).EndInit();
    this.wizardControl.ResumeLayout(false);
    this.actionPage.ResumeLayout(false);
    ((ISupportInitialize) this.actionRadioGroup.Properties).EndInit();
    this.keySourcePage.ResumeLayout(false);
    ((ISupportInitialize) this.keySourceRadioGroup.Properties).EndInit();
    this.manualActivationPage.ResumeLayout(false);
    this.manualActivationPage.PerformLayout();
    ((ISupportInitialize) this.txtLicenseKey.Properties).EndInit();
    ((ISupportInitialize) this.txtInstallationKey.Properties).EndInit();
    this.licenseDetailsPage.ResumeLayout(false);
    this.licenseDetailsPage.PerformLayout();
    ((ISupportInitialize) this.txtLicensePart4.Properties).EndInit();
    ((ISupportInitialize) this.txtLicensePart3.Properties).EndInit();
    ((ISupportInitialize) this.txtLicensePart2.Properties).EndInit();
    ((ISupportInitialize) this.txtLicensePart1.Properties).EndInit();
    ((ISupportInitialize) this.txtUserName.Properties).EndInit();
    this.passwordPage.ResumeLayout(false);
    this.passwordPage.PerformLayout();
    ((ISupportInitialize) this.txtPassword.Properties).EndInit();
    ((ISupportInitialize) this.errorProvider).EndInit();
    this.ResumeLayout(false);
  }

  private bool ValidatePasswordLength()
  {
    // Eight characters is the minimum, which matches the "more than 7" wording of the error set in
    // TxtPassword_Validating.
    return this.txtPassword.Text.Length >= 8;
  }
}
