// Matches: the lobby's match rooms (types 2-4 in seed.json, each with a "match" rule) and their seasons.
// A season is one run of a room's match. Sign-up takes the fee at once (a cancel gives it back); then
// the countdown (SP_COMPETITION_WILL_START to the signed-up players); then the rounds: each player sits
// at a table of its own with two bots (the bots signed up first, then new ones) and plays one hand of
// the common table (Table.cs in match mode: match points instead of wealth, a loss capped by the
// points); between rounds the players wait (SP_JOINED_COMPETITION_QUEUE with their rank). After the
// last round all entrants are ranked by points (equal points: who signed up first) and the players get
// their rank's prize (SP_MATCH_RESULT): wealth is credited at once, a prize sent by post waits for the
// player's phone number (CP_SUBMIT_PHONE; the client shows its own tip, the server answers nothing).
// When a season starts: type 2 (full-people) once as many have signed up as the room takes
// (playersToStart; "bots" of them are bots signed up when the season opens); type 3 (cycle) every
// matchTime seconds, the first startIn seconds after the server started; type 4 (timed) once, startIn
// seconds after the server started. A type 3 season opens the next one when it starts, a type 2 season
// when it is over. CP_JOIN on a match room (the countdown's 进入比赛) joins the waiting queue.
// Environment: GAME_MATCH_COUNTDOWN_S (the countdown, default 10), GAME_MATCH_PAUSE_MS (after a hand
// before the wait or the result, and the wait between rounds; default 5000).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using HKGame.Runtime.Network;

namespace GameServer
{
    // "match" of a room in seed.json
    class MatchRule
    {
        public int Fee;                              // in the room's moneyType
        public int Bots;                             // type 2: bots signed up when a season opens
        public int Rounds = 2;                       // one hand a round
        public int Points = 1000;                    // match points of each entrant at the start
        public int StartIn;                          // types 3, 4: seconds from the server's start to the first start
        public string Text1 = "", Text2 = "";        // the match screen's two texts
        public List<Prize> Prizes = new List<Prize>();   // by rank, the first the champion's (at most 3 listed)
    }

    class Prize
    {
        public string Name, Url = "";
        public bool Phone;                           // sent by post: the player gives a phone number
        public byte MoneyType;                       // else credited at once: 2 gold, 3 diamonds
        public int Amount;
    }

    class Entrant
    {
        public int Id, Points, Order;
        public string Nick;
        public byte Sex;
        public byte[] Avatar;
        public Account Account;                      // null for a bot
        public Table Table;                          // where it plays this round
    }

    class Season
    {
        public int Id, Round;
        public Zone Zone;
        public Room Room;
        public byte State = Matches.SIGNUPING;
        public long Start;                           // unix seconds (types 3, 4); 0: when full (type 2)
        public List<Entrant> Entrants = new List<Entrant>();
        public MatchRule Rule { get { return Room.Match; } }
        public Entrant Of(Account a) { return a == null ? null : Entrants.Find(e => e.Account == a); }
        public string Tag { get { return "[MATCH " + Room.Name + " #" + Id + "]"; } }
    }

    static class Matches
    {
        public const ushort CP_REQ_COMPETITION_ROOM_INFO = 2360, CP_SIGNUP = 2364, CP_SIGNUP_CANCEL = 2366, CP_SUBMIT_PHONE = 2368;
        public const ushort SP_COMPETITION_ROOM_INFO = 0x0939, SP_COMPETITION_SIGNUP_RES = 0x093D, SP_SIGNUP_CANCEL_RES = 0x093F;
        public const ushort SP_MATCH_RESULT = 0x0941, SP_SIGNUP_WEALTH_LACK = 0x0943, SP_COMPETITION_WILL_START = 0x107A;
        public const ushort SP_JOINED_COMPETITION_QUEUE = 0x107C, SP_COMPETITION_WIN = 0x107E, SP_COMPETION_NO_WIN = 0x1082;
        public const ushort SP_ALL_COMPETION_SCORE = 0x1084, SP_MATCH_JOIN = 0x108A;
        public const byte SIGNUPING = 1, STOP_SIGNUP = 2, MATCHING = 3, STOPED = 4;   // RoomState

