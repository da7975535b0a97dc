// Announcements. Now only what the main menu asks on opening (Client.OnGameMainManue ->
// SeverSend.AskGonggaoNew): the id of the newest announcement, which the client compares with
// the last one it showed. The announcement list, lights and tips come with the chat area.
using System;
using HKGame.Runtime.Network;

namespace GameServer
{
    static class Notices
    {
        public const ushort CP_NEWEST_NOTICE = 2374;    // AskGonggaoNew, no payload
        public const ushort SP_NEWEST_NOTICE = 2387;    // 0x0953: int newest notice id

        public static void Register()
        {
            Server.On(CP_NEWEST_NOTICE, (s, p) =>
            {
                int newest = 0;
                foreach (Notice n in State.Seed.Notices) { newest = Math.Max(newest, n.Id); }
                Packet r = Packet.create(SP_NEWEST_NOTICE);
                r.w(newest);
                s.Send(r);
            });
        }
    }
}
