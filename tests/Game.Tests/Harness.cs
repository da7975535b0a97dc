using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests;

// Starts the server stand-in once for the tests, and runs the console player against it
// with typed commands, the way a person uses the program here.
public sealed class ServerFixture : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS pick a free loopback port. The listener is stopped at once so the server
    /// can bind that port.
    /// </summary>
    public readonly int TcpPort = FreePort(), HttpPort = FreePort();
    Process server;

    public ServerFixture() => StartServer();

    // Starts the server on the fixture's ports (again after StopServer: the ReconnectTests' own server).
    public void StartServer()
    {
        var psi = Start("GameServer.dll");
        psi.Environment["GAME_SERVER_PORT"] = TcpPort.ToString();
        psi.Environment["GAME_HTTP_PORT"] = HttpPort.ToString();
        psi.Environment["GAME_TABLE_SEED"] = "1"; psi.Environment["GAME_BOT_DELAY_MS"] = "100";   // the same deals each run (TableTests)
        psi.Environment["GAME_DROP_WAIT"] = "20";       // a dropped player is waited for 20 s (ReconnectTests)
        psi.Environment["GAME_MATCH_COUNTDOWN_S"] = "3";   // a full match starts 3 s after its last sign-up (MatchTests)
        server = Process.Start(psi);
        string line;
        // The server is ready at its "[START]" line. If output ends first, line is null and the
        // assert fails.
        while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("[START]")) { }
        Assert.NotNull(line);
        // Keep reading the server's output so it never blocks on a full pipe.
        Task.Run(() => { while (server.StandardOutput.ReadLine() != null) { } });
    }

    public void StopServer() { server.Kill(); server.WaitForExit(); }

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
    // "{sms 13900000000}" in a command is the SMS code the phone receives: it is read from the
    // HTTP stand-in once the player has taken the commands before it (the number's next new code).
    // "{stop}" / "{start}" stop and start the server, "{freeze 12}" stops the player's process for 12 s (the
    // phone hangs, its link goes silent), each once the player has taken the commands before it.
    public string Play(string commands, string dataDir = null)
    {
        var psi = Start("Player.dll");
        psi.Environment["GAME_SERVER_PORT"] = TcpPort.ToString();
        psi.Environment["HTTP_PROXY"] = "http://127.0.0.1:" + HttpPort;
        psi.Environment["GAME_DATA_DIR"] = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
        using var p = Process.Start(psi);
        // Stderr is read in the background so a full pipe cannot stall the player.
        var err = p.StandardError.ReadToEndAsync();
        var output = new StringBuilder();
        int taken = 0, sent = 0;
        var reader = Task.Run(() =>
        {
            string l;
            while ((l = p.StandardOutput.ReadLine()) != null)
                lock (output) { output.AppendLine(l); if (l.StartsWith("> ")) taken++; }
        });
        // "quit" is added so the player ends after the last command.
        string[] lines = (commands.Replace("; ", "\n") + "\nquit").Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            var step = Regex.Match(lines[i], @"^\{(stop|start|freeze) ?(\d*)\}$");
            if (step.Success)
            {
                // Step lines are never sent. Before stopping anything, every command sent so far
                // must have been taken.
                Assert.True(SpinWait.SpinUntil(() => { lock (output) return taken >= sent; }, 60_000), "player did not take the commands");
                if (step.Groups[1].Value == "stop") StopServer();
                else if (step.Groups[1].Value == "start") StartServer();
                else { Process.Start("kill", "-STOP " + p.Id).WaitForExit(); Thread.Sleep(int.Parse(step.Groups[2].Value) * 1000); Process.Start("kill", "-CONT " + p.Id).WaitForExit(); }
                continue;
            }
            var sms = Regex.Match(lines[i], @"\{sms (\d+)\}");
            if (sms.Success)
            {
                // The earlier commands (such as the GetCode click) must be taken first, so the
                // code read is the one they asked for.
                Assert.True(SpinWait.SpinUntil(() => { lock (output) return taken >= i; }, 60_000), "player did not take the commands");
                lines[i] = lines[i].Replace(sms.Value, NextSmsCode(sms.Groups[1].Value));
            }
            p.StandardInput.WriteLine(lines[i]);
            sent++;
        }
        p.StandardInput.Close();
        Assert.True(p.WaitForExit(120_000), "player did not quit");
        // Waiting for the reader makes sure all output is in before it is returned.
        reader.Wait();
        return output.ToString();
    }

    // Several players at once, each on its own phone (jobs between two players); their outputs in order.
    public string[] PlayTogether(params string[] commands) => commands.Select(c => Task.Run(() => Play(c))).ToArray().Select(t => t.Result).ToArray();

    readonly Dictionary<string, string> smsRead = new();

    // The phone: the last code the SMS stand-in sent to the number, waiting for one not read before.
    string NextSmsCode(string mobile)
    {
        using var http = new HttpClient();
        var until = DateTime.Now.AddSeconds(10);
        while (DateTime.Now < until)
        {
            var r = http.GetAsync("http://127.0.0.1:" + HttpPort + "/sms/last?mobile=" + mobile).Result;
            string code = r.Content.ReadAsStringAsync().Result;
            // A code equal to the last one read for the number counts as not yet sent. The loop
            // polls every 100 ms for 10 s, then throws.
            if (r.IsSuccessStatusCode && (!smsRead.TryGetValue(mobile, out var seen) || seen != code))
                return smsRead[mobile] = code;
            Thread.Sleep(100);
        }
        throw new TimeoutException("no SMS code sent to " + mobile);
    }

    public void Dispose()
    {
        // By now the server may already have ended, e.g. after StopServer.
        try { server.Kill(); } catch (InvalidOperationException) { }
        server.Dispose();
    }
}

/// <summary>
/// All classes in the "server" collection share one server, and xUnit does not run them in parallel
/// with each other.
/// </summary>
[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }
