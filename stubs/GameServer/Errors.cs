// Result codes the client turns into texts (src/Assets/_Project/Game/SourceCode/Error_H.cs).
namespace GameServer
{
    static class Err
    {
        public const int OK = 0;
        const int DB = 0x08000000;
        public const int DB_ERR = DB + 0x01;               // 数据库访问错误
        public const int USER_NEXIST = DB + 0x02;          // 玩家不存在
        public const int USER_PWD = DB + 0x03;             // 帐号密码错误
        public const int NOT_FOUND = DB + 0x04;
        public const int NOT_ONLINE = DB + 0x05;
        public const int LOGINED = DB + 0x06;
        public const int REGISTED = DB + 0x07;             // 该帐号已被注册
        public const int FRIEND_EXIST = DB + 0x08;
        public const int NICK_EXIST = DB + 0x09;           // 该昵称不能使用
        public const int NOT_FRIEND = DB + 0x0A;
        public const int FRIEND_LIMIT = DB + 0x0B;
        public const int DONATED = DB + 0x0C;
        public const int WEALTH_LACK = DB + 0x0D;
        public const int CHECKEDIN = DB + 0x0E;
        public const int FRIEND_REQUESTED = DB + 0x0F;
        public const int FRIEND_INVITEED = DB + 0x10;
        public const int COIN_LACK = DB + 0x11;
        public const int DIAMOND_LACK = DB + 0x12;
        public const int HAVE_DIAMOND = DB + 0x13;
        public const int MATCH_CONDITION = DB + 0x14;
        public const int CLIENT_VER = DB + 0x15;           // 客户端版本过低
        public const int ENTRYFEE_LACK = DB + 0x16;
        public const int SIGNUPED = DB + 0x17;
        public const int MATCH_TIME = DB + 0x18;
        public const int MATCH_NOT_SIGNUP = DB + 0x19;
        public const int TST_TRIG_PUT = DB + 0x101;
        public const int TST_ROOM_FULL = DB + 0x102;
        public const int TST_TER_PUT = DB + 0x103;
        public const int TST_NO_CARD = DB + 0x104;
        public const int TST_UNEXPECTED_OP = DB + 0x105;
        public const int TST_LACK_WEALTH = DB + 0x106;
        public const int TST_NO_DEAL = DB + 0x107;
    }
}