        static readonly int countdown = Program.EnvInt("GAME_MATCH_COUNTDOWN_S", 10);
        static readonly int pause = Program.EnvInt("GAME_MATCH_PAUSE_MS", 5000);
        static readonly int? tableSeed = Environment.GetEnvironmentVariable("GAME_TABLE_SEED") != null ? Program.EnvInt("GAME_TABLE_SEED", 0) : (int?)null;
        static readonly string[] botNames = { "吴一", "郑二", "冯三", "陈四", "褚五", "卫六", "蒋七", "沈八" };
        static readonly Dictionary<Room, Season> open = new Dictionary<Room, Season>();   // the season a room shows
        static readonly List<Season> running = new List<Season>();
        static readonly Dictionary<Account, Prize> owed = new Dictionary<Account, Prize>();   // waiting for a phone number
        static readonly long serverStart = Now;
        static int nextSeason = 1;
        static Timer ticker;

        static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public static void Register()
        {
            foreach (Zone z in State.Seed.Zones) { foreach (Room r in z.Rooms.Where(r => r.Match != null)) { Open(z, r, null); } }
            Server.On(CP_REQ_COMPETITION_ROOM_INFO, (s, p) =>
            {
                Season m = Find(p);
                s.Send(m != null ? Info(m, s.Account) : Tables.Pk(SP_COMPETITION_ROOM_INFO, Err.NOT_FOUND));
            });
            Server.On(CP_SIGNUP, OnSignUp);
            Server.On(CP_SIGNUP_CANCEL, OnCancel);
            Server.On(CP_SUBMIT_PHONE, OnPhone);
            ticker = new Timer(_ => { lock (Server.Lock) { Tick(); } }, null, 500, 500);
        }

        // how many have signed up for the season the room shows (SP_ROOM_INFO_EX)
        public static int Signed(Room room) { return open[room].Entrants.Count; }

        static Season Find(Packet p)
        {
            int zoneId = p.rInt32(), roomId = p.rInt32();
            return open.Values.FirstOrDefault(m => m.Zone.Id == zoneId && m.Room.Id == roomId);
        }

        static void Open(Zone zone, Room room, Season last)
        {
            Season m = new Season { Id = nextSeason++, Zone = zone, Room = room };
            if (room.Type == 3) { m.Start = last != null ? last.Start + room.MatchTime : serverStart + m.Rule.StartIn; }
            if (room.Type == 4) { m.Start = serverStart + m.Rule.StartIn; }
            for (int i = 0; i < m.Rule.Bots; i++) { AddBot(m); }
            room.Time = (int)m.Start;
            open[room] = m;
            Console.WriteLine(m.Tag + " opens" + (m.Start > 0 ? ", starts at " + DateTimeOffset.FromUnixTimeSeconds(m.Start).LocalDateTime.ToString("HH:mm:ss") : ""));
        }

        static Entrant AddBot(Season m)
        {
            int n = m.Entrants.Count(e => e.Account == null);
            Entrant bot = new Entrant { Id = 31000 + n, Nick = botNames[n % botNames.Length], Sex = (byte)(n % 2 == 0 ? 1 : 0) };
            bot.Avatar = State.AvatarBytes(bot.Sex == 1 ? "Avatar_Male_3" : "Avatar_Female_2");
            return Add(m, bot);
        }

        static Entrant Add(Season m, Entrant e)
        {
            e.Points = m.Rule.Points;
            e.Order = m.Entrants.Count == 0 ? 0 : m.Entrants.Max(x => x.Order) + 1;
            m.Entrants.Add(e);
            return e;
        }

        // ------------------------------------------------------------------ the match screen, sign-up

