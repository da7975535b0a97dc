using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests;

// Starts the server stand-in once for the tests, and runs the console player against it
// with typed commands, the way a person uses the program here.
public sealed class ServerFixture : IDisposable
{
    public readonly int TcpPort = FreePort(), HttpPort = FreePort();
    readonly Process server;

    public ServerFixture()
    {
        var psi = Start("GameServer.dll");
        psi.Environment["GAME_SERVER_PORT"] = TcpPort.ToString();
        psi.Environment["GAME_HTTP_PORT"] = HttpPort.ToString();
        server = Process.Start(psi);
        string line;
        while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("[START]")) { }
        Assert.NotNull(line);
        Task.Run(() => { while (server.StandardOutput.ReadLine() != null) { } });
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static ProcessStartInfo Start(string dll)
    {
        var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        return psi;
    }

    // Runs the player with one command a line; returns what it printed. A fresh data dir
    // (PlayerPrefs) unless one is given, so a test can start the program twice on the same phone.
    public string Play(string commands, string dataDir = null)
    {
        var psi = Start("Player.dll");
        psi.Environment["GAME_SERVER_PORT"] = TcpPort.ToString();
        psi.Environment["HTTP_PROXY"] = "http://127.0.0.1:" + HttpPort;
        psi.Environment["GAME_DATA_DIR"] = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        Assert.True(p.WaitForExit(120_000), "player did not quit");
        return output;
    }

    public void Dispose()
    {
        try { server.Kill(); } catch (InvalidOperationException) { }
        server.Dispose();
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }
