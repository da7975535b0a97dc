// The card table of a common room: the player sits down, two bot players join, everybody gets
// ready, then hands of 贰柒拾 are played. Cards as the client's ids: 1-10 small (一..十), 11-20 big
// (壹..拾), four of each, 80 in all. The banker gets 21, the others 20; 19 stay to be flipped.
//
// A hand: the banker puts a card. Whenever a card is put or flipped, the seats are asked in turn:
// hu (胡) to whoever's hand wins with it, then kai (开, automatic) for a seat holding three of it
// (in hand or shown after a pair), else pair (对) to a seat holding two of it, and chi (吃) to the
// next seat (a put) or the flipper (a flip). Whoever takes the card puts one next; if nobody takes
// it, the next seat flips one from the deck. No cards left: no winner (荒庄).
// Rules the client shares: a kan (3 or 4 of a kind in the hand) is never put or split; after a chi,
// the option's limit cards can't be put; a chi whose card is still held once more also lays that
// copy out with two more cards (摆牌). A hand wins when it splits into AAAA, AAA, 2-7-10, ABC and
// Aaa groups with at most one pair, and its hu (counted as HushuSystem counts them, HushuSystem.cs) is at
// least MinHu. Bots, and the server for a player in trusteeship (switched on by the player, or by
// the server once the player lets Wait seconds pass), take every hu, pair and chi and put the card
// least tied to the rest of the hand. Scores: see DoWin.
//
// Two players: one who joins a room where a table waits for its hand takes a bot's seat there (the bot
// comes back when a player leaves). A player whose link closes in a hand (or stays silent Silent
// seconds: the client sends a heartbeat every 2 s at the table) is dropped: the others get
// SP_USR_DISCONNECT and wait GAME_DROP_WAIT seconds for it, then SP_GAME_INTERRUPT; its seat gets its
// Wait seconds to act, then the server plays it. When it logs in again, CP_CHECK_NEED_TO_REC brings it
// back: SP_RECONNECT_DATA (Client.ReStartGame), the others SP_USR_RECONNECT, and its turn or offer again.
//
// Every answer is written in the order and widths ClientHandle's Handle_SP_... reads it.
// Environment: GAME_TABLE_SEED (the same deals every run: a table's seats, banker and shuffles come
// from this number plus the player's account id),
// GAME_BOT_DELAY_MS (pause before a bot or the server acts, default 400),
// GAME_DROP_WAIT (seconds the others wait for a dropped player, default 30).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HKGame.Runtime.Network;

namespace GameServer
{
    class Seat
    {
        public int Stp, Id;
        public string Nick;
        public byte Sex;
        public byte[] Avatar;
        public Account Account;              // null for a bot
        public Session Session;              // null for a bot, or once the player has left / dropped
        public bool Ready, Trustee, Fled;
        public int Kai;
        public List<int> Hand = new List<int>();
        public List<List<int>> Shown = new List<List<int>>();   // pairs, chis, kais laid out
        public List<int> Limit = new List<int>();               // not to be put this turn (after a chi)
        public List<int> Out = new List<int>();                 // cards it put or flipped that nobody took
        public bool Dropped;                                    // its link closed in a hand: waited for until Back
        public DateTime Back;
        public DateTime Since = DateTime.Now;                   // sat down or came back (the silent-link watch counts from then)
        public bool Auto { get { return Session == null || Trustee; } }
    }

    class Chi { public int A, B; public List<int[]> Bai = new List<int[]>(); public List<int> Lim = new List<int>(); }

    class Win { public int[] Group; public int Hu; }

    // One seat asked about the card on the table.
    class Offer { public Seat Seat; public Win Win; public bool Pair; public List<Chi> Chi = new List<Chi>(); }

    class Table
    {
        static int nextId = 1;
        public int Id = nextId++;
        public Zone Zone;
        public Room Room;
        public Seat[] Seats = new Seat[3];
        public Random Rng;
        public bool Playing, Gone;
        public int Banker, Step;             // Step changes with every decision: older timers do nothing
        public List<int> Deck = new List<int>();
        public int Card;                     // the card on the table, put or flipped by From
        public Seat From;
        public bool Flop;
        public Seat Turn;                    // must put a card
        public Offer Asked;                  // must answer about Card
        public Seat KaiSeat;
        public Queue<Offer> Offers = new Queue<Offer>();
        public Season Season;                // a match table (Match.cs); null in a common room
        public string Tag { get { return "[TABLE " + Id + "]"; } }
        public IEnumerable<Seat> Players { get { return Seats.Where(x => x != null && x.Session != null); } }
        public Seat Next(Seat s) { return Seats[(s.Stp + 1) % 3]; }
    }

    static class Tables
    {
        public const ushort CP_JOIN = 4097, CP_QUIT = 4099, CP_READY = 4101, CP_PAIR = 4177, CP_TRIGEMINY = 4179;
        public const ushort CP_PUT = 4181, CP_PASS = 4183, CP_WIN = 4185, CP_TRUSTEESHIP = 4187, CP_QUIT_TRUSTEESHIP = 4189;
        public const ushort CP_DESK_MESSAGE = 4193;
        public const ushort SP_JOIN = 0x1002, SP_READY = 0x1006, SP_OTHER_USER = 0x1008, SP_BANKER = 0x100a, SP_INIT_DATA = 0x100c;
        public const ushort SP_PAIR = 0x1050, SP_TRIGEMINY = 0x1052, SP_WIN = 0x1054, SP_OTHER_PAIR = 0x1056, SP_TERNATE = 0x1058;
        public const ushort SP_OTHER_TRIGEMINY = 0x105A, SP_OTHER_PUT = 0x105C, SP_FLOP = 0x105E, SP_OTHER_WIN = 0x1060;
        public const ushort SP_ALLCARD = 0x1062, SP_NO_WIN = 0x1064, SP_PUT = 0x1066, SP_WAIT = 0x1068, SP_ILLEGAL = 0x106A;
        public const ushort SP_TRUSTEESHIP = 0x106C, SP_QUIT_TRUSTEESHIP = 0x106E, SP_DESK_MESSAGE = 0x1078;
        public const ushort SP_PUT_RESPONSE = 0x108E, SP_OTHER_PASS = 0x1091, SP_TRIGEMINY_RESPONSE = 0x1093, SP_PAIR_RESPONSE = 0x1095;
        public const ushort SP_QUIT = 0x1004, SP_USR_DISCONNECT = 0x1070, SP_USR_RECONNECT = 0x1072, SP_RECONNECT_DATA = 0x1074, SP_GAME_INTERRUPT = 0x1076;

