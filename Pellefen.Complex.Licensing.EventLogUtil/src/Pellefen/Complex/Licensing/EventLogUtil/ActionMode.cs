/*
 * Lists the four activation actions, numbered zero to three.
 */
namespace Pellefen.Complex.Licensing.EventLogUtil
{
    public enum ActionMode
    {
        NewActivation = 0,
        UpdateActivation = 1,
        BackupRestoreActivation = 2,
        Rollback = 3
    }
}
