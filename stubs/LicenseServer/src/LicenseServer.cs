// Stand-in for the licensing server, which can't be had here. It listens on 127.0.0.1 at the
// port in its first argument (12345, the wizard's default, when none is given), reads each
// request of ProtocolListener in full and, being a licence server's stand-in, always refuses:
// every key activation, backup-restore and rollback gets LicenseNumberNotFound and no license.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Pellefen.Complex.Licensing.Protocol.Protocol;
using Pellefen.Complex.Licensing.Protocol.Types;

internal static class LicenseServer
{
    private static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 12345);
        listener.Start();
        Console.WriteLine("Licence server stand-in listening on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    private static void Serve(TcpClient client)
    {
        using (client)
        using (var reader = new BinaryReader(client.GetStream()))
        using (var writer = new BinaryWriter(client.GetStream()))
        {
            try
            {
                while (true)
                {
                    var command = (CommandType)reader.ReadByte();
                    if (command != CommandType.KeyActivation && command != CommandType.BackupRestoreKey && command != CommandType.RollbackKey)
                        return;
                    string username = reader.ReadString();
                    string installationKey = command == CommandType.RollbackKey ? string.Empty : reader.ReadString();
                    var key = new Guid(reader.ReadBytes(16));
                    Console.WriteLine(command + " user=" + username + " key=" + key + " installationKey=" + installationKey + ": refused");
                    writer.Write((int)ErrorCode.LicenseNumberNotFound);
                    if (command != CommandType.RollbackKey)
                        writer.Write(false);
                    writer.Flush();
                }
            }
            catch (EndOfStreamException)
            {
            }
        }
    }
}
