/*
 * Keeps the session state of a three-seat card game client in Unity and drives its screens and
 * in-game UI from that state. Instance() lazily creates one shared Client, and every static member
 * reaches state only through it. changeState records a ClientState and calls a matching handler.
 * Each handler usually clears the children of the "Camera" anchor except "TipsView", then builds a
 * screen from a "UI/" prefab under that anchor. Server-message handlers look up the HandMgr,
 * CardSyste, Timmer and Net components by GameObject name and pass data to them, so the named
 * objects must already exist. SMS verification runs as StartATextCodeIDf, then SetTextCode, then
 * CheckOver, then CheckTextState, which reads the shared flags.
 */
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Collections.Generic;
using HKGame.Runtime.Network;
using UnityEngine;

namespace Message
{
    /// <summary>
    /// All state lives in one instance reached through Instance(); the static methods never look at
    /// any other Client object, so a Client made with new elsewhere would not be seen by them.
    /// </summary>
    class Client
    {
        /// <summary>
        /// Handler shape for CatchEvent: the sender object plus a code string.
        /// </summary>
        public delegate void OntextCatch(System.Object sender, string Code);

        public const int Textbit = 6;

        /// <summary>
        /// Length of the verification-code countdown in seconds. It is compared against differences
        /// of Time.realtimeSinceStartup, so a code requested at 10.0 s has 120 - (50.5 - 10.0) =
        /// 79.5 s, shown as 79, left at 50.5 s.
        /// </summary>
        public const int MaxTextTime = 120;

        public const int ClientID = 0;

        public const int ClientVer = 1025;

        // game
        public const int HK_Game_GID_TST = 1;

        /// <summary>
        /// Backing field for State. Its starting value OnNotInGame has no case in changeState, so
        /// dispatching it builds nothing.
        /// </summary>
        private ClientState WhenTimeState = ClientState.OnNotInGame;

        public PlayerInfo SelfInfo = new PlayerInfo();

        public string Account = string.Empty;

        public string PassWorld = string.Empty;

        /// <summary>
        /// The turn-timer object made by OnMessage_WaitOther and reused afterwards. OnAcc destroys
        /// it by name, and Unity's overloaded bool test treats a destroyed object as false, so the
        /// next wait message makes a new one.
        /// </summary>
        public GameObject WaitObj = null;

        public string PlayMuisc = string.Empty;

        public GameObject EffectObj = null;

        /// <summary>
        /// One flag per action, indexed by the int value of the ActButtonState enum; 1 means
        /// offered. UpdateActButtonUI maps indexes 0, 1 and 2 to buttons and skips index 3.
        /// </summary>
        public int[] ActButtonState = new int[4];

        /// <summary>
        /// The per-seat arrays below all have three entries and share an index. OnGetPlayerSex,
        /// OnSetPlayerKai and IfPlayKaiVoice find a player's index in mpositionID and read mSex or
        /// mKaiNumber at that index.
        /// </summary>
        public string[] mPlayerName = new string[3] { string.Empty, string.Empty, string.Empty };

        public string[] HandIcon = new string[3] { string.Empty, string.Empty, string.Empty };

        public byte[] mSex = new byte[3];

        public int[] mpositionID = new int[3];

        public byte[] mGameStp = new byte[3];

        /// <summary>
        /// Reset to all true by InitPlayerBool each time a room screen is built or joined.
        /// </summary>
        public bool[] mPlayerBool = new bool[3] { true, true, true };

        //上一位出牌的玩家
        public int ListPutCardPlayerID = 0;

        public ChiPaiUnit[] mChiPai_Data = null;

        public int[] PlayerID = null;

        public int Dizhu = 0;

        public int RoomXiaohao = 0;

        public int RoomCastType = 0;

        public const string UIRootName = "RootofALLUI";

        public const string MainAnchor = "Camera";

        public GameObject UIRoot = null;

        /// <summary>
        /// Card lists per seat index 0, 1 and 2, as HandMgr.FindPlayerSpaceByID reports them.
        /// SetPlayerCardsByID fills them and CleranUPHandCard nulls all three when a room screen is
        /// rebuilt.
        /// </summary>
        public int[] Stp_1Cards = null;

        public int[] Stp_2Cards = null;

        public int[] Stp_3Cards = null;

        public int[] KillerCardGroup = null;

        public int WinnerID = 0;

        public bool iSonReadd = false;

        public int[] mKaiNumber = new int[3];

        public int[] MacthPlayerMoneyID = new int[3];

        public int[] MacthPlayerMoney = new int[3];

        public bool IsOnDelayEndEffect = false;

        public bool DelayReady = true;

        public bool PlayEndEffect = true;

        /// <summary>
        /// Set to true when the login screen path starts in OnloadLogInSystem.
        /// </summary>
        public bool CheckSeverState = false;

        public int[] CanGoON = new int[3] { -1, -1, -1 };

        public bool IsCanGoon = true;

        public ushort EndingGrade = 0;

        public bool IsinTRUSTEESHIP = false;

        public bool IsOpenTrusteeship = false;

        /// <summary>
        /// Set to 19 when a room is entered and when a fresh, non-relink game begins.
        /// </summary>
        public int LastCardNumebr = -1;

        public int CheckInDay = 0;

        //系统维护
        public int SystemWait = 0;

        public int SpaceID = 1;  //1-乐山，2-楠溪江

        public int RoomInfoID = 1;  //1-一倍场，2-翻倍场

        /// <summary>
        /// ReStartGame overwrites this with the rest-timer byte from the reconnect packet.
        /// </summary>
        public int whenTimeQuan = 0;  //发牌时间

        public bool Taopao = false;

        public int MatchRoomID;

        public int MatchZoonID;

        /// <summary>
        /// GotoMatchGame records the zone and room here before it opens the match tips.
        /// </summary>
        public int GoMatchZoonID;

        public int GoMatchRoomID;
        public event OntextCatch CatchEvent;

        /// <summary>
        /// The flow (register or forgot password) that InitTextCodeVaule last prepared.
        /// </summary>
        public TextType LastNeedText = TextType.OnRegister;

        /// <summary>
        /// InitTextCodeVaule resets this to the four-character text "null", not to a null
        /// reference.
        /// </summary>
        public string TextCode = string.Empty;
        // 电话号码和验证码放入 client 中
        public string PhoneNumber = string.Empty;

        /// <summary>
        /// StartChick is true while a submitted code is still being checked, and CheckText holds
        /// the result once CheckOver runs. CheckTextState turns the combination of the two into a
        /// tip or an approval.
        /// </summary>
        public bool StartChick = false;

        public bool CheckText = false;

        /// <summary>
        /// The _R fields serve the register flow and the _F fields the forgot-password flow, so
        /// both countdowns can run at the same time.
        /// </summary>
        public bool setUPTime_F = false;

        public bool setUPTime_R = false;

        public float StartTextTime_R = 0;

        public float StartTextTime_F = 0;

        public int GoldNumber = 0;

        public string AveterFilePath = string.Empty;

        public string AveterFileName = string.Empty;

        public GameObject ChatSystem = null;

        public bool Reconnecting = false;

        private static Client Self = null;

        /// <summary>
        /// The phone number that each flow's code was requested for. CheckTextState rejects a
        /// number that differs from the one stored for its flow.
        /// </summary>
        public string TextPhoneNumber_R = string.Empty;

        public string TextPhoneNumber_F = string.Empty;

        /// <summary>
        /// Setting State alone changes no UI; changeState(ClientState) sets it and then runs the
        /// matching screen handler.
        /// </summary>
        public ClientState State
        {
            get { return WhenTimeState; }
            set { WhenTimeState = value; }
        }

        public void InitPlayerBool()
        {
            for (int i = 0; i < mPlayerBool.Length; i++)
            {
                mPlayerBool[i] = true;
            }
        }

