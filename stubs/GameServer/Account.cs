// Accounts: register, log in, change password, associate a game (CP_USR_DATA), heartbeat,
// log out when the connection closes. Requests are read in the order and widths SeverSend
// writes them; replies are written in the order and widths ClientHandle reads them.
using System;
using HKGame.Runtime.Network;

namespace GameServer
{
    static class Accounts
    {
        // client -> server (SeverSend: MessageEnum[CP_...] or the literal in GetPacketByCP_U16)
        public const ushort CP_REGIST = 2305;           // Register
        public const ushort CP_CHG_PWD = 2309;          // Send_CP_CHG_PWD
        public const ushort CP_LOGIN = 2311;            // Login
        public const ushort CP_USR_DATA = 2313;         // MessageEnum[CP_USR_DATA]; also CSgame(ID) after a registration
        public const ushort CP_HEART_BEAT = 2329;       // SendHartBeat, every 2 s while Net.GoHeartBeat
        public const ushort CP_PAUSE_HEART_BEAT = 2343;
        public const ushort CP_RESUME_HEART_BEAT = 2345;
        public const ushort CP_CHECK_NEED_TO_REC = 4191; // CheckNeedToRec, sent on every successful login:
                                                         // answered by the table area (reconnect data) when a game runs
        // server -> client (ClientHandle)
        public const ushort SP_REGIST = 2304;
        public const ushort SP_CHG_PWD = 2308;
        public const ushort SP_ASSOCIATE_GAME = 2312;   // declared in ClientHandle, not in its switch: the client ignores it
        public const ushort SP_LOGIN_EX = 2373;

        // wealth types in the login's wealth list (ClientHandle: 2 = coins -> money, 3 = diamonds)
        public const byte GOLD = 2;
        public const byte DIAMOND = 3;

        public static event Action<Session> LoggedIn;   // areas push what follows a login (ranking types, subsidy offer, ...)

        public static void Register()
        {
            Server.On(CP_REGIST, OnRegist);
            Server.On(CP_LOGIN, OnLogin);
            Server.On(CP_CHG_PWD, OnChgPwd);
            Server.On(CP_USR_DATA, OnUsrData);
            Server.On(CP_HEART_BEAT, (s, p) => { s.LastHeartBeat = p.rInt32(); });
            Server.On(CP_PAUSE_HEART_BEAT, (s, p) => { });
            Server.On(CP_RESUME_HEART_BEAT, (s, p) => { });
            Server.SessionClosed += s =>
            {
                if (s.Account != null && s.Account.Session == s)
                {
                    Console.WriteLine("[ACC] " + s.Account.Name + " logged out");
                    s.Account.Session = null;
                }
            };
        }