        // SP_COMPETITION_ROOM_INFO as ClientHandle reads it; the last byte: the player plays in a season of the room now
        static Packet Info(Season m, Account a)
        {
            Room room = m.Room;
            Packet r = Tables.Pk(SP_COMPETITION_ROOM_INFO, Err.OK);
            r.w(room.Type);
            r.wStr(room.Name);
            r.w((int)m.Start);
            r.w(room.MoneyType);
            r.w(m.Rule.Fee);
            r.w(room.PlayersToStart);
            r.w(m.Entrants.Count);
            r.w(m.State);
            r.w((byte)(m.Of(a) != null ? 1 : 0));
            List<Prize> prizes = m.Rule.Prizes.Take(3).ToList();
            r.w((byte)prizes.Count);
            foreach (Prize z in prizes)
            {
                r.w((byte)(z.Phone ? 1 : 0));
                r.wStr(z.Name);
                r.wStr(z.Url);
            }
            r.wStr(m.Rule.Text1);
            r.wStr(m.Rule.Text2);
            r.w((int)Now);
            r.w((byte)(running.Any(x => x.Room == room && x.Of(a) != null) ? 1 : 0));
            return r;
        }

        static void OnSignUp(Session s, Packet p)
        {
            Season m = Find(p);
            Account a = s.Account;
            int err = a == null ? Err.USER_NEXIST : m == null ? Err.NOT_FOUND : m.State != SIGNUPING ? Err.MATCH_TIME
                : m.Of(a) != null ? Err.SIGNUPED : Lobby.Wealth(a, m.Room.MoneyType) < m.Rule.Fee ? Err.ENTRYFEE_LACK : Err.OK;
            Console.WriteLine((m != null ? m.Tag : "[MATCH]") + " " + (a != null ? a.Name : "?") + " signs up" + (err == Err.OK ? "" : ": error 0x" + err.ToString("x")));
            if (err == Err.ENTRYFEE_LACK)
            {
                Packet w = Packet.create(SP_SIGNUP_WEALTH_LACK);
                w.w(m.Room.MoneyType);
                s.Send(w);
                return;
            }
            if (err == Err.OK)
            {
                Lobby.SetWealth(a, m.Room.MoneyType, Lobby.Wealth(a, m.Room.MoneyType) - m.Rule.Fee);
                Add(m, new Entrant { Id = a.Id, Nick = a.Nick, Sex = a.Sex, Avatar = a.AvatarRaw, Account = a });
            }
            s.Send(Tables.Pk(SP_COMPETITION_SIGNUP_RES, err));
            if (err == Err.OK && m.Room.Type == 2 && m.Entrants.Count >= m.Room.PlayersToStart) { Countdown(m); }
        }

        static void OnCancel(Session s, Packet p)
        {
            Season m = Find(p);
            Account a = s.Account;
            Entrant e = m != null ? m.Of(a) : null;
            int err = a == null ? Err.USER_NEXIST : m == null ? Err.NOT_FOUND : e == null ? Err.MATCH_NOT_SIGNUP
                : m.State != SIGNUPING ? Err.MATCH_TIME : Err.OK;
            Console.WriteLine((m != null ? m.Tag : "[MATCH]") + " " + (a != null ? a.Name : "?") + " cancels" + (err == Err.OK ? "" : ": error 0x" + err.ToString("x")));
            if (err == Err.OK)
            {
                m.Entrants.Remove(e);
                Lobby.SetWealth(a, m.Room.MoneyType, Lobby.Wealth(a, m.Room.MoneyType) + m.Rule.Fee);
            }
            s.Send(Tables.Pk(SP_SIGNUP_CANCEL_RES, err));
        }

        // CP_JOIN on a match room (Table.cs): a signed-up player waits in the queue for its next table
        public static void Enter(Session s, Room room)
        {
            Season m = running.Concat(open.Values).FirstOrDefault(x => x.Room == room && x.Of(s.Account) != null && x.State != STOPED);
            Console.WriteLine("[MATCH] " + (s.Account != null ? s.Account.Name : "?") + " enters " + room.Name + (m == null ? ": not signed up" : ""));
            if (m == null) { s.Send(Tables.Pk(Tables.SP_JOIN, Err.MATCH_CONDITION)); return; }
            if (m.Of(s.Account).Table == null) { s.Send(Queue(m, m.Of(s.Account))); }
        }

