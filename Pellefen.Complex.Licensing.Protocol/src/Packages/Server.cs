using Pellefen.Complex.Licensing.Protocol.Types;

namespace Pellefen.Complex.Licensing.Protocol.Packages.Server
{
    public class KeyActivationPackage
    {
        public ErrorCode Error { get; set; }

        /// <summary>
        /// Null when the server sends no license.
        /// </summary>
        public string License { get; set; }
    }

    public class KeyRollbackPackage
    {
        public ErrorCode Error { get; set; }
    }
}