        static bool SamePwd(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        // Login: name, MD5 hex of the password, game id (1), client version (1025)
        static void OnLogin(Session s, Packet p)
        {
            string name = p.rStr();
            string md5 = p.rStr();
            int game = p.Remain >= 4 ? p.rInt32() : 0;
            int ver = p.Remain >= 4 ? p.rInt32() : 0;

            Account a = State.ByName(name);
            int err = a == null ? Err.USER_NEXIST
                : !SamePwd(a.Md5, md5) ? Err.USER_PWD
                : ver < State.Config.MinClientVer ? Err.CLIENT_VER
                : Err.OK;
            Console.WriteLine("[ACC] login " + name + " game " + game + " ver " + ver + ": " + (err == 0 ? "ok, id " + a.Id : "error 0x" + err.ToString("x")));

            Packet r = Packet.create(SP_LOGIN_EX);
            r.w(err);
            if (err != Err.OK) { s.Send(r); return; }

            if (a.Session != null && a.Session != s)
            {
                Session old = a.Session;   // one login per account: the earlier connection is dropped
                Console.WriteLine("[ACC] " + a.Name + " logged in again, dropping " + old.Tag);
                old.Account = null;
                old.Close();
            }
            if (s.Account != null && s.Account != a) { s.Account.Session = null; }
            a.Session = s;
            s.Account = a;
            WriteLoginEx(r, a);
            s.Send(r);
            if (LoggedIn != null) { LoggedIn(s); }
        }

        // ClientHandle.Handle_SP_LOGIN_EX, after the result
        static void WriteLoginEx(Packet r, Account a)
        {
            r.w(a.Id);                        // autoid -> SelfInfo.accId
            r.wStr(a.Name);                   // companyName -> SelfInfo.userID (account name)
            r.wStr(a.Nick);                   // Name -> SelfInfo.mName
            r.w(a.Sex);
            r.wBytes(a.AvatarRaw);            // abode -> SelfInfo.mAvatar
            r.wStr(a.Phone);                  // Signture -> SelfInfo.phoneNumber (initData's 6th argument)

            r.w((byte)State.Seed.Zones.Count);    // per zone: id, games, wins, ties, losses, flees
            foreach (Zone z in State.Seed.Zones)
            {
                Stat st = a.StatOf(z.Id);
                r.w(z.Id); r.w(st.Games); r.w(st.Wins); r.w(st.Ties); r.w(st.Losses); r.w(st.Flees);
            }

            r.w(2);                               // wealth: (type byte, amount int)
            r.w(GOLD); r.w(a.Gold);
            r.w(DIAMOND); r.w(a.Diamond);

            var friends = a.Friends.ConvertAll(State.ById).FindAll(f => f != null);
            r.w(friends.Count);                   // FriendModel.Handle_SP_USR_DATA(id, account, nick, sex, avatar, phone, donated)
            foreach (Account f in friends)
            {
                r.w(f.Id);
                r.wStr(f.Name);
                r.wStr(f.Nick);
                r.w(f.Sex);
                r.wBytes(f.AvatarRaw);
                r.wStr(f.Phone);
                r.w((byte)(Friends.Donated(a, f) ? 0 : 1));   // 1 = a gift can still be given to this friend today (FriendModel: iszhengsong)
            }

            // daily check-in: shown when the seed has a check-in table and the player has not checked in today
            var days = State.Seed.CheckIn;
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (days.Count > 0 && a.LastCheckIn != today)
            {
                r.w((byte)1);
                r.w(a.CheckInDays % days.Count);  // days done in this round; the client marks day+1
                r.w(days.Count);
                foreach (CheckInDay d in days) { r.w((sbyte)d.Type); r.w(d.Prize); }
            }
            else { r.w((byte)0); }

            r.w((short)Friends.Limit(a));            // FriendSum
            r.w((byte)State.Config.BroadcastMoneyType);
            r.w(State.Config.BroadcastMoney);
        }

        // Register: 0, account, MD5 password, nickname (UTF-8), sex byte, avatar bytes, phone,
        // promoter id, 0, [promoter phone, only when it is a mobile number]
        static void OnRegist(Session s, Packet p)
        {
            p.rInt32();
            string name = p.rStr();
            string md5 = p.rStr();
            string nick = p.rStr().Trim();
            byte sex = p.rUInt8();
            byte[] avatar = p.rBytes();
            string phone = p.rStr();
            int promoter = p.rInt32();
            p.rInt32();
            string promoterPhone = p.Remain >= 4 ? p.rStr() : "";

            int err = Err.OK;
            if (name.Length == 0 || md5.Length == 0) { err = Err.DB_ERR; }
            else if (State.ByName(name) != null || (phone.Length > 0 && State.ByName(phone) != null)) { err = Err.REGISTED; }
            else if (nick.Length == 0 || State.Accounts.Exists(x => x.Nick == nick)) { err = Err.NICK_EXIST; }

            Packet r = Packet.create(SP_REGIST);
            r.w(err);
            if (err == Err.OK)
            {
                if (promoter == 0 && promoterPhone.Length > 0)
                {
                    Account pa = State.ByName(promoterPhone);
                    if (pa != null) { promoter = pa.Id; }
                }
                Account a = new Account
                {
                    Id = State.NextId(), Name = name, Md5 = md5, Nick = nick, Sex = sex, Phone = phone, Promoter = promoter,
                    Gold = State.Config.NewAccountGold, Diamond = State.Config.NewAccountDiamond,
                };
                a.AvatarRaw = avatar.Length > 0 ? avatar : State.AvatarBytes(a.Avatar);
                a.Avatar = a.AvatarRaw[0] == 1 ? System.Text.Encoding.ASCII.GetString(a.AvatarRaw, 1, a.AvatarRaw.Length - 1) : "";
                State.Accounts.Add(a);
                r.w(a.Id);
                Console.WriteLine("[ACC] registered " + name + " (" + nick + ") id " + a.Id + (promoter != 0 ? " promoter " + promoter : ""));
            }
            else { Console.WriteLine("[ACC] register " + name + " (" + nick + "): error 0x" + err.ToString("x")); }
            s.Send(r);
        }

        // Send_CP_CHG_PWD: account, old MD5, new MD5.
        // The forget-password screen sends (phone, new, new) after its SMS check; the settings
        // screen sends ("", "", new) while logged in. So the change is allowed when the session is
        // logged in as that account, or the old password matches, or the account's phone passed an
        // SMS check (type changepassword) on the HTTP stand-in within the last minutes.
        static void OnChgPwd(Session s, Packet p)
        {
            string name = p.rStr();
            string oldMd5 = p.rStr();
            string newMd5 = p.rStr();

            Account a = name.Length == 0 ? s.Account : State.ByName(name);
            int err = Err.OK;
            if (a == null) { err = Err.USER_NEXIST; }
            else if (newMd5.Length == 0) { err = Err.DB_ERR; }
            else if (s.Account != a && !SamePwd(a.Md5, oldMd5) && !Sms.TakePassed(a.Phone, "changepassword") && !Sms.TakePassed(a.Name, "changepassword"))
            {
                err = Err.USER_PWD;
            }
            if (err == Err.OK) { a.Md5 = newMd5; }
            Console.WriteLine("[ACC] change password " + (a != null ? a.Name : name) + ": " + (err == 0 ? "ok" : "error 0x" + err.ToString("x")));

            Packet r = Packet.create(SP_CHG_PWD);
            r.w(err);
            s.Send(r);
        }

        // CP_USR_DATA (SeverSend.CSgame): player id (0 = the logged-in account), game id.
        // Sent one second after a registration succeeded, to tie the new account to game 1.
        static void OnUsrData(Session s, Packet p)
        {
            int id = p.rInt32();
            int game = p.Remain >= 4 ? p.rInt32() : 1;
            Account a = id != 0 ? State.ById(id) : s.Account;
            int err = a == null ? Err.USER_NEXIST : Err.OK;
            if (a != null && !a.Games.Contains(game)) { a.Games.Add(game); }
            Console.WriteLine("[ACC] associate game " + game + " with " + (a != null ? a.Name : "id " + id) + ": " + (err == 0 ? "ok" : "error"));

            Packet r = Packet.create(SP_ASSOCIATE_GAME);
            r.w(err);
            s.Send(r);
        }
    }
}
