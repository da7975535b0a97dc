/*
 * Owns the game's TCP connection as a scene-persistent Unity component. Netinit connects,
 * subscribes to the socket's events and loads the main UI scene. The close and error events clear
 * the static isOnline flag. Each frame, Update throttles automatic re-login, sends heartbeats and
 * checks for a lost link. It then dispatches at most one received packet to ClientHandle, unless
 * it is offline and the socket check fails. Many other members are coroutine wrappers that delay
 * game or UI steps, or send HTTP requests for feedback and SMS codes. Static helpers reach the
 * live instance by finding the object named NetObject.
 */
using Message;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Message
{
    class Net : MonoBehaviour
    {
        #region Account
        /// <summary>
        /// Static and shared by every instance. The socket's close and error callbacks set it to
        /// false, and NetError and Update read it.
        /// </summary>
        public static bool isOnline = true;

        public void ReLink()
        {
            m_TcpAPI.connect(ServerIP, Port);
        }
        /// <summary>
        /// Repeats Netinit's setup of the socket and persistent object, but subscribes no socket
        /// events. It suits a reconnect after Netinit has already registered the handlers.
        /// </summary>
        public void NetReLine()
        {
            m_TcpAPI = HKGame.Runtime.Network.TCPSocket.Inst;

            if (NetObj == null)
            {
                NetObj = this.gameObject;
            }

            // Keeps the network object alive across scene loads, so the connection and its event
            // handlers survive level changes.
            DontDestroyOnLoad(NetObj);

            if (NetCom == null)
            {
                NetCom = this.gameObject.GetComponent<Net>();
            }

            m_TcpAPI.connect(ServerIP, Port);
        }
        /// <summary>
        /// Static, so it finds the instance through the NetObject name. It closes the socket, moves
        /// the client back to the login state and then reconnects right away, so the login screen
        /// has a live link.
        /// </summary>
        public static void LogOut()
        {
            GameObject NewObj = GameObject.Find("NetObject");
            Net NetCom = NewObj.GetComponent<Net>();

            NetCom.m_TcpAPI.close(false);
            Client.changeState(ClientState.OnLogin);
            NetCom.ReLink();
        }

        public void Netinit()
        {
            m_TcpAPI = HKGame.Runtime.Network.TCPSocket.Inst;

            if (NetObj == null)
            {
                NetObj = this.gameObject;
            }

            DontDestroyOnLoad(NetObj);

            if (NetCom == null)
            {
                NetCom = this.gameObject.GetComponent<Net>();
            }

            //注册TCP事件
            HKGame.Runtime.Network.TCPSocket.Inst.ConnectEvent += new HKGame.Runtime.Network.TCPSocket.ConnectedEventHandler(TCP_CallBack_ConnectedEventHandler);
            HKGame.Runtime.Network.TCPSocket.Inst.ErrorEvent += new HKGame.Runtime.Network.TCPSocket.ErrorEventHandler(TCP_CallBack_ErrorEventHandler);
            HKGame.Runtime.Network.TCPSocket.Inst.CloseEvent += new HKGame.Runtime.Network.TCPSocket.CloseEventHandler(TCP_CallBack_CloseEventHandler);
            HKGame.Runtime.Network.TCPSocket.Inst.SendAfterEvent += new HKGame.Runtime.Network.TCPSocket.SendAfterEventHandler(TCP_CallBack_SendAfterEventHandler);
            HKGame.Runtime.Network.TCPSocket.Inst.BeforeSendEvent += new HKGame.Runtime.Network.TCPSocket.BeforeSendEventHandler(TCP_CallBack_BeforeSendEventHandler);
            HKGame.Runtime.Network.TCPSocket.Inst.RecvEvent += new HKGame.Runtime.Network.TCPSocket.RecvEventHandler(TCP_CallBack_RecvEventHandler);
            HKGame.Runtime.Network.TCPSocket.Inst.WholeRecvEvent += new HKGame.Runtime.Network.TCPSocket.WholeRecvEventHandler(TCP_CallBack_WholeRecvEventHandler);

            // The connection attempt is made only after all event handlers are registered.
            m_TcpAPI.connect(ServerIP, Port);

            // 打开游戏加载maisui
            AsyncOperation SubAsync = Application.LoadLevelAdditiveAsync("MainUISene");
        }
        #endregion

        // 静态
        public static void ReSetHeartBeat()
        {
            // Returns quietly when no NetObject exists yet.
            GameObject NewObj = GameObject.Find("NetObject");
            if (NewObj == null)
            {
                return;
            }
            Net NetCom = NewObj.GetComponent<Net>();
            // Turns heartbeats back on and restarts the counter at 0. SendNetErrorMessage turns
            // them off when the link is found closed.
            NetCom.GoHeartBeat = true;
            NetCom.HeartBeat = 0;
        }

        /// <summary>
        /// Called every frame from Update. It sends at most one heartbeat per HeartBeatTime seconds
        /// (2), measured in real time.
        /// </summary>
        void HeartBeatFun()
        {
            if (GoHeartBeat == false)
            {
                return;
            }

            // 设置心跳值
            if (HeartBeat > 99)
            {
                HeartBeat = 0;
            }

            // 发送心跳包
            if (Time.realtimeSinceStartup - LastTime > HeartBeatTime)
            {
                SeverSend.SendHartBeat(HeartBeat);
                HeartBeat += 1;

                // 赋值
                LastTime = Time.realtimeSinceStartup;
            }
        }

        void OnDestroy()
        {
            if (m_TcpAPI != null)
            {
                m_TcpAPI.disconnect();
            }
        }


        /// <summary>
        /// While offline, this schedules a delayed check. RelinkLock is cleared as soon as the
        /// check is scheduled and set again only when it runs, so repeated frames start at most one
        /// pending 1.5-second coroutine.
        /// </summary>
        void NetError()
        {
            if (isOnline == false)
            {
                if (RelinkLock == true)
                {
                    SendNetErrorMessage(1.5F);
                }
            }
        }

        #region Button or Other
        public void QuitGame_Button()
        {
            Application.Quit();
        }


        public void PostFeedBack(string StringLine)
        {
            StartCoroutine(IEPostFeedBack(StringLine));
        }

        /// <summary>
        /// Sends player feedback as an HTTP GET request. The text goes in the query string as its
        /// UTF-8 bytes written in decimal, each followed by a comma. For example, "hi" becomes
        /// "104,105,". The full request line is also appended to a local file before the request is
        /// sent.
        /// </summary>
        IEnumerator IEPostFeedBack(string String)
        {
            string Url1 = "http://gm.game-service.example/suggestion/insertSuggestion?";
            string Url2 = Url1 + "uid=";
            string Url3 = Url2 + Client.Instance().SelfInfo.accId;
            string Url4 = Url3 + "&content=";

            Encoding utf8 = Encoding.UTF8;
            byte[] Buffer = utf8.GetBytes(String);

            string Content = string.Empty;
            for (int i = 0; i < Buffer.Length; i++)
            {
                Content = Content + Buffer[i] + ",";
            }
            Debug.Log(Content);

            string Url5 = Url4 + Content;

            Debug.Log(Url5);

            // 本地化文本的一部分
            HK_U3D_DownLoadMannger.stWriteDBFileLine(Application.persistentDataPath, "FeedBackFile", Url5);

            WWW NewUrl = new WWW(Url5);
            yield return NewUrl;
            // The reply body "true" means success. Any other body shows the failure tip.
            if (NewUrl.isDone)
            {
                if (NewUrl.text == "true")
                {
                    TipsModel.Inst.BoxAdd("反馈已成功提交\n 我们将尽快与您联系");
                }
                else
                {
                    TipsModel.Inst.BoxAdd("反馈提交失败 请重试");
                }
            }
        }

        #endregion

        #region DelayServerCom
        public void DelayPutCard(float _Time)
        {
            StartCoroutine(delayPut(_Time));
        }

        /// <summary>
        /// After the delay, this re-enables card play on the CardSystem object and restarts the
        /// turn timer for this player's game ID.
        /// </summary>
        IEnumerator delayPut(float _Time)
        {
            yield return new WaitForSeconds(_Time);
            GameObject DaleyObj = GameObject.Find("CardSystem");
            CardSyste CradSystem = DaleyObj.GetComponent<CardSyste>();
            CradSystem.bCanPutCard = true;

            Timmer.TimeerOpen(Client.Instance().SystemWait, Client.Instance().SelfInfo.gameID);
        }

        public void DelayShowActButton(ActButtonState Steat, float _Time)
        {
            StartCoroutine(delayShowReACTbutton(Steat, _Time));
        }

        IEnumerator delayShowReACTbutton(ActButtonState Steat, float _Time)
        {
            yield return new WaitForSeconds(_Time);
            Client.Instance().ShowActButton();
            Client.Instance().SetActButton(Steat);
            Client.Instance().UpdateActButtonUI();

        }
        #endregion


        /// <summary>
        /// Runs every frame, but acts only after Relink_Button has set RlinkState and at most once
        /// per TryTime seconds. The throttle timestamp is updated even when no login is sent.
        /// </summary>
        public void Relink_Acc()
        {
            if (RlinkState == false)
            {
                return;
            }

            float TempTime = Time.realtimeSinceStartup - WhenTimeRelink;
            if (TempTime < TryTime)
            {
                return;
            }

            WhenTimeRelink = Time.realtimeSinceStartup;

            if (Message.Client.Instance().State == Message.ClientState.OnOutLine)
            {
                // Re-login needs both the saved account and the saved password. Without them
                // RlinkState stays set and this check repeats every second.
                if (PlayerPrefs.HasKey("PlayerPassWord") && PlayerPrefs.HasKey("PlayerAcc"))
                {
                    // 发送账号春
                    string Acc = PlayerPrefs.GetString("PlayerAcc");
                    string PassWords = PlayerPrefs.GetString("PlayerPassWord");
                    SeverSend.Login(Acc, PassWords);
                    // Cleared only after a login is sent, so one button press triggers one login
                    // attempt.
                    RlinkState = false;
                }
            }
        }

        /// <summary>
        /// Handler for the dialog's reconnect button. It reconnects only if the socket is not
        /// already connected, and it always arms Relink_Acc to log in again.
        /// </summary>
        public void Relink_Button()
        {
            if (m_TcpAPI.State != HKGame.Runtime.Network.TCPSocket.SocketState.Connected)
            {
                ReLink();
            }
            RlinkState = true;
        }

        /// <summary>
        /// Reached only through the delayed coroutine. If NetInit reports that this client closed
        /// the link itself, the check just clears that flag. Otherwise, a closed socket stops
        /// heartbeats, and the client is switched offline with a reconnect/quit dialog. That switch
        /// is skipped on the register, forget-password and login screens. A reconnect is attempted
        /// in every one of these cases.
        /// </summary>
        void SendNetErrorMessage()
        {
            NetInit C_NetInit = NetInit.Inst();
            if (C_NetInit.IsSelfCloseLink == false)
            {
                if (HKGame.Runtime.Network.TCPSocket.Inst.State == HKGame.Runtime.Network.TCPSocket.SocketState.Closed)
                {
                    GoHeartBeat = false;

                    // 链接丢失
                    if (Client.Instance().State != ClientState.OnRegister && Client.Instance().State != ClientState.Onforget)
                    {
                        if (Client.Instance().State != ClientState.OnLogin)
                        {
                            // 转为掉线状态
                            Message.Client.changeState(ClientState.OnOutLine);

                            TipsModel.Inst.ButtonBoxAdd("链接丢失或服务器重启\n请尝试重启游戏", "重新连接", "退出游戏", Relink_Button, QuitGame_Button, false);
                        }
                    }

                    ReLink();
                }

            }
            else// 恢复链接标记
            {
                C_NetInit.IsSelfCloseLink = false;
            }
        }

        /// <summary>
        /// The order matters: the re-login throttle and heartbeat run before the offline check, so
        /// they continue while the link is down.
        /// </summary>
        void Update()
        {                
            Relink_Acc();

            HeartBeatFun();


            // 处理断线重连
            NetError();


            // 可能断线了
            if (isOnline == false)
            {
                if (HKGame.Runtime.Network.TCPSocket.Inst.CSocketState() == false)
                {
                    return;
                }
            }

            // At most one packet is handled per frame. It is recycled after dispatch, so handlers
            // must not keep the packet object.
            HKGame.Runtime.Network.Packet pkt = HKGame.Runtime.Network.TCPSocket.Inst.getUnProcessPkt();
            if (null != pkt)
            {
                ClientHandle.HandlePackage(pkt.OPCode, pkt);
                pkt.recycle();
            }

        }

        public void DealeteSomeThing(List<GameObject> List)
        {
            StartCoroutine(DealyTimeDelete(List));
        }

        /// <summary>
        /// Waits 0.1 s, then hides every object first and destroys them all afterwards. The count
        /// is read once, so objects added to the list during the loops are not touched.
        /// </summary>
        IEnumerator DealyTimeDelete(List<GameObject> List)
        {
            yield return new WaitForSeconds(0.1f);

            int ListSize = List.Count;

            for (int i = 0; i < ListSize; i++)
            {
                STTTools.SetIsVisible(List[i], false);
            }

            for (int i = 0; i < ListSize; i++)
            {
                Destroy(List[i]);
            }
        }


        // 结算界面关闭
        public void CloseDailyUI(float DealyTime)
        {
            StartCoroutine(DealyTimeCloseDailyUI(DealyTime));
        }


        /// <summary>
        /// Closes the check-in screen after the given delay.
        /// </summary>
        IEnumerator DealyTimeCloseDailyUI(float DealyTime)
        {
            yield return new WaitForSeconds(DealyTime);
            Client.CloseCheckIn();
        }


        public void ReStartGame(int banker, byte[] cards, byte[] PlayersStep, int[] PlayerIDs, string[] PlayerName, byte[] Sex,
        List<byte[]> Icon, byte[] Ready, List<GameOverHand> Player_Self_GameOverHand,
        List<GameOverHand> Player_1_GameOverHand, List<GameOverHand> Player_2_GameOverHand
        , int[] PlayedCardNumber_1, int[] PlayedCardNumber_2, int[] PlayedCardNumber_3, byte PutCard, int WaitPeople, int SystemWaitTime, int LastCardNumber)
        {
            StartCoroutine(DelayrRestart(banker, cards, PlayersStep, PlayerIDs, PlayerName, Sex, Icon, Ready, Player_Self_GameOverHand,
            Player_1_GameOverHand, Player_2_GameOverHand, PlayedCardNumber_1, PlayedCardNumber_2, PlayedCardNumber_3, PutCard, WaitPeople, SystemWaitTime, LastCardNumber));
        }


        // 初始化牌
        IEnumerator DelayrRestart(int banker, byte[] cards, byte[] PlayersStep, int[] PlayerIDs, string[] PlayerName, byte[] Sex,
        List<byte[]> Icon, byte[] Ready, List<GameOverHand> Player_Self_GameOverHand,
        List<GameOverHand> Player_1_GameOverHand, List<GameOverHand> Player_2_GameOverHand
        , int[] PlayedCardNumber_1, int[] PlayedCardNumber_2, int[] PlayedCardNumber_3, byte PutCard, int WaitPeople, int SystemWaitTime, int LastCardNumer)
        {
            yield return new WaitForSeconds(0.3F);
            // 获取开始信息
            Client.Instance().Reconnecting = false;
            Client.OnMessage_GameBegin(3, PlayersStep, PlayerIDs, PlayerName, Sex, Icon, 1, true);

            // 设置庄家
            Client.OnMessage_SetBanker(banker);

            // 开牌
            Client.OnMessage_OpenCard(cards);

            // 设置打出牌
            if (PutCard > 0)
            {
                Client.OnMessage_OtherPutCard(Client.Instance().SelfInfo.gameID, PutCard, true);
            }


            // 设置测试信息
            Client.SetRoomInfo();

            // 添加牌堆
            Client.Instance().LastCardNumebr = LastCardNumer;

            // 重连反应牌
            List<GameOverHand>[] AllReactCard = { Player_Self_GameOverHand, Player_1_GameOverHand, Player_2_GameOverHand };


            // 显示反应牌堆
            GameObject GameMgr = GameObject.Find("GamePlayMgr");
            if (GameMgr)
            {
                // 获取脚本
                HandMgr _Com = GameMgr.GetComponent<HandMgr>();

                // The loop runs three times, one pass per seat, in the same order as AllReactCard
                // and PlayerIDs. Each stored hand is replayed as one reaction set.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < AllReactCard[i].Count; j++)
                    {
                        // 添加牌
                        _Com.OnReactionCard_Byte(PlayerIDs[i], AllReactCard[i][j].hand.ToArray());
                    }
                }
            }


            // 添加出牌堆牌
            if (GameMgr)
            {
                // 获取脚本
                HandMgr _Com = GameMgr.GetComponent<HandMgr>();

                for (int i = 0; i < PlayedCardNumber_1.Length; i++)
                {
                    _Com.OnCardGotoList(PlayerIDs[0], PlayedCardNumber_1[i]);
                }

                for (int i = 0; i < PlayedCardNumber_2.Length; i++)
                {
                    _Com.OnCardGotoList(PlayerIDs[1], PlayedCardNumber_2[i]);
                }

                for (int i = 0; i < PlayedCardNumber_3.Length; i++)
                {
                    _Com.OnCardGotoList(PlayerIDs[2], PlayedCardNumber_3[i]);
                }
            }


            RoomReadySys.Close();
        }


        #region Net Deality
        /// <summary>
        /// Clears RelinkLock before the delay. NetError checks this lock, so it will not queue
        /// another check while this one is pending.
        /// </summary>
        public void SendNetErrorMessage(float DelayTime)
        {
            RelinkLock = false;
            StartCoroutine(DelaySendNetErrorMessage(DelayTime));
        }

        IEnumerator DelaySendNetErrorMessage(float DealyTime)
        {
            yield return new WaitForSeconds(DealyTime);
            RelinkLock = true;
            SendNetErrorMessage();
        }

        public void TCP_CallBack_ConnectedEventHandler(object sender, bool success)
        {
            Debug.Log("链接成功");
        }
        public void TCP_CallBack_ErrorEventHandler(object sender, string msg)
        {
            Debug.Log("发生错误a");
            // Marks the client offline. NetError picks this up on the next frame and schedules the
            // delayed link check.
            isOnline = false;
        }
        public void TCP_CallBack_CloseEventHandler(object sender)
        {
            Debug.Log("关闭连接");
            isOnline = false;
        }
        public void TCP_CallBack_SendAfterEventHandler(object sender, int len)
        {
        }
        public void TCP_CallBack_BeforeSendEventHandler(object sender, ref byte[] buff, ref int offset, ref int count)
        {
        }
        public void TCP_CallBack_RecvEventHandler(object sender, ref byte[] buff)
        {
        }
        public void TCP_CallBack_WholeRecvEventHandler(object sender, ref byte[] buff)
        {
        }
        #endregion

        /// <summary>
        /// Sets iSonReadd for the duration of the delay. When IsReady is true, it asks the server
        /// to begin immediately, before the delayed room rebuild runs.
        /// </summary>
        public void ReAdd(float DelayTime, bool IsReady)
        {
            Client.Instance().iSonReadd = true;
            StartCoroutine(DelayRadd(DelayTime, IsReady));
            if (IsReady)
            {
                SeverSend.AskBegin();
            }
        }

        /// <summary>
        /// After the delay, this clears the rejoin flag and rebuilds the room: it re-adds player
        /// info, resets the ready system and enters the room. It marks this player ready when asked
        /// to.
        /// </summary>
        IEnumerator DelayRadd(float DealyTime, bool IsReady)
        {
            yield return new WaitForSeconds(DealyTime);

            Client.Instance().iSonReadd = false;

            GameObject GameMgr = GameObject.Find("GamePlayMgr");
            if (GameMgr)
            {
                // 获取脚本
                HandMgr Com = GameMgr.GetComponent<HandMgr>();

                Com.ReAddPlayerInfo();
                RoomReadySys.InitReadySys();
                // 这个用来重连进房间
                RoomReadySys.GetInRoom();
                if (IsReady)
                {
                    RoomReadySys.SelfInReady();
                }

                // 检查是否有人掉线
                bool HaveTreePeople = false;
                // Sets the flag when any of the three seats has position ID 0. Example: positions
                // {5, 0, 7} show the waiting text.
                for (int i = 0; i < 3; i++)
                {
                    if (Client.Instance().mpositionID[i] == 0)
                    {
                        HaveTreePeople = true;
                    }
                }

                if (HaveTreePeople == true)
                {
                    Client.ShowUPWaitString();
                }

                Client.SetRoomInfo();
            }
        }

        #region SMS
        // 校验验证码
        public void RTextPhone(string Code, string PhoneNumber)
        {
            StartCoroutine(SendRPhoneText(Code, PhoneNumber));
        }

        /// <summary>
        /// Verifies an SMS code over HTTP. The raw reply is logged to a local file, and only the
        /// exact body "true" counts as a pass for CheckOver.
        /// </summary>
        IEnumerator SendRPhoneText(string Code, string PhoneNumber)
        {
            string Url1 = "http://gm.game-service.example/sms/checkIdentify?mobile=";
            string Url2 = Url1 + PhoneNumber;
            string Url3 = Url2 + "&identify=";
            string Url4 = Url3 + Code;

            WWW NewUrl = new WWW(Url4);
            yield return NewUrl;
            if (NewUrl.isDone)
            {
                HK_U3D_DownLoadMannger.stWriteDBFileLine(Application.persistentDataPath, "SMS_Stp_3", NewUrl.text);

                if (NewUrl.text == "true")
                {
                    Client.CheckOver(true);
                }
                else
                {
                    Client.CheckOver(false);
                }
            }
        }

        // 发送验证码请求
        public void AskTextPhone(TextType Type, string PhoneNumber)
        {
            StartCoroutine(SendAskPhoneText(Type, PhoneNumber));
        }

        /// <summary>
        /// Requests an SMS code. TextType selects the "register" or "changepassword" type
        /// parameter.
        /// </summary>
        IEnumerator SendAskPhoneText(TextType Type, string PhoneNumber)
        {
            string Url = "http://gm.game-service.example/sms/sendIdentify?mobile=";
            string Url2 = Url + PhoneNumber;
            string Url3 = Url2 + "&type=";
            string Url4 = string.Empty;
            if (Type == TextType.OnRegister)
            {
                Url4 = Url3 + "register";
            }
            else if (Type == TextType.OnForgetPassword)
            {
                Url4 = Url3 + "changepassword";
            }

            WWW NewUrl = new WWW(Url4);
            yield return NewUrl;

            if (NewUrl.isDone)
            {
                // Any reply other than "true" is shown as a tip. It also resets the timer fields
                // for the flow that made the request, which lets the player ask again.
                if (NewUrl.text != "true")
                {
                    // 显示提示框
                    TipsModel.Inst.BoxAdd(NewUrl.text);

                    if (Type == TextType.OnForgetPassword)
                    {
                        // 开启定时
                        Client.Instance().StartTextTime_F = 0;
                        Client.Instance().setUPTime_F = false;
                    }
                    else
                    {
                        // 开启定时
                        Client.Instance().StartTextTime_R = 0;
                        Client.Instance().setUPTime_R = false;
                    }
                }

                Debug.Log("Text:" + NewUrl.text);
            }
        }
        #endregion

        public void DelaySendCSgame(float DelayTime, int ID)
        {
            StartCoroutine(DelaySend(DelayTime, ID));
        }

        /// <summary>
        /// Sends the CSgame request with the given ID after the delay.
        /// </summary>
        IEnumerator DelaySend(float DealyTime, int ID)
        {
            yield return new WaitForSeconds(DealyTime);
            SeverSend.CSgame(ID);
        }

        public void GameEndEffectSystem_Match(float DealyTime, GameOverData Data, int WinOrNot)
        {
            StartCoroutine(GameEndEffect_Match(DealyTime, Data, WinOrNot));
        }

        /// <summary>
        /// Used for match games. It first moves the last played card, taken from the CardSystem
        /// owner and ID, into the played list. It then plays the win or draw effect, waits, and
        /// shows results only if PlayEndEffect is set by then.
        /// </summary>
        public IEnumerator GameEndEffect_Match(float DealyTime, GameOverData Data, int WinOrNot)
        {
            // 恢复
            Client.Instance().State = ClientState.OnAcc;
            // IsOnDelayEndEffect is true only during the wait, so other code can tell the end
            // effect is still running.
            Client.Instance().IsOnDelayEndEffect = true;

            GameObject Mgr = GameObject.Find("GamePlayMgr");
            HandMgr Commgr = Mgr.GetComponent<HandMgr>();

            GameObject obj = GameObject.Find("CardSystem");
            CardSyste Com_Card = obj.GetComponent<CardSyste>();
            Commgr.OnCardGotoList(Com_Card.WhenCardOwnner, Com_Card.WhenCardID);

            // 效果
            if (WinOrNot == 1)
            {
                BaseEffectPlayer.EffecterOpen(Client.Instance().SelfInfo.accId, Caozuozhuangtai.hu);
            }
            else
            {
                BaseEffectPlayer.EffecterOpen(Client.Instance().SelfInfo.accId, Caozuozhuangtai.huangzhuang);
            }

            yield return new WaitForSeconds(DealyTime);

            // 检查发生顺序是否一致
            Client.Instance().IsOnDelayEndEffect = false;
            if (Client.Instance().PlayEndEffect == true)
            {
                GameObject End = GameObject.Find("GameEndEffect");
                Destroy(End);

                // 退出界面
                Client.changeState(ClientState.OnAcc);

                GameObject GameEnd = GameObject.Find("jiesuanbeijing");
                if (GameEnd)
                {
                    GameOverView Com = GameEnd.GetComponent<GameOverView>();
                    if (WinOrNot == 1)
                    {
                        Com.SetInfo_Match(Data);
                    }
                    else
                    {
                        // A non-win shows a fresh result whose grade array holds three zeros
                        // instead of the server data.
                        GameOverData NewData = new GameOverData();
                        NewData.grade = new int[3];
                        Com.SetInfo_Match(NewData);
                    }
                }

            }

        }


        // 延迟退出玩家
        public void DelayQuitPlayer(int PlayerID, float _Time)
        {
            StartCoroutine(OnDelayQuitPlayer(PlayerID, _Time));
        }

        /// <summary>
        /// Removes the player after the delay, then refreshes the room.
        /// </summary>
        public IEnumerator OnDelayQuitPlayer(int PlayerID, float A_Time)
        {
            yield return new WaitForSeconds(A_Time);
            GameObject GameMgr = GameObject.Find("GamePlayMgr");
            if (GameMgr)
            {
                HandMgr Com = GameMgr.GetComponent<HandMgr>();
                Com.RemPlayerOnSTP_AccState(PlayerID);
                RoomReadySys.GetInRoom();
            }
        }

        public void Rebeing(float A_Time)
        {
            StartCoroutine(DelayReBegin(A_Time));
        }

        public IEnumerator DelayReBegin(float A_Time)
        {
            yield return new WaitForSeconds(A_Time);
            SeverSend.AskBegin();
            RoomReadySys.SelfInReady();
            RoomReadySys.Close();
        }

        public void DealyReActMath(float A_Time)
        {
            StartCoroutine(ReactMatch_A(A_Time));
        }

        /// <summary>
        /// Acts only when DelayReady and IsCanGoon are both set when the delay ends. It switches to
        /// the reconnect game state when the play manager exists, then rejoins as ready after 0.5
        /// s.
        /// </summary>
        public IEnumerator ReactMatch_A(float A_Time)
        {
            yield return new WaitForSeconds(A_Time);
            if (Client.Instance().DelayReady == true)
            {
                if (Client.Instance().IsCanGoon == true)
                {
                    GameObject GameMgr = GameObject.Find("GamePlayMgr");
                    if (GameMgr)
                    {
                        HandMgr Com = GameMgr.GetComponent<HandMgr>();
                        Client.changeState(ClientState.OnGameSecene_Reconect);
                    }

                    GameObject NetObj = GameObject.Find("NetObject");
                    Net NetCom = NetObj.GetComponent<Net>();
                    NetCom.ReAdd(0.5f, true);
                }
            }
        }



        public void GameEndEffectSystem(float DealyTime, GameOverData Data, int WinOrNot)
        {
            StartCoroutine(GameEndEffect(DealyTime, Data, WinOrNot));
        }


        /// <summary>
        /// Works like GameEndEffect_Match, but without moving the last card and without the
        /// PlayEndEffect check. Results are always shown once the delay ends.
        /// </summary>
        public IEnumerator GameEndEffect(float DealyTime, GameOverData Data, int WinOrNot)
        {
            // 恢复
            Client.Instance().State = ClientState.OnAcc;
            Client.Instance().IsOnDelayEndEffect = true;


            GameObject Mgr = GameObject.Find("GamePlayMgr");
            HandMgr Commgr = Mgr.GetComponent<HandMgr>();

            // 效果
            if (WinOrNot == 1)
            {
                BaseEffectPlayer.EffecterOpen(Client.Instance().SelfInfo.accId, Caozuozhuangtai.hu);
            }
            else
            {
                BaseEffectPlayer.EffecterOpen(Client.Instance().SelfInfo.accId, Caozuozhuangtai.huangzhuang);
            }

            yield return new WaitForSeconds(DealyTime);

            Client.Instance().IsOnDelayEndEffect = false;
            GameObject End = GameObject.Find("GameEndEffect");
            Destroy(End);

            // 退出界面
            Client.changeState(ClientState.OnAcc);

            GameObject GameEnd = GameObject.Find("jiesuanbeijing");
            if (GameEnd)
            {
                GameOverView Com = GameEnd.GetComponent<GameOverView>();
                if (WinOrNot == 1)
                {
                    Com.SetInfo(Data);
                }
                else
                {
                    GameOverData NewData = new GameOverData();
                    NewData.grade = new int[3];
                    Com.SetInfo(NewData);
                }
            }
        }

        #region Value
        /// <summary>
        /// Seconds of real time between heartbeats.
        /// </summary>
        public const float HeartBeatTime = 2F;

        //Tcp Net
        public HKGame.Runtime.Network.TCPSocket m_TcpAPI;


        public GameObject NetObj;
        public Net NetCom;

        // 网络连接检查
        public string ServerIP = "127.0.0.1";
        // 记时
        public float Test = 0;
        /// <summary>
        /// Real-time timestamp of the last heartbeat sent.
        /// </summary>
        public float LastTime = 0;
        /// <summary>
        /// Heartbeat counter sent with each heartbeat, cycling from 0 to 99.
        /// </summary>
        public int HeartBeat = 0;
        public bool GoHeartBeat = false;

        /// <summary>
        /// True when no delayed link check is pending. NetError only schedules one while this is
        /// set.
        /// </summary>
        public bool RelinkLock = true;


        /// <summary>
        /// Set by the reconnect button. Relink_Acc clears it once it has sent a login.
        /// </summary>
        public  bool RlinkState = false;
        /// <summary>
        /// Real-time timestamp of the last Relink_Acc attempt, used with TryTime.
        /// </summary>
        public float WhenTimeRelink = 0;
        public int Port = 8889;

        /// <summary>
        /// Minimum number of seconds between automatic re-login attempts.
        /// </summary>
        public float TryTime = 1F;  // 1秒尝试
        #endregion
    }
}