        // ------------------------------------------------------------------ countdown, rounds

        // the seasons of the time types start at their time, if anybody signed up
        static void Tick()
        {
            foreach (Season m in running.ToList())
            {
                // a table its player left before the deal is closed (Table.Leave): no hand, no points
                foreach (Table t in m.Entrants.Select(e => e.Table).Where(t => t != null && t.Gone).Distinct().ToList()) { HandEnded(t, new int[3]); }
            }
            foreach (Season m in open.Values.ToList())
            {
                if (m.State != SIGNUPING || m.Start == 0 || Now < m.Start - countdown) { continue; }
                if (m.Entrants.Any(e => e.Account != null)) { Countdown(m); }
                else if (m.Room.Type == 3) { Open(m.Zone, m.Room, m); }
                else { m.State = STOPED; Console.WriteLine(m.Tag + " nobody signed up"); }
            }
        }

        static void Countdown(Season m)
        {
            m.State = STOP_SIGNUP;
            int secs = m.Start > 0 ? (int)Math.Max(0, m.Start - Now) : countdown;
            Console.WriteLine(m.Tag + " starts in " + secs + " s: " + string.Join(", ", m.Entrants.Select(e => e.Nick)));
            foreach (Entrant e in m.Entrants) { Send(e, () => Tables.Pk(SP_COMPETITION_WILL_START, secs, m.Zone.Id, m.Room.Id)); }
            After(secs * 1000, () =>
            {
                m.State = MATCHING;
                running.Add(m);
                if (m.Room.Type == 3) { Open(m.Zone, m.Room, m); }
                NextRound(m);
            });
        }

        // every player at a table with two bots
        static void NextRound(Season m)
        {
            m.Round++;
            Queue<Entrant> bots = new Queue<Entrant>(m.Entrants.Where(e => e.Account == null));
            foreach (Entrant e in m.Entrants.Where(e => e.Account != null).ToList())
            {
                Entrant[] three = { e, bots.Count > 0 ? bots.Dequeue() : AddBot(m), bots.Count > 0 ? bots.Dequeue() : AddBot(m) };
                Sit(m, three);
            }
        }

        static void Sit(Season m, Entrant[] three)
        {
            Account a = three[0].Account;
            if (a.Session != null) { Tables.Leave(a.Session); }
            Table t = new Table { Zone = m.Zone, Room = m.Room, Season = m, Rng = tableSeed.HasValue ? new Random(tableSeed.Value + a.Id + m.Round) : new Random() };
            t.Banker = t.Rng.Next(3);
            int stp = t.Rng.Next(3);
            for (int i = 0; i < 3; i++)
            {
                Entrant e = three[i];
                e.Table = t;
                t.Seats[(stp + i) % 3] = new Seat { Stp = (stp + i) % 3, Id = e.Id, Nick = e.Nick, Sex = e.Sex, Avatar = e.Avatar, Account = e.Account, Session = e.Account != null ? e.Account.Session : null, Ready = true };
            }
            Tables.tables.Add(t);
            Console.WriteLine(m.Tag + " round " + m.Round + " " + t.Tag + ": " + string.Join(", ", three.Select(e => e.Nick + " " + e.Points)));
            Send(three[0], () =>
            {
                Packet r = Tables.Pk(SP_MATCH_JOIN, Err.OK, a.Id, m.Zone.Id, m.Room.Id);
                r.w((byte)3);
                foreach (Seat x in t.Seats) { r.w((byte)1); Tables.WritePlayer(r, x); }
                return r;
            });
            Send(three[0], () =>
            {
                Packet r = Packet.create(SP_ALL_COMPETION_SCORE);
                r.w((byte)3);
                foreach (Seat x in t.Seats) { r.w(x.Id); r.w(Points(t, x)); }
                return r;
            });
            Tables.StartWhenReady(t);
        }

        public static int Points(Table t, Seat x) { return t.Season.Entrants.Find(e => e.Id == x.Id).Points; }

