// Friends: search a player, ask to be friends, accept or refuse, delete, online state, a
// player's details, and the daily gift between friends (FriendView, FriendCom, FriendModel).
// Requests are read in the order and widths SeverSend writes them; replies are written in the
// order and widths ClientHandle reads them. A player block (the _EX replies) is: account, nick,
// sex, avatar, phone, then per zone (id, games, wins, ties, losses, flees) as in the login;
// ClientHandle names these fields birthday/signature/... but hands them to FriendModel in this order.
using System;
using System.Collections.Generic;
using System.Linq;
using HKGame.Runtime.Network;

namespace GameServer
{
    static class Friends
    {
        // client -> server
        public const ushort CP_ADD_USR_FRIEND = 2315;        // game type, id
        public const ushort CP_DEL_USR_FRIEND = 2317;        // game type, id
        public const ushort CP_FRIEND_CONFIRM = 2319;        // id, game type, result byte (0 accept, 1 refuse)
        public const ushort CP_USR_INFO = 2323;              // name bytes, id (0 when a name is given), game type
        public const ushort CP_REQ_FRIEND_INFO = 2331;       // id, 1
        public const ushort CP_FRIEND_WEALTH_DONATE = 2333;  // id, 1
        public const ushort CP_WEALTH_DONATE_CONFIRM = 2335; // id, 1
        public const ushort CP_ALL_FRIEND_STATUS = 2347;     // (nothing)
        // server -> client
        public const ushort SP_DEL_USR_FRIEND = 2316;
        public const ushort SP_USR_STATUS = 2320;            // (id, status): ClientHandle reads nothing of it
        public const ushort SP_FRIEND_WALTE_DONATE = 2334;
        public const ushort SP_OTHER_WEALTH_DONATE = 2336;
        public const ushort SP_WEALTH_DONATE_CONFIRM = 2338;
        public const ushort SP_ALL_WEALTH_DONATE = 2340;
        public const ushort SP_ALL_FRIEND_STATUS = 2350;
        public const ushort SP_ADD_USR_FRIEND_EX = 2375;
        public const ushort SP_FRIEND_CONFIRM_EX = 2377;
        public const ushort SP_USR_INFO_EX = 2379;
        public const ushort SP_FRIEND_INFO_EX = 2381;

        public const int GiftGold = 200;                     // the daily gift to a friend (赠送), free for the giver

        class Gift { public int From, To, Amount; public byte Type = Accounts.GOLD; }
        static readonly List<Gift> gifts = new List<Gift>();                 // given, not yet taken
        static readonly HashSet<string> givenToday = new HashSet<string>();  // "from>to@day"

        static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

        public static bool Donated(Account from, Account to) { return givenToday.Contains(from.Id + ">" + to.Id + "@" + Today); }
        public static int Limit(Account a) { return a.FriendLimit > 0 ? a.FriendLimit : State.Config.FriendLimit; }
        public static bool Online(Account a) { return a != null && a.Session != null; }

        public static void Register()
        {
            Server.On(CP_USR_INFO, OnUsrInfo);
            Server.On(CP_ADD_USR_FRIEND, OnAdd);
            Server.On(CP_FRIEND_CONFIRM, OnConfirm);
            Server.On(CP_DEL_USR_FRIEND, OnDelete);
            Server.On(CP_ALL_FRIEND_STATUS, (s, p) => { if (s.Account != null) { SendStatus(s.Account, FriendsOf(s.Account)); } });
            Server.On(CP_REQ_FRIEND_INFO, OnFriendInfo);
            Server.On(CP_FRIEND_WEALTH_DONATE, OnDonate);
            Server.On(CP_WEALTH_DONATE_CONFIRM, OnDonateConfirm);
            Accounts.LoggedIn += OnLoggedIn;
            Server.SessionClosed += s => { if (s.Account != null && (s.Account.Session == s || s.Account.Session == null)) { Tell(s.Account, 0); } };
        }

        static List<Account> FriendsOf(Account a) { return a.Friends.ConvertAll(State.ById).FindAll(f => f != null); }

        // what waits for a player: online notice to the friends, friend requests, gifts given while away
        static void OnLoggedIn(Session s)
        {
            Account a = s.Account;
            Tell(a, 1);
            foreach (int id in a.Requests.ToArray())
            {
                Account from = State.ById(id);
                if (from != null) { s.Send(Confirm(from)); }
            }
            foreach (var g in gifts.Where(g => g.To == a.Id).GroupBy(g => (g.Type, g.Amount)))
            {
                Packet r = Packet.create(SP_ALL_WEALTH_DONATE);   // type, amount, count, ids
                r.w(g.Key.Type);
                r.w(g.Key.Amount);
                r.w(g.Count());
                foreach (Gift x in g) { r.w(x.From); }
                s.Send(r);
            }
        }