        public const int Wait = 20;          // seconds a player has to act (SP_INIT_DATA: the client's timer)
        public const int MinHu = 10;
        static readonly string[] botNames = { "赵六", "钱七", "孙八", "周九" };
        internal static readonly List<Table> tables = new List<Table>();
        static readonly int? seed = Env("GAME_TABLE_SEED");
        static readonly int botDelay = Env("GAME_BOT_DELAY_MS") ?? 400;
        static readonly int dropWait = Env("GAME_DROP_WAIT") ?? 30;   // seconds the others wait for a dropped player
        const int Silent = 10;
        static System.Threading.Timer watch;

        static int? Env(string name)
        {
            int v;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : (int?)null;
        }

        public static void Register()
        {
            Server.On(CP_JOIN, OnJoin);
            Server.On(CP_QUIT, (s, p) => Leave(s));
            Server.On(CP_READY, OnReady);
            Server.On(CP_PUT, OnPut);
            Server.On(CP_PASS, (s, p) => Answer(s, o => true, t => { ToAll(t, Pk(SP_OTHER_PASS, t.Asked.Seat.Id), t.Asked.Seat); Next(t); }));
            Server.On(CP_PAIR, (s, p) => Answer(s, o => o.Pair, DoPair));
            Server.On(CP_WIN, (s, p) => Answer(s, o => o.Win != null, DoWin));
            Server.On(CP_TRIGEMINY, OnChi);
            Server.On(CP_TRUSTEESHIP, (s, p) => SetTrustee(s, true));
            Server.On(CP_QUIT_TRUSTEESHIP, (s, p) => SetTrustee(s, false));
            Server.On(CP_DESK_MESSAGE, (s, p) =>
            {
                Table t = Find(s);
                if (t != null) { Packet r = Pk(SP_DESK_MESSAGE, s.Account.Id); r.wBytes(p.rBytes()); ToAll(t, r); }
            });
            Server.SessionClosed += s => Leave(s, true);
            Server.On(Accounts.CP_CHECK_NEED_TO_REC, (s, p) => Rejoin(s));
            // at the table the client sends a heartbeat every 2 s (Net.HeartBeatFun): a link silent for Silent s is closed, a drop
            watch = new System.Threading.Timer(_ =>
            {
                lock (Server.Lock)
                {
                    foreach (Seat x in tables.SelectMany(t => t.Seats).Where(x => x != null && x.Session != null && (DateTime.Now - (x.Session.LastSeen > x.Since ? x.Session.LastSeen : x.Since)).TotalSeconds > Silent).ToList())
                    {
                        Console.WriteLine(x.Session.Tag + " silent for " + Silent + " s: closed");
                        x.Session.Close();
                    }
                }
            }, null, 1000, 1000);
        }

        static Table Find(Session s) { return tables.Find(t => t.Seats.Any(x => x != null && x.Session == s)); }

        static Seat SeatOf(Table t, Session s) { return t.Seats.First(x => x != null && x.Session == s); }

        // ------------------------------------------------------------------ join, ready, leave

        // AskJoin: game (1), zone, room
        static void OnJoin(Session s, Packet p)
        {
            p.rInt32();
            int zoneId = p.rInt32(), roomId = p.rInt32();
            Account a = s.Account;
            Zone zone = State.Seed.Zones.Find(z => z.Id == zoneId);
            Room room = zone != null ? zone.Rooms.Find(r => r.Id == roomId) : null;
            if (room != null && room.Match != null) { Matches.Enter(s, room); return; }
            int wealth = a == null || room == null ? 0 : Lobby.Wealth(a, room.MoneyType);
            int err = a == null || room == null || room.Type != 1 ? Err.NOT_FOUND
                : wealth < room.Min || (room.Max > 0 && wealth > room.Max) ? Err.TST_LACK_WEALTH : Err.OK;
            Console.WriteLine("[TABLE] " + (a != null ? a.Name : "?") + " joins zone " + zoneId + " room " + roomId + (err == 0 ? "" : ": error 0x" + err.ToString("x")));
            if (err != Err.OK) { s.Send(Pk(SP_JOIN, err)); return; }
            Leave(s);
            // a table of the room waiting for its hand, with a bot or a free seat: the player sits there instead
            Table w = tables.Find(x => x.Room == room && !x.Playing && x.Players.Any() && x.Seats.Any(y => y == null || y.Account == null));
            if (w != null) { SitInstead(w, s); return; }

            Table t = new Table { Zone = zone, Room = room, Rng = seed.HasValue ? new Random(seed.Value + a.Id) : new Random() };
            t.Banker = t.Rng.Next(3);
            Seat me = new Seat { Stp = t.Rng.Next(3), Id = a.Id, Nick = a.Nick, Sex = a.Sex, Avatar = a.AvatarRaw, Account = a, Session = s };
            t.Seats[me.Stp] = me;
            tables.Add(t);
            room.Players.Add(s);

            Packet r = Pk(SP_JOIN, Err.OK, a.Id, zone.Id, room.Id, (byte)1, (byte)0);
            WritePlayer(r, me);
            s.Send(r);
            // the two bots sit down one after the other, ready at once
            for (int i = 1; i <= 2; i++)
            {
                int stp = (me.Stp + i) % 3, k = (a.Id + stp) % botNames.Length;
                Later(t, botDelay * i, () =>
                {
                    if (t.Seats[stp] != null) { return; }
                    Seat bot = new Seat { Stp = stp, Id = 30000 + stp, Nick = botNames[k], Sex = (byte)(k % 2), Ready = true };
                    bot.Avatar = State.AvatarBytes(bot.Sex == 1 ? "Avatar_Male_2" : "Avatar_Female_1");
                    t.Seats[stp] = bot;
                    Packet o = Packet.create(SP_OTHER_USER);
                    WritePlayer(o, bot);
                    ToAll(t, o);
                    ToAll(t, Pk(SP_READY, bot.Id));
                    StartWhenReady(t);
                }, false);
            }
        }