        // the end of a hand at a match table (Table.EndHand): the points, then the wait or the result
        public static void HandEnded(Table t, int[] grade)
        {
            Season m = t.Season;
            t.Gone = true;
            Tables.tables.Remove(t);
            List<Entrant> three = m.Entrants.Where(e => e.Table == t).ToList();
            foreach (Entrant e in three)
            {
                Seat x = t.Seats.FirstOrDefault(y => y != null && y.Id == e.Id);
                e.Points += x != null ? grade[x.Stp] : 0;
                e.Table = null;
            }
            Console.WriteLine(m.Tag + " round " + m.Round + " " + t.Tag + " over: " + string.Join(", ", three.Select(e => e.Nick + " " + e.Points)));
            if (m.Entrants.Any(e => e.Table != null)) { return; }
            After(pause, () =>
            {
                if (m.Round >= m.Rule.Rounds) { Finish(m); return; }
                foreach (Entrant e in m.Entrants) { Send(e, () => Queue(m, e)); }
                After(pause, () => NextRound(m));
            });
        }

        // ------------------------------------------------------------------ ranking, prizes

        // by points, equal points: who signed up first
        public static List<Entrant> Ranking(IEnumerable<Entrant> entrants) { return entrants.OrderByDescending(e => e.Points).ThenBy(e => e.Order).ToList(); }

        public static Prize PrizeOf(MatchRule rule, int rank) { return rank <= rule.Prizes.Count ? rule.Prizes[rank - 1] : null; }

        static void Finish(Season m)
        {
            m.State = STOPED;
            running.Remove(m);
            m.Room.MatchPlayers += m.Entrants.Count;
            List<Entrant> ranked = Ranking(m.Entrants);
            Console.WriteLine(m.Tag + " over: " + string.Join(", ", ranked.Select(e => e.Nick + " " + e.Points)));
            for (int i = 0; i < ranked.Count; i++)
            {
                Entrant e = ranked[i];
                Prize z = PrizeOf(m.Rule, i + 1);
                if (e.Account == null) { continue; }
                if (z != null && z.Phone) { owed[e.Account] = z; }
                if (z != null && !z.Phone) { Lobby.SetWealth(e.Account, z.MoneyType, Lobby.Wealth(e.Account, z.MoneyType) + z.Amount); }
                Console.WriteLine(m.Tag + " " + e.Nick + " ranks " + (i + 1) + (z != null ? ", prize " + z.Name : ""));
                int rank = i + 1;
                Send(e, () =>
                {
                    Packet r = Tables.Pk(SP_MATCH_RESULT, rank, e.Points, (byte)(z != null && z.Phone ? 1 : 0));
                    r.wStr(z != null ? z.Name : "");
                    r.w((byte)0);      // the match goes on for the player: no
                    return r;
                });
            }
            if (m.Room.Type == 2) { Open(m.Zone, m.Room, m); }
        }

        // the phone number for a prize sent by post
        static void OnPhone(Session s, Packet p)
        {
            string phone = p.rStr();
            Prize z;
            if (s.Account == null || !owed.TryGetValue(s.Account, out z)) { Console.WriteLine("[MATCH] phone " + phone + ": no prize waiting"); return; }
            owed.Remove(s.Account);
            Console.WriteLine("[MATCH] " + s.Account.Name + " gets " + z.Name + " at phone " + phone);
        }

        // ------------------------------------------------------------------ sending, timers

        static Packet Queue(Season m, Entrant e)
        {
            int rank = m.Round == 0 ? 0 : Ranking(m.Entrants).IndexOf(e) + 1;
            return Tables.Pk(SP_JOINED_COMPETITION_QUEUE, m.Zone.Id, m.Room.Id, m.Entrants.Count(x => x.Table == null), rank);
        }

        // to a player that is online (the packet is made only then)
        static void Send(Entrant e, Func<Packet> make)
        {
            if (e.Account != null && e.Account.Session != null) { e.Account.Session.Send(make()); }
        }

        static void After(int ms, Action act)
        {
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (Server.Lock)
                {
                    try { act(); }
                    catch (Exception e) { Console.WriteLine("[MATCH] failed: " + e); }
                }
            });
        }
    }
}
