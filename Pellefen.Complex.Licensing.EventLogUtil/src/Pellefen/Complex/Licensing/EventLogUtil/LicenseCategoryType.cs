namespace Pellefen.Complex.Licensing.EventLogUtil
{
    /// <summary>
    /// Category to capture
    /// </summary>
    public enum LicenseCategoryType
    {
        /// <summary>
        /// To capture install GUID details
        /// </summary>
        InstallGUID = 1,
        /// <summary>
        /// To capture Activation/License Info details 
        /// </summary>
        LicenseInfo = 2
    }
}
