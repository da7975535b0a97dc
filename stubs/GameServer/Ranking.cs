// Rankings (TopView): the boards, computed from the accounts' stats and wealth at each request.
// After a login the client gets the seasons and the help (SP_ALL_RANKING_TYPE); TopView then asks
// CP_RANKING_LIST with type = board + 10 * season type:
//   board 2 win rate (int zone id, 0 = all zones), 1 wealth (byte 2 gold / 3 diamonds),
//   3 recharge (byte 3 diamonds bought with money / 2 gold bought with diamonds).
// Season 0 is all time; any other season counts from the season's start: each account's
// SeasonStart (seed), else its values when the server started, else (registered later) a new account's.
// Rows name a player by the phone number (else the account name) with digits 4-7 masked, as the
// client masks its own number to find its row.
using System;
using System.Collections.Generic;
using System.Linq;
using HKGame.Runtime.Network;

namespace GameServer
{
    class RankingSeed
    {
        public List<SeasonSeed> Seasons = new List<SeasonSeed>();
        public string HelpTitle = "";
        public string Help = "";            // text; [url] is a picture
        public int Size = 20;               // rows per board
    }

    class SeasonSeed { public byte Type; public string Name; }

    class Snapshot
    {
        public int Gold, Diamond, Recharged, Exchanged;
        public List<Stat> Stats = new List<Stat>();
    }

    static class Ranking
    {
        public const ushort CP_RANKING_LIST = 2370;         // SeverSend.Send_CP_RANKING_LIST
        public const ushort SP_RANKING_LIST = 0x0951;
        public const ushort SP_ALL_RANKING_TYPE = 0x0959;
        public const ushort SP_SELP_WIN_RATE_INFO = 0x095F;
        public const ushort SP_SELF_WEALTE_INFO = 0x0961;

        const byte MONEY = 1, POINT = 2, RECHARGE = 3;

        public static void Register()
        {
            foreach (Account a in State.Accounts) { if (a.SeasonStart == null) { a.SeasonStart = Snap(a); } }
            Accounts.LoggedIn += SendTypes;
            Server.On(CP_RANKING_LIST, OnList);
            // the help's pictures ([http://gm.game.example/top/...] in the help text): blank placeholders
            Http.Route("/top/*", req => State.Seed.Ranking.Help.Contains(req.Path + "]") ? HttpResponse.Bytes(Placeholder.Png, "image/png") : HttpResponse.Text("not found", 404));
        }

        static Snapshot Snap(Account a)
        {
            return new Snapshot
            {
                Gold = a.Gold, Diamond = a.Diamond, Recharged = a.Recharged, Exchanged = a.Exchanged,
                Stats = a.Stats.ConvertAll(s => new Stat { Zone = s.Zone, Games = s.Games, Wins = s.Wins, Ties = s.Ties, Losses = s.Losses, Flees = s.Flees }),
            };
        }

        static Snapshot Start(Account a)
        {
            return a.SeasonStart ?? new Snapshot { Gold = State.Config.NewAccountGold, Diamond = State.Config.NewAccountDiamond };
        }

        // seasons, then the help title and text (ClientHandle.Handle_SP_ALL_RANKING_TYPE)
        static void SendTypes(Session s)
        {
            RankingSeed r = State.Seed.Ranking;
            if (r.Seasons.Count == 0) { return; }
            Packet p = Packet.create(SP_ALL_RANKING_TYPE);
            p.w((byte)r.Seasons.Count);
            foreach (SeasonSeed season in r.Seasons) { p.w(season.Type); p.wStr(season.Name); }
            p.wStr(r.HelpTitle);
            p.wStr(r.Help);
            s.Send(p);
        }

        public static string Shown(Account a)
        {
            string n = a.Phone.Length > 0 ? a.Phone : a.Name;
            char[] c = n.ToCharArray();
            for (int i = 3; i <= 6 && i < c.Length; i++) { c[i] = '*'; }
            return new string(c);
        }

