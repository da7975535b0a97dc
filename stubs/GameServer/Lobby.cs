// Lobby: the zones and the rooms of a zone with their player counts (HomeView's carousel).
// CP_ZONE_INFO (4103, no payload) -> SP_ZONE_INFO; CP_ROOM_INFO_EX (4105, int zone) -> SP_ROOM_INFO_EX,
// written in the order ClientHandle.Handle_SP_ZONE_INFO / Handle_SP_ROOM_INFO_EX read them.
// World broadcast (BroadcastView): CP_SEND_MESSAGE (2337: int player id, int 1, byte string text)
// costs the broadcast money set at login (Config.BroadcastMoneyType/BroadcastMoney); the sender gets
// SP_SEND_MESSAGE (int result) and SP_WEALTH_CHANGE, every logged-in client SP_OTHERS_MESSAGE.
using System;
using System.Collections.Generic;
using HKGame.Runtime.Network;

namespace GameServer
{
    // A room of a zone. type: 1 common table, 2 full-people match, 3 cycle match, 4 timed match.
    class Room
    {
        public int Id;
        public string Name;
        public byte Type = 1;
        public byte MoneyType = 2;       // GoldeType: 2 gold, 3 gems
        public int Min, Max;             // wealth needed to enter; Max 0 = no upper bound
        public int Base;                 // 底注 (downGrade)
        public int Time, MatchTime, MatchPlayers, PlayersToStart;
        public List<Session> Players = new List<Session>();   // who sits in it now
        public MatchRule Match;          // types 2-4: fee, rounds, prizes (Match.cs)
    }

    static class Lobby
    {
        public const ushort CP_ZONE_INFO = 4103;
        public const ushort CP_ROOM_INFO_EX = 4105;
        public const ushort SP_ZONE_INFO = 0x100e;
        public const ushort SP_ROOM_INFO_EX = 0x1086;
        public const ushort CP_SEND_MESSAGE = 2337;      // SeverSend.Send_SP_SEND_MESSAGE
        public const ushort SP_WEALTH_CHANGE = 2328;     // int count, then (int8 wealth type, int32 new amount)
        public const ushort SP_SEND_MESSAGE = 2342;      // int result (0 sent, else 发送失败)
        public const ushort SP_OTHERS_MESSAGE = 2344;    // byte from (0 official, 1 player), byte string name, byte string text

        public static void Register()
        {
            Server.On(CP_ZONE_INFO, (s, p) =>
            {
                Packet r = Packet.create(SP_ZONE_INFO);
                r.w((byte)State.Seed.Zones.Count);
                foreach (Zone z in State.Seed.Zones)
                {
                    r.w(z.Id);
                    r.wStr(z.Name);
                }
                s.Send(r);
            });
            Server.On(CP_ROOM_INFO_EX, (s, p) =>
            {
                int zoneId = p.rInt32();
                Zone zone = State.Seed.Zones.Find(z => z.Id == zoneId);
                List<Room> rooms = zone != null ? zone.Rooms : new List<Room>();
                Packet r = Packet.create(SP_ROOM_INFO_EX);
                r.w((byte)rooms.Count);
                foreach (Room room in rooms)
                {
                    r.w(room.Type);
                    r.w(room.Time);
                    r.w(room.MatchPlayers);
                    r.w(room.MatchTime);
                    r.w(room.Id);
                    r.wStr(room.Name);
                    r.w(room.MoneyType);
                    r.w(room.Min);
                    r.w(room.Max);
                    r.w(room.Base);
                    r.w(room.PlayersToStart);
                    r.w(room.Match != null ? Matches.Signed(room) : room.Players.Count);
                }
                s.Send(r);
            });
            Server.On(CP_SEND_MESSAGE, OnBroadcast);
        }

        static void OnBroadcast(Session s, Packet p)
        {
            p.rInt32();                       // the sender's id (the session's account is used)
            p.rInt32();                       // 1
            string text = p.rStr();
            Account a = s.Account;
            byte type = (byte)State.Config.BroadcastMoneyType;
            int cost = State.Config.BroadcastMoney;
            int err = a == null ? Err.USER_NEXIST
                : text.Trim().Length == 0 ? Err.DB_ERR
                : Wealth(a, type) < cost ? (type == Accounts.DIAMOND ? Err.DIAMOND_LACK : Err.COIN_LACK)
                : Err.OK;
            Console.WriteLine("[BROADCAST] " + (a != null ? a.Name : "?") + ": " + text + (err == Err.OK ? "" : " refused 0x" + err.ToString("x")));

            Packet r = Packet.create(SP_SEND_MESSAGE);
            r.w(err);
            s.Send(r);
            if (err != Err.OK) { return; }

            SetWealth(a, type, Wealth(a, type) - cost);
            foreach (Session o in Server.Sessions.ToArray())
            {
                if (o.Account == null) { continue; }
                Packet m = Packet.create(SP_OTHERS_MESSAGE);
                m.w((byte)1);
                m.wStr(a.Nick);
                m.wStr(text);
                o.Send(m);
            }
        }

        public static int Wealth(Account a, byte type) { return type == Accounts.DIAMOND ? a.Diamond : type == Accounts.GOLD ? a.Gold : 0; }

        // sets the amount and tells the account's client (ClientHandle.Handle_SP_WEALTH_CHANGE sets, not adds)
        public static void SetWealth(Account a, byte type, int amount)
        {
            if (type == Accounts.DIAMOND) { a.Diamond = amount; } else if (type == Accounts.GOLD) { a.Gold = amount; }
            if (a.Session == null) { return; }
            Packet w = Packet.create(SP_WEALTH_CHANGE);
            w.w(1);
            w.w((sbyte)type);
            w.w(amount);
            a.Session.Send(w);
        }
    }
}
