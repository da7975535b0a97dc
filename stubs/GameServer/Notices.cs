// Announcements. The main menu asks on opening (Client.OnGameMainManue -> SeverSend.AskGonggaoNew)
// the id of the newest announcement, which the client compares with the last one it showed
// (Client.ShowUpNewButton). The list (SeverSend.AskAnnouncementInfo, from the 公告 button or from
// GonggaoTips while there is a new one) is answered with every announcement, oldest first, then
// their ids: the client shows them newest first and keeps the last id as the one it has shown.
// Pictures are served over HTTP at the paths sent (announcementSystem puts its host before them).
using System;
using HKGame.Runtime.Network;

namespace GameServer
{
    static class Notices
    {
        public const ushort CP_NEWEST_NOTICE = 2374;    // AskGonggaoNew, no payload
        public const ushort SP_NEWEST_NOTICE = 2387;    // 0x0953: int newest notice id
        public const ushort CP_NOTICE = 2327;           // AskAnnouncementInfo: int 1
        public const ushort SP_NOTICE = 2326;           // ClientHandle.Handle_SP_NOTICE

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
            Server.On(CP_NOTICE, (s, p) =>
            {
                var list = State.Seed.Notices.FindAll(n => true);
                list.Sort((a, b) => a.Id.CompareTo(b.Id));
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                Packet r = Packet.create(SP_NOTICE);
                r.w(list.Count > 0 ? 0 : 1);        // result: > 0 = nothing to show (the client needs one id at least)
                if (list.Count > 0)
                {
                    r.w(list.Count);
                    foreach (Notice n in list)
                    {
                        r.wStr(n.Title);                            // title -> the list's and the page's title
                        r.wStr("");                                 // subtitle (kept, not shown)
                        r.wStr("/notice/" + n.Id + "_s.png");       // "link" -> the list's picture
                        r.wStr(n.Text);                             // "icon" -> the page's text (announcementData.mInfoAddress)
                        r.wStr("/notice/" + n.Id + ".png");         // "pic" -> the page's picture
                        r.w((sbyte)(string.IsNullOrEmpty(n.Date) || n.Date == today ? 1 : 0));   // posted today: the list marks it new
                    }
                    r.w(list.Count);
                    foreach (Notice n in list) { r.w(n.Id); }
                }
                s.Send(r);
            });
            Http.Route("/notice/*", req => HttpResponse.Bytes(Png, "image/png"));
        }

        // a blank 1x1 PNG (art is a placeholder)
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");
    }
}
