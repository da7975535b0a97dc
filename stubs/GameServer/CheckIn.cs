// Daily check-in and the bankruptcy subsidy (破产补助).
// Check-in: the login reply offers it (Account.cs) until the account has checked in today;
//   CP_USR_CHECKIN -> SP_USR_CHECKIN 0 and the day's prize (seed checkIn, day = days checked in so far,
//   round robin), or DB_SERVICE_ERR_CHECKEDIN when it already checked in today.
// Subsidy: an account whose gold is below the rule's line is offered it after logging in (and by any
//   area that calls Subsidy.Offer): SP_SUBSIDY (wealth type, amount, seconds until it can be taken).
//   CP_SUBSIDY_CONFIRM -> SP_SUBSIDY_CONFIRM 0 and the gold, or 1 when the rule refuses: gold not below
//   the line, today's times used up, or the wait since the last one not over.
using System;
using System.Collections.Generic;
using HKGame.Runtime.Network;

namespace GameServer
{
    class SubsidyRule
    {
        public int Below = 1000;        // gold under which an account may take it
        public int Gold = 500;          // given each time
        public int TimesPerDay = 1;
        public int WaitSeconds = 0;     // between two in one day
    }

    static class CheckIn
    {
        public const ushort CP_USR_CHECKIN = 2325;
        public const ushort SP_USR_CHECKIN = 0x914;

        public static void Register()
        {
            Server.On(CP_USR_CHECKIN, (s, p) =>
            {
                Account a = s.Account;
                if (a == null) { return; }
                List<CheckInDay> days = State.Seed.CheckIn;
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                int err = days.Count == 0 ? Err.NOT_FOUND : a.LastCheckIn == today ? Err.CHECKEDIN : Err.OK;
                CheckInDay day = err == Err.OK ? days[a.CheckInDays % days.Count] : null;
                if (day != null)
                {
                    a.CheckInDays++;
                    a.LastCheckIn = today;
                }
                Console.WriteLine("[CHECKIN] " + a.Name + ": " + (day != null ? "day " + a.CheckInDays + ", prize " + day.Prize + " of wealth type " + day.Type : "error 0x" + err.ToString("x")));
                Packet r = Packet.create(SP_USR_CHECKIN);
                r.w(err);
                s.Send(r);
                if (day != null) { Lobby.SetWealth(a, (byte)day.Type, Lobby.Wealth(a, (byte)day.Type) + day.Prize); }
            });
        }
    }

    static class Subsidy
    {
        public const ushort CP_SUBSIDY_CONFIRM = 2384;
        public const ushort SP_SUBSIDY = 0x095B;
        public const ushort SP_SUBSIDY_CONFIRM = 0x095D;

        class Taken { public string Day = ""; public int Times; public DateTime Last; }
        static readonly Dictionary<int, Taken> taken = new Dictionary<int, Taken>();

        public static void Register()
        {
            Accounts.LoggedIn += Offer;
            Server.On(CP_SUBSIDY_CONFIRM, (s, p) =>
            {
                Account a = s.Account;
                if (a == null) { return; }
                bool ok = a.Gold < State.Seed.Subsidy.Below && Wait(a) == 0;
                if (ok)
                {
                    Taken t = Today(a);
                    t.Times++;
                    t.Last = DateTime.Now;
                }
                Console.WriteLine("[SUBSIDY] " + a.Name + ": " + (ok ? "given " + State.Seed.Subsidy.Gold + " gold" : "refused"));
                Packet r = Packet.create(SP_SUBSIDY_CONFIRM);
                r.w(ok ? 0 : 1);
                s.Send(r);
                if (ok) { Lobby.SetWealth(a, Accounts.GOLD, a.Gold + State.Seed.Subsidy.Gold); }
            });
        }

        static Taken Today(Account a)
        {
            Taken t;
            if (!taken.TryGetValue(a.Id, out t)) { taken[a.Id] = t = new Taken(); }
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (t.Day != today) { t.Day = today; t.Times = 0; }
            return t;
        }

        // seconds until the account may take it (its gold aside): the wait, or until tomorrow when today's are used
        static int Wait(Account a)
        {
            SubsidyRule rule = State.Seed.Subsidy;
            Taken t = Today(a);
            if (t.Times >= rule.TimesPerDay) { return (int)Math.Ceiling((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds); }
            if (t.Times == 0) { return 0; }
            return Math.Max(0, (int)Math.Ceiling((t.Last.AddSeconds(rule.WaitSeconds) - DateTime.Now).TotalSeconds));
        }

        // offers the subsidy to a logged-in account whose gold is below the line
        public static void Offer(Session s)
        {
            Account a = s.Account;
            if (a == null || a.Gold >= State.Seed.Subsidy.Below) { return; }
            Packet r = Packet.create(SP_SUBSIDY);
            r.w(Accounts.GOLD);
            r.w(State.Seed.Subsidy.Gold);
            r.w(Wait(a));
            s.Send(r);
        }
    }
}
