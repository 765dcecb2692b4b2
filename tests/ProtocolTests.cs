/*
 * Checks the client protocol listener against a separate server process started on a free loopback
 * port. The server prints a line containing "listening" when it is ready, then one line for each
 * request it refuses. The tests read its standard output in step with each call. Every key request
 * is expected to come back with LicenseNumberNotFound and no licence.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Pellefen.Complex.Licensing.Protocol;
using Pellefen.Complex.Licensing.Protocol.Types;
using Xunit;
using ClientPackages = Pellefen.Complex.Licensing.Protocol.Packages.Client;

public class ProtocolTests
{
    /// <summary>
    /// Binding to port 0 lets the system pick a free port, which is then released for the server;
    /// another process could take it in between.
    /// </summary>
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Starts the licence-server stand-in and waits until it listens.</summary>
    private static Process StartServer(int port)
    {
        var info = new ProcessStartInfo("mono", "LicenseServer.exe " + port) { UseShellExecute = false, RedirectStandardOutput = true };
        Process server = Process.Start(info);
        // Blocks until the server's first output line, so Connect never runs before the server is
        // listening.
        Assert.Contains("listening", server.StandardOutput.ReadLine());
        return server;
    }

    [Fact]
    public void ConnectReachesTheServerAndThrowsWithNothingListening()
    {
        int port = FreePort();
        var listener = new ProtocolListener { Server = "127.0.0.1", Port = port };
        // With nothing on the port, Connect must throw a SocketException and the state must not
        // become Connected.
        Assert.ThrowsAny<SocketException>(() => listener.Connect());
        Assert.NotEqual(ProtocolListener.ConnectedState.Connected, listener.ConnectionState);

        Process server = StartServer(port);
        try
        {
            listener.Connect();
            Assert.Equal(ProtocolListener.ConnectedState.Connected, listener.ConnectionState);
        }
        finally
        {
            // The server is killed in finally, so a failed assertion never leaves it running.
            server.Kill();
        }
    }

    [Fact]
    public void EveryKeyRequestReachesTheServerAndIsRefused()
    {
        int port = FreePort();
        Process server = StartServer(port);
        try
        {
            var listener = new ProtocolListener { Server = "127.0.0.1", Port = port };
            listener.Connect();
            var package = new ClientPackages.KeyActivationPackage { Username = "anna", InstallationKey = "payload==", Key = Guid.NewGuid() };

            var activation = listener.ActivateKey(package);
            Assert.Equal(ErrorCode.LicenseNumberNotFound, activation.Error);
            Assert.Null(activation.License);
            // The server echoes the username, key and installation key, which shows that every
            // field reached it unchanged.
            Assert.Equal("KeyActivation user=anna key=" + package.Key + " installationKey=payload==: refused", server.StandardOutput.ReadLine());

            var restore = listener.BackupRestoreKey(package);
            Assert.Equal(ErrorCode.LicenseNumberNotFound, restore.Error);
            Assert.Null(restore.License);
            Assert.StartsWith("BackupRestoreKey user=anna key=" + package.Key, server.StandardOutput.ReadLine());

            // A rollback carries no installation key, so its line is checked only up to the key.
            var rollback = listener.RollbackKey(new ClientPackages.KeyRollbackPackage { Username = "bob", Key = package.Key });
            Assert.Equal(ErrorCode.LicenseNumberNotFound, rollback.Error);
            Assert.StartsWith("RollbackKey user=bob key=" + package.Key, server.StandardOutput.ReadLine());
        }
        finally
        {
            server.Kill();
        }
    }
}
