/*
 * Decodes server packets for a three-seat card table client and turns them into UI, sound and
 * shared client state. HandlePackage switches on the 16-bit opcode and passes the Packet to one
 * Handle_ method. That method reads fields strictly in wire order with PKG.rUInt8, rInt8, rInt16,
 * rUInt16, rInt32 and rUInt32; most text arrives as an Int32 length followed by that many single
 * bytes. Results go to singletons such as Client.Instance(), FriendModel.mInst, TopModel.Inst,
 * HomeModel.Inst and RoomReadySys, or to scene objects looked up by name (GamePlayMgr, CardSystem,
 * NetObject). Many replies start with an Int32 result code, and on an error the handler usually
 * shows Error_H text and leaves the rest of the body unread.
 */
using System;
using HKGame.Runtime.Network;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Message;

namespace Message
{
    /// <summary>
    /// Holds the opcode table and every packet handler as static members; the constructor adds
    /// nothing, so callers work through the static HandlePackage.
    /// </summary>
    class ClientHandle : BaseHandle
    {
        /// <summary>
        /// Opcodes in the 0x10xx range are table and match messages, and those in the 0x09xx range
        /// are account, friend, mall, notice and ranking messages. HandlePackage compares the
        /// incoming OP against these values, so changing one changes which handler a packet
        /// reaches. Two constants with the same value could not both be switch cases, because C#
        /// rejects duplicate case labels.
        /// </summary>
        public const UInt16 SP_JOIN = 0x1002;					// 4098  加入房间
        public const UInt16 SP_QUIT = 0x1004;				// 4100  离开房间
        public const UInt16 SP_READY = 0x1006;               // 4102  准备
        public const UInt16 SP_OTHER_USER = 0x1008;			// 4104  服务器通知客户端其他用户的数据
        public const UInt16 SP_BANKER = 0x100a;				// 4106  确定庄家
        public const UInt16 SP_INIT_DATA = 0x100c;				// 4108  初始化数据
        public const UInt16 SP_ZONE_INFO = 0x100e;				// 4110	 请求所有区域信息
        public const UInt16 SP_ROOM_INFO = 0x1010;				// 4112 查询各个房间的信息
        /// <summary>
        /// Has its own switch case separate from SP_ROOM_INFO, and its reply adds a match header to
        /// each room record (see Handle_SP_ROOM_INFO_EX).
        /// </summary>
        public const UInt16 SP_ROOM_INFO_EX = 0x1086;          //查询返回比赛场的信息
        public const UInt16 SP_PAIR = 0X1050;				// 4176  询问是否可以对
        public const UInt16 SP_TRIGEMINY = 0X1052;			// 4178	 询问是否可以吃
        public const UInt16 SP_WIN = 0X1054;					// 4180  询问是否可胡
        public const UInt16 SP_OTHER_PAIR = 0X1056;			// 4182  另一玩家对了
        public const UInt16 SP_TERNATE = 0X1058;				// 4184  另一玩家 开啦
        public const UInt16 SP_OTHER_TRIGEMINY = 0X105A;		// 4186  另一玩家吃了
        public const UInt16 SP_OTHER_PUT = 0X105C;			// 4188  通知客户端其他用户的斗地主
        public const UInt16 SP_FLOP = 0X105E;					// 4190  本玩家输牌
        public const UInt16 SP_OTHER_WIN = 0X1060;			// 4192  别人赢了
        public const UInt16 SP_ALLCARD = 0X1062;				// 4194  所有牌
        public const UInt16 SP_NO_WIN = 0X1064;				// 4196  没人赢
        public const UInt16 SP_PUT = 0X1066;					// 4198  打牌
        public const UInt16 SP_WAIT = 0X1068;					// 4200	 等待
        public const UInt16 SP_ILLEGAL = 0X106A;				// 4202  服务器判定客户端的操作是非法操作

        public const UInt16 SP_REGIST = 0x900;//2304 注册请求
        public const UInt16 SP_CHG_ACCOUNT = 0x902;//2306 用户昵称修改请求
        public const UInt16 SP_CHG_PWD = 0x904;//2308 密码修改请求
        public const UInt16 SP_LOGIN = 0x906;//2310 登录请求
        /// <summary>
        /// The extended login reply differs from SP_LOGIN in its abode field, its per-zone stats
        /// with zone ids, and two trailing broadcast fields.
        /// </summary>
        public const UInt16 SP_LOGIN_EX = 0x945;//2373 登录请求
        public const UInt16 SP_ASSOCIATE_GAME = 0x908;//2312 关联游戏账号
        public const UInt16 SP_ADD_USR_FRIEND = 0x90A;   //2314 好友添加请求
        /// <summary>
        /// The EX friend replies (add, confirm, info, user info) read a zone count and a flee
        /// figure for each zone, where the base versions read exactly one zone with no flee figure.
        /// </summary>
        public const UInt16 SP_ADD_USR_FRIEND_EX = 0x947;  //2375 好友添加请求体返回有所改动
        public const UInt16 SP_DEL_USR_FRIEND = 0x90C;  //2316 好友删除请求
        public const UInt16 SP_FRIEND_CONFIRM = 0x90E;   //2318 好友确认请求
        public const UInt16 SP_FRIEND_CONFIRM_EX = 0x949;  //2377 好友确认请求
        public const UInt16 SP_USR_STATUS = 0x910;  //2320 用户状态通告响应
        public const UInt16 SP_USR_INFO = 0x912;  //2322 用户信息请求
        public const UInt16 SP_USR_INFO_EX = 0x94B;  //2379 查询用户信息响应
        public const UInt16 SP_TRUSTEESHIP = 0X106C;				//  4204 自己请求托管
        public const UInt16 SP_QUIT_TRUSTEESHIP = 0X106E;		//  4206 自己取消托管

        public const UInt16 SP_WEALTH_CHANGE = 0x918;//2328 财富变化通告
        public const UInt16 SP_USR_CHECKIN = 0x914;							//2324 签到
        public const UInt16 SP_FRIEND_INFO = 0x91A;  //2330 好友信息请求
        public const UInt16 SP_FRIEND_INFO_EX = 0x94D;  //2381 好友信息请求
        public const UInt16 SP_UPDATE_GAME_INFO = 0x94F;  //2383 好友游戏信息推送
        public const UInt16 SP_FRIEND_WALTE_DONATE = 0x91E;   //2334 好友财富赠送
        public const UInt16 SP_ALL_WEALTH_DONATE = 0x924;   //2340 所有财富赠送
        public const UInt16 SP_WEALTH_DONATE_CONFIRM = 0x922;   //2338 财富赠送确认请求  
        public const UInt16 SP_OTHER_WEALTH_DONATE = 0x920;   //2336 其他财富赠送
        public const UInt16 SP_SEND_MESSAGE = 0x926;   //2342 发送消息请求
        public const UInt16 SP_OTHERS_MESSAGE = 0x928;   //2344 其他玩家发送消息请求
        public const UInt16 SP_MALL_INFO = 0x92A;   //2346 商城数据
        public const UInt16 SP_MALL_INFO_EXT = 0x957;   //2391 商城扩展数据
        public const UInt16 SP_NOTICE = 0x916;								//2326 公告信息
        public const UInt16 SP_USR_DISCONNECT = 0X1070;					//4208 用户断线通知
        public const UInt16 SP_USR_RECONNECT = 0X1072;   //4210 用户重连通知   
        public const UInt16 SP_RECONNECT_DATA = 0X1074;  //4212   返回重连数据   
        public const UInt16 SP_GAME_INTERRUPT = 0X1076;  //4214 游戏中断通知
        public const UInt16 SP_PURCHASE = 0x92C;          //购买道具
        public const UInt16 SP_ALL_FRIEND_STATUS = 0x92E;   //所有人员状态

        public const UInt16 SP_FRIEND_MSG_SUMMARY = 0x92F;   //查询私信概要信息  
        public const UInt16 SP_FRIEND_MSG_CONTENT = 0x931;   //查询详细私信数据 
        public const UInt16 SP_SEND_FRIEND_MSG_RESULT = 0x935;   //发送私信数据的结果 
        public const UInt16 SP_RECV_FM_WEALTH_RESULT = 0x936;   //领取私信中附带的财富的结果 
        public const UInt16 SP_DEL_FM_RESULT = 0x937;   //删除私信的结果 

        public const UInt16 SP_DESK_MESSAGE = 0X1078;    //发送桌子上的聊天    

        public const UInt16 SP_COMPETITION_ROOM_INFO = 0X0939;   //比赛房间信息   
        public const UInt16 SP_COMPETITION_ROOM_PEOPLE = 0X093B;   //比赛房间已报名人数   
        public const UInt16 SP_COMPETITION_SIGNUP_RES = 0X093D;   //报名比赛请求返回 2365  
        public const UInt16 SP_SIGNUP_CANCEL_RES = 0X093F;//取消比赛报名请求返回  2367
        public const UInt16 SP_SIGNUP_WEALTH_LACK = 0X0943;//2371 财富不足
        public const UInt16 SP_COMPETITION_WILL_START = 0X107A;   //比赛即将开始通知    
        public const UInt16 SP_JOINED_COMPETITION_QUEUE = 0X107C;//已加入比赛队列
        public const UInt16 SP_COMPETITION_WIN = 0X107E;//比赛胜利
        public const UInt16 SP_KICK_OFF = 0X1080;//比赛被踢
        public const UInt16 SP_MATCH_RESULT = 0X0941;//比赛结果
        public const UInt16 SP_COMPETION_NO_WIN = 0X1082;//比赛没有胜利
        /// <summary>
        /// The handler for this opcode reads no body fields.
        /// </summary>
        public const UInt16 SP_TST_COMPETITION_CANCEL = 0x1088;

        public const UInt16 SP_ALL_COMPETION_SCORE = 0x1084;//比赛积分
        public const UInt16 SP_MATCH_JOIN = 0X108A;//开始匹配

        public const UInt16 SP_RANKING_LIST = 0X0951;//排行榜  0X0951

        public const UInt16 SP_N_KUAI = 0x108C;//N块的通知

        public const UInt16 SP_NEWEST_NOTICE = 0X0953; //最新公告

        public const UInt16 SP_OTHER_PASS = 0x1091; //另外的玩家过牌了
        public const UInt16 SP_PUT_RESPONSE = 0x108E; //打牌响应
        public const UInt16 SP_TRIGEMINY_RESPONSE = 0x1093; //吃牌响应
        public const UInt16 SP_PAIR_RESPONSE = 0x1095; //对响应


        public const UInt16 SP_ALL_RANKING_TYPE = 0x0959;//所有排行榜方式

        public const UInt16 SP_SUBSIDY = 0x095B; //请求补助数据
        public const UInt16 SP_SUBSIDY_CONFIRM = 0x095D; //领取补助
        public const UInt16 SP_SELP_WIN_RATE_INFO = 0x095F; //返回胜率信息
        public const UInt16 SP_SELF_WEALTE_INFO = 0x0961; //排行榜的领取补助后的状态

        /// <summary>
        /// Pairs a one-byte wealth type with an Int32 amount, as filled by Handle_SP_GAME_WEALTH.
        /// </summary>
        public struct Money
        {
            public byte type;
            public Int32 money;

        }
        /// <summary>
        /// Per-room record handed to HomeModel. Handle_SP_ROOM_INFO fills id, content, moneyType,
        /// astrict, downGrade, playerSum and playerAllSum. Only Handle_SP_ROOM_INFO_EX also sets
        /// type, time, matchPlayerSum and matchTime, so those stay at the struct default of zero in
        /// the base reply.
        /// </summary>
        public struct ROOM_INFO
        {
            public byte type;
            public uint time;
            public Int32 id;
            /// <summary>
            /// Room text as raw bytes; it is not decoded in this file.
            /// </summary>
            public byte[] content;
            public int downGrade;
            public int playerSum;
            public int playerAllSum;
            public int matchPlayerSum;
            public int matchTime;
            public byte moneyType;
            /// <summary>
            /// Always two entries. Each is read as a signed Int32 and cast to uint, so a wire value
            /// of -1 is stored as 4294967295.
            /// </summary>
            public uint[] astrict;
        }
        /// <summary>
        /// Zone id plus raw content bytes, filled by Handle_SP_ZONE_INFO and passed to HomeModel.
        /// </summary>
        public struct ZONE_INFO
        {
            public Int32 id;
            public byte[] content;

        }

        public ClientHandle()
            : base()
        {

        }
        /// <summary>
        /// Routes one received packet to its handler by opcode. The switch has no default, so an
        /// opcode not listed is ignored and its body is never read. Each handler starts reading at
        /// PKG's current position and must consume fields in exactly the server's order; reading
        /// one field too many or too few shifts every later value.
        /// </summary>
        public static void HandlePackage(UInt16 OP, Packet PKG)
        {
            // Logs the opcode in lowercase hex without a prefix; for example SP_JOIN prints as
            // 1002.
            Debug.Log(OP.ToString("x"));
            switch (OP)
            {
                case ClientHandle.SP_USR_DISCONNECT://4208 用户断线通知
                    Handle_SP_USR_DISCONNECT(PKG);
                    break;
                case ClientHandle.SP_USR_RECONNECT://4210 用户重连通知
                    Handle_SP_USR_RECONNECT(PKG);
                    break;
                case ClientHandle.SP_RECONNECT_DATA://4212   返回重连数据   
                    Handle_SP_RECONNECT_DATA(PKG);
                    break;
                case ClientHandle.SP_GAME_INTERRUPT://4214 游戏中断通知
                    Handle_SP_GAME_INTERRUPT(PKG);
                    break;
                case ClientHandle.SP_USR_CHECKIN://2324 签到
                    Handle_SP_USR_CHECKIN(PKG);
                    break;
                case ClientHandle.SP_WEALTH_CHANGE://2328 财富变化通告
                    Handle_SP_WEALTH_CHANGE(PKG);
                    break;

                case ClientHandle.SP_TRUSTEESHIP://4204 客户端请求给予托管
                    Handle_SP_TRUSTEESHIP(PKG);
                    break;
                case ClientHandle.SP_QUIT_TRUSTEESHIP://4206 客户端取消使用托管
                    Handle_SP_QUIT_TRUSTEESHIP(PKG);
                    break;
                case ClientHandle.SP_NO_WIN://4196 胡牌结果         
                    Handle_SP_NO_WIN(PKG);
                    break;
                // Match seating has the same body layout as SP_JOIN but goes to a separate handler
                // that also tears down any existing table first.
                case ClientHandle.SP_MATCH_JOIN:
                    Handle_SP_MATCH_JOIN(PKG);
                    break;

                case ClientHandle.SP_JOIN://4098 加入房间
                    Handle_SP_JOIN(PKG);
                    break;
                case ClientHandle.SP_QUIT://4100 离开房间
                    Handle_SP_QUIT(PKG);
                    break;
                case ClientHandle.SP_READY://4102 准备
                    Handle_SP_READY(PKG);
                    break;
                case ClientHandle.SP_OTHER_USER://4104 服务器通知客户端其他用户的数据
                    Handle_SP_OTHER_USER(PKG);
                    break;
                case ClientHandle.SP_BANKER://4106 确定庄家
                    Handle_SP_BANKER(PKG);
                    break;
                case ClientHandle.SP_INIT_DATA://4108 初始化数据
                    Handle_SP_INIT_DATA(PKG);
                    break;
                case ClientHandle.SP_ZONE_INFO://4110	 请求所有区域信息
                    Handle_SP_ZONE_INFO(PKG);
                    break;
                // SP_ROOM_INFO_EX is tested before SP_ROOM_INFO; case order does not matter in a
                // switch, since each value maps to exactly one case.
                case ClientHandle.SP_ROOM_INFO_EX://返回比赛场房间信息
                    Handle_SP_ROOM_INFO_EX(PKG);
                    break;
                case ClientHandle.SP_ROOM_INFO://4112 查询各个房间的信息
                    Handle_SP_ROOM_INFO(PKG);
                    break;
                case ClientHandle.SP_ALLCARD://4194 全部牌
                    Handle_SP_ALLCARD(PKG);
                    break;
                case ClientHandle.SP_PAIR://4176  询问是否可以对
                    Handle_SP_PAIR(PKG);
                    break;
                case ClientHandle.SP_TRIGEMINY://4178	询问是否可以吃
                    Handle_SP_TRIGEMINY(PKG);
                    break;
                case ClientHandle.SP_WIN://4180  询问是否可胡
                    Handle_SP_WIN(PKG);
                    break;
                case ClientHandle.SP_OTHER_PAIR://4182  另一玩家对了
                    Handle_SP_OTHER_PAIR(PKG);
                    break;
                case ClientHandle.SP_TERNATE://4184  另一玩家 开啦
                    Handle_SP_TERNATE(PKG);
                    break;
                case ClientHandle.SP_OTHER_TRIGEMINY://4186  另一玩家吃了
                    Handle_SP_OTHER_TRIGEMINY(PKG);
                    break;
                case ClientHandle.SP_OTHER_PUT://4188  通知客户端其他用户的斗地主
                    Handle_SP_OTHER_PUT(PKG);
                    break;
                case ClientHandle.SP_FLOP://4190  本玩家输牌
                    Handle_SP_FLOP(PKG);
                    break;
                case ClientHandle.SP_OTHER_WIN://4192  别人赢了
                    Handle_SP_OTHER_WIN(PKG);
                    break;
                case ClientHandle.SP_PUT://4198  打牌
                    Handle_SP_PUT(PKG);
                    break;
                case ClientHandle.SP_WAIT://4200	 等待
                    Handle_SP_WAIT(PKG);
                    break;
                case ClientHandle.SP_ILLEGAL://4202  服务器判定客户端的操作是非法操作
                    Handle_SP_ILLEGAL(PKG);
                    break;

                case ClientHandle.SP_REGIST://2304  注册账号
                    Handle_SP_REGIST(PKG);
                    break;
                case SP_LOGIN://2310  登陆请求
                    Handle_SP_LOGIN(PKG);
                    break;
                case SP_LOGIN_EX://2373  登陆请求
                    Handle_SP_LOGIN_EX(PKG);
                    break;
                case ClientHandle.SP_USR_STATUS://2320 用户状态通告响应
                    Handle_SP_USR_STATUS(PKG);
                    break;
                case ClientHandle.SP_ADD_USR_FRIEND://2314 服务器回应好友添加请求
                    Handle_SP_ADD_USR_FRIEND(PKG);
                    break;
                case ClientHandle.SP_ADD_USR_FRIEND_EX://2375 服务器回应好友添加请求ex
                    Handle_SP_ADD_USR_FRIEND_EX(PKG);
                    break;
                case ClientHandle.SP_DEL_USR_FRIEND://2316  服务器回应好友删除请求       
                    Handle_SP_DEL_USR_FRIEND(PKG);
                    break;
                case ClientHandle.SP_FRIEND_CONFIRM://2318  服务器回应好友确认请求       
                    Handle_SP_FRIEND_CONFIRM(PKG);
                    break;
                case ClientHandle.SP_FRIEND_CONFIRM_EX://2377  服务器回应好友确认请求ex       
                    Handle_SP_FRIEND_CONFIRM_EX(PKG);
                    break;
                case ClientHandle.SP_USR_INFO://2322 交互请求
                    Handle_SP_USR_INFO(PKG);
                    break;
                case ClientHandle.SP_USR_INFO_EX://2379 查询用户信息响应
                    Handle_SP_USR_INFO_EX(PKG);
                    break;
                case ClientHandle.SP_CHG_PWD://2308  服务器回应密码修改
                    Handle_SP_CHG_PWD(PKG);
                    break;
                case ClientHandle.SP_CHG_ACCOUNT://2306  服务器回应名称修改
                    Handle_SP_CHG_ACCOUNT(PKG);
                    break;
                case ClientHandle.SP_FRIEND_INFO://2330  好友信息请求
                    Handle_SP_FRIEND_INFO(PKG);
                    break;
                case ClientHandle.SP_FRIEND_INFO_EX://2381  好友信息请求
                    Handle_SP_FRIEND_INFO_EX(PKG);
                    break;
                case ClientHandle.SP_UPDATE_GAME_INFO://2383  好友游戏信息推送
                    Handle_SP_UPDATE_GAME_INFO(PKG);
                    break;
                case ClientHandle.SP_FRIEND_WALTE_DONATE://2334   好友财富赠送
                    Handle_SP_FRIEND_WALTE_DONATE(PKG);
                    break;
                case ClientHandle.SP_ALL_WEALTH_DONATE://2340   所有财富赠送
                    Handle_SP_ALL_WEALTH_DONATE(PKG);
                    break;
                case ClientHandle.SP_WEALTH_DONATE_CONFIRM://2338   财富赠送确认请求  
                    Handle_SP_WEALTH_DONATE_CONFIRM(PKG);
                    break;
                case ClientHandle.SP_OTHER_WEALTH_DONATE://2336    其他财富赠送
                    Handle_SP_OTHER_WEALTH_DONATE(PKG);
                    break;
                case ClientHandle.SP_SEND_MESSAGE://2342   发送消息请求
                    Handle_SP_SEND_MESSAGE(PKG);
                    break;
                case ClientHandle.SP_OTHERS_MESSAGE://2344    其他玩家发送消息请求
                    Handle_SP_OTHERS_MESSAGE(PKG);
                    break;
                case ClientHandle.SP_MALL_INFO://2346    商城数据
                    Handle_SP_MALL_INFO(PKG);
                    break;
                case ClientHandle.SP_MALL_INFO_EXT://2391    商城扩展数据
                    Handle_SP_MALL_INFO_EXT(PKG);
                    break;
                case ClientHandle.SP_NOTICE:           //2326 公告信息
                    Handle_SP_NOTICE(PKG);
                    break;
                case ClientHandle.SP_PURCHASE:           //购买道具
                    Handle_SP_PURCHASE(PKG);
                    break;
                case ClientHandle.SP_ALL_FRIEND_STATUS:   //所有人员状态
                    Handle_SP_ALL_FRIEND_STATUS(PKG);
                    break;
                case ClientHandle.SP_FRIEND_MSG_SUMMARY:   //查询私信概要信息  
                    Handle_SP_FRIEND_MSG_SUMMARY(PKG);
                    break;
                case ClientHandle.SP_FRIEND_MSG_CONTENT:   //查询详细私信数据 
                    Handle_SP_FRIEND_MSG_CONTENT(PKG);
                    break;
                case ClientHandle.SP_SEND_FRIEND_MSG_RESULT:   //发送私信数据的结果 
                    Handle_SP_SEND_FRIEND_MSG_RESULT(PKG);
                    break;
                case ClientHandle.SP_RECV_FM_WEALTH_RESULT:   //领取私信中附带的财富的结果 
                    Handle_SP_RECV_FM_WEALTH_RESULT(PKG);
                    break;
                case ClientHandle.SP_DEL_FM_RESULT:   //删除私信的结果 
                    Handle_SP_DEL_FM_RESULT(PKG);
                    break;

                //聊天功能
                case ClientHandle.SP_DESK_MESSAGE://4216  发送桌子上的聊天消息   
                    Handle_SP_DESK_MESSAGE(PKG);
                    break;

                case ClientHandle.SP_COMPETITION_ROOM_INFO://比赛房间信息   
                    Handle_SP_COMPETITION_ROOM_INFO(PKG);
                    break;
                case ClientHandle.SP_COMPETITION_ROOM_PEOPLE://比赛房间已报名人数   
                    Handle_SP_COMPETITION_ROOM_PEOPLE(PKG);
                    break;
                case ClientHandle.SP_COMPETITION_SIGNUP_RES://报名比赛请求返回 2365  
                    Handle_SP_COMPETITION_SIGNUP_RES(PKG);
                    break;
                case ClientHandle.SP_SIGNUP_CANCEL_RES://取消比赛报名请求返回  2367
                    Handle_SP_SIGNUP_CANCEL_RES(PKG);
                    break;
                case ClientHandle.SP_COMPETITION_WILL_START://4218  比赛即将开始通知          
                    Handle_SP_COMPETITION_WILL_START(PKG);
                    break;
                case ClientHandle.SP_KICK_OFF://  比赛被踢
                    Handle_SP_KICK_OFF(PKG);
                    break;

                case ClientHandle.SP_COMPETITION_WIN://  比赛胜利
                    Handle_SP_COMPETITION_WIN(PKG);
                    break;
                case ClientHandle.SP_MATCH_RESULT://  比赛结果
                    Handle_SP_MATCH_RESULT(PKG);
                    break;

                case ClientHandle.SP_JOINED_COMPETITION_QUEUE://已加入比赛队列 
                    Handle_SP_JOINED_COMPETITION_QUEUE(PKG);
                    break;
                case ClientHandle.SP_COMPETION_NO_WIN:

                    Handle_SP_COMPETION_NO_WIN(PKG);
                    break;
                case ClientHandle.SP_TST_COMPETITION_CANCEL:

                    Handle_SP_TST_COMPETITION_CANCEL(PKG);
                    break;
                case ClientHandle.SP_ALL_COMPETION_SCORE:

                    Handle_SP_ALL_COMPETION_SCORE(PKG);
                    break;



                case ClientHandle.SP_RANKING_LIST:
                    Handle_SP_RANKING_LIST(PKG);
                    break;

                case ClientHandle.SP_N_KUAI://N块的通知
                    Handle_SP_N_KUAI(PKG);
                    break;

                case ClientHandle.SP_NEWEST_NOTICE://最新公告
                    Handle_SP_NEWEST_NOTICE(PKG);
                    break;

                // The handler for this case is named Handle_SP_OTHERPASS, without the underscore
                // the constant has.
                case ClientHandle.SP_OTHER_PASS://过牌
                    Handle_SP_OTHERPASS(PKG);
                    break;
                case ClientHandle.SP_PUT_RESPONSE://出牌
                    Handle_SP_PUT_RESPONSE(PKG);
                    break;
                case ClientHandle.SP_TRIGEMINY_RESPONSE://吃牌
                    Handle_SP_TRIGEMINY_RESPONSE(PKG);
                    break;
                case ClientHandle.SP_PAIR_RESPONSE://碰牌
                    Handle_SP_PAIR_RESPONSE(PKG);
                    break;

                case ClientHandle.SP_ALL_RANKING_TYPE:   //排行榜
                    Handle_SP_ALL_RANKING_TYPE(PKG);
                    break;
                case ClientHandle.SP_SUBSIDY:           //补助请求
                    Handle_SP_SUBSIDY(PKG);
                    break;
                case ClientHandle.SP_SUBSIDY_CONFIRM:   //领取补助
                    Handle_SP_SUBSIDY_CONFIRM(PKG);
                    break;
                case ClientHandle.SP_SELP_WIN_RATE_INFO: //玩家胜率
                    Handle_SP_SELP_WIN_RATE_INFO(PKG);
                    break;
                case ClientHandle.SP_SELF_WEALTE_INFO: //刷新财富
                    Handle_SP_SELF_WEALTE_INFO(PKG);
                    break;

                case ClientHandle.SP_SIGNUP_WEALTH_LACK: //财富不足 
                    Handle_SP_SIGNUP_WEALTH_LACK(PKG);
                    break;

            }
        }

