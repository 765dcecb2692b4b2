namespace Pellefen.Complex.Licensing.Protocol.Protocol
{
    public enum CommandType
    {
        CloseSession = 0,
        AuthenticationRoundOne = 1,
        AuthenticationRoundTwo = 2,
        DataAccess = 3,
        /// <summary>
        /// This is a keep alive message.
        /// </summary>
        KeepAlive = 255,
        /// <summary>
        /// Numbering resumes at 4 after KeepAlive's 255, and because every value is explicit,
        /// source order does not matter.
        /// </summary>
        KeyActivation = 4,
        BackupRestoreKey = 5,
        RollbackKey = 6
    }
}
