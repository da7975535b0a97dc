/*
 * Builds requests and sends them to the game server over the shared TCP socket. Each send method
 * takes the same steps: get a packet for an opcode, write its fields with packet.w in a fixed
 * order that forms the message layout, then pass it to TCPSocket.Inst.send. Most methods pass a
 * numeric opcode to GetPacketByCP_U16. The table-driven methods pass a CP_ index, which
 * GetPacketByCP looks up in MessageEnum. Several messages read the logged-in player's data from
 * Client.Instance().SelfInfo, so SelfInfo must be filled in before they are sent.
 */
using UnityEngine;
using HKGame.Runtime.Network;
using Message;

namespace Message
{
    /// <summary>
    /// A singleton created on first use; the static send methods call Instance() only to reach the
    /// two packet helpers.
    /// </summary>
    class SeverSend:BaseServer
    {
        /// <summary>
        /// These are indexes into MessageEnum, not opcodes; for example CP_LOGIN is 11, which
        /// selects 2311.
        /// </summary>
        public const int CP_JOIN = 0;
        public const int CP_QUIT = 1;
        public const int CP_READY = 2;
        public const int CP_PAIR = 3;
        public const int CP_TRIGEMINY = 4;
        public const int CP_PUT = 5;
        public const int CP_PASS = 6;
        public const int CP_WIN = 7;
        public const int CP_REGIST = 8;
        public const int CP_CHG_ACCOUNT = 9;
        public const int CP_CHG_PWD = 10;
        public const int CP_LOGIN = 11;
        public const int CP_USR_DATA = 12;

        /// <summary>
        /// Creates the shared instance on the first call and returns the same one on every later
        /// call.
        /// </summary>
        public static SeverSend Instance() {
            if (Self == null)
            {
                Self = new SeverSend();
            }
            return Self;
		}
		private static SeverSend Self;
		
		/// <summary>
		/// Each entry's position is its index, so CP_JOIN 0 gives 4097 and CP_WIN 7 gives 4185.
		/// Adding or removing an entry shifts the opcode picked by every later CP_ constant.
		/// </summary>
		private ushort[] MessageEnum = {//index
        							4097,	// 请求加入房间
                                    4099,	// 离开房间
       								4101,	// 开始游戏
       								4177,
                                    4179,
                                    4181,
                                    4183,
                                    4185,
                                    2305,//账户注册
                                    2307,
                                    2309,
                                    2311,
                                    2313,
                                    2315,
                                    2317,
                                    2319,
                                    2321,
                                    2323,
                                    2325,
                                    2327,
                                    4103,//大厅人数
                                    4105,//房间人数
       								};
		
        /// <summary>
        /// Wraps Packet.create with a raw opcode and skips the MessageEnum table.
        /// </summary>
        public  HKGame.Runtime.Network.Packet GetPacketByCP_U16(ushort CP)
        {
			return Packet.create(CP);
		}

        public  Packet GetPacketByCP(int CP)
        {
			// Only the upper bound is checked: the table has 22 entries, so an index of 22 or more
			// logs a message and returns null instead of a packet.
			if(CP>=MessageEnum.Length)
			{
				Debug.Log("未找到对应CP 获取封包错误 class:SeverSend Fun:GetPacketByCP(int CP)");
				return null;
			}
            Packet packet = HKGame.Runtime.Network.Packet.create(MessageEnum[CP]);
			Debug.Log("sendCP------:"+MessageEnum[CP]);
			return packet;
		}
		
