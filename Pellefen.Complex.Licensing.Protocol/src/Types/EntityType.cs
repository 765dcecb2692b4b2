/*
 * Lists the kinds of licensing entities; members take implicit values from zero in declaration
 * order.
 */
namespace Pellefen.Complex.Licensing.Protocol.Types
{
    public enum EntityType
    {
        /// <summary>
        /// Value 0; inserting or reordering members changes every later value.
        /// </summary>
        ServerSide,
        Login,
        Worker,
        Invoice,
        Customer,
        AdditionalLicenseInfo,
        ActivationKey,
        UniversalLicenseInfo,
        ActivationInformation,
        Device
    }
}