        /// <summary>
        /// The one-byte result is read only to advance the packet; the shortage tip is shown
        /// whatever its value.
        /// </summary>
        private static void Handle_SP_SIGNUP_WEALTH_LACK(Packet PKG)
        {
            byte Result = PKG.rUInt8();
            TipsModel.Inst.BoxAdd("报名费用不足");
        }

        /// <summary>
        /// Plays the pass voice for the player whose id leads the body, choosing the voice set from
        /// that player's sex through Client.OnGetPlayerSex.
        /// </summary>
        public static void Handle_SP_OTHERPASS(Packet PKG)//其他人过牌了
        {
            int playerid = PKG.rInt32();

            SoundSet Sound = new SoundSet();
            Sound.Sex = Client.OnGetPlayerSex(playerid);
            Sound.Type = SoundType.type_1;
            Sound.State = ACTSoundType.Pass;
            Sound.IsMonopolize = true;
            SoundEffect.PlaySoundEffect(Sound);
        }




        /// <summary>
        /// The body is a single Int32 with no result code in front; it is stored as the newest
        /// notice id through Client.SetUpSeverGonggaoID.
        /// </summary>
        public static void Handle_SP_NEWEST_NOTICE(Packet PKG)//最新公告
        {
            int cnt = PKG.rInt32();
            Client.SetUpSeverGonggaoID(cnt);//最新公告ID
        }



        /// <summary>
        /// Maps a one-byte count to a voice for the given player. A value of 2 plays bakuai, 3
        /// plays shierkuai and 4 plays shiliukuai. Any other value still reads both fields but
        /// plays nothing.
        /// </summary>
        public static void Handle_SP_N_KUAI(Packet PKG)//N块的通知
        {
            int playerID = PKG.rInt32();
            // Read as a signed byte, so only the values 2, 3 and 4 match the three checks below.
            int num = PKG.rInt8();
            if (num == 2)
            {
                SoundSet Sound = new SoundSet();
                Sound.Sex = Client.OnGetPlayerSex(playerID);
                Sound.Type = SoundType.type_1;
                Sound.State = ACTSoundType.bakuai;
                Sound.IsMonopolize = true;
                SoundEffect.PlaySoundEffect(Sound);
            }
            if (num == 3)
            {
                SoundSet Sound = new SoundSet();
                Sound.Sex = Client.OnGetPlayerSex(playerID);
                Sound.Type = SoundType.type_1;
                Sound.State = ACTSoundType.shierkuai;
                Sound.IsMonopolize = true;
                SoundEffect.PlaySoundEffect(Sound);
            }
            if (num == 4)
            {
                SoundSet Sound = new SoundSet();
                Sound.Sex = Client.OnGetPlayerSex(playerID);
                Sound.Type = SoundType.type_1;
                Sound.State = ACTSoundType.shiliukuai;
                Sound.IsMonopolize = true;
                SoundEffect.PlaySoundEffect(Sound);
            }
        }
        /// <summary>
        /// Clears TopData before parsing, so each reply replaces the previous list instead of
        /// adding to it. The first byte picks one of three layouts: Money, Point or Recharge. Each
        /// layout has its own header and its own fields per entry. A type outside the switch reads
        /// nothing more but still dispatches TopUpdata, so listeners then see an empty list.
        /// </summary>
        private static void Handle_SP_RANKING_LIST(Packet PKG)
        {
            TopModel.Inst.TopData.Clear();
            Debug.Log("返回排行榜数据");

            byte RankingType = PKG.rUInt8();
            switch ((TopModel.TopType)RankingType)
            {
                // The header is a money type byte and an entry count byte, so at most 255 entries.
                // Each entry is an account byte string, a name byte string and an Int32 amount.
                // The entry is passed to TopModel with its zero-based index i.
                case TopModel.TopType.Money:
                    {
                        byte MoneyType = PKG.rUInt8();
                        byte Count = PKG.rUInt8();
                        for (int i = 0; i < Count; i++)
                        {
                            Int32 Length = PKG.rInt32();
                            byte[] AccByte = new byte[Length];
                            for (int rb = 0; rb < Length; rb++)
                            {
                                AccByte[rb] = PKG.rUInt8();
                            }

                            Int32 Length2 = PKG.rInt32();
                            byte[] NameByte = new byte[Length2];
                            for (int rb = 0; rb < Length2; rb++)
                            {
                                NameByte[rb] = PKG.rUInt8();
                            }

                            Int32 Money = PKG.rInt32();
                            TopModel.Inst.Handle_SP_RANKING_LIST(i, RankingType, MoneyType, AccByte, NameByte, Money);
                        }
                        TopModel.Inst.TopDataType = RankingType;
                        TopModel.Inst.MymoneyType = MoneyType;


                        // Chooses the player's own figure to show. When moneyPlayertype is 0 it
                        // comes from SelfInfo: money for money type 2, diamond for money type 3.
                        // Otherwise TopModel.moneyPlayer is used for types 2 and 3 alike. Any
                        // other type leaves playerRechargeContent as it was.
                        if (TopModel.Inst.moneyPlayertype == 0)
                        {
                            if (MoneyType == 2)
                            {
                                TopModel.Inst.playerRechargeContent = Client.Instance().SelfInfo.money.ToString();
                            }
                            if (MoneyType == 3)
                            {
                                TopModel.Inst.playerRechargeContent = Client.Instance().SelfInfo.diamond.ToString();
                            }
                        }
                        else
                        {
                            if (TopModel.Inst.moneyPlayertype == 2)
                            {
                                TopModel.Inst.playerRechargeContent = TopModel.Inst.moneyPlayer.ToString();
                            }
                            if (TopModel.Inst.moneyPlayertype == 3)
                            {
                                TopModel.Inst.playerRechargeContent = TopModel.Inst.moneyPlayer.ToString();
                            }
                        }
                    }
                    break;
                // The header is an Int32 zone id and an entry count byte. Each entry has the same
                // two byte strings followed by four Int32 values: Level, Score, Defeat and Tie.
                // The zone is remembered in TopZoneID.
                case TopModel.TopType.Point:
                    {
                        Int32 ZoneID = PKG.rInt32();
                        byte Count = PKG.rUInt8(); 
                        for (int i = 0; i < Count; i++)
                        {
                            Int32 Length = PKG.rInt32();
                            byte[] AccByte = new byte[Length];
                            for (int rb = 0; rb < Length; rb++)
                            {
                                AccByte[rb] = PKG.rUInt8();
                            }

                            Int32 Length2 = PKG.rInt32();
                            byte[] NameByte = new byte[Length2];
                            for (int rb = 0; rb < Length2; rb++)
                            {
                                NameByte[rb] = PKG.rUInt8();
                            }
                            Int32 Level = PKG.rInt32();
                            Int32 Score = PKG.rInt32();
                            Int32 Defeat = PKG.rInt32();
                            Int32 Tie = PKG.rInt32();

                            TopModel.Inst.Handle_SP_RANKING_LIST(i, RankingType, ZoneID, AccByte, NameByte, Level, Score, Defeat, Tie);
                        }
                        TopModel.Inst.TopDataType = RankingType;
                        TopModel.Inst.TopZoneID = ZoneID;
                    }
                    break;
                // The header carries the player's own rank before the count. Each entry ends in
                // one Int32 recharge amount. For money types 2 and 3 the rank itself becomes the
                // display text; for example selfrank 7 shows "7".
                case TopModel.TopType.Recharge:
                    {
                        byte moneyType = PKG.rUInt8();
                        Int32 selfrank = PKG.rInt32();
                        byte Count = PKG.rUInt8();
                        for (int i = 0; i < Count; i++)
                        {
                            Int32 Length = PKG.rInt32();
                            byte[] AccByte = new byte[Length];
                            for (int rb = 0; rb < Length; rb++)
                            {
                                AccByte[rb] = PKG.rUInt8();
                            }

                            Int32 Length2 = PKG.rInt32();
                            byte[] NameByte = new byte[Length2];
                            for (int rb = 0; rb < Length2; rb++)
                            {
                                NameByte[rb] = PKG.rUInt8();
                            }
                            Int32 Recharge = PKG.rInt32();

                            TopModel.Inst.Handle_SP_RANKING_LIST(i, selfrank, RankingType, moneyType, AccByte, NameByte, Recharge);
                        }
                        TopModel.Inst.TopDataType = RankingType;
                        TopModel.Inst.MymoneyType = moneyType;

                        // Both branches set the same text; money types other than 2 and 3 leave
                        // playerRechargeContent unchanged.
                        if (moneyType == 3)
                        {
                            TopModel.Inst.playerRechargeContent = selfrank.ToString();
                        }
                        if (moneyType == 2)
                        {
                            TopModel.Inst.playerRechargeContent = selfrank.ToString();
                        }

                    }
                    break;
            }
            EventGame.Inst.DispatchEvent(EventName.TopUpdata);
        }

        public static void Handle_SP_ALL_COMPETION_SCORE(Packet PKG) {
            //所有玩家比赛分数
            DebugView.Log(" ==================== Handle_SP_ALL_COMPETION_SCORE  1084");
            // The count is a signed byte, followed by that many (id, score) Int32 pairs. The
            // values go into parallel arrays so that ids[i] belongs with score[i].
            int count = PKG.rInt8();
            int[] ids = new int[count];
            int[] score = new int[count];
            for (int i = 0; i < count; i++)
            {
                ids[i] = PKG.rInt32();
                score[i] = PKG.rInt32();
            }
            float t = Time.realtimeSinceStartup;
            DebugView.Log(t.ToString());
            while (Time.realtimeSinceStartup - t < 2)
            {
                
            }
            DebugView.Log((Time.realtimeSinceStartup - t).ToString());
            // Both arrays are kept on Client and handed to MatchPoint together; they must keep the
            // same length and order.
            Client.Instance().MacthPlayerMoneyID = ids;
            Client.Instance().MacthPlayerMoney = score;
            MatchPoint.SetPlayerPoint(ids, score);
        }

        /// <summary>
        /// Reads no body fields. It closes the match wait UI and tells the player the match they
        /// were waiting for was cancelled for lack of players.
        /// </summary>
        public static void Handle_SP_TST_COMPETITION_CANCEL(Packet PKG) {
            MatchWait.CloseUI();
            TipsModel.Inst.BoxAdd("您所等待的比赛\n因人数不足而取消");
        }

        //比赛结果通知
        public static void Handle_SP_MATCH_RESULT(Packet PKG)
        {
            // Clears DelayReady and closes the wait UI before reading the body. The body is
            // ranking, score, reward type byte, an optional reward string and a continue flag. A
            // non-zero reward type counts as a win. A reward length of 0 or less keeps the default
            // encouragement text and sets isUrl false. The prize UI opens only when the continue
            // flag is not 1.
            DebugView.Log("Handle_SP_MATCH_RESULT");
            Client.Instance().DelayReady = false;
            MatchWait.CloseUI();

            Int32 ranking = PKG.rInt32();
            Int32 score = PKG.rInt32();
            int rewardType = PKG.rInt8();
            Int32 rewardGoodsidLen = PKG.rInt32();
            byte[] b;
            string rewardGoodsid = "请再接再厉"; 
            // A length of zero or less skips both the allocation and the read loop, so no bytes
            // are consumed for the string.
            if (rewardGoodsidLen > 0)
            {
                b = new byte[rewardGoodsidLen];
                for (int i = 0; i < rewardGoodsidLen; i++)
                {
                    b[i] = PKG.rUInt8();
                }
                if (b != null)
                {
                    rewardGoodsid = Encoding.UTF8.GetString(b);
                }
            }
            int isContinue = PKG.rInt8();
            bool isWin = false;
            if (rewardType != 0)
            {
                isWin = true;
            }
            bool isUrl = true;
            if (rewardGoodsidLen <= 0)
            {
                isUrl = false;
            }

            // For example, isContinue 0 with reward type 2 and a non-empty string opens the prize
            // UI as a win with isUrl true, while isContinue 1 opens nothing.
            if (isContinue != 1)
            {
                MatchPrize.OpenPrizeUI(isWin, rewardGoodsid, ranking, isUrl);
            }
        }

        public static void Handle_SP_JOINED_COMPETITION_QUEUE(Packet PKG)
        {
            // Resets DelayReady and PlayEndEffect and switches to the main menu state before
            // showing the wait UI. SeasonID and RoomID are read only to advance the packet.
            DebugView.Log("Handle_SP_JOINED_COMPETITION_QUEUE");
            Client.Instance().DelayReady = false;
            Client.Instance().PlayEndEffect = false;
            Client.changeState(ClientState.OnGameMainManue);
            Int32 SeasonID = PKG.rInt32();
            Int32 RoomID = PKG.rInt32();
            Int32 pcount = PKG.rInt32();
            Int32 tpcount = PKG.rInt32();
            // The argument order is swapped relative to the wire: the fourth Int32 is passed first
            // and the third Int32 second.
            MatchWait.OpenUI(tpcount, pcount);
        }

        public static void Handle_SP_COMPETITION_WIN(Packet PKG)
        {
            // Sets PlayEndEffect, then parses the body with Handle_SP_OTHER_WIN_Match. That
            // handler expects the match layout, which has an extra Int32 in each player record.
            DebugView.Log("Handle_SP_COMPETITION_WIN");
            Client.Instance().PlayEndEffect = true;
            Handle_SP_OTHER_WIN_Match(PKG);
        }