        // SP_USR_STATUS to the online friends (1 online, 0 offline)
        static void Tell(Account a, byte status)
        {
            foreach (Account f in FriendsOf(a))
            {
                if (!Online(f)) { continue; }
                Packet r = Packet.create(SP_USR_STATUS);
                r.w(a.Id);
                r.w(status);
                f.Session.Send(r);
            }
        }

        // SP_ALL_FRIEND_STATUS: count, (id, 1 online / 0 offline)
        static void SendStatus(Account to, List<Account> of)
        {
            if (!Online(to)) { return; }
            Packet r = Packet.create(SP_ALL_FRIEND_STATUS);
            r.w(of.Count);
            foreach (Account f in of)
            {
                r.w(f.Id);
                r.w((byte)(Online(f) ? 1 : 0));
            }
            to.Session.Send(r);
        }

        public static void WritePlayer(Packet r, Account a)
        {
            r.wStr(a.Name);
            r.wStr(a.Nick);
            r.w(a.Sex);
            r.wBytes(a.AvatarRaw);
            r.wStr(a.Phone);
            r.w((byte)State.Seed.Zones.Count);
            foreach (Zone z in State.Seed.Zones)
            {
                Stat st = a.StatOf(z.Id);
                r.w(z.Id); r.w(st.Games); r.w(st.Wins); r.w(st.Ties); r.w(st.Losses); r.w(st.Flees);
            }
        }

        static void Log(Session s, string what, int err)
        {
            Console.WriteLine("[FRIEND] " + (s.Account != null ? s.Account.Name : "?") + " " + what + ": " + (err == Err.OK ? "ok" : "error 0x" + err.ToString("x")));
        }

        // CP_USR_INFO: by account name, phone or nickname, else by id -> SP_USR_INFO_EX
        static void OnUsrInfo(Session s, Packet p)
        {
            string name = p.rStr().Trim();
            int id = p.rInt32();
            Account a = name.Length > 0 ? (State.ByName(name) ?? State.Accounts.Find(x => x.Nick == name)) : State.ById(id);
            int err = a == null ? Err.USER_NEXIST : Err.OK;
            Log(s, "search " + (name.Length > 0 ? name : "id " + id), err);
            Packet r = Packet.create(SP_USR_INFO_EX);
            r.w(err);
            if (a != null) { r.w(a.Id); WritePlayer(r, a); }
            s.Send(r);
        }

        // SP_FRIEND_CONFIRM_EX to the asked player: who asks (id, player block)
        static Packet Confirm(Account from)
        {
            Packet r = Packet.create(SP_FRIEND_CONFIRM_EX);
            r.w(from.Id);
            WritePlayer(r, from);
            return r;
        }

        // SP_ADD_USR_FRIEND_EX: error, wait (0 = friends now, 1 = asked, waiting), the other player
        static Packet Added(int err, byte wait, Account other)
        {
            Packet r = Packet.create(SP_ADD_USR_FRIEND_EX);
            r.w(err);
            if (err != Err.OK) { return r; }
            r.w(wait);
            r.w(other.Id);
            WritePlayer(r, other);
            return r;
        }

        // CP_ADD_USR_FRIEND: the request waits for the other player (sent now if online, else at login)
        static void OnAdd(Session s, Packet p)
        {
            p.rInt32();
            Account to = State.ById(p.rInt32());
            Account a = s.Account;
            int err = a == null || to == null || to == a ? Err.USER_NEXIST
                : a.Friends.Contains(to.Id) ? Err.FRIEND_EXIST
                : to.Requests.Contains(a.Id) ? Err.FRIEND_REQUESTED
                : a.Requests.Contains(to.Id) ? Err.FRIEND_INVITEED
                : a.Friends.Count >= Limit(a) ? Err.FRIEND_LIMIT
                : Err.OK;
            Log(s, "asks " + (to != null ? to.Name : "?"), err);
            if (err == Err.OK)
            {
                to.Requests.Add(a.Id);
                if (Online(to)) { to.Session.Send(Confirm(a)); }
            }
            s.Send(Added(err, 1, to));
        }