        // seat, id, name, sex, avatar as SP_JOIN / SP_OTHER_USER / SP_INIT_DATA read a player
        internal static void WritePlayer(Packet r, Seat x)
        {
            r.w((byte)x.Stp);
            r.w(x.Id);
            r.wStr(x.Nick);
            r.w(x.Sex);
            r.wBytes(x.Avatar);
        }

        static void OnReady(Session s, Packet p)
        {
            Table t = Find(s);
            if (t == null || t.Playing) { return; }
            Seat me = SeatOf(t, s);
            me.Ready = true;
            ToAll(t, Pk(SP_READY, me.Id));
            foreach (Seat x in t.Seats.Where(x => x != null && x.Account != null && x.Session == null).ToList()) { Refill(t, x); }   // gone in the last hand
            foreach (Seat bot in t.Seats.Where(x => x != null && x.Account == null && !x.Ready))
            {
                bot.Ready = true;
                ToAll(t, Pk(SP_READY, bot.Id));
            }
            StartWhenReady(t);
        }

        internal static void StartWhenReady(Table t)
        {
            if (!t.Playing && t.Seats.All(x => x != null && x.Ready)) { Later(t, 1000, () => Deal(t)); }
        }

        // CP_QUIT, or the connection closed (drop): out of the room; a running hand is played on for the seat,
        // and after a drop the others wait dropWait seconds for the player to log in again (Rejoin)
        internal static void Leave(Session s, bool drop = false)
        {
            Table t = Find(s);
            if (t == null) { return; }
            Seat me = SeatOf(t, s);
            t.Room.Players.Remove(s);
            me.Session = null;
            Console.WriteLine(t.Tag + " " + me.Nick + " leaves" + (t.Playing ? " during the hand" : ""));
            if (t.Playing)
            {
                me.Fled = true;
                if (drop) { Dropped(t, me); }
                if (t.Turn == me || (t.Asked != null && t.Asked.Seat == me)) { t.Step++; Prompt(t); }
            }
            else { Refill(t, me); Close(t); }
        }

        static void Close(Table t)
        {
            if (t.Players.Any()) { return; }
            t.Gone = true;
            tables.Remove(t);
        }

        // a second player in the room takes the seat of a bot (or a free seat) at a table waiting for its hand
        static void SitInstead(Table t, Session s)
        {
            Account a = s.Account;
            Seat old = t.Seats.First(x => x == null || x.Account == null);
            Seat me = new Seat { Stp = old != null ? old.Stp : Array.IndexOf(t.Seats, null), Id = a.Id, Nick = a.Nick, Sex = a.Sex, Avatar = a.AvatarRaw, Account = a, Session = s };
            if (old != null) { ToAll(t, Pk(SP_QUIT, old.Id)); }
            t.Seats[me.Stp] = me;
            t.Room.Players.Add(s);
            Console.WriteLine(t.Tag + " " + me.Nick + " sits down" + (old != null ? " instead of " + old.Nick : ""));
            Packet o = Packet.create(SP_OTHER_USER);
            WritePlayer(o, me);
            ToAll(t, o, me);
            Packet r = Pk(SP_JOIN, Err.OK, a.Id, t.Zone.Id, t.Room.Id, (byte)t.Seats.Count(x => x != null));
            foreach (Seat x in t.Seats.Where(x => x != null)) { r.w((byte)(x.Ready ? 1 : 0)); WritePlayer(r, x); }
            s.Send(r);
        }

        // a player's seat is given up: the others see it go, and a bot sits down while somebody stays
        static void Refill(Table t, Seat gone)
        {
            t.Seats[gone.Stp] = null;
            ToAll(t, Pk(SP_QUIT, gone.Id));
            if (!t.Players.Any()) { return; }
            int k = (t.Players.First().Id + gone.Stp) % botNames.Length;
            Seat bot = new Seat { Stp = gone.Stp, Id = 30000 + gone.Stp, Nick = botNames[k], Sex = (byte)(k % 2), Ready = true };
            bot.Avatar = State.AvatarBytes(bot.Sex == 1 ? "Avatar_Male_2" : "Avatar_Female_1");
            t.Seats[gone.Stp] = bot;
            Packet o = Packet.create(SP_OTHER_USER);
            WritePlayer(o, bot);
            ToAll(t, o);
            ToAll(t, Pk(SP_READY, bot.Id));
            StartWhenReady(t);
        }

        // the link of a player closed in a hand: the others are told how long it is waited for; when that
        // time is over and it is not back, the game is interrupted for them (the server plays the seat on)
        static void Dropped(Table t, Seat me)
        {
            DateTime back = me.Back = DateTime.Now.AddSeconds(dropWait);
            me.Dropped = true;
            ToAll(t, Pk(SP_USR_DISCONNECT, me.Id, (short)dropWait));
            Later(t, dropWait * 1000, () =>
            {
                if (!t.Playing || !t.Seats.Contains(me) || !me.Dropped || me.Back != back) { return; }
                Console.WriteLine(t.Tag + " " + me.Nick + " did not come back: game interrupted");
                ToAll(t, Pk(SP_GAME_INTERRUPT, (byte)1, (byte)0));   // reason 1: a player did not come back; its account offline
            }, false);
        }

        // CP_CHECK_NEED_TO_REC after a login: a player dropped from a running hand comes back to its seat
        static void Rejoin(Session s)
        {
            Table t = tables.Find(x => x.Playing && x.Seats.Any(y => y != null && y.Dropped && y.Account == s.Account));
            if (t == null) { return; }
            Seat me = t.Seats.First(y => y != null && y.Dropped && y.Account == s.Account);
            me.Session = s;
            me.Since = DateTime.Now;
            me.Dropped = me.Fled = false;
            t.Room.Players.Add(s);
            Console.WriteLine(t.Tag + " " + me.Nick + " is back");
            s.Send(ReconnectData(t, me));
            if (me.Trustee) { s.Send(Pk(SP_TRUSTEESHIP, me.Id)); }
            ToAll(t, Pk(SP_USR_RECONNECT, me.Id, (byte)(t.Seats.Any(x => x.Dropped) ? 0 : 1)), me);   // 1: nobody is waited for any more
            if (t.Turn == me || (t.Asked != null && t.Asked.Seat == me)) { t.Step++; Prompt(t); }
            else if (t.Turn != null) { s.Send(Pk(SP_WAIT, t.Turn.Id, (byte)Wait)); }
        }

        // SP_RECONNECT_DATA as Client.ReStartGame reads it: the two other seats, then the player's own; per seat
        // stp, id, name, sex, avatar, the cards it put that nobody took, its groups laid out (kind, hu, cards),
        // seconds it is still waited for (dropped); then the hand, seats' count, seconds to act, money type,
        // 底注, fee, zone, room, banker, the card on the table, whose turn, rounds, cards left to flip
        static Packet ReconnectData(Table t, Seat me)
        {
            Packet r = Packet.create(SP_RECONNECT_DATA);
            foreach (Seat x in new[] { t.Next(me), t.Next(t.Next(me)), me })
            {
                WritePlayer(r, x);
                r.w((byte)x.Out.Count);
                foreach (int c in x.Out) { r.w((byte)c); }
                r.w((byte)x.Shown.Count);
                foreach (List<int> g in x.Shown)
                {
                    int[] cards = g.OrderBy(c => c).ToArray();
                    r.w((byte)Rules.Kind(cards));
                    r.w((ushort)Rules.GroupHu(cards));
                    for (int i = 0; i < 3; i++) { r.w((byte)(cards[0] == cards[2] ? (i == 0 ? cards[0] : 0) : cards[i])); }   // AAA(A) as A 0 0
                }
                r.w((short)(x.Dropped ? Math.Max(1, (int)(x.Back - DateTime.Now).TotalSeconds) : 0));
            }
            r.w((byte)me.Hand.Count);
            foreach (int c in me.Hand) { r.w((byte)c); }
            r.w((byte)3);
            r.w((byte)Wait);
            r.w(t.Room.MoneyType);
            r.w(t.Room.Base);
            r.w(0);                          // table fee
            r.w(t.Zone.Id);
            r.w(t.Room.Id);
            r.w(t.Seats[t.Banker].Id);
            r.w((byte)(t.Asked != null ? t.Card : 0));
            r.w(t.Turn != null ? t.Turn.Id : t.Asked != null ? t.Asked.Seat.Id : 0);
            r.w((byte)0);                    // rounds (圈): none
            r.w((byte)t.Deck.Count);
            return r;
        }

        static void SetTrustee(Session s, bool on)
        {
            Table t = Find(s);
            if (t == null) { return; }
            if (!t.Playing) { s.Send(Pk(SP_ILLEGAL, Err.TST_NO_DEAL)); return; }
            Seat me = SeatOf(t, s);
            if (me.Trustee == on) { return; }
            me.Trustee = on;
            ToAll(t, Pk(on ? SP_TRUSTEESHIP : SP_QUIT_TRUSTEESHIP, me.Id));
            if (t.Turn == me || (t.Asked != null && t.Asked.Seat == me)) { t.Step++; Prompt(t); }
        }

        // ------------------------------------------------------------------ the hand

        static void Deal(Table t)
        {
            if (t.Playing || !t.Seats.All(x => x != null && x.Ready)) { return; }
            t.Playing = true;
            t.Deck = Enumerable.Range(0, 80).Select(i => i % 20 + 1).ToList();
            for (int i = t.Deck.Count - 1; i > 0; i--) { int j = t.Rng.Next(i + 1); int c = t.Deck[i]; t.Deck[i] = t.Deck[j]; t.Deck[j] = c; }
            foreach (Seat x in t.Seats)
            {
                x.Hand.Clear(); x.Shown.Clear(); x.Limit.Clear(); x.Out.Clear();
                x.Kai = 0; x.Trustee = false; x.Fled = false;
            }
            Seat banker = t.Seats[t.Banker];
            for (int i = 0; i < 61; i++) { t.Seats[(t.Banker + i) % 3].Hand.Add(Draw(t)); }
            Console.WriteLine(t.Tag + " deal, banker " + banker.Nick + ": " + string.Join(" | ", t.Seats.Select(x => x.Nick + " " + Cards(x.Hand))));

            Packet r = Packet.create(SP_INIT_DATA);
            r.w((byte)3);
            foreach (Seat x in t.Seats) { WritePlayer(r, x); }
            r.w((byte)0);                    // countdown
            r.w((byte)Wait);                 // seconds to act
            r.w(t.Room.MoneyType);
            r.w(t.Room.Base);                // 底注
            r.w(0);                          // table fee
            r.w((byte)0);                    // rounds (圈): none
            ToAll(t, r);
            ToAll(t, Pk(SP_BANKER, (short)banker.Id));
            foreach (Seat x in t.Players)
            {
                Packet h = Packet.create(SP_ALLCARD);
                h.w((byte)x.Hand.Count);
                foreach (int c in x.Hand) { h.w((byte)c); }
                x.Session.Send(h);
            }
            AskPut(t, banker);
        }