        public static void Handle_SP_KICK_OFF(Packet PKG)
        {
            // Always returns to the main menu state. A flag of 1 shows the message about being
            // removed for not readying in time; any other value shows the message that the match
            // tickets are used up.
            DebugView.Log("Handle_SP_KICK_OFF");

            int n = PKG.rInt8();
            Client.changeState(ClientState.OnGameMainManue);
            if (n != 1)
            {
                TipsModel.Inst.BoxAdd("您的赛券已用完 \n遗憾退出比赛 请再接再厉");
            }
            else
            {
                TipsModel.Inst.BoxAdd("您长时间未准备\n已被踢出房间");
            }
        }

        //比赛即将开始通知
        public static void Handle_SP_COMPETITION_WILL_START(Packet PKG)
        {
            DebugView.Log("Handle_SP_COMPETITION_WILL_START");
            // Times comes first on the wire, but GotoMatchGame takes it last: (SeasonID, RoomID,
            // Times).
            Int32 Times = PKG.rInt32();
            Int32 SeasonID = PKG.rInt32();
            Int32 RoomID = PKG.rInt32();
            Client.GotoMatchGame(SeasonID, RoomID, Times);
        }
        //比赛房间 信息
        public static void Handle_SP_COMPETITION_ROOM_INFO(Packet PKG)
        {
            // While the client is in a game scene, either normal or reconnecting, the reply is
            // dropped unread and the match room view is not opened.
            if (Client.Instance().State == ClientState.OnGameSecene || Client.Instance().State == ClientState.OnGameSecene_Reconect)
            {
                return;
            }
            // Only a positive value is treated as an error code; zero or a negative value goes on
            // to parse the room.
            Int32 n = PKG.rInt32();
            if (n > 0)
            {
                Error_H.GetErrorString(n);
                return;
            }
            MatchDataInfo Data = new MatchDataInfo();

            List<PrizeInfo> prizeInfo = new List<PrizeInfo>();
            // The order of reads is fixed: room type byte, name string, open time, cost type byte,
            // cost, max people, start people, state byte and self state byte, then the prizes.
            Data.RoomType = (MatchRoomType)(PKG.rInt8());
            Int32 Length = PKG.rInt32();
            byte[] RoomNameByte = new byte[Length];
            for (int i = 0; i < Length; i++)
            {
                RoomNameByte[i] = PKG.rUInt8();
            }
            Data.RoomName = System.Text.Encoding.UTF8.GetString(RoomNameByte);
            
            // The open time is read as a signed Int32 and cast to uint; SeverTime below is handled
            // the same way.
            Data.OpenUpTime = (uint)PKG.rInt32();
            Data.CastType = (GoldeType)(PKG.rInt8());
            Data.Cast = PKG.rInt32();
            Data.MaxPeople = PKG.rInt32();
            Data.WhenPeople = PKG.rInt32();
            Data.State = (RoomState)(PKG.rInt8());

            Data.SelfState = PKG.rInt8();
            // The prize count is a signed byte. Each prize is a type byte, a label string and a
            // URL string, both UTF-8, collected in wire order.
            Int32 PrizeCount = PKG.rInt8();
            for (int i = 0; i < PrizeCount; i++)
            {
                PrizeInfo temp = new PrizeInfo();
                Int32 PrizeType = PKG.rInt8();
                Int32 LableLength = PKG.rInt32();
                byte[] LableByte = new byte[LableLength];
                for (int j = 0; j < LableLength; j++)
                {
                    LableByte[j] = PKG.rUInt8();
                }
                string Lable = Encoding.UTF8.GetString(LableByte);

                Int32 PrizeUrlLength = PKG.rInt32();
                byte[] PrizeUrlByte = new byte[PrizeUrlLength];
                for (int j = 0; j < PrizeUrlLength; j++)
                {
                    PrizeUrlByte[j] = PKG.rUInt8();
                }

                string PrizeUrl = Encoding.UTF8.GetString(PrizeUrlByte);
                temp.Enum = PrizeType;
                temp.PrizeLabel = Lable;
                temp.PrizeUrl = PrizeUrl;
                prizeInfo.Add(temp);
            }

            Data.Prizes = prizeInfo;

            // Two more UTF-8 label strings follow the prizes and come before the server time.
            Int32 Lable1Length = PKG.rInt32();
            byte[] Lable1Byte = new byte[Lable1Length];
            for (int j = 0; j < Lable1Length; j++)
            {
                Lable1Byte[j] = PKG.rUInt8();

            }
            string Lable1 = Encoding.UTF8.GetString(Lable1Byte);

            Int32 Lable2Length = PKG.rInt32();
            byte[] Lable2Byte = new byte[Lable2Length];
            for (int j = 0; j < Lable2Length; j++)
            {
                Lable2Byte[j] = PKG.rUInt8();

            }
            string Lable2 = Encoding.UTF8.GetString(Lable2Byte);
            Data.SeverTime = (uint)PKG.rInt32();
            // The server sends a backslash followed by n. Replace turns each such pair into a real
            // line break, so the wire text A\nB becomes two lines.
            Data.Lable_1 = Lable1.Replace("\\n", "\n");
            Data.Lable_2 =Lable2.Replace("\\n","\n");
            // Computed as unsigned values; for example an open time of 1000 and a server time of
            // 900 give Endtime 100.
            Data.Endtime = Data.OpenUpTime - Data.SeverTime;

            // The trailing type byte is the last field, read after the server time even though it
            // belongs with the room description.
            Data.type = PKG.rUInt8();
            MatchVeiew.OpenUpRoom(Data);

        }

        public static void Handle_SP_COMPETITION_ROOM_PEOPLE(Packet PKG)
        {
            // Only logs; none of this reply's body fields are read.
            DebugView.Log("人数");
        }

        public static void Handle_SP_COMPETITION_SIGNUP_RES(Packet PKG)
        {
            // A positive result shows the error text but does not return. The match room view is
            // re-entered with the stored MatchZoonID and MatchRoomID whether or not sign-up
            // succeeded.
            Int32 n = PKG.rInt32();
            if (n > 0)
            {
                Error_H.GetErrorString(n);
            }
            MatchVeiew.IntoMatchRoom(Client.Instance().MatchZoonID, Client.Instance().MatchRoomID);

        }

        public static void Handle_SP_SIGNUP_CANCEL_RES(Packet PKG)
        {
            // Same pattern as sign-up. An error is shown, and the room view is then refreshed from
            // the ids stored on Client either way.
            Int32 n = PKG.rInt32();
            if (n > 0)
            {
                Error_H.GetErrorString(n);
            }
            MatchVeiew.IntoMatchRoom(Client.Instance().MatchZoonID, Client.Instance().MatchRoomID);
        }

        //聊天功能
        static void Handle_SP_DESK_MESSAGE(Packet PKG)
        {
            // The body is the sender's player id and a length-prefixed message. The raw bytes go
            // to ChatModel without being decoded here.
            Int32 PlayerID = PKG.rInt32();
            Int32 Length = PKG.rInt32();
            byte[] MessageByte = new byte[Length];
            for (int i = 0; i < Length; i++)
            {
                MessageByte[i] = PKG.rUInt8();
            }
            ChatModel.Inst.Handle_SP_DESK_MESSAGE(PlayerID, MessageByte);
        }

        static void Handle_SP_DEL_FM_RESULT(Packet PKG)//2359 删除私信的结果
        {
            // On result 0 the friend account id follows and is passed to
            // FriendModel.Handle_SP_SEND_FRIEND_MSG_RESULT. On any other result only the error
            // text is shown and the id is not read.
            int n = PKG.rInt32();
            if (n != 0)
            {
                Error_H.GetErrorString(n);
            }
            else
            {
                int FriendAccID = PKG.rInt32();
                FriendModel.mInst.Handle_SP_SEND_FRIEND_MSG_RESULT(FriendAccID);

            }
        }

        static void Handle_SP_RECV_FM_WEALTH_RESULT(Packet PKG)//2358 领取私信中附带的财富的结果
        {
            // On result 0 the friend account id follows and is passed to FriendModel. On an error
            // it is not read.
            int n = PKG.rInt32();
            if (n != 0)
            {
                Error_H.GetErrorString(n);
            }
            else
            {
                int FriendAccID = PKG.rInt32();
                FriendModel.mInst.Handle_SP_RECV_FM_WEALTH_RESULT(FriendAccID);

            }


        }
        static void Handle_SP_SEND_FRIEND_MSG_RESULT(Packet PKG)//2357 发送私信数据的结果
        {
            // Only a failure is surfaced; a zero result has no effect here.
            int n = PKG.rInt32();
            if (n != 0)
            {
                Error_H.GetErrorString(n);
            }



        }


        static void Handle_SP_FRIEND_MSG_CONTENT(Packet PKG)//2353 查询详细私信数据
        {
            // The result code is read but not tested here; it is forwarded with the rest of the
            // body. The body is the friend account string, the friend name string, the content
            // entries and a trailing UInt32 time.
            DebugView.Log("SP_查询详细私信数据");
            int Result = PKG.rInt32();
            Int32 FriendAccIDLen = PKG.rInt32();
            byte[] byte_FriendAccID = new byte[FriendAccIDLen];
            for (int i = 0; i < FriendAccIDLen; i++)
            {
                byte_FriendAccID[i] = PKG.rUInt8();
            }
            Int32 FriendNameLen = PKG.rInt32();
            byte[] byte_FriendName = new byte[FriendNameLen];
            for (int i = 0; i < FriendNameLen; i++)
            {
                byte_FriendName[i] = PKG.rUInt8();
            }
            // The entry count is a byte. Each entry is one byte followed by one Int32, stored in
            // parallel arrays at the same index.
            byte CnetentSum = PKG.rUInt8();
            byte[] byte_Cnetent = new byte[CnetentSum];
            int[] Int32_Cnetentquehua = new int[CnetentSum];
            for (int i = 0; i < CnetentSum; i++)
            {
                byte_Cnetent[i] = PKG.rUInt8();
                Int32_Cnetentquehua[i] = PKG.rInt32();
            }

            UInt32 FmTime = PKG.rUInt32();
            FriendModel.mInst.Handle_SP_FRIEND_MSG_CONTENT(Result, byte_FriendAccID, byte_FriendName, byte_Cnetent, Int32_Cnetentquehua, FmTime);
        }

        static void Handle_SP_FRIEND_MSG_SUMMARY(Packet PKG)//2351   查询私信概要信息  
        {
            // The friend account and name strings are present only when AllmsgArrayLen is
            // non-zero. When it is zero they stay null and the reader goes straight to the last
            // message text, so FriendModel gets null for both arrays.
            int Result = PKG.rInt32();
            int AllmsgArrayLen = PKG.rInt32();

            Int32 FriendAccIDLen = 0;
            byte[] byte_FriendAccID = null;
            Int32 FriendNameLen = 0;
            byte[] byte_FriendName = null;
            if (AllmsgArrayLen != 0)
            {
                FriendAccIDLen = PKG.rInt32();
                byte_FriendAccID = new byte[FriendAccIDLen];
                for (int i = 0; i < FriendAccIDLen; i++)
                {
                    byte tempByte = PKG.rUInt8();


                    byte_FriendAccID[i] = tempByte;

                }
                FriendNameLen = PKG.rInt32();
                byte_FriendName = new byte[FriendNameLen];
                for (int i = 0; i < FriendNameLen; i++)
                {
                    byte_FriendName[i] = PKG.rUInt8();
                }

            }

            // The last message text and the read flag are always read, whether or not the friend
            // strings were present.
            Int32 LastMsgTextLen = PKG.rInt32();
            byte[] byte_LastMsgText = new byte[LastMsgTextLen];
            for (int i = 0; i < LastMsgTextLen; i++)
            {
                byte_LastMsgText[i] = PKG.rUInt8();
            }
            byte Isread = PKG.rUInt8();
            FriendModel.mInst.Handle_SP_FRIEND_MSG_SUMMARY(Result, AllmsgArrayLen, byte_FriendAccID, byte_FriendName, byte_LastMsgText, Isread);

        }

        //2350 查询用户的好友的在线状态
        static void Handle_SP_ALL_FRIEND_STATUS(Packet PKG)
        {
            // An Int32 count, then (account id, status byte) pairs, each applied to FriendModel as
            // soon as it is read. FriendAllUpdate with argument 2 is dispatched once after the
            // loop, including when the count is zero.
            Int32 allFriendStart = PKG.rInt32();
            for (int i = 0; i < allFriendStart; i++)
            {
                Int32 FriendAccID = PKG.rInt32();
                byte OnlineStatus = PKG.rUInt8();

                FriendModel.mInst.Handle_SP_ALL_FRIEND_STATUS(FriendAccID, OnlineStatus);
            }
            EventGame.Inst.DispatchEvent(EventName.FriendAllUpdate, 2);
        }

        public static void Handle_SP_PURCHASE(Packet PKG)
        {
            // On result 0 the handler hides the object named TK if one is found, then reads the
            // item id and a reason string. The success tip appears only when the reason is empty.
            // Any other result shows the error text and reads nothing more.
            int Purchaseresult = PKG.rInt32();
            if (Purchaseresult == 0)
            {
                GameObject Wait = GameObject.Find("TK");
                if (Wait)
                {
                    STTTools.SetIsVisible(Wait, false);
                }

                int ItemID = PKG.rInt32();

                Int32 reasonLen = PKG.rInt32();
                byte[] resomByte = new byte[reasonLen];
                for (int i = 0; i < reasonLen; i++)
                {
                    resomByte[i] = PKG.rUInt8();
                }
                // A non-empty reason is consumed but produces no tip.
                if (reasonLen == 0)
                {
                    TipsModel.Inst.BoxAdd(TipString.GetString(TipStringEnum.goumaiOK));
                }

            }
            else
            {
                Error_H.GetErrorString(Purchaseresult);
            }
        }

        public static void Handle_SP_USR_DISCONNECT(Packet PKG)
        {
            // Reads the player id and an Int16 disconnect time and passes both to DXView.show.
            DebugView.Log("Handle_SP_USR_DISCONNECT");
            Int32 id = PKG.rInt32();
            Int16 DisconnectTime = PKG.rInt16();
            DXView.show(id, DisconnectTime);
        }
        public static void Handle_SP_USR_RECONNECT(Packet PKG)
        {
            // A status of 1 calls DXView.Delete; any other value calls DXView.RemPlayer with the
            // player id.
            DebugView.Log("Handle_SP_USR_RECONNECT");
            Int32 id = PKG.rInt32();
            byte uesrStatus = PKG.rUInt8();
            if (uesrStatus == 1)
            {
                DXView.Delete();
            }
            else
            {
                DXView.RemPlayer(id);
            }

        }  //4210 用户重连通知  




        public static void Handle_SP_RECONNECT_DATA(Packet PKG)
        {
            // Marks Client as reconnecting before the game is rebuilt. While that flag is set,
            // SP_PAIR, SP_TRIGEMINY, SP_WIN and SP_PUT take their delayed path through Net. The
            // heartbeat is reset first, and Client.ReStartGame then reads the rest of PKG.
            DebugView.Log("Handle_SP_RECONNECT_DATA");
            Client.Instance().Reconnecting = true;
            Net.ReSetHeartBeat();
            Client.ReStartGame(PKG);
        }   //4212 返回重连数据 

        public static void Handle_SP_GAME_INTERRUPT(Packet PKG)
        {
            // Both status bytes are consumed, and the interrupt always closes DXView whatever
            // their values.
            DebugView.Log("Handle_SP_GAME_INTERRUPT");
            byte reason = PKG.rUInt8();
            byte AccStatus = PKG.rUInt8();
            DXView.Delete();
        }     //4214 游戏中断通知


        public static void Handle_SP_NOTICE(Packet PKG)
        {
            // A positive result returns before anything else is read. Otherwise the body is a list
            // of announcement records, then a list of ids. The records are shown in reverse of the
            // order they arrived.
            Int32 Result = PKG.rInt32();
            if (Result > 0)
            {
                return;
            }
            List<announcementData> gonggao = new List<announcementData>();

            Int32 announcementDataLenth = PKG.rInt32();
            DebugView.Log("ACCNUMBER:" + announcementDataLenth);
            // Each record is five length-prefixed UTF-8 strings, in the order title, subtitle,
            // link, icon and picture, then a signed broadcast byte. The constructor below takes
            // them as link, title, subtitle, pic, icon, which differs from the wire order.
            for (int i = 0; i < announcementDataLenth; i++)//准备开始接收公告
            {
                Int32 titleLength = PKG.rInt32();
                byte[] titlebyte = new byte[titleLength];
                for (int pm = 0; pm < titleLength; pm++)
                {
                    titlebyte[pm] = PKG.rUInt8();
                }
                string title = Encoding.UTF8.GetString(titlebyte);

                Int32 subtitleLength = PKG.rInt32();
                byte[] subtitlebyte = new byte[subtitleLength];
                for (int pm = 0; pm < subtitleLength; pm++)
                {
                    subtitlebyte[pm] = PKG.rUInt8();
                }
                string subtitle = Encoding.UTF8.GetString(subtitlebyte);

                Int32 linkLength = PKG.rInt32();
                byte[] linkbyte = new byte[linkLength];
                for (int pm = 0; pm < linkLength; pm++)
                {
                    linkbyte[pm] = PKG.rUInt8();
                }
                string link = Encoding.UTF8.GetString(linkbyte);
                Int32 iconLength = PKG.rInt32();
                byte[] iconbyte = new byte[iconLength];
                for (int pm = 0; pm < iconLength; pm++)
                {
                    iconbyte[pm] = PKG.rUInt8();
                }
                string icon = Encoding.UTF8.GetString(iconbyte);
                Int32 picLength = PKG.rInt32();
                byte[] picbyte = new byte[picLength];
                for (int pm = 0; pm < picLength; pm++)
                {
                    picbyte[pm] = PKG.rUInt8();
                }
                string pic = Encoding.UTF8.GetString(picbyte);
                int Broadcast = PKG.rInt8();
                gonggao.Add(new announcementData(link, title, subtitle, pic, icon, Broadcast));
            }

            // After the records, an Int32 count and that many Int32 ids go to
            // Client.SetUpGonggaoData before anything is displayed.
            Int32 ID = PKG.rInt32();
            DebugView.Log("IDNumber:" + ID);
            Int32[] IDnumber = new Int32[ID];
            for (int j = 0; j < ID; j++)
            {
                IDnumber[j] = PKG.rInt32();
                DebugView.Log("ID[" + j + "]:" + IDnumber[j]);
            }
            Client.SetUpGonggaoData(IDnumber);

            // Reverses the list: Gonggaodata2[i] takes the element at Length-1-i, so records
            // received as A, B, C are shown as C, B, A. An empty list gives an empty array.
            announcementData[] Gonggaodata = gonggao.ToArray();
            announcementData[] Gonggaodata2 = new announcementData[Gonggaodata.Length];
            for (int i = 0; i < Gonggaodata.Length; i++)
            {
                Gonggaodata2[i] = Gonggaodata[Gonggaodata.Length - 1 - i];
            }
            announcementSystem.OnGonggao(Gonggaodata2);
        }



        public static void Handle_SP_MALL_INFO_EXT(Packet PKG)//2391商店
        {
            // Same per-item layout as SP_MALL_INFO, plus a trailing Int32 ShopInfoType on each
            // item. After parsing, the items are sorted by ascending mEffect_Vaule and given to
            // the shop view.
            int mitemsumm = PKG.rInt32();
            List<ShopUnit> ShopData = new List<ShopUnit>();

            for (int i = 0; i < mitemsumm; ++i)
            {
                ShopUnit tempData = new ShopUnit();
                tempData.mItemID = PKG.rInt32();
                tempData.mType = (ItemType)PKG.rInt32();

                List<char> temp = new List<char>();
                Int32 mshopUrlLen = PKG.rInt32();
                byte[] mshopUrlByte = new byte[mshopUrlLen];
                for (int pm = 0; pm < mshopUrlLen; pm++)
                {
                    mshopUrlByte[pm] = PKG.rUInt8();
                }
                tempData.mShopUrl = System.Text.Encoding.UTF8.GetString(mshopUrlByte);


                int[] cp_itemcast_type = new int[3];//购买物品的消耗的类型ItemCastType
                int[] cp_itemcast = new int[3];//购买物品的消耗Int32，或者浮点数
                int[] cp_item_effect_type = new int[3];//道具的影响类型ItemCastType
                int[] cp_item_effect_vaule = new int[3];//道具的影响数据
                int[] cp_sendoffitemcast_type = new int[3]; //赠送物品的消耗类型ItemCastType
                int[] cp_sendoffitemcast_vaule = new int[3];//赠送物品的消耗：数量、浮点数等

                // The six groups are read group by group, not slot by slot: all three cost types,
                // then all three costs, then the effect types, and so on. Only index 0 of each
                // group is kept, but all 18 Int32 values must be read to stay aligned.
                for (int j = 0; j < 3; j++)
                {
                    cp_itemcast_type[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_itemcast[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_item_effect_type[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_item_effect_vaule[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_sendoffitemcast_type[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_sendoffitemcast_vaule[j] = PKG.rInt32();
                }

                tempData.mItemCast_Type = cp_itemcast_type[0];

                // A cost type of 1 is scaled by 1/100, so a wire value of 650 becomes 6.5. Every
                // other cost type keeps the integer as it is.
                if (tempData.mItemCast_Type == 1)
                {
                    tempData.mItemCast = cp_itemcast[0] / 100f;
                }
                else
                {
                    tempData.mItemCast = cp_itemcast[0];
                }

                tempData.mEffect_Type = cp_item_effect_type[0];
                tempData.mEffect_Vaule = cp_item_effect_vaule[0];
                tempData.SendEffect_Type = cp_sendoffitemcast_type[0];
                tempData.SendEffect_Vaule = cp_sendoffitemcast_vaule[0];
                // This extra Int32 is the only wire difference from SP_MALL_INFO. Leaving it out
                // would shift every later item.
                tempData.ShopInfoType = PKG.rInt32();
                ShopData.Add(tempData);
            }
            // Requires ShopVeiw.GetShopVeiw to return an object that carries a ShopVeiw component.
            GameObject sv = ShopVeiw.GetShopVeiw();
            ShopVeiw sc = sv.GetComponent<ShopVeiw>();


            ShopUnit[] ShopItems = ShopData.ToArray();
            // A bubble sort: after pass j the j+1 largest values sit at the end. With values 30,
            // 10, 20, pass 0 swaps to 10, 30, 20 and then to 10, 20, 30. The comparison is a
            // strict greater-than, so equal values keep the server's order.
            int n = ShopItems.Length;
            for (int j = 0; j < n; ++j)
            {
                for (int i = 0; i < n - j - 1; ++i)
                {
                    if (ShopItems[i].mEffect_Vaule > ShopItems[i + 1].mEffect_Vaule)
                    {
                        ShopUnit temp3 = ShopItems[i];
                        ShopItems[i] = ShopItems[i + 1];
                        ShopItems[i + 1] = temp3;
                    }
                }
            }
            sc.CreatShopList(ShopItems);
        }

        public static void Handle_SP_MALL_INFO(Packet PKG)//2346商店
        {
            // The base mall reply carries no ShopInfoType, so each ShopUnit keeps that field's
            // default. Otherwise it parses and sorts exactly like Handle_SP_MALL_INFO_EXT.
            int mitemsumm = PKG.rInt32();
            List<ShopUnit> ShopData = new List<ShopUnit>();

            for (int i = 0; i < mitemsumm; ++i)
            {
                ShopUnit tempData = new ShopUnit();
                tempData.mItemID = PKG.rInt32();
                tempData.mType = (ItemType)PKG.rInt32();

                List<char> temp = new List<char>();
                Int32 mshopUrlLen = PKG.rInt32();
                byte[] mshopUrlByte = new byte[mshopUrlLen];
                for (int pm = 0; pm < mshopUrlLen; pm++)
                {
                    mshopUrlByte[pm] = PKG.rUInt8();
                }
                tempData.mShopUrl = System.Text.Encoding.UTF8.GetString(mshopUrlByte);


                int[] cp_itemcast_type = new int[3];//购买物品的消耗的类型ItemCastType
                int[] cp_itemcast = new int[3];//购买物品的消耗Int32，或者浮点数
                int[] cp_item_effect_type = new int[3];//道具的影响类型ItemCastType
                int[] cp_item_effect_vaule = new int[3];//道具的影响数据
                int[] cp_sendoffitemcast_type = new int[3]; //赠送物品的消耗类型ItemCastType
                int[] cp_sendoffitemcast_vaule = new int[3];//赠送物品的消耗：数量、浮点数等

                // All three slots of each of the six groups must be read to stay aligned, even
                // though only slot 0 is kept.
                for (int j = 0; j < 3; j++)
                {
                    cp_itemcast_type[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_itemcast[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_item_effect_type[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_item_effect_vaule[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_sendoffitemcast_type[j] = PKG.rInt32();
                }
                for (int j = 0; j < 3; j++)
                {
                    cp_sendoffitemcast_vaule[j] = PKG.rInt32();
                }

                tempData.mItemCast_Type = cp_itemcast_type[0];

                // A cost type of 1 is stored as hundredths, for example 199 becomes 1.99.
                if (tempData.mItemCast_Type == 1)
                {
                    tempData.mItemCast = cp_itemcast[0] / 100f;
                }
                else
                {
                    tempData.mItemCast = cp_itemcast[0];
                }

                tempData.mEffect_Type = cp_item_effect_type[0];
                tempData.mEffect_Vaule = cp_item_effect_vaule[0];
                tempData.SendEffect_Type = cp_sendoffitemcast_type[0];
                tempData.SendEffect_Vaule = cp_sendoffitemcast_vaule[0];
                ShopData.Add(tempData);
            }
            GameObject sv = ShopVeiw.GetShopVeiw();
            ShopVeiw sc = sv.GetComponent<ShopVeiw>();


            // Ascending bubble sort on mEffect_Vaule, the same as in the extended reply.
            ShopUnit[] ShopItems = ShopData.ToArray();
            int n = ShopItems.Length;
            for (int j = 0; j < n; ++j)
            {
                for (int i = 0; i < n - j - 1; ++i)
                {
                    if (ShopItems[i].mEffect_Vaule > ShopItems[i + 1].mEffect_Vaule)
                    {
                        ShopUnit temp3 = ShopItems[i];
                        ShopItems[i] = ShopItems[i + 1];
                        ShopItems[i + 1] = temp3;
                    }
                }
            }
            sc.CreatShopList(ShopItems);
        }

        private static void Handle_SP_OTHERS_MESSAGE(Packet PKG)//2344收到公告
        {
            // A source byte, a name string and a message string, forwarded to BroadcastModel as
            // raw bytes.
            byte WhereFrom = PKG.rUInt8();

            Int32 companyNameLen = PKG.rInt32();
            byte[] companyNameByte = new byte[companyNameLen];
            for (int i = 0; i < companyNameLen; i++)
            {
                companyNameByte[i] = PKG.rUInt8();
            }

            Int32 messageLen = PKG.rInt32();
            byte[] messageByte = new byte[messageLen];
            for (int i = 0; i < messageLen; i++)
            {
                messageByte[i] = PKG.rUInt8();
            }
            BroadcastModel.Inst.SP_OTHERS_MESSAGE(WhereFrom, companyNameByte, messageByte);
        }



        private static void Handle_SP_SEND_MESSAGE(Packet PKG)//2342 发送公告
        {
            // Only a failure shows a tip; a zero result does nothing.
            int Result = PKG.rInt32();
            if (Result != 0)
            {
                string tips = "发送失败";
                TipsModel.Inst.TipAdd(tips);

            }
        }


        static void Handle_SP_OTHER_WEALTH_DONATE(Packet PKG)//2336 其他财富赠送
        {
            // Wire order is donor id, name string, token string, wealth type byte, message string,
            // signature string, a flag byte and an Int32 amount. AddFriendMessage takes the flag
            // and the amount before the strings, so its argument order differs from the read
            // order.
            int id = PKG.rInt32();
            //赠送人游戏ID
            Int32 companyNameLen = PKG.rInt32();
            byte[] companyNameByte = new byte[companyNameLen];
            for (int i = 0; i < companyNameLen; i++)
            {
                companyNameByte[i] = PKG.rUInt8();
            }
            Int32 tokenLen = PKG.rInt32();
            byte[] tokenByte = new byte[tokenLen];
            for (int i = 0; i < tokenLen; i++)
            {
                tokenByte[i] = PKG.rUInt8();
            }

            byte GoldeType = PKG.rUInt8();

            Int32 messageLen = PKG.rInt32();
            byte[] messageByte = new byte[messageLen];
            for (int i = 0; i < messageLen; i++)
            {
                messageByte[i] = PKG.rUInt8();
            }
            Int32 signatureLen = PKG.rInt32();
            byte[] signatureByte = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signatureByte[i] = PKG.rUInt8();
            }
            byte Isgrandsons = PKG.rUInt8();
            int FromMonry = PKG.rInt32();
            FriendModel.mInst.AddFriendMessage(id,Isgrandsons, FromMonry, companyNameByte, tokenByte, GoldeType, messageByte, signatureByte);
        }

        static void Handle_SP_WEALTH_DONATE_CONFIRM(Packet PKG)//2338 财富赠送确认请求  
        {
            // On result 0 the account id follows and is passed to FriendModel; any other value
            // shows the error text and reads nothing more.
            int n = PKG.rInt32();
            DebugView.LogError(n);
            if (n == 0)
            {
                int accId = PKG.rInt32();
                FriendModel.mInst.Handle_SP_WEALTH_DONATE_CONFIRM(accId);
            }
            else
            {
                Error_H.GetErrorString(n);
            }



        }
        static void Handle_SP_ALL_WEALTH_DONATE(Packet PKG)//2340	// 赠送所有财富
        {
            DebugView.Log("Handle_SP_ALL_WEALTH_DONATE");
            // One wealth type and one amount apply to every friend id in the list that follows.
            // FriendModel is called once per id with the same pair, and not at all when the count
            // is zero.
            byte Golde = PKG.rUInt8();
            int moeny = PKG.rInt32();

            Int32 value1 = PKG.rInt32();
            for (int i = 0; i < value1; i++)
            {
                int FriendID = PKG.rInt32();
                FriendModel.mInst.Handle_SP_ALL_WEALTH_DONATE(FriendID, Golde, moeny);
            }
        }
        static void Handle_SP_FRIEND_WALTE_DONATE(Packet PKG)//2334	//财富赠送
        {
            // A non-zero result shows the error text. Zero is followed by a wealth type byte and
            // an Int32 amount, which are read here.
            int n = PKG.rInt32();
            if (n != 0)
            {
                Error_H.GetErrorString(n);
            }
            else
            {
                byte Golde = PKG.rUInt8();
                int moeny = PKG.rInt32();
            }


        }
        //2330	好友信息请求
        public static void Handle_SP_FRIEND_INFO(Packet PKG)//2330	
        {
            //请求朋友资料以二进制包返回。
            int SP_FRIEND_INFO_ONE = PKG.rInt32();

            // A non-zero result returns with the body unread, so FriendModel hears only about
            // successes and always receives 0 as the result.
            if (SP_FRIEND_INFO_ONE != 0)
            {
                Error_H.GetErrorString(SP_FRIEND_INFO_ONE);
                return;
            }

            Int32 AccID = PKG.rInt32();//用户ID 
            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }
            Int32 remarkLen = PKG.rInt32();
            byte[] remark = new byte[remarkLen];
            for (int i = 0; i < remarkLen; i++)
            {
                remark[i] = PKG.rUInt8();
            }

            // In this layout remark comes before the sign limit byte, and there is no signature
            // picture string, unlike the user-info and confirm replies.
            byte signLimit = PKG.rUInt8();

            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }
            Int32 friendAccNameLen = PKG.rInt32();
            byte[] friendAccName = new byte[friendAccNameLen];
            for (int i = 0; i < friendAccNameLen; i++)
            {
                friendAccName[i] = PKG.rUInt8();
            }
            // The base reply carries exactly one zone of stats, so each array has length 1. The EX
            // reply reads the zone count from the packet instead.
            int zoonNum = 1;

            Int32[] GameWinZoonID = new Int32[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];


            for (int i = 0; i < 1; i++)
            {
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }

            // Each wealth entry is a type byte then an amount. Type 2 sets silve and type 3 sets
            // dai, and a later entry of the same type overwrites an earlier one. Other types are
            // skipped. For example, the entries (2,500) and (3,8) give silve 500 and dai 8.
            int wealChgreasonlen = PKG.rInt32();
            int silve = 0;
            int dai = 0;
            for (int i = 0; i < wealChgreasonlen; i++)
            {
                byte moneyType = PKG.rUInt8();

                Int32 num1 = PKG.rInt32();
                if (moneyType == 2)
                {
                    silve = num1;
                }
                if (moneyType == 3)
                {

                    dai = num1;
                }
            }

            // dai is passed before silve, the reverse of the order they are declared in.
            FriendModel.mInst.Handle_SP_FRIEND_INFO(SP_FRIEND_INFO_ONE, AccID, birthday, remark, signLimit, signature, friendAccName, GameWinZoonID, gameSum, winSum, tieSum, dai, silve);
        }

        //2381	好友信息请求
        public static void Handle_SP_FRIEND_INFO_EX(Packet PKG)//2381	
        {
            //请求朋友资料以二进制包返回。
            int SP_FRIEND_INFO_ONE = PKG.rInt32();

            if (SP_FRIEND_INFO_ONE != 0)
            {
                Error_H.GetErrorString(SP_FRIEND_INFO_ONE);
                return;
            }
            //用户ID 
            Int32 AccID = PKG.rInt32();
            //生日
            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }
            // 备注
            Int32 remarkLen = PKG.rInt32();
            byte[] remark = new byte[remarkLen];
            for (int i = 0; i < remarkLen; i++)
            {
                remark[i] = PKG.rUInt8();
            }
            // sign_limit
            byte signLimit = PKG.rUInt8();

            // 用签名
            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }
            // 帐户名称
            Int32 friendAccNameLen = PKG.rInt32();
            byte[] friendAccName = new byte[friendAccNameLen];
            for (int i = 0; i < friendAccNameLen; i++)
            {
                friendAccName[i] = PKG.rUInt8();
            }
            // The zone count is a byte, from 0 to 255. Each zone record is six Int32 values
            // starting with fleeSum, then the zone id, games, wins, ties and losses.
            byte zoonNum = PKG.rUInt8();

            Int32[] GameWinZoonID = new Int32[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];

            Int32[] fleeSum = new Int32[zoonNum];

            for (int i = 0; i < zoonNum; i++)
            {
                fleeSum[i] = PKG.rInt32();
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }

            // Same wealth rule as the base reply: type 2 sets silve, type 3 sets dai, and the last
            // entry of each type wins.
            int wealChgreasonlen = PKG.rInt32();
            int silve = 0;
            int dai = 0;
            for (int i = 0; i < wealChgreasonlen; i++)
            {
                byte moneyType = PKG.rUInt8();

                Int32 num1 = PKG.rInt32();
                if (moneyType == 2)
                {
                    silve = num1;
                }
                if (moneyType == 3)
                {

                    dai = num1;
                }
            }

            FriendModel.mInst.Handle_SP_FRIEND_INFO_EX(SP_FRIEND_INFO_ONE, AccID, birthday, remark, signLimit, signature, friendAccName, GameWinZoonID, gameSum, winSum, tieSum, fleeSum, dai, silve);
        }

        //2383  好友游戏信息推送
        public static void Handle_SP_UPDATE_GAME_INFO(Packet PKG)
        {
            // Six Int32 fields, passed to SelfInfo.SetGamePoint in exactly the order they are
            // read.
            int accID = PKG.rInt32();
            int ZoonID = PKG.rInt32();
            int EarnMoney = PKG.rInt32();
            int DefeatTimes = PKG.rInt32();
            int WinTimes = PKG.rInt32();
            int TieTimes = PKG.rInt32();

            Client.Instance().SelfInfo.SetGamePoint(accID, ZoonID, EarnMoney, DefeatTimes, WinTimes, TieTimes);

        }


        //2306
        public static void Handle_SP_CHG_ACCOUNT(Packet PKG)//2306
        {
            // On success the name is taken from SelfInfo.Temp_Name, which must already hold the
            // requested name, and MyInfoUpdate fires. On failure the old name stays and
            // MyNameError fires after the error text.
            int n = PKG.rInt32();
            if (n == 0)
            {
                Client.Instance().SelfInfo.mName = Client.Instance().SelfInfo.Temp_Name;
                EventGame.Inst.DispatchEvent(EventName.MyInfoUpdate, null);
            }
            else
            {
                Error_H.GetErrorString(n);
                EventGame.Inst.DispatchEvent(EventName.MyNameError, null);
            }

        }

        //2328
        public static void Handle_SP_WEALTH_CHANGE(Packet PKG)//2328 财富变化通告
        {
            // An Int32 count, then (signed-byte type, Int32 value) pairs in parallel arrays.
            // ChangeGolde applies them all, and MyInfoUpdate is dispatched once afterwards.
            int count = PKG.rInt32();
            int[] wealChgreason = new int[count];

            int[] wealChgvalue = new int[count];
            for (int i = 0; i < count; i++)
            {
                wealChgreason[i] = PKG.rInt8();
                wealChgvalue[i] = PKG.rInt32();
            }

            Client.Instance().SelfInfo.ChangeGolde(wealChgreason, wealChgvalue);
            EventGame.Inst.DispatchEvent(EventName.MyInfoUpdate, null);
        }

        //2322 交互请求

        static void Handle_SP_USR_INFO(Packet PKG)
        {
            // On failure FriendModel.isFindFriend is also set to false before returning with the
            // body unread.
            int SP_USR_INFO_ONE = PKG.rInt32();
            if (SP_USR_INFO_ONE != 0)
            {
                Error_H.GetErrorString(SP_USR_INFO_ONE);
                FriendModel.mInst.isFindFriend = false;
                return;
            }
            Int32 AccID = PKG.rInt32();
            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }

            // This layout has no remark string; after the birthday come the signature, the sign
            // limit byte and then a signature picture string.
            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }

            byte signLimit = PKG.rUInt8();
            Int32 signpictureLen = PKG.rInt32();
            byte[] signpicture = new byte[signpictureLen];
            for (int i = 0; i < signpictureLen; i++)
            {
                signpicture[i] = PKG.rUInt8();
            }
            Int32 friendAccNameLEn = PKG.rInt32();
            byte[] friendAccName = new byte[friendAccNameLEn];
            for (int i = 0; i < friendAccNameLEn; i++)
            {
                friendAccName[i] = PKG.rUInt8();
            }


            // Exactly one zone of stats, with no count on the wire; the EX variant reads a count.
            int zoonNum = 1;
            Int32[] GameWinZoonID = new Int32[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];


            for (int i = 0; i < 1; i++)
            {
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }

            FriendModel.mInst.Handle_SP_USR_INFO(SP_USR_INFO_ONE, AccID, birthday, signature, signLimit, signpicture, friendAccName, GameWinZoonID, gameSum, winSum, tieSum);

        }

        //2379 查询用户信息响应

        static void Handle_SP_USR_INFO_EX(Packet PKG)
        {
            // Same early exit as the base reply, including clearing FriendModel.isFindFriend.
            int SP_USR_INFO_ONE = PKG.rInt32();
            if (SP_USR_INFO_ONE != 0)
            {
                Error_H.GetErrorString(SP_USR_INFO_ONE);
                FriendModel.mInst.isFindFriend = false;
                return;
            }
            //用户ID
            Int32 AccID = PKG.rInt32();
            //出身年月日
            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }
            // 个性签名
            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }
            // sign_limit
            byte signLimit = PKG.rUInt8();
            // 签名图片名称
            Int32 signpictureLen = PKG.rInt32();
            byte[] signpicture = new byte[signpictureLen];
            for (int i = 0; i < signpictureLen; i++)
            {
                signpicture[i] = PKG.rUInt8();
            }
            // 帳戶名稱
            Int32 friendAccNameLEn = PKG.rInt32();
            byte[] friendAccName = new byte[friendAccNameLEn];
            for (int i = 0; i < friendAccNameLEn; i++)
            {
                friendAccName[i] = PKG.rUInt8();
            }

            // The zone count byte decides how many six-Int32 records follow, and each begins with
            // fleeSum.
            byte zoonNum = PKG.rUInt8();
            Int32[] GameWinZoonID = new Int32[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];
            Int32[] fleeSum = new Int32[zoonNum];

            for (int i = 0; i < zoonNum; i++)
            {
                fleeSum[i] = PKG.rInt32();
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }
            FriendModel.mInst.Handle_SP_USR_INFO_EX(SP_USR_INFO_ONE, AccID, birthday, signature, signLimit, signpicture, friendAccName, GameWinZoonID, gameSum, winSum, tieSum, fleeSum);

        }

