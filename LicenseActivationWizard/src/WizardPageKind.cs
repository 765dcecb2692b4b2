/// <summary>
/// The wizard's pages, as PageId names them.
/// </summary>
public enum WizardPageKind
{
    Welcome,
    ActionSelection,
    LicenseDetails,
    KeySourceSelection,
    Password,
    ManualActivation,
    Completion,
    Processing
}