        static int Draw(Table t)
        {
            int c = t.Deck[0];
            t.Deck.RemoveAt(0);
            return c;
        }

        static string Cards(IEnumerable<int> cards) { return string.Join(",", cards.OrderBy(c => c)); }

        static IEnumerable<int> LegalPuts(Seat x)
        {
            return x.Hand.Distinct().Where(c => x.Hand.Count(y => y == c) < 3 && !x.Limit.Contains(c));
        }

        static void AskPut(Table t, Seat x)
        {
            t.Step++;
            t.Asked = null;
            t.Turn = null;
            if (!LegalPuts(x).Any())
            {
                Console.WriteLine(t.Tag + " " + x.Nick + " has nothing to put");
                x.Limit.Clear();
                Flip(t, t.Next(x));
                return;
            }
            t.Turn = x;
            ToAll(t, Pk(SP_WAIT, x.Id, (byte)Wait), x);
            Prompt(t);
        }

        // the seat that must act now: the player is asked (and waited for), a bot or the server acts
        static void Prompt(Table t)
        {
            Seat x = t.Turn ?? t.Asked.Seat;
            if (x.Dropped && !x.Trustee)      // a dropped player has its time to act too, then the server plays for it
            {
                Later(t, Wait * 1000, () => { Console.WriteLine(t.Tag + " " + x.Nick + " did not act in time"); x.Trustee = true; ToAll(t, Pk(SP_TRUSTEESHIP, x.Id)); t.Step++; Prompt(t); });
                return;
            }
            if (x.Auto) { Later(t, botDelay, () => AutoAct(t)); return; }
            if (t.Turn != null) { x.Session.Send(Packet.create(SP_PUT)); }
            else
            {
                Offer o = t.Asked;
                if (o.Win != null) { x.Session.Send(Packet.create(SP_WIN)); }
                if (o.Pair) { x.Session.Send(Packet.create(SP_PAIR)); }
                if (o.Chi.Count > 0)
                {
                    Packet r = Packet.create(SP_TRIGEMINY);
                    r.w((byte)o.Chi.Count);
                    foreach (Chi c in o.Chi)
                    {
                        r.w((byte)c.A); r.w((byte)c.B);
                        r.w((byte)c.Bai.Count);
                        foreach (int[] b in c.Bai) { r.w((byte)b[0]); r.w((byte)b[1]); }
                        r.w((byte)c.Lim.Count);
                        foreach (int l in c.Lim) { r.w((byte)l); }
                    }
                    x.Session.Send(r);
                }
            }
            Later(t, Wait * 1000, () => { Console.WriteLine(t.Tag + " " + x.Nick + " did not act in time"); SetTrustee(x.Session, true); });
        }

        static void AutoAct(Table t)
        {
            if (t.Turn != null)
            {
                Seat x = t.Turn;
                int best = LegalPuts(x).OrderBy(c => Ties(x, c)).ThenByDescending(c => c).First();
                Put(t, x, best);
                return;
            }
            Offer o = t.Asked;
            if (o.Win != null) { DoWin(t); }
            else if (o.Pair) { DoPair(t); }
            else if (o.Chi.Count > 0) { DoChi(t, o.Chi[0], o.Chi[0].Bai.FirstOrDefault()); }
            else { Next(t); }
        }

        // how much a card holds on to the rest of the hand (the bots put the loosest one)
        static int Ties(Seat x, int c)
        {
            int n = 0;
            foreach (int y in x.Hand)
            {
                bool sameSize = Rules.Big(y) == Rules.Big(c);
                n += y == c ? 2 : Rules.Num(y) == Rules.Num(c) || (sameSize && (Math.Abs(y - c) <= 2 || (Tst(y) && Tst(c)))) ? 1 : 0;
            }
            return n;
        }

        static bool Tst(int c) { return Rules.Num(c) == 2 || Rules.Num(c) == 7 || Rules.Num(c) == 10; }

        static void OnPut(Session s, Packet p)
        {
            int card = p.rUInt8();
            Table t = Find(s);
            if (t == null) { return; }
            Seat me = SeatOf(t, s);
            int err = t.Turn != me || me.Trustee ? Err.TST_UNEXPECTED_OP
                : !me.Hand.Contains(card) ? Err.TST_NO_CARD
                : me.Hand.Count(c => c == card) >= 3 ? Err.TST_TER_PUT
                : me.Limit.Contains(card) ? Err.TST_TRIG_PUT : Err.OK;
            if (err != Err.OK)
            {
                Console.WriteLine(t.Tag + " " + me.Nick + " may not put " + card + ": error 0x" + err.ToString("x"));
                s.Send(Pk(SP_PUT_RESPONSE, err, (byte)card));
                s.Send(Pk(SP_ILLEGAL, err));
                return;
            }
            Put(t, me, card);
        }

        static void Put(Table t, Seat x, int card)
        {
            t.Turn = null;
            x.Hand.Remove(card);
            x.Limit.Clear();
            Console.WriteLine(t.Tag + " " + x.Nick + " puts " + card);
            if (x.Session != null) { x.Session.Send(Pk(SP_PUT_RESPONSE, Err.OK, (byte)card)); }
            ToAll(t, Pk(SP_OTHER_PUT, x.Id, (byte)card));
            Reveal(t, x, card, false);
        }

        static void Flip(Table t, Seat x)
        {
            if (t.Deck.Count == 0) { NoWin(t); return; }
            int card = Draw(t);
            Console.WriteLine(t.Tag + " " + x.Nick + " flips " + card + ", " + t.Deck.Count + " left");
            ToAll(t, Pk(SP_FLOP, x.Id, (byte)card));
            Reveal(t, x, card, true);
        }