        //2318
        static void Handle_SP_FRIEND_CONFIRM(Packet PKG)//2318
        {
            // There is no success check. The leading Int32 is read as confirm_reason, and the full
            // profile is parsed and forwarded whatever its value.
            int confirm_reason = PKG.rInt32();

            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }


            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }

            byte signLimit = PKG.rUInt8();

            Int32 signpictureLen = PKG.rInt32();
            byte[] signpicture = new byte[signpictureLen];
            for (int i = 0; i < signpictureLen; i++)
            {
                signpicture[i] = PKG.rUInt8();
            }

            Int32 friendAccNameLen = PKG.rInt32();
            byte[] friendAccName = new byte[friendAccNameLen];
            for (int i = 0; i < friendAccNameLen; i++)
            {
                friendAccName[i] = PKG.rUInt8();
            }

            // Exactly one zone of five Int32 values, with no count and no flee figure.
            int zoonNum = 1;
            Int32[] GameWinZoonID = new Int32[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];

            for (int i = 0; i < 1; i++)
            {
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }

            FriendModel.mInst.Handle_SP_FRIEND_CONFIRM(confirm_reason, birthday, signature, signLimit, signpicture, friendAccName, GameWinZoonID, gameSum, winSum, tieSum);
        }
        static void Handle_SP_FRIEND_CONFIRM_EX(Packet PKG)//2377
        {
            // Same as the base confirm, except that the zone stats use a byte count and six Int32
            // values per zone.
            int confirm_reason = PKG.rInt32();


            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }


            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }

            byte signLimit = PKG.rUInt8();


            Int32 signpictureLen = PKG.rInt32();
            byte[] signpicture = new byte[signpictureLen];
            for (int i = 0; i < signpictureLen; i++)
            {
                signpicture[i] = PKG.rUInt8();
            }

            Int32 friendAccNameLen = PKG.rInt32();
            byte[] friendAccName = new byte[friendAccNameLen];
            for (int i = 0; i < friendAccNameLen; i++)
            {
                friendAccName[i] = PKG.rUInt8();
            }


            // Each zone record begins with fleeSum, then the zone id and four counts.
            byte zoonNum = PKG.rUInt8();
            Int32[] GameWinZoonID = new Int32[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];
            Int32[] fleeSum = new Int32[zoonNum];

            for (int i = 0; i < zoonNum; i++)
            {
                fleeSum[i] = PKG.rInt32();
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }

            FriendModel.mInst.Handle_SP_FRIEND_CONFIRM_EX(confirm_reason, birthday, signature, signLimit, signpicture, friendAccName, GameWinZoonID, gameSum, winSum, tieSum, fleeSum);
        }

        static void Handle_SP_DEL_USR_FRIEND(Packet PKG)//2316
        {
            // FriendModel is notified with the result code whether or not it was an error; the
            // error text is shown first when it is non-zero.
            int Fresult = PKG.rInt32();
            if (Fresult != 0)
            {
                Error_H.GetErrorString(Fresult);
            }
            FriendModel.mInst.Handle_SP_DEL_USR_FRIEND(Fresult);
        }

        //2320 用户状态通告响应
        static void Handle_SP_USR_STATUS(Packet PKG)
        {
        }




        public static void Handle_SP_USR_CHECKIN(Packet PKG)//签到系统
        {
            // A positive result shows the error and closes the check-in UI. Otherwise the handler
            // records today's check-in and marks the next day slot in the Sign UI. That needs the
            // Sign object and its children Popup_Background, tips/Label_Day and Day_N to exist.
            int UP = PKG.rInt32();
            if (UP > 0)
            {
                Error_H.GetErrorString(UP);
                Client.CloseCheckIn();
            }
            else
            {
                // The marker is built by string concatenation, not addition: day 5 and accId 123
                // give "5123".
                PlayerPrefs.SetString("AccDay", string.Empty + System.DateTime.Now.Day + Client.Instance().SelfInfo.accId);
                int Day = Client.Instance().CheckInDay;
                GameObject Sign = GameObject.Find("Sign");
                GameObject Popup_Background = Sign.transform.FindChild("Popup_Background").gameObject;

                UILabel Label_Day = Sign.transform.FindChild("tips").FindChild("Label_Day").gameObject.GetComponent<UILabel>();

                // CheckInDay is treated as zero-based, so a value of 2 shows 3 on the label and
                // updates the child Day_3.
                Label_Day.text = "" + (Day + 1) + "";
                DayUnit tempDayunit = Popup_Background.transform.FindChild("Day_" + (Day + 1)).gameObject.GetComponent<DayUnit>();

                tempDayunit.ChangeStateTo(DailyAwardsState.ChickIn);
                GameObject NetObject = GameObject.Find("NetObject");
                Net temp = NetObject.GetComponent<Net>();
                // Net.CloseDailyUI is given 2f, and the sign button is then hidden.
                temp.CloseDailyUI(2f);
                STTTools.SetIsVisible(Popup_Background.transform.FindChild("Sign_Button_Sign").gameObject, false);
            }
        }

        private static void Handle_SP_LOGIN(Packet PKG)
        {
            // Sets isOnline and saves the account and password to PlayerPrefs before the result is
            // checked, so they are stored even when the login fails. A positive result shows the
            // error only in the noneReady state and returns with the body unread.
            DebugView.Log("OnMessage: Handle_SP_LOGIN");
            Net.isOnline = true;

            PlayerPrefs.SetString("PlayerAcc", Client.Instance().Account);
            PlayerPrefs.SetString("PlayerPassWord", Client.Instance().PassWorld);
            PlayerPrefs.Save();
            int SP_LOGIN_Result = PKG.rInt32();
            if (SP_LOGIN_Result > 0)
            {

                if (Client.Instance().State == ClientState.noneReady)
                {
                    Error_H.GetErrorString(SP_LOGIN_Result);
                }
                return;
            }
            
            SeverSend.CheckNeedToRec();
            GameObject g = GameObject.Find("TipsView");
            UnityEngine.Object.Destroy(g);
            // The success body is read in a fixed order. First come the unique id, two name
            // strings, sex, abode and signature. Then one zone of stats, the wealth list, the
            // friend list, an optional check-in block and finally an Int16 friend count.
            int autoid = PKG.rInt32();//唯一ID

            Int32 companyNameLen = PKG.rInt32();
            byte[] companyNameByte = new byte[companyNameLen];
            for (int i = 0; i < companyNameLen; i++)
            {
                companyNameByte[i] = PKG.rUInt8();
            }

            Int32 NameLen = PKG.rInt32();
            byte[] NameByte = new byte[NameLen];
            for (int i = 0; i < NameLen; i++)
            {
                NameByte[i] = PKG.rUInt8();
            }


            byte sex = PKG.rUInt8();


            Int32 abodeLen = PKG.rInt32();
            byte[] abode = new byte[abodeLen];
            // The abode first byte is always read, and the remaining abodeLen-1 bytes are read
            // only when that byte is 1. Otherwise those slots stay zero and are not consumed.
            // SP_LOGIN_EX reads the whole string instead.
            abode[0] = PKG.rUInt8();
            if (abode[0] == 1)
            {
                for (int i = 1; i < abodeLen; i++)
                {
                    abode[i] = PKG.rUInt8();
                }
            }
            
            Int32 SigntureLen = PKG.rInt32();
            byte[] Signture = new byte[SigntureLen];
            for (int i = 0; i < SigntureLen; i++)
            {
                Signture[i] = PKG.rUInt8();
            }

            // The base login fills one zone of stats directly into SelfInfo: games, wins, ties,
            // losses and flees, with no zone id.
            int zoonNum = 1;
            Client.Instance().SelfInfo.gameSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.winSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.tieSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.loseSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.fleeSum = new Int32[zoonNum];

            for (int i = 0; i < zoonNum; i++)
            {
                Client.Instance().SelfInfo.gameSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.winSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.tieSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.loseSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.fleeSum[i] = PKG.rInt32();
            }


            // A count, then (type byte, amount) pairs kept in parallel arrays for initData.
            Int32 wealChgreasonlen = PKG.rInt32();
            byte[] wealChgreason = new byte[wealChgreasonlen];
            Int32[] wealChgvalue = new Int32[wealChgreasonlen];
            for (int i = 0; i < wealChgreasonlen; i++)
            {
                wealChgreason[i] = PKG.rUInt8();
                wealChgvalue[i] = PKG.rInt32();
            }

            Int32 companynum = PKG.rInt32();
            int FID = 0;

            // Friend data is cleared before the list is parsed, so a repeated login replaces it.
            FriendModel.mInst.HaveFriendData.Clear();
            // Each friend is an id, then the account name, signature, sign limit byte, signature
            // picture, phone number and a list flag byte. Each friend is applied to FriendModel as
            // soon as it is read.
            for (int i = 0; i < companynum; i++)
            {
                //朋友ID
                FID = PKG.rInt32();
                Int32 friendAccNameLen = PKG.rInt32();
                byte[] friendAccName = new byte[friendAccNameLen];
                for (int k = 0; k < friendAccNameLen; k++)
                {
                    friendAccName[k] = PKG.rUInt8();
                }

                Int32 signatureLen = PKG.rInt32();
                byte[] signature = new byte[signatureLen];
                for (int j = 0; j < signatureLen; j++)
                {
                    signature[j] = PKG.rUInt8();
                }

                byte signlimit = PKG.rUInt8();

                Int32 signpictureLen = PKG.rInt32();
                byte[] signpicture = new byte[signpictureLen];
                for (int j = 0; j < signpictureLen; j++)
                {
                    signpicture[j] = PKG.rUInt8();
                }

                Int32 phonenumberLen = PKG.rInt32();
                byte[] phonenumber = new byte[phonenumberLen];
                for (int k = 0; k < phonenumberLen; k++)
                {
                    phonenumber[k] = PKG.rUInt8();
                }

                byte isCreateList = PKG.rUInt8();
                FriendModel.mInst.Handle_SP_USR_DATA(FID, friendAccName, signature, signlimit, signpicture, phonenumber, isCreateList);
            }

            // initData runs after the friend list with the UTF-8 decoded strings, the raw abode
            // bytes and the wealth arrays.
            Client.Instance().SelfInfo.initData(autoid, Encoding.UTF8.GetString(companyNameByte), Encoding.UTF8.GetString(NameByte), sex, abode, Encoding.UTF8.GetString(Signture), wealChgreason, wealChgvalue);

            // A non-zero byte means a check-in block follows: the current day, a day count, then
            // (signed-byte VIP flag, Int32 prize) for each day. Both branches switch to
            // OnGameMainManue, but only this one sets CheckInDay and loads the check-in UI.
            byte C = PKG.rUInt8();
            if (C != 0)
            {
                int Day = PKG.rInt32();

                int DayNumber = PKG.rInt32();
                DebugView.Log((System.DateTime.Now.Day));
                List<int> VIP = new List<int>();
                List<int> Prize = new List<int>();
                for (int i = 0; i < DayNumber; i++)
                {
                    VIP.Add(PKG.rInt8());
                    Prize.Add(PKG.rInt32());
                }
                Client.Instance().CheckInDay = Day;
                Client.changeState(ClientState.OnGameMainManue);
                Client.LoadCheckIn(DayNumber, Day, VIP.ToArray(), Prize.ToArray());
            }
            else
            {
                Client.changeState(ClientState.OnGameMainManue);
            }

            // The Int16 friend total is read last, after the optional check-in block, so that
            // block must be fully consumed first.
            Int16 FID2 = PKG.rInt16();
            Client.Instance().SelfInfo.FriendSum = FID2;
        }

        public static void Handle_SP_LOGIN_EX(Packet PKG)
        {
            // Same flow as Handle_SP_LOGIN, with three layout changes. The abode is a plain
            // length-prefixed string. The zone stats come with a count and a zone id for each
            // zone. Two trailing fields give the broadcast money type and amount.
            DebugView.Log("OnMessage: Handle_SP_LOGIN");
            Net.isOnline = true;

            PlayerPrefs.SetString("PlayerAcc", Client.Instance().Account);
            PlayerPrefs.SetString("PlayerPassWord", Client.Instance().PassWorld);
            PlayerPrefs.Save();
            int SP_LOGIN_Result = PKG.rInt32();
            if (SP_LOGIN_Result > 0)
            {
                if (Client.Instance().State == ClientState.noneReady)
                {
                    Error_H.GetErrorString(SP_LOGIN_Result);
                }
                return;
            }

            SeverSend.CheckNeedToRec();
            GameObject g = GameObject.Find("TipsView");
            UnityEngine.Object.Destroy(g);
            int autoid = PKG.rInt32();//唯一ID

            Int32 companyNameLen = PKG.rInt32();
            byte[] companyNameByte = new byte[companyNameLen];
            for (int i = 0; i < companyNameLen; i++)
            {
                companyNameByte[i] = PKG.rUInt8();
            }

            Int32 NameLen = PKG.rInt32();
            byte[] NameByte = new byte[NameLen];
            for (int i = 0; i < NameLen; i++)
            {
                NameByte[i] = PKG.rUInt8();
            }


            byte sex = PKG.rUInt8();


            // Unlike the base login, every abode byte is read, whatever the first one is.
            Int32 abodeLen = PKG.rInt32();
            byte[] abode = new byte[abodeLen];
            for (int i = 0; i < abodeLen; i++)
            {
                abode[i] = PKG.rUInt8();
            }

            Int32 SigntureLen = PKG.rInt32();
            byte[] Signture = new byte[SigntureLen];
            for (int i = 0; i < SigntureLen; i++)
            {
                Signture[i] = PKG.rUInt8();
            }

            // The zone count is a byte. Each zone is its zone id, then games, wins, ties, losses
            // and flees, all stored in SelfInfo arrays of that length.
            int zoonNum = PKG.rUInt8();
            Client.Instance().SelfInfo.gameSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.winSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.tieSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.loseSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.fleeSum = new Int32[zoonNum];
            Client.Instance().SelfInfo.GameWinZoonID = new Int32[zoonNum];
            for (int i = 0; i < zoonNum; i++)
            {
                Client.Instance().SelfInfo.GameWinZoonID[i] = PKG.rInt32();
                Client.Instance().SelfInfo.gameSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.winSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.tieSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.loseSum[i] = PKG.rInt32();
                Client.Instance().SelfInfo.fleeSum[i] = PKG.rInt32();
            }


            Int32 wealChgreasonlen = PKG.rInt32();
            byte[] wealChgreason = new byte[wealChgreasonlen];
            Int32[] wealChgvalue = new Int32[wealChgreasonlen];
            for (int i = 0; i < wealChgreasonlen; i++)
            {
                wealChgreason[i] = PKG.rUInt8();
                wealChgvalue[i] = PKG.rInt32();
            }

            Int32 companynum = PKG.rInt32();
            int FID = 0;

            // Cleared before the loop, the same as in the base login, so the friend list is
            // rebuilt from this reply only.
            FriendModel.mInst.HaveFriendData.Clear();
            for (int i = 0; i < companynum; i++)
            {
                //朋友ID
                FID = PKG.rInt32();
                Int32 friendAccNameLen = PKG.rInt32();
                byte[] friendAccName = new byte[friendAccNameLen];
                for (int k = 0; k < friendAccNameLen; k++)
                {
                    friendAccName[k] = PKG.rUInt8();
                }

                Int32 signatureLen = PKG.rInt32();
                byte[] signature = new byte[signatureLen];
                for (int j = 0; j < signatureLen; j++)
                {
                    signature[j] = PKG.rUInt8();
                }

                byte signlimit = PKG.rUInt8();

                Int32 signpictureLen = PKG.rInt32();
                byte[] signpicture = new byte[signpictureLen];
                for (int j = 0; j < signpictureLen; j++)
                {
                    signpicture[j] = PKG.rUInt8();
                }

                Int32 phonenumberLen = PKG.rInt32();
                byte[] phonenumber = new byte[phonenumberLen];
                for (int k = 0; k < phonenumberLen; k++)
                {
                    phonenumber[k] = PKG.rUInt8();
                }

                byte isCreateList = PKG.rUInt8();
                FriendModel.mInst.Handle_SP_USR_DATA(FID, friendAccName, signature, signlimit, signpicture, phonenumber, isCreateList);
            }

            Client.Instance().SelfInfo.initData(autoid, Encoding.UTF8.GetString(companyNameByte), Encoding.UTF8.GetString(NameByte), sex, abode, Encoding.UTF8.GetString(Signture), wealChgreason, wealChgvalue);

            // Same check-in block as the base login: day, day count, then a VIP flag byte and a
            // prize Int32 for each day.
            byte C = PKG.rUInt8();//签到
            if (C != 0)
            {
                int Day = PKG.rInt32();

                int DayNumber = PKG.rInt32();
                DebugView.Log((System.DateTime.Now.Day));
                List<int> VIP = new List<int>();
                List<int> Prize = new List<int>();
                for (int i = 0; i < DayNumber; i++)
                {
                    VIP.Add(PKG.rInt8());
                    Prize.Add(PKG.rInt32());
                }
                Client.Instance().CheckInDay = Day;
                Client.changeState(ClientState.OnGameMainManue);
                Client.LoadCheckIn(DayNumber, Day, VIP.ToArray(), Prize.ToArray());
            }
            else
            {
                Client.changeState(ClientState.OnGameMainManue);
            }

            Int16 FID2 = PKG.rInt16();
            Client.Instance().SelfInfo.FriendSum = FID2;
            // These two trailing fields are extra in the EX layout and come after the Int16 friend
            // total.
            Client.Instance().SelfInfo.broadcastMoneyType = PKG.rUInt8();
            Client.Instance().SelfInfo.broadcastMoney = PKG.rInt32();
        }
        static void Handle_SP_GAME_WEALTH(Packet PKG)
        {
            // A byte count, then (type byte, Int32 amount) pairs written into a local
            // ClientHandle.Money array; the structs are modified in place through their index.
            byte length = PKG.rUInt8();
            ClientHandle.Money[] Moneys = new ClientHandle.Money[length];
            for (int i = 0; i < length; i++)
            {
                byte n = PKG.rUInt8();
                Int32 Mone = PKG.rInt32();
                Moneys[i].type = n;
                Moneys[i].money = Mone;
            }
        }

        static void Handle_SP_ADD_USR_FRIEND(Packet PKG)
        {
            // A non-zero result returns before any body field is read. On success, a wait byte
            // comes before the account id and the profile, which is forwarded with one zone of
            // stats.
            int SP_ADD_USR_FRIEND_ONE = PKG.rInt32();

            if (SP_ADD_USR_FRIEND_ONE != 0)
            {
                Error_H.GetErrorString(SP_ADD_USR_FRIEND_ONE);
                return;
            }
            byte wait = PKG.rUInt8();
            int AccID = PKG.rInt32();
            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }
            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }

            byte signLimit = PKG.rUInt8();

            Int32 signpictureLen = PKG.rInt32();
            byte[] signpicture = new byte[signpictureLen];
            for (int i = 0; i < signpictureLen; i++)
            {
                signpicture[i] = PKG.rUInt8();

            }
            Int32 friendAccNameLEn = PKG.rInt32();
            byte[] friendAccname = new byte[friendAccNameLEn];
            for (int i = 0; i < friendAccNameLEn; i++)
            {
                friendAccname[i] = PKG.rUInt8();
            }

            // Exactly one zone of five Int32 values, with no count on the wire.
            int zoonNum = 1;

            int[] GameWinZoonID = new int[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];

            for (int i = 0; i < 1; i++)
            {
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }

            FriendModel.mInst.Handle_SP_ADD_USR_FRIEND(SP_ADD_USR_FRIEND_ONE, wait, AccID, birthday, signature, signLimit, signpicture, friendAccname, GameWinZoonID, gameSum, winSum, tieSum);
        }

        static void Handle_SP_ADD_USR_FRIEND_EX(Packet PKG)
        {
            // Same as the base add reply, except that the zone stats use a byte count and six
            // Int32 values per zone, starting with fleeSum.
            int SP_ADD_USR_FRIEND_ONE = PKG.rInt32();

            if (SP_ADD_USR_FRIEND_ONE != 0)
            {
                Error_H.GetErrorString(SP_ADD_USR_FRIEND_ONE);
                return;
            }
            byte wait = PKG.rUInt8();
            int AccID = PKG.rInt32();
            Int32 birthdayLen = PKG.rInt32();
            byte[] birthday = new byte[birthdayLen];
            for (int i = 0; i < birthdayLen; i++)
            {
                birthday[i] = PKG.rUInt8();
            }

            Int32 signatureLen = PKG.rInt32();
            byte[] signature = new byte[signatureLen];
            for (int i = 0; i < signatureLen; i++)
            {
                signature[i] = PKG.rUInt8();
            }

            byte signLimit = PKG.rUInt8();

            Int32 signPictureLen = PKG.rInt32();//签名图片名称
            byte[] signPicture = new byte[signPictureLen];
            for (int i = 0; i < signPictureLen; i++)
            {
                signPicture[i] = PKG.rUInt8();
            }


            Int32 friendAccNameLen = PKG.rInt32();//帳戶名稱
            byte[] friendAccName = new byte[friendAccNameLen];
            for (int i = 0; i < friendAccNameLen; i++)
            {
                friendAccName[i] = PKG.rUInt8();
            }

            byte zoonNum = PKG.rUInt8();

            int[] GameWinZoonID = new int[zoonNum];
            Int32[] gameSum = new Int32[zoonNum];
            Int32[] winSum = new Int32[zoonNum];
            Int32[] tieSum = new Int32[zoonNum];
            Int32[] loseSum = new Int32[zoonNum];
            Int32[] fleeSum = new Int32[zoonNum];

            for (int i = 0; i < zoonNum; i++)
            {
                fleeSum[i] = PKG.rInt32();
                GameWinZoonID[i] = PKG.rInt32();
                gameSum[i] = PKG.rInt32();
                winSum[i] = PKG.rInt32();
                tieSum[i] = PKG.rInt32();
                loseSum[i] = PKG.rInt32();
            }

            FriendModel.mInst.Handle_SP_ADD_USR_FRIEND_EX(SP_ADD_USR_FRIEND_ONE, wait, AccID, birthday, signature, signLimit, signPicture, friendAccName, GameWinZoonID, gameSum, winSum, tieSum, fleeSum);
        }

        static void Handle_SP_ROOM_INFO(Packet PKG)
        {
            // A room count byte, so at most 255 rooms. Each room is an id, a content string, a
            // money type byte, two limits and three Int32 counts.
            byte length = PKG.rUInt8();
            ClientHandle.ROOM_INFO[] RoomInfos = new ClientHandle.ROOM_INFO[length];

            for (int i = 0; i < length; i++)
            {
                Int32 roomID = PKG.rInt32();
                Int32 RoomContentLen = PKG.rInt32();
                byte[] Roomcontent = new byte[RoomContentLen];
                for (int j = 0; j < RoomContentLen; j++)
                {
                    Roomcontent[j] = PKG.rUInt8();
                }
                byte moneyType = PKG.rUInt8();
                // The two limits are read as signed Int32 and cast to uint.
                uint[] astrict = new uint[2];
                astrict[0] = (uint)PKG.rInt32();
                astrict[1] = (uint)PKG.rInt32();
                
                // AllPlayerSum is read before PlayerSum on the wire, although the struct
                // assignments below list playerSum first.
                int DownGrade = PKG.rInt32();
                int AllPlayerSum = PKG.rInt32();
                int PlayerSum = PKG.rInt32();

                // RoomInfos holds structs, so indexing writes straight into the array element and
                // no copy needs storing back.
                RoomInfos[i].id = roomID;
                RoomInfos[i].content = Roomcontent;
                RoomInfos[i].downGrade = DownGrade;
                RoomInfos[i].playerSum = PlayerSum;
                RoomInfos[i].playerAllSum = AllPlayerSum;
                RoomInfos[i].moneyType = moneyType;
                RoomInfos[i].astrict = astrict;
            }

            HomeModel.Inst.Handle_SP_ROOM_INFO(RoomInfos);

        }

        static void Handle_SP_ROOM_INFO_EX(Packet PKG)
        {
            // Each room starts with a match header: a type byte, a time cast to uint,
            // MatchPlayerSum and matchTime. The id comes next, followed by the same fields as
            // SP_ROOM_INFO.
            byte length = PKG.rUInt8();
            ClientHandle.ROOM_INFO[] RoomInfos = new ClientHandle.ROOM_INFO[length];

            for (int i = 0; i < length; i++)
            {
                byte type = PKG.rUInt8();
                uint time = (uint)PKG.rInt32();

                int MatchPlayerSum = PKG.rInt32();
                int matchTime = PKG.rInt32();
                Int32 roomID = PKG.rInt32();

                Int32 RoomContentLen = PKG.rInt32();
                byte[] Roomcontent = new byte[RoomContentLen];
                for (int j = 0; j < RoomContentLen; j++)
                {
                    Roomcontent[j] = PKG.rUInt8();
                }

                byte moneyType = PKG.rUInt8();
                uint[] astrict = new uint[2];
                astrict[0] = (uint)PKG.rInt32();
                astrict[1] = (uint)PKG.rInt32();

                int DownGrade = PKG.rInt32();
                int AllPlayerSum = PKG.rInt32();
                int PlayerSum = PKG.rInt32();

                RoomInfos[i].matchPlayerSum = MatchPlayerSum;
                RoomInfos[i].matchTime = matchTime;
                RoomInfos[i].type = type;
                RoomInfos[i].time = time;
                RoomInfos[i].id = roomID;
                RoomInfos[i].content = Roomcontent;
                RoomInfos[i].downGrade = DownGrade;
                RoomInfos[i].playerSum = PlayerSum;
                RoomInfos[i].playerAllSum = AllPlayerSum;
                RoomInfos[i].moneyType = moneyType;
                RoomInfos[i].astrict = astrict;
            }

            HomeModel.Inst.Handle_SP_ROOM_INFO_EX(RoomInfos);

        }


        static void Handle_SP_ZONE_INFO(Packet PKG)
        {
            // A zone count byte, then (id, content string) pairs; the contents stay raw bytes for
            // HomeModel.
            byte length = PKG.rUInt8();
            ClientHandle.ZONE_INFO[] ZoonInfos = new ClientHandle.ZONE_INFO[length];

            for (int i = 0; i < length; i++)
            {
                Int32 zonID = PKG.rInt32();
                Int32 zonContentLen = PKG.rInt32();
                byte[] zoncontent = new byte[zonContentLen];
                for (int j = 0; j < zonContentLen; j++)
                {
                    zoncontent[j] = PKG.rUInt8();
                }
                ZoonInfos[i].id = zonID;
                ZoonInfos[i].content = zoncontent;

            }
            HomeModel.Inst.Handle_SP_ZONE_INFO(ZoonInfos);


        }

        //4206 客户端取消使用托管
        public static void Handle_SP_QUIT_TRUSTEESHIP(Packet PKG)
        {
            // Acts only when the id is this player's gameID; other players' changes are ignored.
            // IsinTRUSTEESHIP is cleared even when the cancle_hosting child is missing, and the
            // cards are then restored through CardSyste.RePareALLCard. GamePlayMgr must exist.
            DebugView.Log("OnMessage: Handle_SP_QUIT_TRUSTEESHIP");
            string sp = "cancle_hosting";
            int ID = PKG.rInt32();
            if (ID == Client.Instance().SelfInfo.gameID)
            {
                GameObject Gamep = GameObject.Find("GamePlayMgr");
                Transform Hosting = Gamep.transform.FindChild(sp);
                Client.Instance().IsinTRUSTEESHIP = false;
                if (Hosting != null)
                {
                    STTTools.SetIsVisible(Hosting.gameObject, false);
                }
                CardSyste.RePareALLCard();
            }
        }

        //4204 客户端请求给予托管
        public static void Handle_SP_TRUSTEESHIP(Packet PKG)
        {
            // Acts only for this player's gameID. IsinTRUSTEESHIP becomes true only when the
            // cancle_hosting child is found. The cards are blacked out, the chi UI is removed and
            // the action buttons are reset and hidden in either case.
            DebugView.Log("OnMessage: Handle_SP_TRUSTEESHIP");
            int ID = PKG.rInt32();
            string sp = "cancle_hosting";
            if (ID == Client.Instance().SelfInfo.gameID)
            {
                GameObject Gamep = GameObject.Find("GamePlayMgr");
                Transform Hosting = Gamep.transform.FindChild(sp);


                if (Hosting != null)
                {
                    STTTools.SetIsVisible(Hosting.gameObject, true);
                    Client.Instance().IsinTRUSTEESHIP = true;
                    Client.Instance().HideActButton();
                }

                CardSyste.BlackAllCard();

                ChiPaiSystem.DelChiPaiSystem();
                Client.Instance().ReSetActButton();
                Client.Instance().HideActButton();
            }

        }

        public static void Handle_SP_MATCH_JOIN(Packet PKG)
        {
            // Sets DelayReady and removes any existing GamePlayMgr before parsing.
            // DestroyImmediate removes it at once rather than at the end of the frame, so a Find
            // later in the same frame cannot return the old table.
            Client.Instance().DelayReady = true;
            GameObject gamePlayMgr = GameObject.Find("GamePlayMgr");
            if (gamePlayMgr != null)
            {
                GameObject.DestroyImmediate(gamePlayMgr);
            }
            MatchWait.CloseUI();
            DebugView.Log("OnMessage: Handle_SP_MATCH_JOIN");

            int result = PKG.rInt32();
            if (result == 0)
            {
                int accID = PKG.rInt32();
                DebugView.Log("log in  PlayerID:" + accID);

                int SpickID = PKG.rInt32();
                int RoomID = PKG.rInt32();
                DebugView.Log("----房间类型：" + RoomID);
                DebugView.Log("----房间号：" + RoomID);
                // SpickID is stored as SpaceID and RoomID as RoomInfoID.
                Client.Instance().SpaceID = SpickID;
                Client.Instance().RoomInfoID = RoomID;

                byte playerCount = PKG.rUInt8();
                byte[] PlayerStp = new byte[playerCount];
                int[] PlayerID = new int[playerCount];
                string[] Playername = new string[playerCount];
                byte[] playSex = new byte[playerCount];
                List<byte[]> abode = new List<byte[]>();

                byte[] isReady = new byte[playerCount];

                // Each player record is a ready byte, a seat byte, the id, a name string, a sex
                // byte and an abode string.
                for (int i = 0; i < playerCount; i++)
                {
                    isReady[i] = PKG.rUInt8();
                    PlayerStp[i] = PKG.rUInt8();

                    PlayerID[i] = PKG.rInt32();
                    Int32 PlayerNameLength = PKG.rInt32();
                    byte[] pn = new byte[PlayerNameLength];
                    for (int j = 0; j < PlayerNameLength; j++)
                    {
                        pn[j] = PKG.rUInt8();
                    }
                    Playername[i] = Encoding.UTF8.GetString(pn);

                    playSex[i] = PKG.rUInt8();

                    Int32 abodelen = PKG.rInt32();
                    byte[] _abode = new byte[abodelen];
                    for (int j = 0; j < abodelen; j++)
                    {
                        _abode[j] = PKG.rUInt8();
                    }
                    abode.Add(_abode);
                }

                Client.ONMessage_join(accID, playerCount, PlayerStp, PlayerID, Playername, playSex, abode, isReady);//加载场景
                // Fewer than 3 players keeps the waiting text on screen; for example, 2 players
                // show it and 3 close it.
                if (playerCount < 3)
                {
                    Client.ShowUPWaitString();
                }
                else
                {
                    Client.CloseWaitString();
                }
            }
            else
            {
                Error_H.GetErrorString(result);
            }

            // Net.Rebeing(0.5f) runs after both success and error, so NetObject must exist in
            // either case.
            GameObject NetObject = GameObject.Find("NetObject");
            Net net = NetObject.GetComponent<Net>();
            net.Rebeing(0.5f);
        }

        //4098 加入房间
        public static void Handle_SP_JOIN(Packet PKG)
        {
            // Resets all three ready flags before parsing. On success, after ONMessage_join builds
            // the table, each player's ready byte is written to the seat that HandMgr reports for
            // that id.
            MatchWait.CloseUI();
            DebugView.Log("OnMessage: Handle_SP_JOIN");

            int result = PKG.rInt32();
            DebugView.Log(result);
            RoomReadySys.mIsReady = new bool[3];
            DebugView.LogError("ClientHandle 2957 == " + RoomReadySys.mIsReady[0] + " " + RoomReadySys.mIsReady[1] + " " + RoomReadySys.mIsReady[2]);
            if (result == 0)
            {
                int accID = PKG.rInt32();
                DebugView.Log("log in  PlayerID:" + accID);

                int SpickID = PKG.rInt32();
                int RoomID = PKG.rInt32();
                DebugView.Log("----房间类型：" + RoomID);
                DebugView.Log("----房间号：" + RoomID);
                Client.Instance().SpaceID = SpickID;
                Client.Instance().RoomInfoID = RoomID;

                byte playerCount = PKG.rUInt8();
                byte[] PlayerStp = new byte[playerCount];
                int[] PlayerID = new int[playerCount];
                string[] Playername = new string[playerCount];
                byte[] playSex = new byte[playerCount];
                List<byte[]> abode = new List<byte[]>();

                byte[] isReady = new byte[playerCount];

                for (int i = 0; i < playerCount; i++)
                {
                    isReady[i] = PKG.rUInt8();
                    PlayerStp[i] = PKG.rUInt8();

                    PlayerID[i] = PKG.rInt32();
                    Int32 PlayerNameLength = PKG.rInt32();
                    byte[] pn = new byte[PlayerNameLength];
                    for (int j = 0; j < PlayerNameLength; j++)
                    {
                        pn[j] = PKG.rUInt8();
                    }
                    Playername[i] = Encoding.UTF8.GetString(pn);

                    playSex[i] = PKG.rUInt8();

                    Int32 abodelen = PKG.rInt32();
                    byte[] _abode = new byte[abodelen];
                    for (int j = 0; j < abodelen; j++)
                    {
                        _abode[j] = PKG.rUInt8();
                    }
                    abode.Add(_abode);
                }

                // ONMessage_join must run before the ready loop below, because that loop needs the
                // GamePlayMgr and HandMgr it sets up.
                Client.ONMessage_join(accID, playerCount, PlayerStp, PlayerID, Playername, playSex, abode, isReady);//加载场景
                if (playerCount < 3)
                {
                    Client.ShowUPWaitString();
                }
                else
                {
                    Client.CloseWaitString();
                }
                GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
                HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
                for (int i = 0; i < isReady.Length; i++)
                {
                    // FindPlayerSpaceByID must return a seat from 0 to 2 to index mIsReady. For
                    // example, the player at seat 2 with ready byte 1 sets mIsReady[2] to true,
                    // and any byte other than 1 sets it false.
                    int spaceK = temp.FindPlayerSpaceByID(PlayerID[i]);
                    if (isReady[i] == 1)
                    {
                        RoomReadySys.mIsReady[spaceK] = true;
                    }
                    else
                    {
                        RoomReadySys.mIsReady[spaceK] = false;
                    }
                }
            }
            else
            {
                Error_H.GetErrorString(result);
            }
        }

        //4100 离开房间
        public static void Handle_SP_QUIT(Packet PKG)
        {
            // Clears the ready flags, shows the waiting text, then removes the leaving player in a
            // way that depends on the client state. In a game scene the player is removed through
            // HandMgr, or, when iSonReadd is set, from the per-seat caches. In OnAcc the removal
            // happens now or later through Net. In any other state the table is switched to
            // reconnect mode and re-added.
            DebugView.Log("OnMessage: Handle_SP_QUIT");
            RoomReadySys.mIsReady = new bool[3];
            DebugView.LogError("ClientHandle 3051 == " + RoomReadySys.mIsReady[0] + " " + RoomReadySys.mIsReady[1] + " " + RoomReadySys.mIsReady[2]);
            Client.ShowUPWaitString();
            int id = PKG.rInt32();
            DebugView.Log("Client State:" + Client.Instance().State);

            DebugView.Log("QuitPlayerID" + id);
            if (Client.Instance().State == ClientState.OnGameSecene || Client.Instance().State == ClientState.OnGameSecene_Reconect)
            {
                DebugView.Log("STp_1 TO kick" + id);
                //如果自己是连接状态
                if (!Client.Instance().iSonReadd)
                {
                    GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
                    if (GamePlayMgr)
                    {
                        HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
                        temp.RemPlayerOnSTp(id);
                        RoomReadySys.GetInRoom();
                    }
                }
                else
                {
                    // Seat defaults to 0, so an id that matches none of the three mpositionID
                    // entries clears seat 0.
                    int Seat = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        if (id == Client.Instance().mpositionID[i])
                        {
                            Seat = i;
                        }
                    }

                    Client.Instance().HandIcon[Seat] = string.Empty;
                    Client.Instance().mPlayerName[Seat] = string.Empty;
                    Client.Instance().mSex[Seat] = 0;
                    Client.Instance().mpositionID[Seat] = 0;
                    Client.Instance().mGameStp[Seat] = 0;
                }
            }
            else if (Client.Instance().State == ClientState.OnAcc)
            {
                DebugView.Log("STp_2 TO kick" + id);
                // While the end effect is playing, removal is handed to Net.DelayQuitPlayer with
                // the id and 3 instead of changing HandMgr now.
                if (!Client.Instance().IsOnDelayEndEffect)
                {
                    GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
                    if (GamePlayMgr)
                    {
                        HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
                        temp.RemPlayerOnSTP_AccState(id);
                        RoomReadySys.GetInRoom();
                    }
                }
                else
                {
                    GameObject n = GameObject.Find("NetObject");
                    Net netM = n.GetComponent<Net>();
                    netM.DelayQuitPlayer(id, 3);
                }
            }
            else//如果断了
            {
                DebugView.Log("STp_3 TO kick" + id);
                GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
                if (GamePlayMgr)
                {
                    HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
                    temp.RemPlayerInfo(id);

                    Client.changeState(ClientState.OnGameSecene_Reconect);
                }

                // ReAdd(0.5f, false) runs even when GamePlayMgr was not found; NetObject must
                // exist.
                GameObject NetObject = GameObject.Find("NetObject");
                Net net = NetObject.GetComponent<Net>();
                net.ReAdd(0.5f, false);
            }
        }

        //4102 准备
        public static void Handle_SP_READY(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_READY");

            // Finds the seat by scanning mpositionID, and the last match wins. An id that is not
            // seated logs an error and returns without marking anything. Nothing happens at all
            // when GamePlayMgr is absent.
            int accID = PKG.rInt32();
            GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");

            if (GamePlayMgr)
            {
                HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
                int tempStp = -1;
                for (int i = 0; i < Client.Instance().mpositionID.Length; i++)
                {
                    if (Client.Instance().mpositionID[i] == accID)
                    {
                        tempStp = i;
                    }
                }
                if (tempStp == -1)
                {
                    Debug.LogError("Handle_SP_READY  Stp == -1");
                    return;
                }

                RoomReadySys.OtherReady(tempStp, accID);
                int stp = tempStp;
                RoomReadySys.mIsReady[stp] = true;
            }

        }

        //4104 服务器通知客户端其他用户的数据
        public static void Handle_SP_OTHER_USER(Packet PKG)
        {
            // One arriving player: seat byte, id, name, sex and abode. After
            // Client.OnMessage_OtherPlayer records the player, the waiting text closes only once
            // all three mpositionID slots are non-zero.
            DebugView.Log("OnMessage: Handle_SP_OTHER_USER");

            byte Stp = PKG.rUInt8();
            Int32 id = PKG.rInt32();
            DebugView.Log("Pos:" + Stp + "ID" + id);
            Int32 PlayerNameLength = PKG.rInt32();
            byte[] pn = new byte[PlayerNameLength];
            for (int j = 0; j < PlayerNameLength; j++)
            {
                pn[j] = PKG.rUInt8();
            }
            string playname = Encoding.UTF8.GetString(pn); ;

            byte playSex = PKG.rUInt8();

            Int32 abodeLeg = PKG.rInt32();

            byte[] abode = new byte[abodeLeg];
            for (int i = 0; i < abodeLeg; i++)
            {
                abode[i] = PKG.rUInt8();
            }

            Client.OnMessage_OtherPlayer(Stp, id, playname, playSex, abode, 0);

            bool havePlayer = true;

            // A zero id marks an empty seat; for example, ids 11, 0, 13 keep the waiting text on
            // screen.
            for (int i = 0; i < 3; i++)
            {
                if (Client.Instance().mpositionID[i] == 0)
                {
                    havePlayer = false;
                }
            }
            if (havePlayer)
            {
                Client.CloseWaitString();
            }
        }

        //4106 确定庄家
        public static void Handle_SP_BANKER(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_BANKER");

            // The banker id is an Int16 on the wire, unlike the Int32 player ids in other packets.
            short bankerId = PKG.rInt16();
            Client.OnMessage_SetBanker(bankerId);
        }

        //4108 初始化数据
        public static void Handle_SP_INIT_DATA(Packet PKG)
        {
            // Clears the hand cards and closes the ready UI before parsing. The seated players
            // come first, each as seat, id, name, sex and abode. Then come the table settings,
            // which are stored on Client. The kai counters are reset for all three seats before
            // OnMessage_GameBegin starts the hand.
            Client.CleranUPHandCard();

            RoomReadySys.Close();

            DebugView.Log("OnMessage: Handle_SP_INIT_DATA");

            byte Count = PKG.rUInt8();
            byte[] stp = new byte[Count];
            Int32[] ID = new Int32[Count];
            string[] Playername = new string[Count];
            byte[] player_SEX = new byte[Count];
            List<byte[]> player_abode = new List<byte[]>();

            for (int i = 0; i < Count; i++)
            {
                stp[i] = PKG.rUInt8();
                ID[i] = PKG.rInt32();
                DebugView.Log("Player Stp : =====" + stp[i]);
                DebugView.Log("Player ID  : =====" + ID[i]);

                Int32 PlayerNameLength = PKG.rInt32();
                byte[] pn = new byte[PlayerNameLength];
                for (int j = 0; j < PlayerNameLength; j++)
                {
                    pn[j] = PKG.rUInt8();
                }
                Playername[i] = Encoding.UTF8.GetString(pn);

                player_SEX[i] = PKG.rUInt8();

                Int32 abodelen = PKG.rInt32();
                byte[] _abode = new byte[abodelen];
                for (int j = 0; j < abodelen; j++)
                {
                    _abode[j] = PKG.rUInt8();
                }
                player_abode.Add(_abode);
            }

            // The settings follow the player list in this order: countdown byte, system delay
            // byte, cost type byte, two Int32 values and the round byte.
            byte syntime = PKG.rUInt8();


            byte SystemDelayTime = PKG.rUInt8();

            byte CastType = PKG.rUInt8();

            Int32 EndPoints = PKG.rInt32();

            Int32 TableCast = PKG.rInt32();

            byte IfwhetherEndTime = PKG.rUInt8();//如果不等于0有圈数；
            DebugView.Log("---圈数:" + IfwhetherEndTime);
            Client.Instance().whenTimeQuan = IfwhetherEndTime;

            // SystemWait is the duration that the action handlers later pass to Timmer.TimeerOpen.
            Client.Instance().SystemWait = SystemDelayTime;
            Client.Instance().Dizhu = EndPoints;
            Client.Instance().RoomXiaohao = TableCast;
            Client.Instance().RoomCastType = CastType;
            Client.Instance().mKaiNumber[0] = 0;
            Client.Instance().mKaiNumber[1] = 0;
            Client.Instance().mKaiNumber[2] = 0;
            DebugView.Log("contDownTime" + syntime);
            DebugView.Log("SystemDelayTime:" + SystemDelayTime);
            DebugView.Log("CastType:" + CastType);
            DebugView.Log("EndPoints:" + EndPoints);
            DebugView.Log("TableCast:" + TableCast);

            Client.OnMessage_GameBegin(Count, stp, ID, Playername, player_SEX, player_abode, syntime, false);
        }

        /// <summary>
        /// 处理服务器返回的对的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_PAIR(Packet PKG)
        {
            // In normal play the pair button is shown at once. While Reconnecting,
            // Net.DelayShowActButton shows it after 1, and a missing NetObject returns before the
            // timer starts. The timer runs for SystemWait on this player's gameID. No body fields
            // are read.
            DebugView.Log("OnMessage: Handle_SP_PAIR");
            if (!Client.Instance().Reconnecting)
            {
                Client.Instance().ShowActButton();
                Client.Instance().SetActButton(ActButtonState.dui);
                Client.Instance().UpdateActButtonUI();
            }
            else
            {
                GameObject NetObject = GameObject.Find("NetObject");
                if (NetObject == null)
                {
                    return;
                }
                Net net = NetObject.GetComponent<Net>();
                net.DelayShowActButton(ActButtonState.dui, 1);
            }
            Timmer.TimeerOpen(Client.Instance().SystemWait, Client.Instance().SelfInfo.gameID);

        }

        /// <summary>
        /// 处理服务器返回的吃的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_TRIGEMINY(Packet PKG)
        {
            // Starts the timer first, then shows the chi button, or shows it later through Net
            // while reconnecting. A missing NetObject returns before the options are read, leaving
            // mChiPai_Data unchanged.
            DebugView.Log("OnMessage: Handle_SP_TRIGEMINY");
            Timmer.TimeerOpen(Client.Instance().SystemWait, Client.Instance().SelfInfo.gameID);
            List<ChiPaiUnit> chi = new List<ChiPaiUnit>();
            if (!Client.Instance().Reconnecting)
            {
                Client.Instance().ShowActButton();
                Client.Instance().SetActButton(ActButtonState.Chi);
                Client.Instance().UpdateActButtonUI();
            }
            else
            {
                GameObject NetObject = GameObject.Find("NetObject");
                if (NetObject == null)
                {
                    return;
                }
                Net net = NetObject.GetComponent<Net>();
                net.DelayShowActButton(ActButtonState.Chi, 1);
            }
            // The option count is a byte. Each option is two chi cards, a count of card pairs and
            // a count of limit cards followed by those bytes.
            byte countA = PKG.rUInt8();
            for (int i = 0; i < countA; i++)
            {
                ChiPaiUnit temp;
                temp = new ChiPaiUnit();
                // Options are numbered from 1 in arrival order, so the first option read gets
                // ChiPaiID 1.
                temp.ChiPaiID = i + 1;
                byte[] ChiPai = new byte[2];
                ChiPai[0] = PKG.rUInt8();
                ChiPai[1] = PKG.rUInt8();
                temp.ChiPai = ChiPai;

                DebugView.LogError("吃牌" + ChiPai[0] + " , " + ChiPai[1]);
                byte BaiPaiNumber = PKG.rUInt8();
                List<byte> PaiList = new List<byte>();
                for (int j = 0; j < BaiPaiNumber; j++)
                {
                    // BaiPaiNumber counts pairs, so BaiPai holds twice that many bytes; two pairs
                    // give four entries.
                    byte a1 = PKG.rUInt8();
                    byte a2 = PKG.rUInt8();
                    PaiList.Add(a1);
                    PaiList.Add(a2);
                    DebugView.LogError("摆牌" + a1 + " , " + a2);
                }
                temp.BaiPaiNumber = BaiPaiNumber;
                temp.BaiPai = PaiList.ToArray();

                byte LimNumer = PKG.rUInt8();
                byte[] liPai = new byte[LimNumer];
                string aa = "===========限制牌";
                for (int j = 0; j < LimNumer; j++)
                {
                    liPai[j] = PKG.rUInt8();
                    aa = aa + liPai[j] + " , ";
                }
                DebugView.LogError(aa);
                temp.LimNumer = LimNumer;
                temp.LimCard = liPai;

                chi.Add(temp);
            }
            Client.Instance().mChiPai_Data = chi.ToArray();

        }

        /// <summary>
        /// 处理服务器返回的赢
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_WIN(Packet PKG)
        {
            // Clears the ready flags, then offers the hu button directly, or through Net after a
            // delay when reconnecting. No timer is started and no body fields are read.
            DebugView.Log("OnMessage: Handle_SP_WIN");
            RoomReadySys.mIsReady = new bool[3];
            DebugView.LogError("ClientHandle 3394 == " + RoomReadySys.mIsReady[0] + " " + RoomReadySys.mIsReady[1] + " " + RoomReadySys.mIsReady[2]);
            if (!Client.Instance().Reconnecting)
            {
                Client.Instance().ShowActButton();
                Client.Instance().SetActButton(ActButtonState.hu);
                Client.Instance().UpdateActButtonUI();
            }
            else
            {
                GameObject NetObject = GameObject.Find("NetObject");
                if (NetObject == null)
                {
                    return;
                }
                Net net = NetObject.GetComponent<Net>();
                net.DelayShowActButton(ActButtonState.hu, 1);
            }
        }

        /// <summary>
        /// 处理服务器返回的其他玩家的对的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_OTHER_PAIR(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_OTHER_PAIR");

            // Requires an object named CardSystem. The pair is applied there, then the dui voice
            // and effect play for that player id.
            CardSyste temp = GameObject.Find("CardSystem").GetComponent<CardSyste>();//拿原始数据管理器
            int PlayerID = PKG.rInt32();
            temp.DuiPai(PlayerID);
            SoundEffect.PlaySoundEffect(new SoundSet()
            {
                Sex = Client.OnGetPlayerSex(PlayerID),
                State = ACTSoundType.dui,
                Type = SoundType.type_1
            });
            BaseEffectPlayer.EffecterOpen(PlayerID, Caozuozhuangtai.dui);

        }

        /// <summary>
        /// 处理服务器返回的其他玩家的开的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_TERNATE(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_TERNATE");

            // The pair is applied, and the kai voice plays only when Client.IfPlayKaiVoice allows
            // it, after which OnSetPlayerKai records it. The effect and that player's timer run
            // every time.
            CardSyste temp = GameObject.Find("CardSystem").GetComponent<CardSyste>();//拿原始数据管理器
            int PlayerID = PKG.rInt32();
            temp.TERNATEDuiPai(PlayerID);
            if (Client.IfPlayKaiVoice(PlayerID))
            {
                SoundEffect.PlaySoundEffect(new SoundSet()
                {
                    Sex = Client.OnGetPlayerSex(PlayerID),
                    State = ACTSoundType.kai,
                    Type = SoundType.type_1
                });
                Client.OnSetPlayerKai(PlayerID);
            }
            BaseEffectPlayer.EffecterOpen(PlayerID, Caozuozhuangtai.kai);
            Timmer.TimeerOpen(Client.Instance().SystemWait, PlayerID);
        }

        /// <summary>
        /// 处理服务器返回的其他玩家的吃的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_OTHER_TRIGEMINY(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_OTHER_TRIGEMINY");

            // Reads the id and the two eaten cards, then a flag. Two display cards follow only
            // when the flag is 1; otherwise zhanshi stays {0,0}, and otherChi is told whether they
            // are present.
            int PlayerStap = PKG.rInt32();
            byte[] cpai = new byte[2];
            byte[] zhanshi = new byte[2];

            cpai[0] = PKG.rUInt8();
            cpai[1] = PKG.rUInt8();

            byte e = PKG.rUInt8();
            if (e == 1)
            {
                zhanshi[0] = PKG.rUInt8();
                zhanshi[1] = PKG.rUInt8();
            }

            SoundSet sound = new SoundSet();
            sound.Sex = Client.OnGetPlayerSex(PlayerStap);
            sound.State = ACTSoundType.Chi;
            sound.Type = SoundType.type_1;
            SoundEffect.PlaySoundEffect(sound);
            CardSyste temp = GameObject.Find("CardSystem").GetComponent<CardSyste>();//拿原始数据管理器
            temp.otherChi(cpai, zhanshi, PlayerStap, e == 1);
            BaseEffectPlayer.EffecterOpen(PlayerStap, Caozuozhuangtai.chi);
        }

        /// <summary>
        /// 处理服务器返回的其他玩家打牌的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_OTHER_PUT(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_OTHER_PUT");

            // A player id and one card byte. The false flag marks a normal put, as opposed to
            // SP_FLOP, which passes true.
            int playerStp = PKG.rInt32();
            byte d = PKG.rUInt8();
            DebugView.LogError("玩家" + playerStp + " 牌    " + d);
            Client.OnMessage_OtherPutCard(playerStp, d, false);
        }

        /// <summary>
        /// 处理服务器返回的失败玩家
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_FLOP(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_FLOP");

            // Clears CardNumber, then uses the same OnMessage_OtherPutCard path as SP_OTHER_PUT
            // with the flag set to true.
            int playerId = PKG.rInt32();
            byte cardID = PKG.rUInt8();			// 8bit
            CardNumber.OnDelete();
            Client.OnMessage_OtherPutCard(playerId, cardID, true);
        }

        /// <summary>
        /// Match-mode end of hand. It reads the winner id, grade, Fan, He and Hu, then one record
        /// per player, then the winning hand type, score and cards. After that it rebuilds every
        /// player's displayed cards and finishes through OnMessage_GameEnd_Match. Each player
        /// record has an extra Int32 after Win, and one byte follows all the cards, which
        /// Handle_SP_OTHER_WIN does not read. GamePlayMgr and CardSystem must exist.
        /// </summary>
        public static void Handle_SP_OTHER_WIN_Match(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_OTHER_WIN_Match");
            GameOverData Temp = new GameOverData();
            GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
            HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
            Client.Instance().HideActButton();


            List<int> playerIdlist = new List<int>();
            List<List<int>> CradsGroup = new List<List<int>>();

            Temp.id = PKG.rInt32();
            int PlayerID = Temp.id;

            ushort Grade = PKG.rUInt16();
            Client.Instance().EndingGrade = Grade;

            Temp.Fan = PKG.rUInt16();
            Temp.He = PKG.rUInt8();
            Temp.Hu = PKG.rUInt16();
            byte player = PKG.rUInt8();
            Temp.grade = new int[player];
            Temp.ID = new int[player];
            // The winner's marker is the child WinFlag_ followed by seat+1, so seat 0 shows
            // WinFlag_1.
            GameObject GamePlayMgr2 = GameObject.Find("GamePlayMgr");
            if (GamePlayMgr2)
            {
                HandMgr temp2 = GamePlayMgr2.GetComponent<HandMgr>();
                int spacr = temp2.FindPlayerSpaceByID(PlayerID);
                string winflag = "WinFlag_" + (spacr + 1);
                Transform winObject = GamePlayMgr.transform.FindChild(winflag);
                if (winObject)
                {
                    STTTools.SetIsVisible(winObject.gameObject, true);
                }
            }
            string aps = string.Empty;

            for (int i = 0; i < (player); i++)
            {
                int Player = PKG.rInt32();
                int Win = PKG.rInt32();
                int Cont = PKG.rInt32();

                // The extra Int32 is stored as GoldNumber only when the record is this player's
                // own.
                if (Player == Client.Instance().SelfInfo.accId)
                {
                    Client.Instance().GoldNumber = Cont;
                }

                // isgoon is copied into CanGoON for the matching seat. For this player, 0 sets
                // IsCanGoon true and any other value sets it false.
                int isgoon = PKG.rInt8();

                aps += "ID: =" + Player + " Cont:" + isgoon;


                for (int j = 0; j < 3; j++)
                {
                    if (Player == Client.Instance().mpositionID[j])
                    {
                        Client.Instance().CanGoON[j] = isgoon;
                    }
                }
                if (Player == Client.Instance().SelfInfo.accId)
                {
                    if (isgoon == 0)
                    {
                        Client.Instance().IsCanGoon = true;
                    }
                    else
                    {
                        Client.Instance().IsCanGoon = false;
                    }
                }


                // The card count and card values are signed bytes.
                int cardsCout = PKG.rInt8();
                List<int> tempCards = new List<int>();
                for (int j = 0; j < cardsCout; j++)
                {
                    tempCards.Add(PKG.rInt8());
                }

                playerIdlist.Add(Player);
                CradsGroup.Add(tempCards);
                Temp.grade[i] = Win;
                Temp.ID[i] = Player;

            }

            byte GameOverHand = PKG.rUInt8();
            ushort Score = PKG.rUInt16();

            List<int> ReactionCard = new List<int>();
            List<int> CardSending = new List<int>();

            // Every hand type is followed by three card bytes. CK_AAAA, CK_AAA and CK_AA keep only
            // the first and repeat it 4, 3 or 2 times. CK_TST, CK_ABC and CK_Aaa keep all three. A
            // type not listed reads none of the three bytes.
            switch ((GameOverHandType)GameOverHand)
            {
                case GameOverHandType.CK_AAAA:
                    {
                        int Card = PKG.rUInt8();
                        PKG.rUInt8();
                        PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                    }
                    break;
                case GameOverHandType.CK_AAA:
                    {
                        int Card = PKG.rUInt8();
                        PKG.rUInt8();
                        PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                    }
                    break;
                case GameOverHandType.CK_AA:
                    {
                        int Card = PKG.rUInt8();
                        PKG.rUInt8();
                        PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                    }
                    break;
                case GameOverHandType.CK_TST:
                    {
                        int Card = PKG.rUInt8();
                        int Card2 = PKG.rUInt8();
                        int Card3 = PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card2);
                        ReactionCard.Add(Card3);
                    }
                    break;
                case GameOverHandType.CK_ABC:
                    {
                        int Card = PKG.rUInt8();
                        int Card2 = PKG.rUInt8();
                        int Card3 = PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card2);
                        ReactionCard.Add(Card3);
                    }
                    break;
                case GameOverHandType.CK_Aaa:
                    {
                        int Card = PKG.rUInt8();
                        int Card2 = PKG.rUInt8();
                        int Card3 = PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card2);
                        ReactionCard.Add(Card3);
                    }
                    break;
            }
            CardSyste CardSys = GameObject.Find("CardSystem").GetComponent<CardSyste>();

            // CardSending is the reaction set minus one copy of CardSys.WhenCardID, because
            // List.Remove drops only the first match. For example, {5,5,5} with WhenCardID 5 gives
            // {5,5}.
            CardSending.AddRange(ReactionCard.ToArray());
            CardSending.Remove(CardSys.WhenCardID);

            // Both branches show the reaction cards; only when the winner is this player are the
            // CardSending cards also deleted from CardSystem.
            if (PlayerID != Client.Instance().SelfInfo.accId)
            {
                temp.OnReactionCard(PlayerID, ReactionCard.ToArray());
            }
            else if (PlayerID == Client.Instance().SelfInfo.accId)
            {
                temp.OnReactionCard(PlayerID, ReactionCard.ToArray());
                for (int i = 0; i < CardSending.Count; i++)
                {
                    CardSys.DeleteCard(CardSending[i]);
                }
            }

            for (int i = 0; i < playerIdlist.Count; i++)
            {
                int id = playerIdlist[i];

                List<int> Cards = CradsGroup[i];

                // The winner's listed cards lose one copy of each CardSending value, so the
                // rebuilt hand excludes the cards already shown in the reaction set.
                if (id == PlayerID)
                {
                    for (int j = 0; j < CardSending.Count; j++)
                    {
                        Cards.Remove(CardSending[j]);
                    }
                }

                // GetCardSpace splits the cards into groups. The groups are laid out only for
                // other players, while SetPlayerCardsByID records the cards for every player, this
                // one included.
                List<List<int>> Spac = DistributionCardSystem.Instance().GetCardSpace(Cards.ToArray());
                for (int j = 0; j < Spac.Count; j++)
                {
                    if (id != Client.Instance().SelfInfo.accId)
                    {
                        temp.OnPlayeredCard(id, Spac[j].ToArray());

                    }
                }



                Client.Instance().SetPlayerCardsByID(id, Cards.ToArray());

            }



            // The match layout ends with one more byte, read after all player records and the
            // hand.
            byte VID = PKG.rUInt8();

            SoundEffect.PlaySoundEffect(new SoundSet()
            {
                Sex = Client.OnGetPlayerSex(Temp.id),
                State = ACTSoundType.hu,
                Type = SoundType.type_1
            });
            Client.OnMessage_GameEnd_Match(1, Temp);
        }

        /// <summary>
        /// 处理服务器返回的其他玩家赢的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_OTHER_WIN(Packet PKG)
        {
            // Normal-mode end of hand. It resets the ready flags first and finishes through
            // OnMessage_GameEnd. Unlike the match variant, each player record has no Int32 between
            // Win and isgoon, and nothing follows the card loop.
            DebugView.Log("OnMessage: Handle_SP_OTHER_WIN");
            RoomReadySys.mIsReady = new bool[3];
            GameOverData Temp = new GameOverData();
            GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
            HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
            Client.Instance().HideActButton();


            List<int> playerIdlist = new List<int>();
            List<List<int>> CradsGroup = new List<List<int>>();

            Temp.id = PKG.rInt32();
            int PlayerID = Temp.id;

            ushort Grade = PKG.rUInt16();
            Client.Instance().EndingGrade = Grade;

            Temp.Fan = PKG.rUInt16();
            Temp.He = PKG.rUInt8();
            Temp.Hu = PKG.rUInt16();
            byte player = PKG.rUInt8();
            Temp.grade = new int[player];
            Temp.ID = new int[player];
            GameObject GamePlayMgr2 = GameObject.Find("GamePlayMgr");
            if (GamePlayMgr2)
            {
                HandMgr temp2 = GamePlayMgr2.GetComponent<HandMgr>();
                int spacr = temp2.FindPlayerSpaceByID(PlayerID);
                string winflag = "WinFlag_" + (spacr + 1);
                Transform winObject = GamePlayMgr.transform.FindChild(winflag);
                if (winObject)
                {
                    STTTools.SetIsVisible(winObject.gameObject, true);
                }
            }
            string aps = string.Empty;

            for (int i = 0; i < (player); i++)
            {
                int Player = PKG.rInt32();
                int Win = PKG.rInt32();
                // Here isgoon comes straight after Win; the match layout has an extra Int32
                // between them.
                int isgoon = PKG.rInt8();

                aps += "ID: =" + Player + " Cont:" + isgoon;


                for (int j = 0; j < 3; j++)
                {
                    if (Player == Client.Instance().mpositionID[j])
                    {
                        Client.Instance().CanGoON[j] = isgoon;
                    }
                }
                if (Player == Client.Instance().SelfInfo.accId)
                {
                    if (isgoon == 0)
                    {
                        Client.Instance().IsCanGoon = true;
                    }
                    else
                    {
                        Client.Instance().IsCanGoon = false;
                    }
                }


                int cardsCout = PKG.rInt8();
                List<int> tempCards = new List<int>();
                for (int j = 0; j < cardsCout; j++)
                {
                    tempCards.Add(PKG.rInt8());
                }

                playerIdlist.Add(Player);
                CradsGroup.Add(tempCards);
                Temp.grade[i] = Win;
                Temp.ID[i] = Player;

            }

            byte GameOverHand = PKG.rUInt8();
            ushort Score = PKG.rUInt16();

            List<int> ReactionCard = new List<int>();

            List<int> CardSending = new List<int>();
            // Same hand decoding as the match variant: three card bytes follow every listed type,
            // and the repeated types reuse only the first.
            switch ((GameOverHandType)GameOverHand)
            {
                case GameOverHandType.CK_AAAA:
                    {
                        int Card = PKG.rUInt8();
                        PKG.rUInt8();
                        PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                    }
                    break;
                case GameOverHandType.CK_AAA:
                    {
                        int Card = PKG.rUInt8();
                        PKG.rUInt8();
                        PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                    }
                    break;
                case GameOverHandType.CK_AA:
                    {
                        int Card = PKG.rUInt8();
                        PKG.rUInt8();
                        PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card);
                    }
                    break;
                case GameOverHandType.CK_TST:
                    {
                        int Card = PKG.rUInt8();
                        int Card2 = PKG.rUInt8();
                        int Card3 = PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card2);
                        ReactionCard.Add(Card3);
                    }
                    break;
                case GameOverHandType.CK_ABC:
                    {
                        int Card = PKG.rUInt8();
                        int Card2 = PKG.rUInt8();
                        int Card3 = PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card2);
                        ReactionCard.Add(Card3);
                    }
                    break;

                case GameOverHandType.CK_Aaa:
                    {
                        int Card = PKG.rUInt8();
                        int Card2 = PKG.rUInt8();
                        int Card3 = PKG.rUInt8();
                        ReactionCard.Add(Card);
                        ReactionCard.Add(Card2);
                        ReactionCard.Add(Card3);
                    }
                    break;
            }

            CardSyste CardSys = GameObject.Find("CardSystem").GetComponent<CardSyste>();

            // The card that WhenCardID names is removed once from the reaction set before the
            // cards are deleted from CardSystem and from the winner's hand.
            CardSending.AddRange(ReactionCard.ToArray());
            CardSending.Remove(CardSys.WhenCardID);

            if (PlayerID != Client.Instance().SelfInfo.accId)
            {
                temp.OnReactionCard(PlayerID, ReactionCard.ToArray());
            }
            else if (PlayerID == Client.Instance().SelfInfo.accId)
            {
                temp.OnReactionCard(PlayerID, ReactionCard.ToArray());
                for (int i = 0; i < CardSending.Count; i++)
                {
                    CardSys.DeleteCard(CardSending[i]);
                }
            }

            for (int i = 0; i < playerIdlist.Count; i++)
            {
                int id = playerIdlist[i];

                List<int> Cards = CradsGroup[i];

                if (id == PlayerID)
                {
                    for (int j = 0; j < CardSending.Count; j++)
                    {
                        Cards.Remove(CardSending[j]);
                    }
                }

                List<List<int>> Spac = DistributionCardSystem.Instance().GetCardSpace(Cards.ToArray());
                for (int j = 0; j < Spac.Count; j++)
                {
                    if (id != Client.Instance().SelfInfo.accId)
                    {
                        temp.OnPlayeredCard(id, Spac[j].ToArray());

                    }
                }



                Client.Instance().SetPlayerCardsByID(id, Cards.ToArray());

            }

            SoundEffect.PlaySoundEffect(new SoundSet()
            {
                Sex = Client.OnGetPlayerSex(Temp.id),
                State = ACTSoundType.hu,
                Type = SoundType.type_1
            });
            Client.OnMessage_GameEnd(1, Temp);
        }
        /// <summary>
        /// 处理服务器返回的亮牌的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_ALLCARD(Packet PKG)
        {
            // Opens the given cards, then clears the ready indicator for the player at each of the
            // three seats. It returns before that step when GamePlayMgr is absent.
            DebugView.Log("OnMessage: Handle_SP_ALLCARD");

            byte Count = PKG.rUInt8();
            byte[] AllCard = new byte[Count];
            for (int i = 0; i < Count; i++)
            {
                AllCard[i] = PKG.rUInt8();
            }

            Client.OnMessage_OpenCard(AllCard);
            GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
            if (GamePlayMgr == null)
            {
                return;
            }
            HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();
            for (int i = 0; i < 3; i++)
            {
                int id = temp.FindPlayerIDBYSpace(i);
                RoomReadySys.OtherReadyOff(id);

            }
        }

        /// <summary>
        /// 处理服务器返回的没有赢的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_COMPETION_NO_WIN(Packet PKG)
        {
            // Match-mode end with no winner. For each player, a continue flag sets CanGoON for
            // that seat (0 stays 0, anything else becomes 1) and sets IsCanGoon for this player.
            // Their cards are then recorded and laid out for every player, this one included. The
            // hand finishes with OnMessage_GameEnd_Match(0, null).
            Client.Instance().PlayEndEffect = true;
            DebugView.Log("OnMessage: MATCH_Handle_SP_NO_WIN");
            byte Count = PKG.rUInt8();
            for (int i = 0; i < Count; i++)
            {
                int id = PKG.rInt32();
                int Con = PKG.rInt8();

                for (int j = 0; j < 3; j++)
                {
                    if (Client.Instance().mpositionID[j] == id)
                    {
                        if (Con == 0)
                        {
                            Client.Instance().CanGoON[j] = 0;
                        }
                        else
                        {
                            Client.Instance().CanGoON[j] = 1;
                        }
                    }
                }
                if (id == Client.Instance().SelfInfo.accId)
                {
                    if (Con == 0)
                    {
                        Client.Instance().IsCanGoon = true;
                    }
                    else
                    {
                        Client.Instance().IsCanGoon = false;
                    }
                }

                int cardsCout = PKG.rInt8();
                List<int> tempCards = new List<int>();
                for (int j = 0; j < cardsCout; j++)
                {
                    tempCards.Add(PKG.rInt8());
                }
                List<List<int>> CardArray = DistributionCardSystem.Instance().GetCardSpace(tempCards.ToArray());
                // GamePlayMgr is looked up once per player inside the loop and must exist each
                // time.
                GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
                HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();

                Client.Instance().SetPlayerCardsByID(id, tempCards.ToArray());
                for (int j = 0; j < CardArray.Count; j++)
                {
                    temp.OnPlayeredCard(id, CardArray[j].ToArray());
                }
            }

            Client.OnMessage_GameEnd_Match(0, null);
        }


        /// <summary>
        /// 处理服务器返回的没有赢的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_NO_WIN(Packet PKG)
        {
            // Normal-mode counterpart of the match no-win handler. It resets the ready flags
            // first, then applies the same per-player continue flag and card layout, and ends
            // through OnMessage_GameEnd(0, null).
            DebugView.Log("OnMessage: Handle_SP_NO_WIN");
            RoomReadySys.mIsReady = new bool[3];
            DebugView.LogError("ClientHandle 4037 == " + RoomReadySys.mIsReady[0] + " " + RoomReadySys.mIsReady[1] + " " + RoomReadySys.mIsReady[2]);
            byte Count = PKG.rUInt8();
            for (int i = 0; i < Count; i++)
            {
                int id = PKG.rInt32();
                int Con = PKG.rInt8();

                for (int j = 0; j < 3; j++)
                {
                    if (Client.Instance().mpositionID[j] == id)
                    {
                        if (Con == 0)
                        {
                            Client.Instance().CanGoON[j] = 0;
                        }
                        else
                        {
                            Client.Instance().CanGoON[j] = 1;
                        }
                    }
                }
                if (id == Client.Instance().SelfInfo.accId)
                {
                    if (Con == 0)
                    {
                        Client.Instance().IsCanGoon = true;
                    }
                    else
                    {
                        Client.Instance().IsCanGoon = false;
                    }
                }

                // The cards are recorded before they are laid out, so Client holds them even if
                // grouping returns no groups.
                int cardsCout = PKG.rInt8();
                List<int> tempCards = new List<int>();
                for (int j = 0; j < cardsCout; j++)
                {
                    tempCards.Add(PKG.rInt8());
                }
                List<List<int>> CardArray = DistributionCardSystem.Instance().GetCardSpace(tempCards.ToArray());
                GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
                HandMgr temp = GamePlayMgr.GetComponent<HandMgr>();

                Client.Instance().SetPlayerCardsByID(id, tempCards.ToArray());
                for (int j = 0; j < CardArray.Count; j++)
                {
                    temp.OnPlayeredCard(id, CardArray[j].ToArray());
                }
            }

            Client.OnMessage_GameEnd(0, null);

        }

        /// <summary>
        /// 处理服务器返回的打牌信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_PUT(Packet PKG)
        {
            // In normal play this enables putting a card and starts this player's timer. While
            // reconnecting, Net.DelayPutCard(1) is used instead, and nothing happens when
            // NetObject is missing. No body fields are read.
            DebugView.Log("OnMessage: Handle_SP_PUT");
            if (!Client.Instance().Reconnecting)
            {
                CardSyste temp = GameObject.Find("CardSystem").GetComponent<CardSyste>();
                temp.bCanPutCard = true;
                Timmer.TimeerOpen(Client.Instance().SystemWait, Client.Instance().SelfInfo.gameID);
            }
            else
            {
                GameObject NetObject = GameObject.Find("NetObject");
                if (NetObject == null)
                {
                    return;
                }
                Net net = NetObject.GetComponent<Net>();
                net.DelayPutCard(1);
            }
        }

        /// <summary>
        /// 处理服务器要求等待的信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_WAIT(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_WAIT");

            // Putting is always disabled. A PlayerId of 0 stops there; any other id is passed to
            // OnMessage_WaitOther with the card.
            int PlayerId = PKG.rInt32();
            byte cardID = PKG.rUInt8();			// 8bit
            CardSyste card = GameObject.Find("CardSystem").GetComponent<CardSyste>();
            card.bCanPutCard = false;
            if (PlayerId != 0)
            {
                Client.OnMessage_WaitOther(PlayerId, cardID);
            }
        }

        /// <summary>
        /// 处理服务器返回的非法操作
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_ILLEGAL(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_ILLEGAL");

            // Shows the error text and also forwards the same code to Client.OnMessageError.
            int result = PKG.rInt32();

            Error_H.GetErrorString(result);
            Client.OnMessageError(result);
        }

        /// <summary>
        /// 处理服务器返回的注册信息
        /// </summary>
        /// <param name="PKG"></param>
        public static void Handle_SP_REGIST(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_REGIST");

            // On success Net sends a follow-up after 1 second with the new id. When the registerUI
            // object is present, RAcc runs, the UI is destroyed and the state becomes OnLogin.
            int result = PKG.rInt32();

            if (result != 0)
            {
                Error_H.GetErrorString(result);
                return;
            }
            int ID = PKG.rInt32();//用户唯一ID
            DebugView.Log("唯一 ID" + ID);

            GameObject NetOB = GameObject.Find("NetObject");
            Net net = NetOB.GetComponent<Net>();
            net.DelaySendCSgame(1f, ID);

            GameObject x = GameObject.Find("registerUI");
            if (x)
            {
                Client.RAcc();
                UnityEngine.Object.Destroy(x);
                Client.Instance().State = ClientState.OnLogin;
            }
            return;
        }

        public static void Handle_SP_CHG_PWD(Packet PKG)
        {
            DebugView.Log("OnMessage: Handle_SP_CHG_PWD");
            // The state moves to OnLogin only when the change started from Onforget. The success
            // tip shows after every successful change.
            int result = PKG.rInt32();

            if (result != 0)
            {
                Error_H.GetErrorString(result);
                return;
            }
            if (Client.Instance().State == ClientState.Onforget)
            {
                Client.changeState(ClientState.OnLogin);
            }
            TipsModel.Inst.TipAdd("密码修改成功");
        }

        //4238 打牌响应 
        public static void Handle_SP_PUT_RESPONSE(Packet PKG)
        {
            // Only a non-zero response acts. CardSyste gets the card, and the put card object
            // ReactionCard_ plus the card number is destroyed, with that seat's PlayedCard reduced
            // by one. This happens only when that object is the last entry of hand.CardArray; for
            // example card 7 needs the last entry to be named ReactionCard_7.
            int SP_PUT_RESPONSE = PKG.rInt32();
            int Sp_Put_card_i = PKG.rUInt8();
            DebugView.LogError(SP_PUT_RESPONSE.ToString() + "牌" + Sp_Put_card_i);
            if (SP_PUT_RESPONSE != 0)
            {
                CardSyste.Handle_SP_PUT_RESPONSE(Sp_Put_card_i);
                GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
                HandMgr hand = GamePlayMgr.GetComponent<HandMgr>();
                GameObject PutList = hand.getEmpListSys(Client.Instance().SelfInfo.gameID);
                Transform PutCard = PutList.transform.FindChild("ReactionCard_" + Sp_Put_card_i);
                if (hand.CardArray.Count > 0 && PutCard != null && hand.CardArray[hand.CardArray.Count - 1].name == "ReactionCard_" + Sp_Put_card_i)
                {
                    UnityEngine.Object.Destroy(PutCard.gameObject);
                    int Seat = hand.FindPlayerSpaceByID(Client.Instance().SelfInfo.gameID);
                    hand.PlayedCard[Seat] -= 1;
                }
            }
        }

        public static void Handle_SP_TRIGEMINY_RESPONSE(Packet PKG)
        {
            // On result 0 the body is two chi cards, a flag, and two display cards only when the
            // flag is 1. Otherwise an empty display array is passed.
            int SP_TRIGEMINY_RESPONSE = PKG.rInt32();

            if (SP_TRIGEMINY_RESPONSE == 0)
            {
                byte aa1 = PKG.rUInt8();
                byte aa2 = PKG.rUInt8();

                byte sy = PKG.rUInt8();
                byte zs1 = 0;
                byte zs2 = 0;
                int[] m_ZhanshiCard = new int[0];
                if (sy == 1)
                {
                    zs1 = PKG.rUInt8();
                    zs2 = PKG.rUInt8();
                    m_ZhanshiCard = new int[] { zs1, zs2 };
                }
                int[] CPai = new int[] { aa1, aa2 };
                ChiPaiSystem.Handle_SP_TRIGEMINY_RESPONSE(CPai, m_ZhanshiCard);
            }
        }

        //4245 碰牌请求
        public static void Handle_SP_PAIR_RESPONSE(Packet PKG)
        {
            // The card here is an Int32, unlike the byte-sized cards in most other packets.
            int SP_PAIR_RESPONSE = PKG.rInt32();
            if (SP_PAIR_RESPONSE == 0)
            {
                int card = PKG.rInt32();
                CardSyste.Handle_SP_PAIR_RESPONSE(card);
            }
        }
        public static void Handle_SP_ALL_RANKING_TYPE(Packet PKG)
        {
            // Clears the help and season data, then stores each (type byte, id bytes) entry. It
            // reads two help strings, and sorts the season data last so the sort covers every
            // entry.
            TopModel.Inst.TopHelpData.Clear();
            byte Count = PKG.rUInt8();
            TopModel.Inst.SeasonData.Clear();
            for (int i = 0; i < Count; i++)
            {

                byte TheyAreType = PKG.rUInt8();
                Int32 IDLen = PKG.rInt32();

                byte[] idArray = new byte[IDLen];
                for (int j = 0; j < IDLen; j++)
                {
                    byte abc = PKG.rUInt8();
                    idArray[j] = abc;
                }
                TopModel.Inst.Handle_SP_ALL_RANKING_TYPE(TheyAreType, idArray);//存储封装
            }

            Int32 oneLen = PKG.rInt32();
            byte[] one = new byte[oneLen];
            for (int j = 0; j < oneLen; j++)
            {
                one[j] = PKG.rUInt8();
            }
            Int32 twoLen = PKG.rInt32();
            byte[] two = new byte[twoLen];
            for (int j = 0; j < twoLen; j++)
            {
                two[j] = PKG.rUInt8();
            }

            TopModel.Inst.SetHelpData(one, two);
            TopModel.Inst.SeasonDataSort();
        }

        //2395请求补助返回
        public static void Handle_SP_SUBSIDY(Packet PKG)
        {
            // Money type byte, amount and count, forwarded to SubsidyModel exactly as read.
            byte moneytype = PKG.rUInt8();
            Int32 num = PKG.rInt32();
            Int32 wincout = PKG.rInt32();
            SubsidyModel.Inst.Handle_SP_SUBSIDY(moneytype, num, wincout);
        }
        //2397领取补助返回
        public static void Handle_SP_SUBSIDY_CONFIRM(Packet PKG)
        {
            // Zero shows a success tip and any other value a failure tip; the code is not passed
            // to Error_H.
            Int32 result = PKG.rInt32();

            if (result == 0)
            {
                TipsModel.Inst.TipAdd("领取成功");
            }
            else
            {
                TipsModel.Inst.TipAdd("领取失败");
            }
        }
        //2399	返回胜率信息
        public static void Handle_SP_SELP_WIN_RATE_INFO(Packet PKG)
        {
            // The wire order is zone, win, lose, tie. That differs from the win, tie, lose order
            // used in the profile stats, and it is forwarded unchanged.
            Int32 ZoonID = PKG.rInt32();
            Int32 Winround = PKG.rInt32();
            Int32 Loseround = PKG.rInt32();
            Int32 Tieround = PKG.rInt32();

            TopModel.Inst.Handle_SP_SELP_WIN_RATE_INFO(ZoonID, Winround, Loseround, Tieround);
        }

        //2401	返回获取财富信息
        public static void Handle_SP_SELF_WEALTE_INFO(Packet PKG)
        {
            // A wealth type byte and an Int32 amount, forwarded to TopModel.
            byte wealthtype = PKG.rUInt8();
            Int32 money = PKG.rInt32();
            TopModel.Inst.Handle_SP_SELF_WEALTE_INFO(wealthtype, money);
        }
    }
}