        // CP_FRIEND_CONFIRM: accept (0) or refuse (1) the request of id. The accepting client has
        // already put the player in its list; the asking player gets SP_ADD_USR_FRIEND_EX (now or
        // at its next login, from the friend list). Both get the other's online state.
        static void OnConfirm(Session s, Packet p)
        {
            Account from = State.ById(p.rInt32());
            p.rInt32();
            byte result = p.rUInt8();
            Account a = s.Account;
            int err = a == null || from == null || !a.Requests.Contains(from.Id) ? Err.NOT_FOUND
                : result == 0 && (a.Friends.Count >= Limit(a) || from.Friends.Count >= Limit(from)) ? Err.FRIEND_LIMIT
                : Err.OK;
            Log(s, (result == 0 ? "accepts " : "refuses ") + (from != null ? from.Name : "?"), err);
            if (a != null && from != null) { a.Requests.Remove(from.Id); }
            if (err != Err.OK || result != 0) { return; }
            if (!a.Friends.Contains(from.Id)) { a.Friends.Add(from.Id); }
            if (!from.Friends.Contains(a.Id)) { from.Friends.Add(a.Id); }
            from.Requests.Remove(a.Id);
            if (Online(from))
            {
                from.Session.Send(Added(Err.OK, 0, a));
                SendStatus(from, new List<Account> { a });
            }
            SendStatus(a, new List<Account> { from });
        }

        // CP_DEL_USR_FRIEND: both lose each other (the other player's client sees it at its next login)
        static void OnDelete(Session s, Packet p)
        {
            p.rInt32();
            Account other = State.ById(p.rInt32());
            Account a = s.Account;
            int err = a == null || other == null || !a.Friends.Contains(other.Id) ? Err.NOT_FRIEND : Err.OK;
            Log(s, "deletes " + (other != null ? other.Name : "?"), err);
            if (err == Err.OK)
            {
                a.Friends.Remove(other.Id);
                other.Friends.Remove(a.Id);
            }
            Packet r = Packet.create(SP_DEL_USR_FRIEND);
            r.w(err);
            s.Send(r);
        }

        // CP_REQ_FRIEND_INFO -> SP_FRIEND_INFO_EX: error, id, player block, wealth (count, (type, amount))
        static void OnFriendInfo(Session s, Packet p)
        {
            Account a = State.ById(p.rInt32());
            Packet r = Packet.create(SP_FRIEND_INFO_EX);
            r.w(a == null ? Err.USER_NEXIST : Err.OK);
            if (a != null)
            {
                r.w(a.Id);
                WritePlayer(r, a);
                r.w(2);
                r.w(Accounts.GOLD); r.w(a.Gold);
                r.w(Accounts.DIAMOND); r.w(a.Diamond);
            }
            s.Send(r);
        }

        // CP_FRIEND_WEALTH_DONATE: once a day per friend; the friend takes it from the messages
        static void OnDonate(Session s, Packet p)
        {
            Account to = State.ById(p.rInt32());
            Account a = s.Account;
            int err = a == null || to == null || !a.Friends.Contains(to.Id) ? Err.NOT_FRIEND
                : Donated(a, to) ? Err.DONATED
                : Err.OK;
            Log(s, "gives to " + (to != null ? to.Name : "?"), err);
            Packet r = Packet.create(SP_FRIEND_WALTE_DONATE);   // error, type, amount
            r.w(err);
            if (err == Err.OK)
            {
                Gift g = new Gift { From = a.Id, To = to.Id, Amount = GiftGold };
                gifts.Add(g);
                givenToday.Add(a.Id + ">" + to.Id + "@" + Today);
                r.w(g.Type);
                r.w(g.Amount);
                if (Online(to))
                {
                    Packet o = Packet.create(SP_OTHER_WEALTH_DONATE);   // id, account, nick, sex, avatar, phone, type, amount
                    o.w(a.Id);
                    o.wStr(a.Name); o.wStr(a.Nick); o.w(a.Sex); o.wBytes(a.AvatarRaw); o.wStr(a.Phone);
                    o.w(g.Type);
                    o.w(g.Amount);
                    to.Session.Send(o);
                }
            }
            s.Send(r);
        }

        // CP_WEALTH_DONATE_CONFIRM: take the gift of that friend -> SP_WEALTH_DONATE_CONFIRM (error, id), new wealth
        static void OnDonateConfirm(Session s, Packet p)
        {
            int fromId = p.rInt32();
            Account a = s.Account;
            Gift g = a == null ? null : gifts.Find(x => x.To == a.Id && x.From == fromId);
            int err = g == null ? Err.NOT_FOUND : Err.OK;
            Log(s, "takes the gift of " + fromId, err);
            Packet r = Packet.create(SP_WEALTH_DONATE_CONFIRM);
            r.w(err);
            if (g != null)
            {
                gifts.Remove(g);
                r.w(fromId);
            }
            s.Send(r);
            if (g != null) { Lobby.SetWealth(a, g.Type, Lobby.Wealth(a, g.Type) + g.Amount); }
        }
    }
}