        // who may take the card: hu first, then kai, else pair and chi
        static void Reveal(Table t, Seat from, int card, bool flop)
        {
            t.Card = card;
            t.From = from;
            t.Flop = flop;
            t.Offers.Clear();
            Seat[] order = (flop ? new[] { 0, 1, 2 } : new[] { 1, 2 }).Select(i => t.Seats[(from.Stp + i) % 3]).ToArray();
            t.KaiSeat = order.FirstOrDefault(x => x.Hand.Count(c => c == card) == 3 || x.Shown.Any(g => g.Count == 3 && g.All(c => c == card)));
            Seat chiSeat = flop ? from : t.Next(from);
            List<Offer> takes = new List<Offer>();
            foreach (Seat x in order)
            {
                Offer o = new Offer { Seat = x, Win = Rules.BestWin(x, card, MinHu) };
                if (t.KaiSeat == null)
                {
                    o.Pair = x.Hand.Count(c => c == card) == 2;
                    if (x == chiSeat) { o.Chi = Rules.ChiOptions(x.Hand, card); }
                }
                if (o.Win != null) { t.Offers.Enqueue(o); }
                else if (o.Pair || o.Chi.Count > 0) { takes.Add(o); }
            }
            foreach (Offer o in takes.OrderByDescending(o => o.Pair)) { t.Offers.Enqueue(o); }
            Next(t);
        }

        // the next seat to ask; nobody left: kai, or the card is dead and the next seat flips
        static void Next(Table t)
        {
            t.Step++;
            t.Asked = null;
            if (t.Offers.Count > 0)
            {
                t.Asked = t.Offers.Dequeue();
                Offer o = t.Asked;
                Console.WriteLine(t.Tag + " asks " + o.Seat.Nick + " about " + t.Card + ":" + (o.Win != null ? " hu " + o.Win.Hu : "") + (o.Pair ? " pair" : "") + (o.Chi.Count > 0 ? " chi x" + o.Chi.Count : ""));
                Prompt(t);
                return;
            }
            if (t.KaiSeat != null) { DoKai(t); return; }
            t.From.Out.Add(t.Card);
            Flip(t, t.Next(t.From));
        }

        // an answer of the asked seat, if its offer allows it
        static void Answer(Session s, Func<Offer, bool> allowed, Action<Table> act)
        {
            Table t = Find(s);
            if (t == null || t.Asked == null || t.Asked.Seat.Session != s || t.Asked.Seat.Trustee || !allowed(t.Asked)) { return; }
            act(t);
        }

        static void OnChi(Session s, Packet p)
        {
            int a = p.rUInt8(), b = p.rUInt8();
            int[] bai = p.rUInt8() == 1 ? new[] { (int)p.rUInt8(), (int)p.rUInt8() } : null;
            Answer(s, o => Match(o, a, b, bai) != null, t => DoChi(t, Match(t.Asked, a, b, bai), bai));
        }

        static Chi Match(Offer o, int a, int b, int[] bai)
        {
            Chi c = o.Chi.Find(x => (x.A == a && x.B == b) || (x.A == b && x.B == a));
            bool ok = c != null && (bai == null ? c.Bai.Count == 0 : c.Bai.Any(z => z.OrderBy(v => v).SequenceEqual(bai.OrderBy(v => v))));
            return ok ? c : null;
        }

        static void DoPair(Table t)
        {
            Seat x = t.Asked.Seat;
            x.Hand.Remove(t.Card);
            x.Hand.Remove(t.Card);
            x.Shown.Add(new List<int> { t.Card, t.Card, t.Card });
            Console.WriteLine(t.Tag + " " + x.Nick + " pairs " + t.Card);
            if (x.Session != null) { x.Session.Send(Pk(SP_PAIR_RESPONSE, Err.OK, t.Card)); }
            ToAll(t, Pk(SP_OTHER_PAIR, x.Id));
            AskPut(t, x);
        }

        static void DoChi(Table t, Chi chi, int[] bai)
        {
            Seat x = t.Asked.Seat;
            x.Hand.Remove(chi.A);
            x.Hand.Remove(chi.B);
            x.Shown.Add(new List<int> { chi.A, chi.B, t.Card });
            if (bai != null)
            {
                x.Hand.Remove(bai[0]);
                x.Hand.Remove(bai[1]);
                x.Hand.Remove(t.Card);
                x.Shown.Add(new List<int> { bai[0], bai[1], t.Card });
            }
            x.Limit = new List<int>(chi.Lim);
            Console.WriteLine(t.Tag + " " + x.Nick + " chis " + t.Card + " with " + chi.A + "," + chi.B + (bai != null ? " and lays " + bai[0] + "," + bai[1] : ""));
            if (x.Session != null) { x.Session.Send(ChiPk(SP_TRIGEMINY_RESPONSE, Err.OK, chi, bai)); }
            ToAll(t, ChiPk(SP_OTHER_TRIGEMINY, x.Id, chi, bai));
            AskPut(t, x);
        }

        // result or seat, the two cards, laid out or not, the two laid out
        static Packet ChiPk(ushort op, int first, Chi chi, int[] bai)
        {
            Packet r = Pk(op, first, (byte)chi.A, (byte)chi.B, (byte)(bai != null ? 1 : 0));
            if (bai != null) { r.w((byte)bai[0]); r.w((byte)bai[1]); }
            return r;
        }

        static void DoKai(Table t)
        {
            Seat x = t.KaiSeat;
            List<int> triple = x.Shown.Find(g => g.Count == 3 && g.All(c => c == t.Card));
            if (triple != null) { triple.Add(t.Card); }
            else
            {
                x.Hand.RemoveAll(c => c == t.Card);
                x.Shown.Add(new List<int> { t.Card, t.Card, t.Card, t.Card });
            }
            x.Kai++;
            Console.WriteLine(t.Tag + " " + x.Nick + " kai " + t.Card);
            ToAll(t, Pk(SP_TERNATE, x.Id));
            AskPut(t, x);
        }

        // ------------------------------------------------------------------ the end of a hand

