// Lobby: the zones and the rooms of a zone with their player counts (HomeView's carousel).
// CP_ZONE_INFO (4103, no payload) -> SP_ZONE_INFO; CP_ROOM_INFO_EX (4105, int zone) -> SP_ROOM_INFO_EX,
// written in the order ClientHandle.Handle_SP_ZONE_INFO / Handle_SP_ROOM_INFO_EX read them.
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
    }

    static class Lobby
    {
        public const ushort CP_ZONE_INFO = 4103;
        public const ushort CP_ROOM_INFO_EX = 4105;
        public const ushort SP_ZONE_INFO = 0x100e;
        public const ushort SP_ROOM_INFO_EX = 0x1086;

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
                    r.w(room.Players.Count);
                }
                s.Send(r);
            });
        }
    }
}
