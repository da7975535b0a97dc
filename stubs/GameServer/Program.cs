// Stand-in for the game's server and its web services (贰柒拾 client, not part of the game).
//
// TCP on 127.0.0.1 speaks the client's opcodes (src/Message/SeverSend.cs -> server,
// server -> ClientHandle.cs) in the project's own framing (the linked Packet.cs). Each area of
// the game has its own file that registers its opcodes (Account.cs, later Lobby.cs, Table.cs, ...).
// HTTP on 127.0.0.1 stands in for the web hosts the client calls (gm.game-service.example,
// downloads.example, upload.example, ...): the client reaches it through the standard proxy
// variable (HTTP_PROXY=http://127.0.0.1:8890), requests are routed by path, the host is ignored.
// State is kept in memory, seeded from seed.json beside the program.
//
// Environment:
//   GAME_SERVER_PORT  TCP port of the game server       (default 8889)
//   GAME_HTTP_PORT    port of the HTTP stand-in          (default 8890)
//   GAME_SEED         seed file                          (default seed.json beside the program)
//   GAME_TABLE_SEED   same deals every run (Table.cs)    (default: shuffled anew)
//   GAME_BOT_DELAY_MS how long a bot thinks (Table.cs)   (default 400)
//   GAME_DROP_WAIT    seconds a dropped player is waited for (Table.cs) (default 30)
//   GAME_MATCH_COUNTDOWN_S, GAME_MATCH_PAUSE_MS  match timings (Match.cs)
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int tcpPort = EnvInt("GAME_SERVER_PORT", 8889);
            int httpPort = EnvInt("GAME_HTTP_PORT", 8890);
            string seedPath = Environment.GetEnvironmentVariable("GAME_SEED");
            if (string.IsNullOrEmpty(seedPath)) { seedPath = Path.Combine(AppContext.BaseDirectory, "seed.json"); }

            try { State.Load(seedPath); }
            catch (Exception e) { Console.WriteLine("[SEED] cannot read " + seedPath + ": " + e.Message); return 1; }

            // areas: each registers its opcodes and routes
            Accounts.Register();
            Notices.Register();
            Lobby.Register();
            Downloads.Register();
            Sms.Register();
            Tables.Register();
            Friends.Register();
            Mail.Register();
            Feedback.Register();
            Ranking.Register();
            Shop.Register();
            CheckIn.Register();
            Subsidy.Register();
            Profile.Register();
            Matches.Register();

            try { Server.Start(tcpPort); Http.Start(httpPort); }
            catch (Exception e) { Console.WriteLine("[START] cannot listen: " + e.Message); return 1; }
            Console.WriteLine("[START] game server 127.0.0.1:" + tcpPort + ", http 127.0.0.1:" + httpPort + ", seed " + seedPath);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        internal static int EnvInt(string name, int def)
        {
            int v;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : def;
        }
    }
}
