/*
 * Result codes as integers: -1 for an internal error, with every later member numbered implicitly
 * from 0 up to 13.
 */
namespace Pellefen.Complex.Licensing.Protocol.Types
{
    public enum ErrorCode
    {
        InternalError = -1,
        /// <summary>
        /// Follows InternalError at -1, so Ok is 0 and TooManyRollbacks is 7.
        /// </summary>
        Ok,
        /// <summary>
        /// Inserting a member here shifts the value of every member after it.
        /// </summary>
        UsernameNotFound,
        CustomerNotFound,
        ActivationKeyNotFound,
        TooManyDifferences,
        TooManyRestores,
        Blocked,
        TooManyRollbacks,
        UnknownErrorCode,
        Maintenance,
        WrongActivationKey,
        WrongUsernameOrPassword,
        LicenseNumberNotFound,
        LicenseAlreadyRegistered,
        /// <summary>
        /// Aliases share values 0 and 1 with Ok and UsernameNotFound, so converting these values
        /// back to text may give either name.
        /// </summary>
        Success = Ok,
        UserNotFound = UsernameNotFound
    }
}