        /// <summary>
        /// 请求玩家物品信息
        /// </summary>
        public static void AskMaillInfo_New(int GameID, int TypeID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2382);
            // The body is GameID followed by TypeID, both written as ints.
            packet.w(GameID);
            packet.w(TypeID);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 公告
        /// </summary>
        public static void AskGonggaoNew()
        {
            // This request carries only the opcode and has no body.
            Packet packet = Instance().GetPacketByCP_U16(2374);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 排行榜
        /// </summary>
        /// <param name="type">发送类型 0 积分 1 财富 2 财富兑换</param>
        /// <param name="id">type=2 用兑换ID type=0 用玩家等级 type=1玩家VIP等级customerLevel</param>
        public static void Send_CP_RANKING_LIST(byte type, int id)
        {
            Packet packet = Instance().GetPacketByCP_U16(2370);
            // The type is written as a byte, and its last decimal digit decides the id field. A
            // digit of 2 writes the full int id, 1 or 3 writes the id cast to a byte, and any
            // other digit writes no id. For example, type 12 ends in 2, so the id is sent as an
            // int.
            packet.w(type);

            if (type % 10 == 2)
            {
                packet.w(id);
            }
            if (type % 10 == 1)
            {
                packet.w((byte)id);
            }
            if (type % 10 == 3)
            {
                packet.w((byte)id);
            }
            
            TCPSocket.Inst.send(packet);
        }
        public static void send_CP_SUBMIT_PHONE(string PhoneNumber)
        {
            Packet packet = Instance().GetPacketByCP_U16(2368);
            // The count is a number of chars, and each char is cast to a byte, which keeps only
            // its low 8 bits. The count matches the bytes written only because each char gives
            // exactly one byte.
            packet.w(PhoneNumber.Length);
            for (int i = 0; i < PhoneNumber.Length; i++)
            {
                packet.w((byte)PhoneNumber[i]);
            }
            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_SIGNUP_CANCEL(int ZID,int RoomID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2366);
            // The body is ZID then RoomID. The signup, cancel and two competition-room requests
            // all use this two-int body and differ only in opcode.
            packet.w(ZID);
            packet.w(RoomID);
            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_SIGNUP(int ZID, int RoomID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2364);
            packet.w(ZID);
            packet.w(RoomID);
            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_REQ_COMPETITION_ROOM_INFO(int ZID, int RoomID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2360);
            packet.w(ZID);
            packet.w(RoomID);
            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_REQ_COMPETITION_ROOM_PEOPLE(int ZID, int RoomID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2362);
            packet.w(ZID);
            packet.w(RoomID);
            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_DESK_MESSAGE(string value)
        {
            Packet packet = Instance().GetPacketByCP_U16(4193);
            // The length written is the UTF-8 byte count, not the char count: "你好" has 2 chars but
            // sends a length of 6 followed by 6 bytes.
            byte[] contents = System.Text.Encoding.UTF8.GetBytes(value);
            packet.w(contents.Length);
            for (int i = 0; i < contents.Length; i++)
            {
                packet.w(contents[i]);
            }

            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 获取私信详细信息(找领导领取时调用)
        /// </summary>
        /// <param name="MailID">私信ID</param>
        public static void Send_CP_REQ_FRIEND_MSG(int MailID)
        {
            Debug.Log("CP_获取私信内容");
            Packet packet = Instance().GetPacketByCP_U16(2352);
            // The body is the mail id only; the read, claim and delete requests for private mail
            // differ only in opcode.
            packet.w(MailID);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 领取私信财富
        /// </summary>
        /// <param name="MailID">私信ID</param>
        public static void Send_CP_RECV_FRIEND_MSG_WEALTH(int MailID)
        {

            Packet packet = Instance().GetPacketByCP_U16(2354);
            packet.w(MailID);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 删除私信
        /// </summary>
        /// <param name="MailID">私信ID</param>
        public static void Send_CP_DEL_FRIEND_MSG(int MailID)
        {

            Packet packet = Instance().GetPacketByCP_U16(2355);
            packet.w(MailID);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 赠送私信
        /// </summary>
        /// <param name="MailID">私信ID</param>
        /// <param name="head">标题</param>
        /// <param name="content">内容</param>
        /// <param name="money">财富</param>
        public static void Send_CP_SEND_FRIEND_MSG(int MailID, string head, string content, int money)
        {

            Packet packet = Instance().GetPacketByCP_U16(2356);


            // The body is MailID, the title's UTF-8 length and bytes, the content's UTF-8 length
            // and bytes, then the money amount.
            packet.w(MailID);

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(head);

            packet.w(bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                packet.w(bytes[i]);
            }

            bytes = System.Text.Encoding.UTF8.GetBytes(content);

            packet.w(bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                packet.w(bytes[i]);
            }
            packet.w(money);

            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 好友状态更改
        /// </summary>
        public static void Send_CP_ALL_FRIEND_STATUS()
        {

            Packet packet = Instance().GetPacketByCP_U16(2347);

            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 检测是否有更新版本
        /// </summary>
        public static void CheckNeedToRec()
        {
            Packet packet = Instance().GetPacketByCP_U16(4191);
            // The body is a constant 1 written as an int.
            packet.w(1);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 请求公告信息
        /// </summary>
        public static void AskAnnouncementInfo()
        {
            Packet packet = Instance().GetPacketByCP_U16(2327);
            packet.w(1);
            TCPSocket.Inst.send(packet);

        }

        /// <summary>
        /// 发送公告
        /// </summary>
        /// <param name="content">公告内容</param>
        public static void Send_SP_SEND_MESSAGE(string content)
        {
            Packet packet = Instance().GetPacketByCP_U16(2337);

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
            // The sender's account id and a constant 1 come before the length-prefixed UTF-8 text.
            packet.w(Client.Instance().SelfInfo.accId);
            packet.w(1);

            packet.w(bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                packet.w(bytes[i]);
            }

            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 暂停心跳
        /// </summary>
        /// <param name="Time_S">暂停时间</param>
        public static void PAUSE_HAERT_beat(short Time_S)
        {
            Packet packet = Instance().GetPacketByCP_U16(2343);
            // Because Time_S is a short, the short overload of w is used.
            packet.w(Time_S);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 恢复心跳
        /// </summary>
        public static void RESUME_HAERT_BEAT()
        {
            Packet packet = Instance().GetPacketByCP_U16(2345);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 是否可以购买物品
        /// </summary>
        /// <param name="gameID">物品gameid</param>
        /// <param name="ItemID">物品id</param>
        /// <param name="TypeID">类型id</param>
        public static void BuySomething(string Order,int gameID, int ItemID, int TypeID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2341);
            packet.w(gameID);
            packet.w(ItemID);
            packet.w(TypeID);

            // Encoding.Default depends on the runtime, unlike the UTF-8 used for text elsewhere in
            // this class. The order string is written after the three ids as a length followed by
            // its bytes.
            System.Text.Encoding ascii = System.Text.Encoding.Default;

            byte[] bytes = ascii.GetBytes(Order);
            packet.w(bytes.Length);
            Debug.Log(bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                packet.w(bytes[i]);
            }



            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 财富转送确认
        /// </summary>
        /// <param name="ID">玩家ID</param>
        public static void Send_CP_WEALTH_DONATE_CONFIRM(int ID)
        {

            Packet packet = Instance().GetPacketByCP_U16(2335);
            // The body is the target id followed by a constant 1; requests 2333 and 2331 below use
            // the same body.
            packet.w(ID);
            packet.w(1);


            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_FRIEND_WEALTH_DONATE(int ID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2333);
            packet.w(ID);
            packet.w(1);

            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_REQ_FRIEND_INFO(int ID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2331);
            packet.w(ID);
            packet.w(1);
            TCPSocket.Inst.send(packet);
        }

        /// <summary>
        /// 请求签到
        /// </summary>
        public static void Send_CP_USR_CHECKIN(int ID)
        {

            Packet packet = Instance().GetPacketByCP_U16(2325);
            packet.w(1);

            TCPSocket.Inst.send(packet);
        }
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// 请求玩家信息
        /// </summary>
        /// <param name="name">昵称</param>
        /// <param name="id">最近加入User表ID</param>
        public static void Send_CP_USR_INFO(byte[] name, int id)
        {
            Packet packet = Instance().GetPacketByCP_U16(2323);
            packet.w(name.Length);
            for (int i = 0; i < name.Length; i++)
            {
                packet.w(name[i]);
            }

            // The player is looked up either by name or by id. A non-empty name is followed by 0
            // in the id slot, while an empty name sends a zero length and then the id. The
            // player's game type comes last.
            if (name.Length > 0)
            {
                packet.w(0);
            }
            else
            {
                packet.w(id);
            }
           

            packet.w(Client.Instance().SelfInfo.mGameType);

            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 发送好友验证
        /// </summary>
        public static void Send_CP_FRIEND_CONFIRM(int id, byte result)
        {

            Packet packet = Instance().GetPacketByCP_U16(2319);
            packet.w(id);
            // In this confirmation the friend id comes before the game type, while the add and
            // delete requests write the game type first.
            packet.w(Client.Instance().SelfInfo.mGameType);
            packet.w(result);
            TCPSocket.Inst.send(packet);

        }
        /// <summary>
        /// 移除好友
        /// </summary>
        public static void Send_CP_DEL_USR_FRIEND(int id)
        {

            Packet packet = Instance().GetPacketByCP_U16(2317);
            packet.w(Client.Instance().SelfInfo.mGameType);
            packet.w(id);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 主动托管
        /// </summary>
        public static void Send_CP_InTuoguan()
        {

            Packet packet = Instance().GetPacketByCP_U16(4187);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 取消主动托管
        /// </summary>
        public static void Send_CP_OutTuoguan()
        {

            Packet packet = Instance().GetPacketByCP_U16(4189);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 离开房间
        /// </summary>
        public static void Send_CP_QuitRoom()
        {
            Debug.Log("QuitRoom");
            // The opcode 4099 is passed here directly; it is the same value MessageEnum holds for
            // CP_QUIT.
            Packet packet = Instance().GetPacketByCP_U16(4099);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 添加好友
        /// </summary>
        public static void Send_CP_ADD_USR_FRIEND(int id)
        {

            Packet packet = Instance().GetPacketByCP_U16(2315);
            packet.w(Client.Instance().SelfInfo.mGameType);
            packet.w(id);
            TCPSocket.Inst.send(packet);
        }
        //------------------------------------------------------------------
        /// <summary>
        /// room人群
        /// </summary>
        public static void Send_CP_ZONE_INFO()
        {

            // 4103 and 4105 are also the last two MessageEnum entries, but here they are passed as
            // raw opcodes.
            Packet packet = Instance().GetPacketByCP_U16(4103);
            TCPSocket.Inst.send(packet);
        }
        public static void Send_CP_ROOM_INFO_EX(int id)
        {

            Packet packet = Instance().GetPacketByCP_U16(4105);
            packet.w(id);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 发送修改密码
        /// </summary>
        public static void Send_CP_CHG_PWD(string AccName,string OldPassWorld,string NewPassWorld)
        {

            Packet packet = Instance().GetPacketByCP_U16(2309);

            // Each of the three strings is sent as a char count followed by each char cast to a
            // byte.
            packet.w(AccName.Length);
            for (int i = 0; i < AccName.Length; i++)
            {
                char Letter = AccName[i];
                packet.w((byte)Letter);
            }
            packet.w(OldPassWorld.Length);
            for (int i = 0; i < OldPassWorld.Length; i++)
            {
                char Letter = OldPassWorld[i];
                packet.w((byte)Letter);
            }
            packet.w(NewPassWorld.Length);
            for (int i = 0; i < NewPassWorld.Length; i++)
            {
                char Letter = NewPassWorld[i];
                packet.w((byte)Letter);
            }

            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 请求加入房间
        /// </summary>
        /// <param name="ChangciID">场次ID 0 ,1,2,3 </param>
        /// <param name="RoomID">房间号</param>
        public static void AskJoin(int ChangciID, int RoomID)
        {

            Packet packet = Instance().GetPacketByCP(CP_JOIN);
            // A constant 1 comes first, followed by the session id and the room number.
            packet.w(1);
            packet.w(ChangciID);
            packet.w(RoomID);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 请求开始游戏
        /// </summary>
        public static void AskBegin()
        {
            Packet packet = Instance().GetPacketByCP(CP_READY);
            // Before the ready request is sent, any object named "Timeer" is destroyed and slot 2
            // of RoomReadySys.mIsReady is set to false.
            GameObject temp = GameObject.Find("Timeer");
            if (temp)
            {
                GameObject.Destroy(temp);
            }
            RoomReadySys.mIsReady[2] = false;
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 出牌
        /// </summary>
        public static void PutCard(int CardID)
        {
            Packet packet = Instance().GetPacketByCP(CP_PUT);
            // The card id is cast to a byte, so only its low 8 bits are sent.
            packet.w((byte)CardID);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 对子
        /// </summary>
        public static void pair()
        {
            Packet packet = Instance().GetPacketByCP(CP_PAIR);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 三条
        /// </summary>
        /// <param name="ChiPai">3牌</param>
        /// <param name="baipai">白牌</param>
        public static void trigeminy(int[] ChiPai, int[] baipai)
        {
			Packet packet = Instance().GetPacketByCP(CP_TRIGEMINY);
            // ChiPai must have at least two elements; both are written as bytes.
            packet.w((byte)ChiPai[0]);
            packet.w((byte)ChiPai[1]);
            int isBai = 0;
            // A flag byte follows. It is 1 when baipai has elements, followed by baipai's first
            // two values as bytes, so a non-empty baipai needs at least two. Otherwise the flag is
            // 0 and nothing follows it.
            if (baipai.Length > 0)
            {
                isBai = 1;
                packet.w((byte)isBai);
            }
            else
            {
                isBai = 0;
                packet.w((byte)isBai);
            }
            if(isBai==1)
            {
                packet.w((byte)baipai[0]);
                packet.w((byte)baipai[1]);
            }
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 过
        /// </summary>
        public static void Pass()
        {
            Packet packet = Instance().GetPacketByCP(CP_PASS);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 胡
        /// </summary>
        public static void win()
        {
            Packet packet = Instance().GetPacketByCP(CP_WIN);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 请求商城信息
        /// </summary>
        /// <param name="TypeID">0 财富 ，1 充值</param>
        public static void AskShopInfo(int GameID, int TypeID)
        {
            Packet packet = Instance().GetPacketByCP_U16(2339);
            packet.w(GameID);
            packet.w(TypeID);

            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 发送玩家注册信息
        /// </summary>
        public static void Register(string UserName, string PassWorld, string PetName, int Sexual, object handIcon, string Email, string PhoneNumber, int TuiguangNumber,string FPhoneNumber)
        {
			Packet packet = Instance().GetPacketByCP(CP_REGIST);
            // The layout is: constant 0, user name and password as char count plus byte-cast
            // chars, nickname as UTF-8 length plus bytes, sex as a byte, avatar, phone, promotion
            // number, constant 0, then the optional referrer phone.
            packet.w(0);
            packet.w(UserName.Length);
            for (int i = 0; i < UserName.Length; i++)
            {
                char Letter = UserName[i];
                packet.w((byte)Letter);
            }
            packet.w(PassWorld.Length);
            for (int i = 0; i < PassWorld.Length; i++)
            {
                char Letter = PassWorld[i];
                packet.w((byte)Letter);
            }
            byte[] tostr1 = System.Text.Encoding.UTF8.GetBytes(PetName);
            packet.w(tostr1.Length);
            for (int i = 0; i < tostr1.Length; i++)
            {
                byte Letter = tostr1[i];
                packet.w(Letter);
            }
           
            packet.w((byte)Sexual);


            // A fixed avatar name is sent in the same 1-prefixed form that Avatar.GetAvaterByte
            // builds: 13 chars plus the marker make 14 bytes, written after their length.
            string hand = "Avatar_Male_1";

            byte[] temp = new byte[hand.Length + 1];
            temp[0] = 1;
            for (int i = 0; i < hand.Length; i++)
            {
                temp[i+1] = (byte)hand[i];
            }
            string test = System.Text.Encoding.UTF8.GetString(temp);
          
            int ii = temp.Length;
            packet.w(ii);
            for (int i = 0; i < ii; i++)
            {
                packet.w(temp[i]);
            }
       
            packet.w(PhoneNumber.Length);
            for (int i = 0; i < PhoneNumber.Length; i++)
            {
                char Letter = PhoneNumber[i];
                packet.w((byte)Letter);
            }
            packet.w(TuiguangNumber);
            packet.w(0);
            // The referrer phone's length and chars are added only when it passes the
            // mobile-number check. Otherwise the packet ends after the constant 0, with no length
            // field.
            if (CommonSupport.PhoneRegex.IsMobilePhone(FPhoneNumber))
            {
                packet.w(FPhoneNumber.Length);
                for (int i = 0; i < FPhoneNumber.Length; i++)
                {
                    char Letter = FPhoneNumber[i];
                    packet.w((byte)Letter);
                }
            }
            TCPSocket.Inst.send(packet);
        }
        public static void ChangeAccount(byte[] PetName, int Sexual, byte[] handIcon)
        {
            string passwold = "111";
            if (PlayerPrefs.HasKey("PlayerPassWord"))            
            {
                passwold =  PlayerPrefs.GetString("PlayerPassWord");
            }
            // The user id and phone number from SelfInfo are encoded here as UTF-8, while the
            // nickname and avatar are passed in already encoded.
            byte[] UserName = System.Text.Encoding.UTF8.GetBytes(Client.Instance().SelfInfo.userID);
            string PassWorld = passwold;
            byte[] PhoneNumber = System.Text.Encoding.UTF8.GetBytes(Client.Instance().SelfInfo.phoneNumber);
            Packet packet = Instance().GetPacketByCP(CP_CHG_ACCOUNT);
            // The body is account id, user id, nickname, sex byte, avatar and phone, with each
            // array preceded by its length.
            packet.w(Client.Instance().SelfInfo.accId);
            packet.w(UserName.Length);
            for (int i = 0; i < UserName.Length; i++)
            {
                packet.w(UserName[i]);
            }
            packet.w(PetName.Length);
            for (int i = 0; i < PetName.Length; i++)
            {
                packet.w(PetName[i]);
            }
            packet.w((byte)Sexual);
            // The avatar length is written through the uint overload, unlike the int lengths used
            // for the other fields.
            packet.w((uint)handIcon.Length);
            for (int i = 0; i < handIcon.Length; i++)
            {
                packet.w(handIcon[i]);
            }
            packet.w(PhoneNumber.Length);
            for (int i = 0; i < PhoneNumber.Length; i++)
            {
                packet.w(PhoneNumber[i]);
            }
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 请求登录
        /// </summary>
        public static void Login(string UserName,string PassWorld)
        {
            Packet packet = Instance().GetPacketByCP(CP_LOGIN);
            // The name and password are sent as char counts with byte-cast chars, followed by the
            // game id and client version taken from Client.
            packet.w(UserName.Length);
            for (int i = 0; i < UserName.Length; i++)
            {
                char Letter = UserName[i];
                packet.w((byte)Letter);
            }
            packet.w(PassWorld.Length);
            for (int i = 0; i < PassWorld.Length; i++)
            {
                char Letter = PassWorld[i];
                packet.w((byte)Letter);
            }
            packet.w(Client.HK_Game_GID_TST);
            packet.w(Client.ClientVer);
            TCPSocket.Inst.send(packet);
        }
        /// <summary>
        /// 请求充值冲过财富
        /// </summary>
        /// <param name="PlayerID"> 0 为账户方式 其他为ID</param>
        public static void CSgame(int PlayerID)
        {

            Packet packet = Instance().GetPacketByCP_U16(2313);
            // According to the doc comment, PlayerID 0 selects account mode; a constant 1 follows
            // it.
            packet.w(PlayerID);
            packet.w(1);
            TCPSocket.Inst.send(packet);

        }
        /// <summary>
        /// 发送心跳包    如果应用层玩家做了操作并且 不发心跳包 会出现断的的情况
        /// </summary>
        /// <param name="Number">心跳数</param>
        public static void SendHartBeat(int Number)
        {
            Packet packet = Instance().GetPacketByCP_U16(2329);

            // The heartbeat count given by the caller is the whole body, written as an int.
            packet.w(Number);
            
            TCPSocket.Inst.send(packet);
        }
        public static void SEND_CP_SUBSIDY_CONFIRM()
        {
            // This request carries only the opcode and has no body.
            Packet packet = Instance().GetPacketByCP_U16(2384);


            TCPSocket.Inst.send(packet);
        }
    }
}
