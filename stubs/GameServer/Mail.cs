// Mail between friends (私信, MailView/SendMailView/FriendModel), with or without gold in it.
// A mail's state byte as FriendModel reads it: bit 0 read, bit 1 its gold taken.
// Summaries go to the receiver when the mail is sent (if online) and at every login.
using System;
using System.Collections.Generic;
using HKGame.Runtime.Network;

namespace GameServer
{
    static class Mail
    {
        // client -> server
        public const ushort CP_REQ_FRIEND_MSG = 2352;          // mail id
        public const ushort CP_RECV_FRIEND_MSG_WEALTH = 2354;  // mail id
        public const ushort CP_DEL_FRIEND_MSG = 2355;          // mail id
        public const ushort CP_SEND_FRIEND_MSG = 2356;         // friend id, headline, content, gold
        // server -> client
        public const ushort SP_FRIEND_MSG_SUMMARY = 2351;
        public const ushort SP_FRIEND_MSG_CONTENT = 2353;
        public const ushort SP_SEND_FRIEND_MSG_RESULT = 2357;
        public const ushort SP_RECV_FM_WEALTH_RESULT = 2358;
        public const ushort SP_DEL_FM_RESULT = 2359;

        class Letter
        {
            public int Id, From, To, Gold;     // From 0 = the system
            public string Head, Text;
            public uint Time;
            public bool Read, Taken;
            public byte State { get { return (byte)((Read ? 1 : 0) | (Taken ? 2 : 0)); } }
        }

        static readonly List<Letter> letters = new List<Letter>();
        static int nextId = 1;

        public static void Register()
        {
            Server.On(CP_SEND_FRIEND_MSG, OnSend);
            Server.On(CP_REQ_FRIEND_MSG, OnRead);
            Server.On(CP_RECV_FRIEND_MSG_WEALTH, OnTake);
            Server.On(CP_DEL_FRIEND_MSG, OnDelete);
            Accounts.LoggedIn += s => { foreach (Letter l in letters.FindAll(x => x.To == s.Account.Id)) { s.Send(Summary(l)); } };
        }

        static void Log(Session s, string what, int err)
        {
            Console.WriteLine("[MAIL] " + (s.Account != null ? s.Account.Name : "?") + " " + what + ": " + (err == Err.OK ? "ok" : "error 0x" + err.ToString("x")));
        }

        static Packet Result(ushort op, int err, int id)
        {
            Packet r = Packet.create(op);
            r.w(err);
            if (err == Err.OK) { r.w(id); }
            return r;
        }

        // SP_FRIEND_MSG_SUMMARY: mail id, sender id, [sender nick, sender avatar unless the system], headline, state
        static Packet Summary(Letter l)
        {
            Packet r = Packet.create(SP_FRIEND_MSG_SUMMARY);
            r.w(l.Id);
            r.w(l.From);
            Account from = State.ById(l.From);
            if (l.From != 0)
            {
                r.wStr(from != null ? from.Nick : "");
                r.wBytes(from != null ? from.AvatarRaw : new byte[0]);
            }
            r.wStr(l.Head);
            r.w(l.State);
            return r;
        }

        static Letter Mine(Session s, int id) { return s.Account == null ? null : letters.Find(l => l.Id == id && l.To == s.Account.Id); }

        // CP_SEND_FRIEND_MSG: to a friend; the gold in it leaves the sender now
        static void OnSend(Session s, Packet p)
        {
            Account to = State.ById(p.rInt32());
            string head = p.rStr();
            string text = p.rStr();
            int gold = p.rInt32();
            Account a = s.Account;
            int err = a == null || to == null || !a.Friends.Contains(to.Id) ? Err.NOT_FRIEND
                : gold < 0 || head.Length == 0 ? Err.DB_ERR
                : gold > a.Gold ? Err.COIN_LACK
                : Err.OK;
            Log(s, "sends \"" + head + "\" with " + gold + " gold to " + (to != null ? to.Name : "?"), err);
            Packet r = Packet.create(SP_SEND_FRIEND_MSG_RESULT);
            r.w(err);
            s.Send(r);
            if (err != Err.OK) { return; }
            Letter l = new Letter { Id = nextId++, From = a.Id, To = to.Id, Gold = gold, Head = head, Text = text, Time = (uint)DateTimeOffset.Now.ToUnixTimeSeconds() };
            letters.Add(l);
            if (gold > 0) { Lobby.SetWealth(a, Accounts.GOLD, a.Gold - gold); }
            if (Friends.Online(to)) { to.Session.Send(Summary(l)); }
        }

        // CP_REQ_FRIEND_MSG -> SP_FRIEND_MSG_CONTENT: mail id, content, jump ("" for a player's mail),
        // count, (type, amount), time; the mail is read from now on
        static void OnRead(Session s, Packet p)
        {
            Letter l = Mine(s, p.rInt32());
            if (l == null) { Log(s, "reads a mail that is not there", Err.NOT_FOUND); return; }
            l.Read = true;
            Packet r = Packet.create(SP_FRIEND_MSG_CONTENT);
            r.w(l.Id);
            r.wStr(l.Text);
            r.wStr("");
            r.w((byte)(l.Gold > 0 ? 1 : 0));
            if (l.Gold > 0) { r.w(Accounts.GOLD); r.w(l.Gold); }
            r.w(l.Time);
            s.Send(r);
        }

        // CP_RECV_FRIEND_MSG_WEALTH: the gold in the mail goes to its reader
        static void OnTake(Session s, Packet p)
        {
            int id = p.rInt32();
            Letter l = Mine(s, id);
            int err = l == null || l.Gold == 0 || l.Taken ? Err.NOT_FOUND : Err.OK;
            Log(s, "takes the gold of mail " + id, err);
            if (err == Err.OK) { l.Taken = l.Read = true; }
            s.Send(Result(SP_RECV_FM_WEALTH_RESULT, err, id));
            if (err == Err.OK) { Lobby.SetWealth(s.Account, Accounts.GOLD, s.Account.Gold + l.Gold); }
        }

        // CP_DEL_FRIEND_MSG: refused while gold is left in it
        static void OnDelete(Session s, Packet p)
        {
            int id = p.rInt32();
            Letter l = Mine(s, id);
            int err = l == null ? Err.NOT_FOUND : l.Gold > 0 && !l.Taken ? Err.HAVE_DIAMOND : Err.OK;
            Log(s, "deletes mail " + id, err);
            if (err == Err.OK) { letters.Remove(l); }
            s.Send(Result(SP_DEL_FM_RESULT, err, id));
        }
    }
}