        // win, tie, lose, flee in a zone (0 = all) for all time or since the season began
        static int[] Points(Account a, int zone, bool season)
        {
            int[] n = new int[4];
            foreach (Stat st in a.Stats)
            {
                if (zone == 0 || st.Zone == zone) { n[0] += st.Wins; n[1] += st.Ties; n[2] += st.Losses; n[3] += st.Flees; }
            }
            if (season)
            {
                foreach (Stat st in Start(a).Stats)
                {
                    if (zone == 0 || st.Zone == zone) { n[0] -= st.Wins; n[1] -= st.Ties; n[2] -= st.Losses; n[3] -= st.Flees; }
                }
            }
            return n;
        }

        static int Amount(Account a, byte board, byte moneyType, bool season)
        {
            Snapshot b = season ? Start(a) : new Snapshot();
            if (board == MONEY) { return moneyType == Accounts.DIAMOND ? a.Diamond - b.Diamond : a.Gold - b.Gold; }
            return moneyType == Accounts.DIAMOND ? a.Recharged - b.Recharged : a.Exchanged - b.Exchanged;
        }

        static void OnList(Session s, Packet p)
        {
            Account me = s.Account;
            if (me == null) { return; }
            byte type = p.rUInt8();
            byte board = (byte)(type % 10);
            bool season = type / 10 != 0;
            int size = State.Seed.Ranking.Size;
            Packet r = Packet.create(SP_RANKING_LIST);
            r.w(board);
            if (board == POINT)
            {
                int zone = p.rInt32();
                var rows = State.Accounts.Select(a => new { a, n = Points(a, zone, season) })
                    .Where(x => x.n[0] + x.n[1] + x.n[2] > 0)
                    .OrderByDescending(x => (double)x.n[0] / (x.n[0] + x.n[1] + x.n[2])).ThenByDescending(x => x.n[0]).ThenBy(x => x.a.Id)
                    .Take(size).ToList();
                int[] mine = Points(me, zone, season);
                Packet w = Packet.create(SP_SELP_WIN_RATE_INFO);
                w.w(mine[0]); w.w(mine[1]); w.w(mine[2]); w.w(mine[3]);   // TopModel.Handle_SP_SELP_WIN_RATE_INFO(win, tie, lose, run)
                s.Send(w);
                r.w(zone);
                r.w((byte)rows.Count);
                foreach (var x in rows) { r.wStr(Shown(x.a)); r.wBytes(x.a.AvatarRaw); r.w(x.n[0]); r.w(x.n[1]); r.w(x.n[2]); r.w(x.n[3]); }
                Console.WriteLine("[TOP] " + me.Name + " win rate zone " + zone + (season ? " season" : "") + ": " + rows.Count + " rows");
            }
            else if (board == MONEY || board == RECHARGE)
            {
                byte money = p.rUInt8();
                var rows = State.Accounts.Select(a => new { a, v = Amount(a, board, money, season) })
                    .Where(x => x.v > 0).OrderByDescending(x => x.v).ThenBy(x => x.a.Id).Take(size).ToList();
                int mine = Amount(me, board, money, season);
                if (board == MONEY)
                {
                    Packet w = Packet.create(SP_SELF_WEALTE_INFO);
                    w.w(money); w.w(mine);
                    s.Send(w);
                }
                r.w(money);
                if (board == RECHARGE) { r.w(mine); }
                r.w((byte)rows.Count);
                foreach (var x in rows) { r.wStr(Shown(x.a)); r.wBytes(x.a.AvatarRaw); r.w(x.v); }
                Console.WriteLine("[TOP] " + me.Name + (board == MONEY ? " wealth " : " recharge ") + money + (season ? " season" : "") + ": " + rows.Count + " rows");
            }
            else { return; }
            s.Send(r);
        }
    }
}
