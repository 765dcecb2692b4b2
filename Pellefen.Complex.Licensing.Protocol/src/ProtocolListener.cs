using System.IO;
using System.Net.Sockets;
using Pellefen.Complex.Licensing.Protocol.Protocol;
using Pellefen.Complex.Licensing.Protocol.Types;
using ClientPackages = Pellefen.Complex.Licensing.Protocol.Packages.Client;
using ServerPackages = Pellefen.Complex.Licensing.Protocol.Packages.Server;

namespace Pellefen.Complex.Licensing.Protocol
{
    /// <summary>
    /// Client of the licensing server. Over one TCP connection each call sends its command as one
    /// byte, then its package's fields (strings as BinaryWriter writes them, the key as its 16
    /// bytes); the server answers with the error code as an int and, for a key activation, a flag
    /// and the license when the flag is set.
    /// </summary>
    public sealed class ProtocolListener
    {
        public enum ConnectedState
        {
            Disconnected,
            Connected
        }

        private BinaryReader reader;
        private BinaryWriter writer;

        public string Server { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public ConnectedState ConnectionState { get; private set; }

        /// <summary>
        /// Throws SocketException when nothing listens at Server:Port.
        /// </summary>
        public void Connect()
        {
            NetworkStream stream = new TcpClient(Server, Port).GetStream();
            reader = new BinaryReader(stream);
            writer = new BinaryWriter(stream);
            ConnectionState = ConnectedState.Connected;
        }

        public ServerPackages.KeyActivationPackage ActivateKey(ClientPackages.KeyActivationPackage package)
        {
            return SendKey(CommandType.KeyActivation, package);
        }

        public ServerPackages.KeyActivationPackage BackupRestoreKey(ClientPackages.KeyActivationPackage package)
        {
            return SendKey(CommandType.BackupRestoreKey, package);
        }

        public ServerPackages.KeyRollbackPackage RollbackKey(ClientPackages.KeyRollbackPackage package)
        {
            writer.Write((byte)CommandType.RollbackKey);
            writer.Write(package.Username);
            writer.Write(package.Key.ToByteArray());
            writer.Flush();
            return new ServerPackages.KeyRollbackPackage { Error = (ErrorCode)reader.ReadInt32() };
        }

        private ServerPackages.KeyActivationPackage SendKey(CommandType command, ClientPackages.KeyActivationPackage package)
        {
            writer.Write((byte)command);
            writer.Write(package.Username);
            writer.Write(package.InstallationKey);
            writer.Write(package.Key.ToByteArray());
            writer.Flush();
            var response = new ServerPackages.KeyActivationPackage { Error = (ErrorCode)reader.ReadInt32() };
            if (reader.ReadBoolean())
                response.License = reader.ReadString();
            return response;
        }
    }
}