        // hu: 胡 as HushuSystem counts it, 番 1 + one a kai + one for winning on one's own flip,
        // 合 = 胡 x 番: every other seat pays 合 x 底注 (as far as its wealth goes) to the winner
        static void DoWin(Table t)
        {
            Seat w = t.Asked.Seat;
            Win win = t.Asked.Win;
            int fan = 1 + w.Kai + (t.Flop && t.From == w ? 1 : 0);
            int he = Math.Min(255, win.Hu * fan);
            int[] grade = new int[3];
            foreach (Seat x in t.Seats.Where(x => x != w))
            {
                grade[x.Stp] = -Math.Min(t.Season != null ? Matches.Points(t, x) : x.Account != null ? Lobby.Wealth(x.Account, t.Room.MoneyType) : int.MaxValue, he * t.Room.Base);
                grade[w.Stp] -= grade[x.Stp];
            }
            Console.WriteLine(t.Tag + " " + w.Nick + " hu with " + t.Card + ": " + win.Hu + " hu, fan " + fan + ", grades " + string.Join(",", grade));
            Packet r = Pk(t.Season != null ? Matches.SP_COMPETITION_WIN : SP_OTHER_WIN, w.Id);
            r.w((ushort)(he * t.Room.Base));
            r.w((ushort)fan);
            r.w((byte)he);
            r.w((ushort)win.Hu);
            WriteHands(t, r, grade, true);
            int[] g = win.Group;
            r.w((byte)Rules.Kind(g));
            r.w((ushort)Rules.GroupHu(g));
            for (int i = 0; i < 3; i++) { r.w((byte)(g.Length == 3 && g[0] != g[2] ? g[i] : i == 0 ? g[0] : 0)); }   // AA.. as A 0 0
            if (t.Season != null) { r.w((byte)0); }      // SP_COMPETITION_WIN: VID
            EndHand(t, r, grade, w);
        }

        static void NoWin(Table t)
        {
            Console.WriteLine(t.Tag + " no cards left: no winner");
            Packet r = Packet.create(t.Season != null ? Matches.SP_COMPETION_NO_WIN : SP_NO_WIN);
            WriteHands(t, r, new int[3], false);
            EndHand(t, r, new int[3], null);
        }

        // per seat: id, grade (SP_OTHER_WIN only), can go on (0), the cards in the hand
        static void WriteHands(Table t, Packet r, int[] grade, bool withGrade)
        {
            r.w((byte)3);
            foreach (Seat x in t.Seats)
            {
                r.w(x.Id);
                if (withGrade) { r.w(grade[x.Stp]); }
                if (withGrade && t.Season != null) { r.w(Matches.Points(t, x) + grade[x.Stp]); }   // SP_COMPETITION_WIN: points after the hand
                bool goOn = t.Season == null && (x.Account == null || Lobby.Wealth(x.Account, t.Room.MoneyType) + grade[x.Stp] >= t.Room.Min);   // a match table plays one hand
                r.w((byte)(goOn ? 0 : 1));
                r.w((byte)x.Hand.Count);
                foreach (int c in x.Hand) { r.w((byte)c); }
            }
        }

        static void EndHand(Table t, Packet result, int[] grade, Seat winner)
        {
            Console.WriteLine(t.Tag + " hands: " + string.Join(" | ", t.Seats.Select(x => x.Nick + " " + Cards(x.Hand))));
            ToAll(t, result);
            t.Playing = false;
            t.Step++;
            t.Turn = null;
            t.Asked = null;
            t.Banker = winner != null ? winner.Stp : (t.Banker + 1) % 3;
            if (t.Season != null) { Matches.HandEnded(t, grade); return; }
            foreach (Seat x in t.Seats)
            {
                x.Ready = x.Trustee = false;
                if (x.Account == null) { continue; }
                Account a = x.Account;
                Lobby.SetWealth(a, t.Room.MoneyType, Lobby.Wealth(a, t.Room.MoneyType) + grade[x.Stp]);   // also after leaving the table
                Stat st = a.Stats.Find(z => z.Zone == t.Zone.Id);
                if (st == null) { st = new Stat { Zone = t.Zone.Id }; a.Stats.Add(st); }
                st.Games++;
                if (winner == null) { st.Ties++; } else if (winner == x) { st.Wins++; } else { st.Losses++; }
                if (x.Fled) { st.Flees++; }
            }
            Close(t);
        }

        // ------------------------------------------------------------------ sending, timers

        internal static Packet Pk(ushort op, params object[] values)
        {
            Packet r = Packet.create(op);
            foreach (object v in values)
            {
                if (v is int) { r.w((int)v); } else if (v is short) { r.w((short)v); } else { r.w((byte)v); }
            }
            return r;
        }

        // to every player at the table (but one)
        static void ToAll(Table t, Packet p, Seat but = null)
        {
            byte[] data = p.toBytes();
            ushort op = p.OPCode;
            p.recycle();
            foreach (Seat x in t.Players) { if (x != but) { x.Session.SendBytes(op, data); } }
        }

