/*
 * Data carriers a client fills for key requests: an activation carries the username, the
 * installation key and the licence Guid, while a rollback carries only the username and the Guid.
 */
using System;

namespace Pellefen.Complex.Licensing.Protocol.Packages.Client
{
    public class KeyActivationPackage
    {
        public string Username { get; set; }
        public string InstallationKey { get; set; }
        public Guid Key { get; set; }
    }

    public class KeyRollbackPackage
    {
        public string Username { get; set; }
        public Guid Key { get; set; }
    }
}
