namespace Pellefen.Complex.Licensing.EventLogUtil
{
    /// <summary>
    /// Event ID to capture
    /// </summary>
    public enum LicenseEventIDType
    {
        /// <summary>
        /// To capture any registration details
        /// </summary>
        Registration = 1,
        /// <summary>
        /// To capture any Information details - Activation/License updation information
        /// </summary>
        Information = 2,
        /// <summary>
        /// To capture any Rollback task initiated
        /// </summary>
        Rollback = 3
    }
}