        // runs act after ms under the server lock, unless the table has moved on (or gone) meanwhile
        static void Later(Table t, int ms, Action act, bool sameStep = true)
        {
            if (act == null) { return; }
            int step = t.Step;
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (Server.Lock)
                {
                    if (t.Gone || (sameStep && t.Step != step)) { return; }
                    try { act(); }
                    catch (Exception e) { Console.WriteLine(t.Tag + " failed: " + e); }
                }
            });
        }
    }

    // The rules on card ids: groups, winning hands, hu as the client's HushuSystem counts it, chi options.
    static class Rules
    {
        public const int AAAA = 1, AAA = 2, AA = 3, TST = 4, ABC = 5, Aaa = 6;   // GameOverHandType

        public static int Num(int c) { return (c - 1) % 10 + 1; }

        public static bool Big(int c) { return c > 10; }

        // the kind of a group of three (0: none)
        public static int Type3(int a, int b, int c)
        {
            int[] g = { a, b, c };
            Array.Sort(g);
            if (g[0] < 1 || g[2] > 20) { return 0; }
            if (g[0] == g[2]) { return AAA; }
            if (Big(g[0]) == Big(g[2]) && g[1] == g[0] + 1 && g[2] == g[1] + 1) { return ABC; }
            if (Num(g[0]) == 2 && g[1] == g[0] + 5 && g[2] == g[0] + 8) { return TST; }
            if (Num(g[0]) == Num(g[1]) && Num(g[1]) == Num(g[2])) { return Aaa; }
            return 0;
        }

        public static int Kind(int[] g) { return g.Length == 4 ? AAAA : g.Length == 2 ? AA : Type3(g[0], g[1], g[2]); }

        // HushuSystem.CountHu: a group laid out
        public static int GroupHu(int[] g)
        {
            if (g.Length < 3) { return 0; }
            int[] s = g.OrderBy(c => c).ToArray();
            bool big = s[0] > 10;
            if (s.Count(c => c == s[0]) == 3) { return big ? 3 : 1; }
            if (s.Where(c => Num(c) == 2 || Num(c) == 7 || Num(c) == 10).Distinct().Count() == 3) { return big ? 6 : 3; }
            if (s.Length == 4) { return big ? 9 : 6; }
            return 0;
        }

        // HushuSystem.CountHandCardHu: the cards in a hand
        public static int HandHu(IEnumerable<int> cards)
        {
            int[] n = new int[21];
            foreach (int c in cards) { n[c]++; }
            int hu = 0;
            for (int c = 1; c <= 20; c++)
            {
                if (n[c] >= 3) { hu += n[c] == 4 ? (c > 10 ? 12 : 9) : (c > 10 ? 6 : 3); n[c] = 0; }
            }
            for (int b = 0; b <= 10; b += 10)
            {
                int sets = Math.Min(n[2 + b], Math.Min(n[7 + b], n[10 + b]));
                hu += sets * (b == 0 ? 3 : 6);
            }
            return hu;
        }

        // the groups whose lowest card is i
        static IEnumerable<int[]> GroupsFrom(int i)
        {
            yield return new[] { i, i, i, i };
            yield return new[] { i, i, i };
            yield return new[] { i, i };
            if (i <= 10) { yield return new[] { i, i, i + 10 }; yield return new[] { i, i + 10, i + 10 }; }
            if (i <= 18 && Type3(i, i + 1, i + 2) == ABC) { yield return new[] { i, i + 1, i + 2 }; }
            if (Num(i) == 2) { yield return new[] { i, i + 5, i + 8 }; }
        }

        static bool Take(int[] n, int[] g)
        {
            foreach (int c in g) { n[c]--; }
            if (g.All(c => n[c] >= 0)) { return true; }
            Give(n, g);
            return false;
        }

        static void Give(int[] n, int[] g) { foreach (int c in g) { n[c]++; } }

        // the cards split into groups, with at most one pair if pair is true
        static bool Splits(int[] n, bool pair)
        {
            int i = 1;
            while (i <= 20 && n[i] == 0) { i++; }
            if (i > 20) { return true; }
            foreach (int[] g in GroupsFrom(i))
            {
                if ((g.Length == 2 && !pair) || !Take(n, g)) { continue; }
                bool ok = Splits(n, pair && g.Length != 2);
                Give(n, g);
                if (ok) { return true; }
            }
            return false;
        }

        // the best win of a seat with this card: the group the card completes, the rest of the hand
        // in groups; hu of the laid-out groups, that group and the rest (HushuSystem); null below minHu
        public static Win BestWin(Seat x, int card, int minHu)
        {
            int[] n = new int[21];
            foreach (int c in x.Hand) { n[c]++; }
            n[card]++;
            int shown = x.Shown.Sum(g => GroupHu(g.ToArray()));
            Win best = null;
            for (int i = 1; i <= 20; i++)
            {
                foreach (int[] g in GroupsFrom(i))
                {
                    if (!g.Contains(card) || !Take(n, g)) { continue; }
                    if (Splits(n, g.Length != 2))
                    {
                        List<int> rest = new List<int>();
                        for (int c = 1; c <= 20; c++) { rest.AddRange(Enumerable.Repeat(c, n[c])); }
                        int hu = shown + GroupHu(g) + HandHu(rest);
                        if (best == null || hu > best.Hu) { best = new Win { Group = g, Hu = hu }; }
                    }
                    Give(n, g);
                }
            }
            return best != null && best.Hu >= minHu ? best : null;
        }

        // pairs of cards of the hand that make a group with card (not three alike: that is a pair);
        // cards of a kan never take part
        static List<int[]> Twos(List<int> hand, int card)
        {
            List<int> free = hand.Distinct().Where(c => hand.Count(y => y == c) < 3).OrderBy(c => c).ToList();
            List<int[]> twos = new List<int[]>();
            foreach (int a in free)
            {
                foreach (int b in free.Where(b => b > a || (b == a && hand.Count(y => y == a) >= 2)))
                {
                    int k = Type3(a, b, card);
                    if (k != 0 && k != AAA) { twos.Add(new[] { a, b }); }
                }
            }
            return twos;
        }

        // SP_TRIGEMINY: each way to chi the card (at most 6); a copy of it still held is laid out too
        public static List<Chi> ChiOptions(List<int> hand, int card)
        {
            List<Chi> all = new List<Chi>();
            foreach (int[] two in Twos(hand, card))
            {
                List<int> left = new List<int>(hand);
                left.Remove(two[0]);
                left.Remove(two[1]);
                int copies = left.Count(c => c == card);
                if (copies >= 2) { continue; }
                Chi chi = new Chi { A = two[0], B = two[1] };
                if (copies == 1)
                {
                    left.Remove(card);
                    chi.Bai = Twos(left, card);
                    if (chi.Bai.Count == 0) { continue; }
                }
                // the cards that would have made the same chi may not be put this turn
                chi.Lim = left.Distinct().Where(c => Type3(chi.A, chi.B, c) != 0).OrderBy(c => c).ToList();
                all.Add(chi);
            }
            return all.Take(6).ToList();
        }
    }
}