        /// <summary>
        /// Starts the countdown for one flow by recording real time, which does not slow down or
        /// stop when Time.timeScale changes. Any type other than the two listed leaves both timers
        /// untouched.
        /// </summary>
        public static void SetTextTime(TextType Type)
        {
            if (Type == TextType.OnForgetPassword)
            {
                Client.Instance().setUPTime_F = true;
                Client.Instance().StartTextTime_F = Time.realtimeSinceStartup;
            }
            if (Type == TextType.OnRegister)
            {
                Client.Instance().setUPTime_R = true;
                Client.Instance().StartTextTime_R = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Returns whole seconds left, truncated toward zero, or 0 if that flow's timer was never
        /// started. When more than 120 s have passed, the call clears the flag but still returns
        /// the negative value: a start at 100.0 read at 221.7 gives 120 - 121.7 = -1.7, returned as
        /// -1, and later calls return 0. Between 119 and 120 s elapsed, the result is already 0
        /// while the flag is still set.
        /// </summary>
        public static int GetLeftTimeText(TextType Type)
        {
            if (Type == TextType.OnForgetPassword)
            {
                if (!Client.Instance().setUPTime_F) { return 0; }
                if ((MaxTextTime - (Time.realtimeSinceStartup - Client.Instance().StartTextTime_F)) < 0) { Client.Instance().setUPTime_F = false; }
                return (int)(MaxTextTime - (Time.realtimeSinceStartup - Client.Instance().StartTextTime_F));
            }
            if (Type == TextType.OnRegister)
            {
                if (!Client.Instance().setUPTime_R) { return 0; }
                if ((MaxTextTime - (Time.realtimeSinceStartup - Client.Instance().StartTextTime_R)) < 0) { Client.Instance().setUPTime_R = false; }
                return (int)(MaxTextTime - (Time.realtimeSinceStartup - Client.Instance().StartTextTime_R));
            }
            return 0;
        }

        /// <summary>
        /// Compares elapsed time only and ignores the setUPTime flags. An unstarted flow keeps its
        /// start time at the default 0, so the answer is true only during the app's first 120 s.
        /// Types other than the two flows return true.
        /// </summary>
        public static bool IsInCheckText(TextType Type)
        {
            if (Type == TextType.OnForgetPassword)
            {
                return (MaxTextTime > (Time.realtimeSinceStartup - Client.Instance().StartTextTime_F));
            }
            if (Type == TextType.OnRegister)
            {
                return (MaxTextTime > (Time.realtimeSinceStartup - Client.Instance().StartTextTime_R));
            }
            return true;
        }

        /// <summary>
        /// Prepares state for a new verification attempt. It leaves the running countdowns and the
        /// per-flow phone numbers as they are.
        /// </summary>
        public static void InitTextCodeVaule(TextType Type)
        {
            Client.Instance().TextCode = "null";
            Client.Instance().PhoneNumber = string.Empty;
            Client.Instance().CheckText = false;
            Client.Instance().StartChick = false;
            Client.Instance().LastNeedText = Type;
        }

        /// <summary>
        /// The countdown starts before the request is sent, and any type other than OnRegister is
        /// stored in the forgot-password slot. A GameObject named "NetObject" with a Net component
        /// must exist, because the request goes out through it.
        /// </summary>
        public static void StartATextCodeIDf(TextType Type, string PhoneNumberStr)
        {
            SetTextTime(Type);
            if (Type == TextType.OnRegister)
            {
                Client.Instance().TextPhoneNumber_R = PhoneNumberStr;
            }
            else
            {
                Client.Instance().TextPhoneNumber_F = PhoneNumberStr;
            }
            Client.Instance().StartChick = true;
            GameObject NetObj = GameObject.Find("NetObject");
            Net pNet = NetObj.GetComponent<Net>();
            pNet.AskTextPhone(Type, PhoneNumberStr);
            Client.Instance().PhoneNumber = PhoneNumberStr;
        }

        /// <summary>
        /// Stores the entered code, broadcasts it through EventGame as TextUpdateEvent, and sends
        /// code and phone number to the server through Net.RTextPhone. The verdict is recorded
        /// later by CheckOver.
        /// </summary>
        public static void SetTextCode(string Code, string PhoneNunber)
        {
            Client.Instance().TextCode = Code;
            EventGame.Inst.DispatchEvent(EventName.TextUpdateEvent, Code);
            GameObject NetObj = GameObject.Find("NetObject");
            Net pNet = NetObj.GetComponent<Net>();
            pNet.RTextPhone(Code, PhoneNunber);
        }

        /// <summary>
        /// Ends the pending check: StartChick goes false and the given verdict becomes CheckText.
        /// </summary>
        public static void CheckOver(bool _b)
        {
            Client.Instance().StartChick = false;
            Client.Instance().CheckText = _b;
        }

        /// <summary>
        /// The phone number is checked first, so a mismatch is rejected even when a code was
        /// already approved. For example, register with stored "A" and input "B" shows the number
        /// tip and returns false. After that: approved returns true, no check in progress shows the
        /// empty-or-failed tip, and a check still in progress shows the please-wait tip.
        /// </summary>
        public static bool CheckTextState(TextType Type, string PhoneNumber)
        {
            if (Type == TextType.OnRegister)
            {
                if( Client.Instance().TextPhoneNumber_R != PhoneNumber )
                {
                    TipsModel.Inst.BoxAdd("手机号码校验失败\n请重新输入");
                    return false;
                }
            }
            else
            {
                if( Client.Instance().TextPhoneNumber_F != PhoneNumber )
                {
                    TipsModel.Inst.BoxAdd("手机号码校验失败\n请重新输入");
                    return false;
                }
            }

            if (Client.Instance().CheckText)
            {
                return true;
            }
            else
            {
                if(!Client.Instance().StartChick && !Client.Instance().CheckText)
                {
                    TipsModel.Inst.BoxAdd("验证码为空或校验失败\n请重新输入");
                    return false;
                }
                if(Client.Instance().StartChick && !Client.Instance().CheckText)
                {
                    TipsModel.Inst.BoxAdd("正在校验验证码\n 请稍受点击完成");
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates the single instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static Client Instance()
        {
            if (Self == null)
            {
                Self = new Client();
            }

            return Self;
        }

        /// <summary>
        /// Records the new state, then runs the state's handler through the parameterless overload.
        /// </summary>
        public static void changeState(ClientState State)
        {
            Client.Instance().State = State;
            changeState();
        }

        /// <summary>
        /// Dispatches on the current State. OnMainUI and OnGameMainManue share one handler,
        /// OnOutLine only logs, and states not listed, such as OnNotInGame, do nothing. Calling
        /// this again with the same state runs the handler again; most screen handlers then return
        /// early because their named root already exists.
        /// </summary>
        public static void changeState()
        {
            switch (Client.Instance().State)
            {
                case ClientState.OnLogin: Client.Instance().OnloadLogInSystem();
                    break;
                case ClientState.OnGameSecene: Client.Instance().OnGetInGameRoom();
                    break;
                case ClientState.OnGamming: Client.Instance().OnGameBegin();
                    break;
                case ClientState.OnAcc: Client.Instance().OnAcc();
                    break;
                case ClientState.OnRegister: Client.Instance().OnRegisterState();
                    break;
                case ClientState.OnMainUI:
                case ClientState.OnGameMainManue: Client.Instance().OnGameMainManue();
                    break;
                case ClientState.OnGameSecene_Reconect: Client.Instance().OnGetInGameRoom_Reconcet();
                    break;
                case ClientState.Onforget: Client.Instance().Onforget();
                    break;
                case ClientState.OnDownlaodRes: Client.Instance().OnLunachDwonlaodSystem();
                    break;
                case ClientState.OnSlash: Client.Instance().OnSelfSlash();
                    break;
                case ClientState.OnOutLine: Debug.Log("out line");
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Builds the persistent UI root from its prefab, adds ButtonAnswer, and marks it
        /// DontDestroyOnLoad so it survives the scene loads made by the room handlers. Each call
        /// makes another root.
        /// </summary>
        public void Init()
        {
            UIRoot = STTTools.NewResObj("UI/", UIRootName);
            UIRoot.name = UIRootName;
            UIRoot.AddComponent<ButtonAnswer>();
            GameObject.DontDestroyOnLoad(UIRoot);
        }



        /// <summary>
        /// Loads config strings and keywords and pauses the heartbeat before the main menu is
        /// built.
        /// </summary>
        public void OnGameMainManue()
        {
            ConfigToString.StartInst();
            Keyword.InitKeyWordSystem();
            on_PAUSE_HAERT_BEAT();
            GameObject Anchor = GameObject.Find(MainAnchor);
            // Children are collected first and destroyed afterwards because DestroyImmediate
            // detaches a child at once. Destroying inside this forward loop would shift the
            // indexes and skip children.
            List<GameObject> childs = new List<GameObject>();
            for (int i = 0; i < Anchor.transform.childCount; i++)
            {
                if (Anchor.transform.GetChild(i).gameObject.name == "TipsView")
                {
                    continue;
                }
                Debug.Log("删除" + Anchor.transform.GetChild(i).gameObject.name);
                childs.Add(Anchor.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < childs.Count; i++)
            {
                GameObject.DestroyImmediate(childs[i]);
            }
            GameObject Child4 = GameObject.Find("DownLoadUI");
            if (Child4 != null) { GameObject.Destroy(Child4); }

            // Because the anchor's children were already removed, this guard only finds a
            // MainManueUI that lives outside the anchor.
            GameObject MainManueUIRoot = GameObject.Find("MainManueUI");
            if (MainManueUIRoot)
            {
                return;
            }
            GameObject RootUI = GameObject.Find(UIRootName);
            if (Anchor)
            {
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "diamond_area");
                Main_UI_Root.name = "MainManueUI";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;
            }
            // The announcement request goes out after the main menu exists.
            SeverSend.AskGonggaoNew();                                        //检查公告
        }


        /// <summary>
        /// Opens the forgot-password screen over whatever is already under the anchor. The
        /// "ForGet_" name is both the single-instance guard and the name OnloadLogInSystem later
        /// removes.
        /// </summary>
        public void Onforget()
        {
            GameObject MainManueUIRoot = GameObject.Find("ForGet_");
            if (MainManueUIRoot)
            {
                return;
            }
            GameObject RootUI = GameObject.Find(UIRootName);
            GameObject Anchor = GameObject.Find(MainAnchor);
            if (Anchor)
            {
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "forget_password");
                Main_UI_Root.name = "ForGet_";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Opens the register screen as an overlay in the same way, named "registerUI" so it can be
        /// found and removed later.
        /// </summary>
        public void OnRegisterState()
        {
            GameObject MainManueUIRoot = GameObject.Find("registerUI");
            if (MainManueUIRoot)
            {
                return;
            }
            GameObject RootUI = GameObject.Find(UIRootName);
            GameObject Anchor = GameObject.Find(MainAnchor);
            if (Anchor)
            {
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "register");
                Main_UI_Root.name = "registerUI";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Shows the tip string selected by TipStringEnum.zhucechenggong in a tip box.
        /// </summary>
        public static void  RAcc()
        {
            TipsModel.Inst.BoxAdd(TipString.GetString(TipStringEnum.zhucechenggong));
        }

        /// <summary>
        /// Guarded by the "JZ" name. The children are removed with Destroy, which waits until the
        /// end of the frame, so they stay in place and the forward index loop stays valid. After
        /// the new screen is built, DownLoadGameResSystem.Init runs.
        /// </summary>
        public void OnSelfSlash()
        {
            GameObject MainManueUIRoot = GameObject.Find("JZ");
            GameObject RootUI = GameObject.Find(UIRootName);
            GameObject Anchor = GameObject.Find(MainAnchor);
            if (MainManueUIRoot)
            {
                return;
            }
            if (Anchor)
            {
                for (int i = 0; i < Anchor.transform.childCount; i++)
                {
                    if (Anchor.transform.GetChild(i).gameObject.name == "TipsView")
                    {
                        continue;
                    }
                    GameObject.Destroy(Anchor.transform.GetChild(i).gameObject);
                }
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "JZ");
                Main_UI_Root.name = "JZ";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;
                DownLoadGameResSystem.Init();
            }
        }

        /// <summary>
        /// Same deferred clearing as OnSelfSlash, guarded by the "DownLoadUI" name.
        /// </summary>
        public void OnLunachDwonlaodSystem()
        {
            GameObject MainManueUIRoot = GameObject.Find("DownLoadUI");
            GameObject RootUI = GameObject.Find(UIRootName);
            GameObject Anchor = GameObject.Find(MainAnchor);
            if (MainManueUIRoot)
            {
                return;
            }
            if (Anchor)
            {
                for (int i = 0; i < Anchor.transform.childCount; i++)
                {
                    if (Anchor.transform.GetChild(i).gameObject.name == "TipsView")
                    {
                        continue;
                    }
                    GameObject.Destroy(Anchor.transform.GetChild(i).gameObject);
                }
                // A "JZ" screen would still be findable here because Destroy is deferred, so it is
                // removed at once with DestroyImmediate before the download UI is added.
                GameObject BgObj = GameObject.Find("JZ");
                if (BgObj) { GameObject.DestroyImmediate(BgObj); }
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "DownLoadUI");
                Main_UI_Root.name = "DownLoadUI";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;
                DownLoadGameResSystem.Init();
            }
        }

        /// <summary>
        /// Initialises the download manager on every entry, including the early-return path below.
        /// </summary>
        public void OnloadLogInSystem()
        {
            CheckSeverState = true;
            HK_U3D_DownLoadMannger.Instance().Init();

            GameObject LogInp = GameObject.Find("LogIn");
            GameObject AnchorO = GameObject.Find(MainAnchor);

            // If a login screen already exists, only the register and forgot-password overlays are
            // removed and the method returns, so the existing login inputs are kept.
            if (LogInp)
            {
                for (int i = 0; i < AnchorO.transform.childCount; i++)
                {
                    if (AnchorO.transform.GetChild(i).gameObject.name == "registerUI")
                    {
                        GameObject.Destroy(AnchorO.transform.GetChild(i).gameObject);
                    }
                    if (AnchorO.transform.GetChild(i).gameObject.name == "ForGet_")
                    {
                        GameObject.Destroy(AnchorO.transform.GetChild(i).gameObject);
                    }
                }
                return;
            }


            GameObject RootUI = GameObject.Find(UIRootName);
            if (AnchorO)
            {
                // The old screens are only collected here. They are handed to Net.DealeteSomeThing
                // at the end, so they stay visible until then.
                List<GameObject> childs = new List<GameObject>();
                for (int i = 0; i < AnchorO.transform.childCount; i++)
                {
                    if (AnchorO.transform.GetChild(i).gameObject.name == "TipsView")
                    {
                        continue;
                    }
                    childs.Add(AnchorO.transform.GetChild(i).gameObject);
                }
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "LogIn");
                Main_UI_Root.name = "LogIn";
                Main_UI_Root.transform.parent = AnchorO.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;

                // The main background music starts only when the mute switch is not On and the
                // music switch is On.
                if (Config.GameSetting.Instance().getmuteSwitch() != (int)Config.CommEum.On)
                {
                    if (Config.GameSetting.Instance().getMiusicSwitch() == (int)Config.CommEum.On)
                    {
                        AudioManager.Play(Config.AudioCfg.getSoundEffect(Config.EffectComm.BGM_MAIN), true);
                    }
                }

                // A GameObject named "GameBase" with a NetInit component must exist. Its selected
                // IP type supplies the name on the IP chooser, and the "OtherChoose" list starts
                // hidden.
                GameObject NetBase = GameObject.Find("GameBase");
                NetInit Init = NetBase.GetComponent<NetInit>();
                if (Main_UI_Root)
                {
                    GameObject IPchooseObj = Main_UI_Root.transform.FindChild("IPchoose").gameObject;
                    GameObject OtherIPchoose = IPchooseObj.transform.FindChild("OtherChoose").gameObject;
                    GameObject IPchooseName = IPchooseObj.transform.FindChild("Name").gameObject;
                    UILabel namee = IPchooseName.GetComponent<UILabel>();
                    namee.text = NetInit.FindNetChooseName(Init.mChooseIPtype);
                    STTTools.SetIsVisible(OtherIPchoose, false);
                }


                if (Main_UI_Root)
                {
                    GameObject ACC = Main_UI_Root.transform.FindChild("InputAcc").gameObject;
                    GameObject PASSW = Main_UI_Root.transform.FindChild("InputPassWorld").gameObject;

                    UIInput InputAcc = ACC.GetComponent<UIInput>();
                    UIInput InputPassWorld = PASSW.GetComponent<UIInput>();

                    // Saved credentials fill the inputs only when both the account key and the
                    // password key are present in PlayerPrefs.
                    if (PlayerPrefs.HasKey("PlayerPassWord") && PlayerPrefs.HasKey("PlayerAcc"))
                    {
                        InputAcc.value = PlayerPrefs.GetString("PlayerAcc");
                        InputPassWorld.value = PlayerPrefs.GetString("PlayerPassWord");
                    }
                }

                if (Main_UI_Root)
                {
                    GameObject Vlabe = Main_UI_Root.transform.FindChild("V_Lable").gameObject;
                    UILabel V_SHOW = Vlabe.GetComponent<UILabel>();

                    GameObject NetBase1 = GameObject.Find("GameBase");
                    NetInit Init1 = NetBase1.GetComponent<NetInit>();

                    V_SHOW.text =string.Empty + Init1.Version;
                }

                // If "NetObject" is missing, the method returns before the collected old screens
                // are handed over, so they stay in place.
                if (Main_UI_Root)
                {
                    GameObject Net = GameObject.Find("NetObject");
                    if (Net == null) { return; }
                    Net pNet = Net.GetComponent<Net>();
                    pNet.RlinkState = false;
                    pNet.DealeteSomeThing(childs);
                }
            }
        }

        /// <summary>
        /// The reconnect variant of entering a room. Unlike OnGetInGameRoom, it does not load
        /// expression config, reset LastCardNumebr or resume the heartbeat.
        /// </summary>
        public void OnGetInGameRoom_Reconcet()
        {
            GameObject RootUI = GameObject.Find(UIRootName);


            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            // LoadLevelAsync starts loading build-index scene 2 without waiting for it; the UI
            // work below runs right away.
            Application.LoadLevelAsync(2);

            GameObject Anchor = GameObject.Find(MainAnchor);

            if (Anchor)
            {
                // Removal is deferred with Destroy, so the forward loop keeps valid indexes. The
                // "MatchCountDown" child is kept.
                for (int i = 0; i < Anchor.transform.childCount; i++)
                {
                    if (Anchor.transform.GetChild(i).gameObject.name == "MatchCountDown") { continue; }
                    GameObject.Destroy(Anchor.transform.GetChild(i).gameObject);
                }
                CleranUPHandCard();
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "GameRoom");
                Main_UI_Root.name = "GamePlayMgr";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;
                // The prefab's "shou_pai" child is renamed "CardSystem", the name that
                // OnMessage_OpenCard and the put-card handlers pass to GameObject.Find.
                GameObject CardSystem = Main_UI_Root.transform.FindChild("shou_pai").gameObject;
                CardSystem.name = "CardSystem";
                HandMgr HM = Main_UI_Root.GetComponent<HandMgr>();
                HM.Init();
                HM.Close();

                if (Config.GameSetting.Instance().getMiusicSwitch() == (int)Config.CommEum.On)
                {
                    AudioManager.Play(Config.AudioCfg.getSoundEffect(Config.EffectComm.BGM_ROOM), true);
                }
                // The room music name is recorded even when music is off, so the field is set
                // either way.
                PlayMuisc = Config.AudioCfg.getSoundEffect(Config.EffectComm.BGM_ROOM);
                InitPlayerBool();
            }
        }

        /// <summary>
        /// Resumes the heartbeat and resets LastCardNumebr to 19 before the room is built.
        /// </summary>
        public void OnGetInGameRoom()
        {
            ExpressionConfig.InitExpressinConfig();
            LastCardNumebr = 19;
            on_RESUME_HAERT_BEAT();
            GameObject RootUI = GameObject.Find(UIRootName);


            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            Application.LoadLevelAsync(2);
            GameObject Anchor = GameObject.Find(MainAnchor);

            if (Anchor)
            {
                // DestroyImmediate detaches each child at once, so the loop runs backwards:
                // removing index i leaves the lower indexes still to be visited unchanged.
                for (int i = Anchor.transform.childCount - 1; i >= 0; i--)
                {
                    if (Anchor.transform.GetChild(i).gameObject.name == "MatchCountDown") { continue; }
                    GameObject.DestroyImmediate(Anchor.transform.GetChild(i).gameObject);
                }
                CleranUPHandCard();
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "GameRoom");
                Main_UI_Root.name = "GamePlayMgr";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = Vector3.zero;
                GameObject CardSystem = Main_UI_Root.transform.FindChild("shou_pai").gameObject;
                CardSystem.name = "CardSystem";
                HandMgr HM = Main_UI_Root.GetComponent<HandMgr>();
                HM.Init();
                HM.Close();

                if (Config.GameSetting.Instance().getMiusicSwitch() == (int)Config.CommEum.On)
                {
                    AudioManager.Play(Config.AudioCfg.getSoundEffect(Config.EffectComm.BGM_ROOM), true);
                }
                PlayMuisc = Config.AudioCfg.getSoundEffect(Config.EffectComm.BGM_ROOM);
                InitPlayerBool();
            }
        }

        /// <summary>
        /// Fills labels "room1" and "room2" with the first two strings for the current SpaceID and
        /// RoomInfoID. Both labels must exist and the returned array needs at least two entries.
        /// </summary>
        public static void SetRoomInfo()
        {
            string[] RoomInfo = HomeModel.Inst.GetRoomString(Client.Instance().SpaceID, Client.Instance().RoomInfoID);
            GameObject A1 = GameObject.Find("room1");
            GameObject A2 = GameObject.Find("room2");
            UILabel l1 = A1.GetComponent<UILabel>();
            UILabel l2 = A2.GetComponent<UILabel>();
            l1.text = RoomInfo[0];
            l2.text = RoomInfo[1];
        }

        /// <summary>
        /// Hides the action buttons, clears the trusteeship flag, and plays the start voice chosen
        /// by the local player's sex.
        /// </summary>
        public void OnGameBegin()
        {
            Client.Instance().HideActButton();
            IsOpenTrusteeship = false;
            SoundEffect.PlaySoundEffect(new SoundSet { Type = SoundType.type_1, Sex = Client.Instance().SelfInfo.sex, State = ACTSoundType.Kaishi });
        }

        /// <summary>
        /// Removes the turn timer found by the name "Timeer", then builds the settlement screen
        /// from "AccountUIRoot" under the name "jiesuanbeijing". The WaitObj field is left as it
        /// is.
        /// </summary>
        public void OnAcc()
        {
            GameObject RootUI = GameObject.Find(UIRootName);
            GameObject Anchor = GameObject.Find(MainAnchor);
            if (Anchor)
            {
                

                GameObject TimeObj = GameObject.Find("Timeer");
                if (TimeObj)
                {
                    GameObject.Destroy(TimeObj);
                }
                //------------------------------监听是否加载
                GameObject Main_UI_Root = STTTools.NewResObj("UI/", "AccountUIRoot");
                Main_UI_Root.name = "jiesuanbeijing";
                Main_UI_Root.transform.parent = Anchor.transform;
                Main_UI_Root.transform.localScale = Vector3.one;
                Main_UI_Root.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

        public GameObject getUIMainAnchor()
        {
            return GameObject.Find(MainAnchor);
        }

        /// <summary>
        /// Every child is removed, "TipsView" included. Destroy is deferred, so the index loop
        /// stays valid.
        /// </summary>
        public void cleanUIMainAnchor()
        {
            for (int i = 0; i < getUIMainAnchor().transform.childCount; i++)
            {
                GameObject.Destroy(getUIMainAnchor().transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// The named object must be a direct child of the anchor.
        /// </summary>
        public void DelUI(string name)
        {
            GameObject.Destroy(getUIMainAnchor().transform.FindChild(name).gameObject);
        }

        /// <summary>
        /// The anchor check guards the call, but the button is reached through "GamePlayMgr", so
        /// that object must exist. Transform.FindChild also finds an inactive "operate", which
        /// GameObject.Find would not.
        /// </summary>
        public void ShowActButton()
        {
            GameObject Anchor = GameObject.Find(MainAnchor);
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (Anchor)
            {
                GameObject ActButton = GAMEUIroot.transform.FindChild("operate").gameObject;
                STTTools.SetIsVisible(ActButton, true);
            }
        }

        /// <summary>
        /// GameObject.Find only returns active objects, so this finds "operate" only while it is
        /// shown.
        /// </summary>
        public void HideActButton()
        {
            GameObject ActButton = GameObject.Find("operate");
            STTTools.SetIsVisible(ActButton, false);
        }

        /// <summary>
        /// "operate" is located with GameObject.Find, so it must be active, for example after
        /// ShowActButton. All four slots, button_1 to button_4, are hidden first.
        /// </summary>
        public void UpdateActButtonUI()
        {
            string AtlasName = "Game_Room_Lable_Operation_";
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            GameObject ActButton = GameObject.Find("operate");
            List<int> NeedID = new List<int>();
            for (int i = 0; i < ActButtonState.Length; i++)
            {
                GameObject ActButtonObj = ActButton.transform.FindChild("button_" + (i + 1)).gameObject;
                if (ActButtonObj)
                {
                    STTTools.SetIsVisible(ActButtonObj, false);
                }
            }
            for (int i = 0; i < ActButtonState.Length; i++)
            {
                if (ActButtonState[i] == 1)
                {
                    NeedID.Add(i);
                }
            }
            int NumOfButton = 0;
            // Slot 1 always becomes the pass button, whose BaseButtonMessager sends "guo". The
            // component is added the first time if it is missing.
            GameObject ActButtonObj1 = ActButton.transform.FindChild("button_" + (1)).gameObject;
            STTTools.SetIsVisible(ActButtonObj1.gameObject, true);
            GameObject Button = ActButtonObj1.transform.FindChild("pass_button").gameObject;
            BaseButtonMessager Message = Button.GetComponent<BaseButtonMessager>();
            if (Message == null)
            {
                BaseButtonMessager pBMM = Button.AddComponent<BaseButtonMessager>();
                pBMM.SendFunName = "guo";
            }
            else
            {
                Message.SendFunName = "guo";
            }
            NumOfButton++;
            // Each offered action other than index 3 fills the next free slot, starting at
            // button_2. For example, flags {1,0,1,1} give NeedID [0,2,3]: button_2 becomes
            // chi/Eat, button_3 becomes hu/Hu, index 3 is skipped, and button_4 stays hidden.
            for (int i = 0; i < NeedID.Count; i++)
            {
                if (NeedID[i] == 3) { continue; }
                GameObject ActButtonObj = ActButton.transform.FindChild("button_" + (NumOfButton + 1)).gameObject;
                STTTools.SetIsVisible(ActButtonObj.gameObject, true);
                GameObject Buttonsp = ActButtonObj.transform.FindChild("pass_button").gameObject;
                GameObject Lable = Buttonsp.transform.FindChild("pass_lable").gameObject;
                UISprite lableSp = Lable.GetComponent<UISprite>();
                BaseButtonMessager pBM = Buttonsp.GetComponent<BaseButtonMessager>();
                if (pBM == null)
                {
                    pBM = Buttonsp.AddComponent<BaseButtonMessager>();
                }
                switch (NeedID[i])
                {
                    case 0: pBM.SendFunName = "chi";
                        lableSp.spriteName = AtlasName + "Eat";
                        break;
                    case 1: pBM.SendFunName = "peng";
                        lableSp.spriteName = AtlasName + "Dui";
                        break;
                    case 2: pBM.SendFunName = "hu";
                        lableSp.spriteName = AtlasName + "Hu";
                        break;
                    default: break;
                }
                NumOfButton++;
            }
        }
        //前端设置
        public void SetActButton(ActButtonState StateEnum)
        {
            // Only ever sets a flag to 1; ReSetActButton is the way back to the default set.
            ActButtonState[(int)StateEnum] = 1;
        }

        public void ReSetActButton()
        {
            // Replaces the whole array. Index 3 starts at 1, but UpdateActButtonUI skips that
            // index.
            int[] ActBS = new int[4] {0,0,0,1};
            ActButtonState = ActBS;
        }

        /// <summary>
        /// changeState(OnGameSecene) builds the room screen synchronously, so "room1", "room2" and
        /// "GamePlayMgr" are looked up only after it. The arrays must hold at least PlayerNumber
        /// entries.
        /// </summary>
        public static void ONMessage_join(int PlayerID, byte PlayerNumber, byte[] PlayerStep, int[] PlayerIDs, string[] PlayerName, byte[] Sex, List<byte[]> Icon, byte[] IsReady)
        {
            MatchVeiew.CloseMatchUI();
            RoomReadySys.InitReadySys();
            Client.changeState(ClientState.OnGameSecene);
            Client.Instance().SelfInfo.gameID = PlayerID;
            string[] RoomInfo = HomeModel.Inst.GetRoomString(Client.Instance().SpaceID, Client.Instance().RoomInfoID);
            GameObject A1 = GameObject.Find("room1");
            GameObject A2 = GameObject.Find("room2");
            UILabel l1 = A1.GetComponent<UILabel>();
            UILabel l2 = A2.GetComponent<UILabel>();
            l1.text = RoomInfo[0];
            l2.text = RoomInfo[1];
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                HM.Init();
                // The local player is added first with ready value 0. RoomReadySys.GetInRoom runs
                // next, then every other player is added with their own IsReady byte.
                for (int i = 0; i < PlayerNumber; i++)
                {
                    if(PlayerID == PlayerIDs[i])
                    {
                        HM.AddPlayerASnew(PlayerIDs[i], PlayerStep[i], PlayerName[i], Sex[i], Icon[i], 0);
                    }
                }
                RoomReadySys.GetInRoom();
                for (int i = 0; i < PlayerNumber; i++)
                {
                    if (PlayerID == PlayerIDs[i]) { continue; }
                    HM.AddPlayerASnew(PlayerIDs[i], PlayerStep[i], PlayerName[i], Sex[i], Icon[i], IsReady[i]);
                }
            }
            Client.Instance().InitPlayerBool();
        }

        /// <summary>
        /// In the room or reconnect states the player is added normally, and in the settlement
        /// state the settlement variant is used. Any other state, or a missing "GamePlayMgr",
        /// ignores the message.
        /// </summary>
        public static void OnMessage_OtherPlayer(byte PlayerStep, int PlayerIDs, string PlayerName, byte Sex, byte[] Icon,byte IsReady)
        {
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                if (Client.Instance().State == ClientState.OnGameSecene || Client.Instance().State == ClientState.OnGameSecene_Reconect)
                {
                    HM.AddPlayerASnew(PlayerIDs, PlayerStep, PlayerName, Sex, Icon, IsReady);
                }
                else if (Client.Instance().State == ClientState.OnAcc)
                {
                    HM.AddPlayerASnew_AccSteat(PlayerIDs, PlayerStep, PlayerName, Sex, Icon, IsReady);
                }
            }
        }

        public static void OnMessage_GameBegin(byte PlayerNumber, byte[] PlayerStep, int[] PlayerID, string[] PlayerName, byte[] Sex, List<byte[]> Icon, byte CountdownTime,bool IsReLink)
        {
            // Only a fresh start resets the remaining-card count to 19; a relink keeps the current
            // value.
            if (!IsReLink)
            {
                Client.Instance().LastCardNumebr = 19;
            }
            Client.changeState(ClientState.OnGamming);
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                HM.OnGameBegin(PlayerID, PlayerStep, PlayerName,Sex,Icon);
            }
        }

        /// <summary>
        /// Hands the result data to Net.GameEndEffectSystem_Match together with the value 2.5f; the
        /// regular-game variant follows below.
        /// </summary>
        public static void OnMessage_GameEnd_Match(int WinOrNot, GameOverData Data)
        {
            GameObject Net = GameObject.Find("NetObject");
            Net pNet = Net.GetComponent<Net>();
            pNet.GameEndEffectSystem_Match(2.5f, Data, WinOrNot);
        }

        public static void OnMessage_GameEnd(int WinOrNot,GameOverData Data)
        {
            GameObject Net = GameObject.Find("NetObject");
            Net pNet = Net.GetComponent<Net>();
            pNet.GameEndEffectSystem(2.5f, Data, WinOrNot);
        }

        /// <summary>
        /// Each byte is widened to an int, because CardSyste.OpenCard takes an int array; an empty
        /// input gives an empty array.
        /// </summary>
        public static void OnMessage_OpenCard(byte[] CardsByte)
        {
            int[] Cards = new int[CardsByte.Length];
            for (int i = 0; i < CardsByte.Length; i++)
            {
                Cards[i] = CardsByte[i];
            }

            CardSyste pCard = GameObject.Find("CardSystem").GetComponent<CardSyste>();
            pCard.OpenCard(Cards);
        }

        /// <summary>
        /// Returns the sex stored at the first seat whose id matches, or 0 if none matches. Unset
        /// mpositionID entries are 0, so asking for id 0 matches seat 0.
        /// </summary>
        public static int OnGetPlayerSex(int PlayerID)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Client.Instance().mpositionID[i] == PlayerID)
                {
                    return Client.Instance().mSex[i];
                }
            }

            return 0;
        }

        /// <summary>
        /// There is no break, so every seat holding this id is incremented.
        /// </summary>
        public static void OnSetPlayerKai(int PlayerID)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Client.Instance().mpositionID[i] == PlayerID)
                {
                    Client.Instance().mKaiNumber[i]++;
                }
            }
        }

