/// <summary>
/// The action radio group's indexes, cast to the ActionMode of the same number.
/// </summary>
public enum LicenseAction
{
    Activation = 0,
    Upgrade = 1,
    BackupRestore = 2,
    Rollback = 3
}