        /// <summary>
        /// True while the player's count is 0 or when the player is not seated; false once
        /// OnSetPlayerKai has counted them. The voice therefore plays once per player while the
        /// counts stay.
        /// </summary>
        public static bool IfPlayKaiVoice(int PlayerID)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Client.Instance().mpositionID[i] == PlayerID)
                {
                    if (Client.Instance().mKaiNumber[i] >= 1) { return false; }
                    else { return true; }
                }
            }

            return true;
        }

        // add 自己离线出牌
        public static void OnSelfPutCard(int PlayerID, byte Card, bool ISfloop)
        {
            CardSyste pCard = GameObject.Find("CardSystem").GetComponent<CardSyste>();


            if (PlayerID != Client.Instance().SelfInfo.gameID) { SoundEffect.PlaySoundEffect(new SoundSet { Type = SoundType.type_1, Sex = Client.OnGetPlayerSex(PlayerID), IsCardSound = true, Card = Card, State = ACTSoundType.Kaishi }); }

            pCard.OtherPutCard_OffLine(PlayerID, Card, ISfloop);

            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                // The acting player's hand icon is turned off and the previous player's is turned
                // back on. If the same player puts twice in a row, their icon ends up on again.
                HM.SetHandUIIcon(PlayerID, false);

                if (Client.Instance().ListPutCardPlayerID != 0) { HM.SetHandUIIcon(Client.Instance().ListPutCardPlayerID, true); }
            }

            if (Client.Instance().WaitObj)
            {
                Timmer TimeSys = Client.Instance().WaitObj.GetComponent<Timmer>();
                TimeSys.OtherPut(PlayerID);
            }
            // Updated last, because the icon restore above must still see the previous player.
            Client.Instance().ListPutCardPlayerID = PlayerID;
        }

        public static void OnMessage_OtherPutCard(int PlayerID, byte Card, bool ISfloop)
        {
            CardSyste pCard = GameObject.Find("CardSystem").GetComponent<CardSyste>();


            if (PlayerID != Client.Instance().SelfInfo.gameID) { SoundEffect.PlaySoundEffect(new SoundSet { Type = SoundType.type_1, Sex = Client.OnGetPlayerSex(PlayerID), IsCardSound = true, Card = Card, State = ACTSoundType.Kaishi }); }

            pCard.OtherPutCard(PlayerID, Card, ISfloop);

            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                HM.SetHandUIIcon(PlayerID, false);

                if (Client.Instance().ListPutCardPlayerID != 0) { HM.SetHandUIIcon(Client.Instance().ListPutCardPlayerID, true); }
            }

            if (Client.Instance().WaitObj)
            {
                Timmer TimeSys = Client.Instance().WaitObj.GetComponent<Timmer>();
                TimeSys.OtherPut(PlayerID);
            }
            Client.Instance().ListPutCardPlayerID = PlayerID;
        }

        public static void OnMessage_WaitOther(int PlayerID, int WaitTime)
        {
            // The action flags go back to the default set and the buttons are hidden while another
            // player is waited on.
            Client.Instance().ReSetActButton();
            Client.Instance().HideActButton();
            // The timer object is created once and reused. If the anchor is missing, WaitObj stays
            // empty, and the GetComponent call below needs it.
            if (!Client.Instance().WaitObj)
            {
                GameObject Anchor = GameObject.Find(MainAnchor);
                if (Anchor)
                {
                    Client.Instance().WaitObj = STTTools.NewResObj("UI/", "Timeer");
                    Client.Instance().WaitObj.name = "Timeer";
                    Client.Instance().WaitObj.transform.parent = Anchor.transform;
                    Client.Instance().WaitObj.transform.localScale = Vector3.one;
                    Client.Instance().WaitObj.transform.localPosition = Vector3.zero;
                }
            }
            Timmer TimeSys = Client.Instance().WaitObj.GetComponent<Timmer>();
            TimeSys.Init(WaitTime, PlayerID);
        }

        public static void OnMessage_SetBanker(int PlayerID)
        {
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                // HandMgr.Init runs before the banker is set.
                HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                HM.Init();
                HM.SetBanker(PlayerID);
            }
        }

        public static void OnMessageError(int Message)
        { 
            switch ((EerroEnum)Message)
            {
                case EerroEnum.ERR_Account_OR_PassWorld: break;
                case EerroEnum.ERR_Account_Repeat: break;
                case EerroEnum.ERR_EMail_Invalid: break;
                case EerroEnum.ERR_Chat_Message_To_Long: break;
                case EerroEnum.ERR_Bloking: break;
                default: break;
            }
        }

        #region 公告相关
        
        /// <summary>
        /// Stores the last element of the array as the newest locally seen announcement ID, so the
        /// array must be non-empty.
        /// </summary>
        public static void SetUpGonggaoData(int[] GonggaoIDs)
        {
            PlayerPrefs.SetInt("NewGonggaoInt", GonggaoIDs[GonggaoIDs.Length - 1]);
        }

        public static void SetUpSeverGonggaoID(int GonggaoID)
        {
            PlayerPrefs.SetInt("SeverNewGonggaoInt", GonggaoID);
        }

        /// <summary>
        /// Hides the new-announcement marker only when both IDs are stored and equal. For example,
        /// local 5 and server 7 returns true, and a missing key also returns true.
        /// </summary>
        public static bool ShowUpNewButton()
        {
            if (PlayerPrefs.HasKey("NewGonggaoInt") && PlayerPrefs.HasKey("SeverNewGonggaoInt"))
            {
                if(PlayerPrefs.GetInt("NewGonggaoInt") == PlayerPrefs.GetInt("SeverNewGonggaoInt"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }
        #endregion
        #region 签到相关

        /// <summary>
        /// Each call builds a new "Sign" screen without checking for an existing one. A SelfDay of
        /// -1 is treated as 0 days.
        /// </summary>
        public static void LoadCheckIn(int MaxDay, int SelfDay, int[] PType, int[] Number)
        {
            int SelfDays = 0;
            GameObject Anchor = GameObject.Find(MainAnchor);
            GameObject RootUI = GameObject.Find(UIRootName);
            if (Anchor)
            {
                GameObject Sign_UI_Root = STTTools.NewResObj("UI/", "Sign");
                Sign_UI_Root.name = "Sign";
                Sign_UI_Root.transform.parent = Anchor.transform;
                Sign_UI_Root.transform.localScale = Vector3.one;
                Sign_UI_Root.transform.localPosition = Vector3.zero;

                GameObject DayNode = Sign_UI_Root.transform.FindChild("Popup_Background").gameObject;

                UILabel SignDayList = Sign_UI_Root.transform.FindChild("tips").FindChild("Label_Day").gameObject.GetComponent<UILabel>();
                
                if (SelfDay == -1)
                {
                    SelfDays = 0;
                }
                else
                {
                    SelfDays = SelfDay;
                }
                Client.Instance().CheckInDay = SelfDays;
                SignDayList.text = String.Empty + SelfDays + "";
                // Days 1 to MaxDay map to the children "Day_1" and onward, and PType and Number
                // need at least MaxDay entries. For example, MaxDay 7 with SelfDay 3 marks Day_1
                // to Day_3 as claimed and Day_4 to Day_7 as unclaimed.
                for (int i = 0; i < MaxDay; i++)
                {
                    DayUnit pDayUnit = DayNode.transform.FindChild("Day_" + (i + 1)).gameObject.GetComponent<DayUnit>();
                    pDayUnit.SetInfo(i + 1, (GoldeType)(PType[i]), Number[i]);

                    if (i < SelfDays)
                    {
                        pDayUnit.ChangeStateTo(DailyAwardsState.Chicked);
                    }
                    else
                    {
                        pDayUnit.ChangeStateTo(DailyAwardsState.UnChick);
                    }
                }

            }
        }

        public static void CloseCheckIn()
        {
            // Stores the day of the month joined with the account id, for example day 5 and accId
            // 123 give "5123", then closes the sign-in screen.
            UnityEngine.PlayerPrefs.SetString("AccDay", string.Empty + System.DateTime.Now.Day + Client.Instance().SelfInfo.accId);
            GameObject RootUI = GameObject.Find("Sign");
            if (RootUI != null)
            {
                GameObject.Destroy(RootUI);
            }
        }

        #endregion

        public static void ShowUPWaitString()
        {
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                // Transform.FindChild finds "NoPlayerNotes" even while it is hidden, which is what
                // lets this show it.
                Transform pLable = GAMEUIroot.transform.FindChild("NoPlayerNotes");
                if (pLable) { STTTools.SetIsVisible(pLable.gameObject, true); }
            }
        }

        public static void CloseWaitString()
        {
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                Transform pLable = GAMEUIroot.transform.FindChild("NoPlayerNotes");
                if (pLable) { STTTools.SetIsVisible(pLable.gameObject, false); }
            }
        }

        /// <summary>
        /// Reads the reconnect packet in a fixed order with no field tags, so each read must match
        /// the server's layout exactly. There are three player blocks, each with: seat byte, id,
        /// name length plus UTF-8 bytes, sex, icon length plus bytes, card count plus cards, meld
        /// count plus melds, and an int16 money value. After them come the public cards and the
        /// room fields.
        /// </summary>
        public static void ReStartGame(HKGame.Runtime.Network.Packet PKG)
        {
                int PlayerCounter = PKG.rInt8();
                int PlayerID = PKG.rInt32();
                int NameLen = PKG.rInt32();
                byte[] Name = new byte[NameLen];
                for (int i = 0; i < NameLen; i++)
                {
                    Name[i] = PKG.rUInt8();
                }
                byte Sex = PKG.rUInt8();
                int IconLen = PKG.rInt32();
                byte[] Icon = new byte[IconLen];
                for (int i = 0; i < IconLen; i++)
                {
                    Icon[i] = PKG.rUInt8();
                }
                int CardListLen = PKG.rUInt8();
                int[] CardList = new int[CardListLen];
                for (int i = 0; i < CardListLen; i++)
                {
                    CardList[i] = PKG.rInt8();
                }

                List<GameOverHand> Player_1 = new List<GameOverHand>();
                byte WeiBianSt = PKG.rUInt8();
                for (int i = 0; i < WeiBianSt; i++)
                {
                    GameOverHand Hands = new GameOverHand();
                    // Each meld is a type byte and a uint16 score, which is read but not kept,
                    // followed by three bytes for every listed type. The repeated-card types keep
                    // the first byte and repeat it: CK_AAA with bytes 7,0,0 gives the hand
                    // [7,7,7].
                    byte HandState = PKG.rUInt8();
                    ushort score = PKG.rUInt16();
                    Hands.type = (GameOverHandType)HandState;
                    switch ((GameOverHandType)HandState)
                    {
                        case GameOverHandType.CK_AAAA: byte tAAAA = PKG.rUInt8(); byte NooneAAAA = PKG.rUInt8(); byte NooneAAA1 = PKG.rUInt8();
                            Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA);
                            break;
                        case GameOverHandType.CK_AAA: byte tAAA = PKG.rUInt8(); byte NooneAAA = PKG.rUInt8(); byte NooneAAA2 = PKG.rUInt8();
                            Hands.hand.Add(tAAA); Hands.hand.Add(tAAA); Hands.hand.Add(tAAA);
                            break;
                        case GameOverHandType.CK_AA: byte tAA = PKG.rUInt8(); byte NooneAA1 = PKG.rUInt8(); byte NooneAA2 = PKG.rUInt8();
                            Hands.hand.Add(tAA); Hands.hand.Add(tAA);
                            break;
                        case GameOverHandType.CK_TST: byte t1 = PKG.rUInt8(); byte t2 = PKG.rUInt8(); byte t3 = PKG.rUInt8();
                            Hands.hand.Add(t1); Hands.hand.Add(t2); Hands.hand.Add(t3);
                            break;
                        case GameOverHandType.CK_ABC: byte ta = PKG.rUInt8(); byte tb = PKG.rUInt8(); byte tc = PKG.rUInt8();
                            Hands.hand.Add(ta); Hands.hand.Add(tb); Hands.hand.Add(tc);
                            break;
                        case GameOverHandType.CK_Aaa: byte td = PKG.rUInt8(); byte te = PKG.rUInt8(); byte tf = PKG.rUInt8();
                            Hands.hand.Add(td); Hands.hand.Add(te); Hands.hand.Add(tf);
                            break;
                    }
                    Player_1.Add(Hands);
                }

                int TotalPlayer1MoneyQun = PKG.rInt16();
                int PlayerCounter2 = PKG.rInt8();
                int PlayerID2 = PKG.rInt32();
                int NameLen2 = PKG.rInt32();
                byte[] Name2 = new byte[NameLen2];
                for (int i = 0; i < NameLen2; i++)
                {
                    Name2[i] = PKG.rUInt8();
                }
                byte Sex2 = PKG.rUInt8();
                int IconLen2 = PKG.rInt32();
                byte[] Icon2 = new byte[IconLen2];
                for (int i = 0; i < IconLen2; i++)
                {
                    Icon2[i] = PKG.rUInt8();
                }
                int CardListLen2 = PKG.rUInt8();
                int[] CardList2 = new int[CardListLen2];
                for (int i = 0; i < CardListLen2; i++)
                {
                    CardList2[i] = PKG.rInt8();
                }

                List<GameOverHand> Player_2 = new List<GameOverHand>();
                byte WeiBianSt2 = PKG.rUInt8();
                for (int i = 0; i < WeiBianSt2; i++)
                {
                    GameOverHand Hands = new GameOverHand();
                    byte HandState = PKG.rUInt8();
                    ushort score = PKG.rUInt16();
                    Hands.type = (GameOverHandType)HandState;
                    switch ((GameOverHandType)HandState)
                    {
                        case GameOverHandType.CK_AAAA: byte tAAAA = PKG.rUInt8(); byte NooneAAAA = PKG.rUInt8(); byte NooneAAA1 = PKG.rUInt8();
                            Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA);
                            break;
                        case GameOverHandType.CK_AAA: byte tAAA = PKG.rUInt8(); byte NooneAAA = PKG.rUInt8(); byte NooneAAA2 = PKG.rUInt8();
                            Hands.hand.Add(tAAA); Hands.hand.Add(tAAA); Hands.hand.Add(tAAA);
                            break;
                        case GameOverHandType.CK_AA: byte tAA = PKG.rUInt8(); byte NooneAA1 = PKG.rUInt8(); byte NooneAA2 = PKG.rUInt8();
                            Hands.hand.Add(tAA); Hands.hand.Add(tAA);
                            break;
                        case GameOverHandType.CK_TST: byte t1 = PKG.rUInt8(); byte t2 = PKG.rUInt8(); byte t3 = PKG.rUInt8();
                            Hands.hand.Add(t1); Hands.hand.Add(t2); Hands.hand.Add(t3);
                            break;
                        case GameOverHandType.CK_ABC: byte ta = PKG.rUInt8(); byte tb = PKG.rUInt8(); byte tc = PKG.rUInt8();
                            Hands.hand.Add(ta); Hands.hand.Add(tb); Hands.hand.Add(tc);
                            break;
                        case GameOverHandType.CK_Aaa: byte td = PKG.rUInt8(); byte te = PKG.rUInt8(); byte tf = PKG.rUInt8();
                            Hands.hand.Add(td); Hands.hand.Add(te); Hands.hand.Add(tf);
                            break;
                    }
                    Player_2.Add(Hands);
                }

                int TotalPlayer2MoneyQun = PKG.rInt16();
                int PlayerCounter3 = PKG.rInt8();
                int PlayerID3 = PKG.rInt32();
                int NameLen3 = PKG.rInt32();
                byte[] Name3 = new byte[NameLen3];
                for (int i = 0; i < NameLen3; i++)
                {
                    Name3[i] = PKG.rUInt8();
                }
                byte Sex3 = PKG.rUInt8();
                int IconLen3 = PKG.rInt32();
                byte[] Icon3 = new byte[IconLen3];
                for (int i = 0; i < IconLen3; i++)
                {
                    Icon3[i] = PKG.rUInt8();
                }
                int CardListLen3 = PKG.rUInt8();
                int[] CardList3 = new int[CardListLen3];
                for (int i = 0; i < CardListLen3; i++)
                {
                    CardList3[i] = PKG.rInt8();
                }

                List<GameOverHand> Player_3 = new List<GameOverHand>();
                byte WeiBianSt3 = PKG.rUInt8();
                for (int i = 0; i < WeiBianSt3; i++)
                {
                    GameOverHand Hands = new GameOverHand();
                    byte HandState = PKG.rUInt8();
                    ushort score = PKG.rUInt16();
                    Hands.type = (GameOverHandType)HandState;
                    switch ((GameOverHandType)HandState)
                    {
                        case GameOverHandType.CK_AAAA: byte tAAAA = PKG.rUInt8(); byte NooneAAAA = PKG.rUInt8(); byte NooneAAA1 = PKG.rUInt8();
                            Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA); Hands.hand.Add(tAAAA);
                            break;
                        case GameOverHandType.CK_AAA: byte tAAA = PKG.rUInt8(); byte NooneAAA = PKG.rUInt8(); byte NooneAAA2 = PKG.rUInt8();
                            Hands.hand.Add(tAAA); Hands.hand.Add(tAAA); Hands.hand.Add(tAAA);
                            break;
                        case GameOverHandType.CK_AA: byte tAA = PKG.rUInt8(); byte NooneAA1 = PKG.rUInt8(); byte NooneAA2 = PKG.rUInt8();
                            Hands.hand.Add(tAA); Hands.hand.Add(tAA);
                            break;
                        case GameOverHandType.CK_TST: byte t1 = PKG.rUInt8(); byte t2 = PKG.rUInt8(); byte t3 = PKG.rUInt8();
                            Hands.hand.Add(t1); Hands.hand.Add(t2); Hands.hand.Add(t3);
                            break;
                        case GameOverHandType.CK_ABC: byte ta = PKG.rUInt8(); byte tb = PKG.rUInt8(); byte tc = PKG.rUInt8();
                            Hands.hand.Add(ta); Hands.hand.Add(tb); Hands.hand.Add(tc);
                            break;
                        case GameOverHandType.CK_Aaa: byte td = PKG.rUInt8(); byte te = PKG.rUInt8(); byte tf = PKG.rUInt8();
                            Hands.hand.Add(td); Hands.hand.Add(te); Hands.hand.Add(tf);
                            break;
                    }
                    Player_3.Add(Hands);
                }

                int TotalPlayer3MoneyQun = PKG.rInt16();
                int PublicCardsLen = PKG.rInt8();
                byte[] PublicCards = new byte[PublicCardsLen];
                for (int i = 0; i < PublicCardsLen; i++)
                {
                    PublicCards[i] = PKG.rUInt8();
                }

                int PlayerNum = PKG.rUInt8();
                int TonghuaShuns = PKG.rUInt8();
                int Zhadans = PKG.rUInt8();
                int StartPlayerID = PKG.rInt32();
                int EndPlayerID = PKG.rInt32();
                int RoomID = PKG.rInt32();
                int RoomRank_ID = PKG.rInt32();
                // The room id and rank read here replace SpaceID and RoomInfoID, so the room
                // labels that ONMessage_join fills use the reconnected room.
                Client.Instance().SpaceID = RoomID;
                Client.Instance().RoomInfoID = RoomRank_ID;
                int SitID = PKG.rInt32();
                byte TrusteeShip = PKG.rUInt8();
                int WeiBian = PKG.rInt32();
                int RestTimer = PKG.rUInt8();
                Client.Instance().whenTimeQuan = RestTimer;
                // The packet values are stored by position: the fourth room byte into SystemWait,
                // the first room int into Dizhu, the second into RoomXiaohao, and the fifth room
                // byte into RoomCastType.
                Client.Instance().SystemWait = TonghuaShuns;


                Client.Instance().Dizhu = StartPlayerID;
                Client.Instance().RoomXiaohao = EndPlayerID;
                Client.Instance().RoomCastType = Zhadans;




                // Every seat array is ordered third block, first block, second block, and
                // ONMessage_join receives PlayerID3 as its own id, so the third block is treated
                // as the local player. StrideList marks all three as ready.
                byte[] mGameStp_1 = new byte[3] { (byte)PlayerCounter3, (byte)PlayerCounter, (byte)PlayerCounter2 };
                int[] mpositionID_1 = new int[3] { PlayerID3, PlayerID, PlayerID2 };
                string[] mPlayerName_1 = new string[3] { System.Text.Encoding.UTF8.GetString(Name3), System.Text.Encoding.UTF8.GetString(Name), System.Text.Encoding.UTF8.GetString(Name2) };
                byte[] mSex_1 = new byte[3] { Sex3, Sex, Sex2 };
                List<byte[]> HandIcon_1 = new List<byte[]>();
                HandIcon_1.Add(Icon3);
                HandIcon_1.Add(Icon);
                HandIcon_1.Add(Icon2);

                byte[] StrideList = new byte[3] { 1, 1, 1 };

                // The final byte is read only after the arrays are built and is passed through as
                // the last argument to Net.ReStartGame.
                int Myr = PKG.rUInt8();

                Client.ONMessage_join(PlayerID3, 3, mGameStp_1, mpositionID_1, mPlayerName_1, mSex_1, HandIcon_1, StrideList);

                GameObject NetObj = GameObject.Find("NetObject");
                Net pNet = NetObj.GetComponent<Net>();

                // If any card in the third block's melds equals the TrusteeShip byte, that value
                // is cleared to 0. For example, TrusteeShip 12 with a meld [12,12,12] becomes 0.
                for (int i = 0; i < Player_3.Count; i++)
                {
                    for (int t = 0; t < Player_3[i].hand.Count; t++)
                    {
                        if (Player_3[i].hand[t] == TrusteeShip) { TrusteeShip = 0; break; }
                    }
                }
                // Nonzero money totals are shown for the first and second blocks only.
                if (TotalPlayer1MoneyQun != 0) { DXView.show(PlayerID, TotalPlayer1MoneyQun); }
                if (TotalPlayer2MoneyQun != 0) { DXView.show(PlayerID2, TotalPlayer2MoneyQun); }

                pNet.ReStartGame(SitID, PublicCards,
                    mGameStp_1,
                    mpositionID_1, 
                    mPlayerName_1, 
                    mSex_1, 
                    HandIcon_1, 
                    StrideList, 
                    Player_3, 
                    Player_1, 
                    Player_2, 
                    CardList3,
                    CardList, 
                    CardList2,
                    TrusteeShip,
                    WeiBian,
                TonghuaShuns,
                    Myr);
            
            // The waiting note is hidden after the game state has been restored.
            CloseWaitString();
        }

        public static void on_PAUSE_HAERT_BEAT()
        {
            GameObject Net = GameObject.Find("NetObject");
            Net pNet = Net.GetComponent<Net>();
            // Stops the heartbeat; OnGameMainManue calls this when the main menu opens.
            pNet.GoHeartBeat = false;
        }

        public static void on_RESUME_HAERT_BEAT()
        {
            GameObject Net = GameObject.Find("NetObject");
            Net pNet = Net.GetComponent<Net>();
            // The heartbeat counter is reset together with resuming, so counting starts from zero
            // in the room.
            pNet.GoHeartBeat = true;
            pNet.HeartBeat = 0;
        }

        public static void CleranUPHandCard()
        {
            Client.Instance().Stp_1Cards = null;
            Client.Instance().Stp_2Cards = null;
            Client.Instance().Stp_3Cards = null;
        }

        /// <summary>
        /// Closes the match tips before asking the server to join the given zone and room.
        /// </summary>
        public static void BeginMatchGame(int ZoonID, int RoomID)
        {
            MatchTips.Close();
            SeverSend.AskJoin(ZoonID,RoomID);
        }

        public static void GotoMatchGame(int ZoonID,int RoomID,int timeBef)
        {
            Instance().GoMatchRoomID = RoomID;
            Instance().GoMatchZoonID = ZoonID;
            MatchTips.Open(timeBef);
        }
        /// <summary>
        /// Stores a reference to the given array in the slot for the seat index HandMgr reports.
        /// Indexes other than 0, 1 and 2, or a missing "GamePlayMgr", store nothing.
        /// </summary>
        public void SetPlayerCardsByID(int id, int[] Cards)
        {
            GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
            if (GAMEUIroot)
            {
                HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                int Stp = HM.FindPlayerSpaceByID(id);
                switch (Stp)
                {
                    case 0: Stp_1Cards = Cards;
                        break;
                    case 1: Stp_2Cards = Cards;
                        break;
                    case 2: Stp_3Cards = Cards;
                        break;
                }
            }
        }

        /// <summary>
        /// Seats 0 and 1 return the stored arrays. Seat 2 is read fresh from CardSystem's
        /// mBaseCards and stored. Without a room, or for any other index, the result is null.
        /// </summary>
        public int[] GetPlayerCardsByStp(int Stp)
        {

            switch (Stp)
            {
                case 0: return Stp_1Cards;
                case 1: return Stp_2Cards;
                case 2:
                    GameObject GAMEUIroot = GameObject.Find("GamePlayMgr");
                    if (GAMEUIroot)
                    {
                        HandMgr HM = GAMEUIroot.GetComponent<HandMgr>();
                        GameObject cardSys = GAMEUIroot.transform.FindChild("CardSystem").gameObject;
                        CardSyste pCard = cardSys.GetComponent<CardSyste>();
                        Stp_3Cards = pCard.mBaseCards.ToArray();
                        return Stp_3Cards;
                    }
                    break;
                default: break;
            }

            return null;
        }

        /// <summary>
        /// Calls a method on the current Android activity through UnityPlayer. This works only on
        /// Android and needs that method on the activity.
        /// </summary>
        public static void AskContactList()
        {
            AndroidJavaClass UnityMainClaass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject pobj = UnityMainClaass.GetStatic<AndroidJavaObject>("currentActivity");
            pobj.Call("GetContactStr");
        }

        /// <summary>
        /// Asks the activity to open an SMS to the given number with a fixed share message.
        /// </summary>
        public static void SendTextToPhone(string _PhoneNumber)
        {
            AndroidJavaClass UnityMainClaass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject pobj = UnityMainClaass.GetStatic<AndroidJavaObject>("currentActivity");
            pobj.Call("SendSMSWithBody", _PhoneNumber, "我正在玩乐山贰柒拾，好玩、刺激，乐山人心中永恒的经典，快来一起玩吧！ http://share.example/download【游戏运营】");
        }

        /// <summary>
        /// The camera and gallery paths call the same activity method, told apart by the
        /// "takePhoto" and "takeSave" arguments.
        /// </summary>
        public static void OpenCarma()
        {
            AndroidJavaClass UnityMainClaass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject pobj = UnityMainClaass.GetStatic<AndroidJavaObject>("currentActivity");
            pobj.Call("TakePhoto", "takePhoto");
        }

        public static void OpenPhotoData()
        {
            AndroidJavaClass UnityMainClaass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject pobj = UnityMainClaass.GetStatic<AndroidJavaObject>("currentActivity");
            pobj.Call("TakePhoto", "takeSave");
        }

        /// <summary>
        /// With no avatar file name chosen, the avatar view closes and nothing is uploaded.
        /// Otherwise the file at AveterFilePath is opened for reading and the stream, the name and
        /// the upload address are handed to ImageUpLode.
        /// </summary>
        public static void UploadeImage()
        {
            if (Client.Instance().AveterFileName == string.Empty)
            {
                MyAcatarView.CloseInfo();
                return;
            }
            string Url = "http://upload.example/servlet/UploadFile?uploaddir=avatar";
            ImageUpLode Uploader = new ImageUpLode();
            string FileName = Client.Instance().AveterFileName;
            FileInfo pFileInfo = new FileInfo(Client.Instance().AveterFilePath);
            Uploader.BegineSend(Url, pFileInfo.OpenRead(), Client.Instance().AveterFileName);
        }

        /// <summary>
        /// Sends the feedback text through the Net component on "NetObject", which must exist.
        /// </summary>
        public static void SendFeedback(string FeedBackString)
        {
            GameObject Net = GameObject.Find("NetObject");
            Net pNet = Net.GetComponent<Net>();
            pNet.PostFeedBack(FeedBackString);
        }
    }
}
