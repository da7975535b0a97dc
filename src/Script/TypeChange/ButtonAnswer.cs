/*
 * Handles button and dialog callbacks for login, registration, password reset, match sign-up,
 * table actions, reconnection and settings. Handlers are reached by name: OnChooseButton is wired
 * into BaseButtonMessager components by OnClickNetChooseButton, and nullFun, sinUpMatch,
 * quiteMatch, NoFun and CofBackToMain are handed to TipsModel dialogs. Most handlers find their
 * widgets by scene object name with GameObject.Find and FindChild, so they depend on that
 * hierarchy. State is shared outside the class, chiefly on Message.Client.Instance() and
 * HandMgr.ifNeedToClean, which ReOpenWithOutReady sets and OnReady reads to pick its path.
 */
using UnityEngine;
using System.Collections.Generic;


public class ButtonAnswer : MonoBehaviour 
{

//---------------------------------------------------------------
    void GotoShop(int Type)
    {
        // Type becomes the item category of the shop jump, with a fixed item ID of 10000.
        Jump.JumpToPage(new JumpEvent { PageEnum = PageEnum.PAGE_SHOP, ItemID = 10000, ItemType = Type });
      
    }



    /// <summary>
    /// Reads the account from ForGet_/forget_password/forget_password_frame/User_Name and requests
    /// a reset SMS code only after it passes the mobile-number check; OnChangePassWorld reads the
    /// same field.
    /// </summary>
    void OnSatartTextIdf_F()
    {
         
       
        GameObject mUIObj = GameObject.Find("ForGet_");
        if (!mUIObj)
        {
            NGUIDebug.Log("没有相关控件 请检查");
            return;
        }
        GameObject obj = mUIObj.transform.FindChild("forget_password").gameObject;
        GameObject obja = obj.transform.FindChild("forget_password_frame").gameObject;
        GameObject objAcc = obja.transform.FindChild("User_Name").gameObject;
        UIInput mInputAcc = objAcc.GetComponent<UIInput>();
        string mAcc = mInputAcc.value;

        if (!CommonSupport.PhoneRegex.IsMobilePhone(mAcc))
        {
            TipsModel.Inst.BoxAdd("请输入一个合法手机号\n 请重新输入");
            return;
        }
        Message.Client.StartATextCodeIDf(TextType.OnForgetPassword, mAcc);//获取验证码

    }



    /// <summary>
    /// Same flow for registration, reading InputAcc on page register_2 of registerUI; without
    /// registerUI nothing happens.
    /// </summary>
    void OnSatartTextIdf_R()
    {


        GameObject mUIObj = GameObject.Find("registerUI");
        if (mUIObj)
        {
            GameObject obj = mUIObj.transform.FindChild("pattern").gameObject;

            GameObject mPage = obj.transform.FindChild("register_" + 2).gameObject;

            GameObject objAcc = mPage.transform.FindChild("InputAcc").gameObject;
            UIInput mInputAcc = objAcc.GetComponent<UIInput>();
            string mAcc = mInputAcc.value;

            if (!CommonSupport.PhoneRegex.IsMobilePhone(mAcc))
            {
                TipsModel.Inst.BoxAdd("请输入一个合法手机号\n 请重新输入");
                return;
            }

            Message.Client.StartATextCodeIDf(TextType.OnRegister, mAcc);//获取验证码
        }

    }




//---------------------------------------------------------------
    void PrizeClose()
    {
        // When a phone number is needed and Input3 exists, an invalid number writes a red hint
        // into PrizeLable/Tips and returns with BSTK1 still open, while a valid one is submitted;
        // if Input3 is missing, mHavePrize is set instead.
        GameObject mUIObj = GameObject.Find("BSTK1");

        MatchPrize mCom = mUIObj.GetComponent<MatchPrize>();

        if (mCom.ISNeedPhoneNumber)
        {
            GameObject obj1 = GameObject.Find("PrizeLable");


            Transform mPhoneInput = obj1.transform.FindChild("Input3");
            if (mPhoneInput != null)
            {
                GameObject obj = mPhoneInput.gameObject;

                UIInput muiInput = obj.GetComponent<UIInput>();
                string mPhoneEvlua = muiInput.value;


                if (!CommonSupport.PhoneRegex.IsMobilePhone(mPhoneEvlua))
                {
                    GameObject obja = mUIObj.transform.FindChild("PrizeLable").gameObject;
                    GameObject objb = obja.transform.FindChild("Tips").gameObject;
                    objb.GetComponent<UILabel>().text = "[e51717]请输入一个合法的手机号[-]";
                    return;
                }

                Message.SeverSend.send_CP_SUBMIT_PHONE(mPhoneEvlua);

            }
            else
                mCom.mHavePrize = true;
        }



        // Destroy takes effect at the end of the frame, so mCom can still be read below for the
        // success tip.
        Object.Destroy(mUIObj);
        Message.Client.changeState(Message.ClientState.OnGameMainManue);
        if (mCom.ISNeedPhoneNumber)
        {
            TipsModel.Inst.BoxAdd("您的获奖信息已成功发送");
        }
    }



    void CloseMatchTips()
    {
        MatchTips.Close(); //关闭
    }

    void ColseMatchRoom()
    {
        MatchVeiew.CloseMatchUI();//关闭
    }

    void nullFun()
    { }


    void OnclickStartMatch()
    { //进入比赛
        Message.Client.GotoMatchGame(Message.Client.Instance().MatchZoonID, Message.Client.Instance().MatchRoomID, 10);
    }

    /// <summary>
    /// Reached from the SinupRoom dialog; signs up for the zone and room held in MatchZoonID and
    /// MatchRoomID.
    /// </summary>
    void sinUpMatch()
    {
        // 报名比赛 
        Message.SeverSend.Send_CP_SIGNUP(Message.Client.Instance().MatchZoonID,Message.Client.Instance().MatchRoomID);
    }

    /// <summary>
    /// Reached from the CanleMatchRoom dialog; cancels the sign-up for the same zone and room.
    /// </summary>
    void quiteMatch()
    {
        //取消报名比赛
        Message.SeverSend.Send_CP_SIGNUP_CANCEL(Message.Client.Instance().MatchZoonID, Message.Client.Instance().MatchRoomID);
    }



    void SinupRoom()
    {
        MatchVeiew mCom = MatchVeiew.GetCom();
        if (mCom != null)
        {
            // The prompt shows the fee mInfo.Cast with its money type name; nullFun and sinUpMatch
            // are passed after the labels 取消 and 报名, so the request is sent only from the dialog,
            // not by this click.
            TipsModel.Inst.ButtonBoxAdd("是否花费" + mCom.mInfo.Cast + STTTools.GetMoneyType((int)mCom.mInfo.CastType) + "报名该场比赛", "取消", "报名",
                                                        new TipsModel.TipEventButton(nullFun),
                                                        new TipsModel.TipEventButton(sinUpMatch),
                                                        true
                                                        );
        }        
    }



    void CanleMatchRoom()
    {
        //取消报名
        MatchVeiew mCom = MatchVeiew.GetCom();
        if (mCom != null)
        {
            TipsModel.Inst.ButtonBoxAdd("是否确认取消该场比赛报名", "取消", "确定",
                                                        new TipsModel.TipEventButton(nullFun),
                                                        new TipsModel.TipEventButton(quiteMatch),
                                                        true
                                                        );
        }
    }

    void joinMatchRoom()
    {
        //JoinMatch
        MatchTips.Close();
        // Uses GoMatchZoonID and GoMatchRoomID, which are separate from the MatchZoonID and
        // MatchRoomID used for sign-up, then sends a room quit.
        Message.Client.BeginMatchGame(Message.Client.Instance().GoMatchZoonID, Message.Client.Instance().GoMatchRoomID);//开始比赛
        Message.SeverSend.Send_CP_QuitRoom();
    }



    //-----------------------------------------------------

    void EscGame()
    {
        Application.Quit();
    }

    void CloseEscUI()
    {
        EscSystem.CloseEscUI();
    }

    void CloseUpShop()
    {
        GameObject mNote = GameObject.Find("TK");
        if (mNote)
        {
            STTTools.SetIsVisible(mNote, false);
        }
    }
    
    void Buy()
    {

        ShopVeiw.BuyPickItem();

    }


    void BackToMainPage()
    {
        GameObject mUIObj = GameObject.Find("Mall");
        if (mUIObj != null)
        {
            // The Mall object is released through HK_ResManager rather than destroyed here.
            HK_ResManager.UnLoadeRes(mUIObj);
        }
    }



    void BackToList()
    {
        announcementSystem.S_BackToList();
    }


    void QuitAnnouncementSystem()
    {
        GameObject mSUM = GameObject.Find("Gonggao_Plan");
        if (mSUM)
        {
            Object.Destroy(mSUM);
        }

    }







    /// <summary>
    /// Sends the request and removes the button named AddFriendBut plus the ID, e.g.
    /// AddFriendBut42, then scans the three seats in mpositionID for this player.
    /// </summary>
    void AddFriend(int PlayerID)
    {
        FriendModel.mInst.AddFriend(PlayerID);
        GameObject mInst = GameObject.Find("AddFriendBut" + PlayerID);
        Object.Destroy(mInst);
        for (int mW = 0; mW < 3; mW++)
        {
            if (Message.Client.Instance().mpositionID[mW] == PlayerID)
            {
                string ma = "您已向" + Message.Client.Instance().mPlayerName[mW] + "发送好友请求";

            }

        }
    }

    /// <summary>
    /// PlayerStp is 1-based: seat 1 reads index 0 of mPlayerBool and is passed to
    /// FindPlayerIDBYSpace as 0.
    /// </summary>
    void ChickPlayer(int PlayerStp)
    {
        GameObject mGamePlayMgr = GameObject.Find("GamePlayMgr"); //玩家找自己的 位置  看改未有要请求消息

        if (mGamePlayMgr)
        {

            HandMgr mHandMgr = mGamePlayMgr.GetComponent<HandMgr>();
            int mPlayerID = mHandMgr.FindPlayerIDBYSpace(PlayerStp - 1);


            // While the seat flag is true a click requests the player's info and clears the flag
            // right away, so the next click takes the else branch and shows the panel.
            if (Message.Client.Instance().mPlayerBool[PlayerStp - 1] == true)
            {
                Message.SeverSend.Send_CP_USR_INFO(new byte[0], mPlayerID);//消息来了后置位为false
                Message.Client.Instance().mPlayerBool[PlayerStp - 1] = false;
            }
            else
            {
                GameObject mCamera = GameObject.Find("Camera");
                GameObject mRoot = GameObject.Find("RootofALLUI");
                Transform mGameMgr = mCamera.transform.FindChild("GamePlayMgr");
                GameObject mingeMgr = mGameMgr.gameObject;
                GameObject Plk = mingeMgr.transform.FindChild("PlayerInfo").gameObject;

                // The panel follows the player's index in mpositionID, not PlayerStp: an ID found
                // at index 2 activates PlayerInfo/Player3.
                for (int i = 0; i < Message.Client.Instance().mpositionID.Length; i++)
                {
                    if (mPlayerID == Message.Client.Instance().mpositionID[i])
                    {
                        GameObject objac = Plk.transform.FindChild("Player" + (i + 1)).gameObject;
                        objac.SetActive(true);
                        break;
                    }

                }
            }
        }


    }


    ///////////////断线重连使用
    void ReOpenWithOutReady()
    {
        // Reconnect path without readying: removes a leftover settlement screen, hides
        // cancel_hosting, clears IsinTRUSTEESHIP, then rebuilds cards and room state.
        string Handstr = "cancle_hosting";
        GameObject mjiesuan = GameObject.Find("jiesuanbeijing");
        if (mjiesuan)
        {
            // DestroyImmediate removes the object at once instead of at frame end.
            Object.DestroyImmediate(mjiesuan);
        }
        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        Transform TuoguanStar = GameMgr.transform.FindChild(Handstr);
        HandMgr mCom = GameMgr.GetComponent<HandMgr>();
        // With this flag set, the next OnReady goes to ReOpenReady instead of asking to begin.
        mCom.ifNeedToClean = true;
        Message.Client.Instance().IsinTRUSTEESHIP = false;
        if (TuoguanStar != null)
        {
            GameObject objQ = TuoguanStar.gameObject;
            STTTools.SetIsVisible(objQ, false);
        }

        CardSyste.RePareALLCard();
        RoomReadySys.GetInRoom();

    }

    /// <summary>
    /// The reconnect state is entered only when GamePlayMgr exists, but the player flags are reset
    /// and ReAdd is called either way; NetObject must exist.
    /// </summary>
    void ReOpenReady()
    {
        GameObject mgameObj = GameObject.Find("GamePlayMgr");
        if (mgameObj)
        {
            HandMgr mCom = mgameObj.GetComponent<HandMgr>();
            Message.Client.changeState(Message.ClientState.OnGameSecene_Reconect);
        }
        Message.Client.Instance().InitPlayerBool();
        GameObject mNetObj = GameObject.Find("NetObject");
        Message.Net mCom1 = mNetObj.GetComponent<Message.Net>();
        mCom1.ReAdd(0.5f, true);
    }


    void CheckIn()
    {
        Message.SeverSend.Send_CP_USR_CHECKIN(Message.Client.Instance().SelfInfo.accId);
    }



    void CloseCheckIn()
    {
        Message.Client.CloseCheckIn();
    }


    void OnTuoguan()
    {
        // Hosting is requested only when the client allows it; OutTuoguan sends its cancel
        // unconditionally.
        if (Message.Client.Instance().IsOpenTrusteeship)
        {
            Message.SeverSend.Send_CP_InTuoguan();
        }


    }



    void OutTuoguan()
    {
        Message.SeverSend.Send_CP_OutTuoguan();

    }




    void OnBackLogin()
    {
        Message.Client.changeState(Message.ClientState.OnLogin);
    }

    void NoFun()
    {
        //点击不返回主界面
    }

    void CofBackToMain()
    {
        Message.SeverSend.Send_CP_QuitRoom();
        Message.Client.changeState(Message.ClientState.OnGameMainManue);
    }


    /// <summary>
    /// During a game a penalty warning must be confirmed: 是 runs CofBackToMain, which quits the
    /// room and returns like the else branch, and 否 runs NoFun, which does nothing.
    /// </summary>
    void OnBackToMain()
    {
        if (Message.Client.Instance().State == Message.ClientState.OnGamming)
        {
            //弹出扣钱 提醒

            TipsModel.Inst.ButtonBoxAdd("游戏中\n强行退出将被扣除一定数量的资金",
                                                            "否",
                                                            "是",
                                                            new TipsModel.TipEventButton(NoFun),
                                                            new TipsModel.TipEventButton(CofBackToMain),
                                                            true
                                                        );
        }
        else
        {
            Message.SeverSend.Send_CP_QuitRoom();
            Message.Client.changeState(Message.ClientState.OnGameMainManue);
        }
    }




	void OnCloseNetChoose()
	{
         GameObject obj = GameObject.Find("LogIn");
		 NetInit mInit = GameObject.Find("GameBase").GetComponent<NetInit>();
        if (obj)
        {
            GameObject LogIn = obj.transform.FindChild("IPchoose").gameObject;
            GameObject OtherChoose = LogIn.transform.FindChild("OtherChoose").gameObject;
            STTTools.SetIsVisible(OtherChoose, false); 
        }
	}


    /// <summary>
    /// Toggles the OtherChoose list. On opening, the current network type is dropped from the four
    /// types, the rest fill labels Name0 to Name2, and each label's BaseButtonMessager, added if
    /// missing, is set to call OnChooseButton.
    /// </summary>
    void OnClickNetChooseButton()
    {
		string mPath = "Name";
        GameObject obj = GameObject.Find("LogIn");
		 NetInit mInit = GameObject.Find("GameBase").GetComponent<NetInit>();
        if (obj)
        {
            GameObject LogIn = obj.transform.FindChild("IPchoose").gameObject;
            GameObject OtherChoose = LogIn.transform.FindChild("OtherChoose").gameObject;
			if(!OtherChoose.activeSelf)
			{
            	STTTools.SetIsVisible(OtherChoose, true); 
				List<IPType> mType = new List<IPType>();
				mType.Add(IPType.dianxing);
				mType.Add(IPType.liantong);
				mType.Add(IPType.yidong);
				mType.Add(IPType.ceshi);

				// The four types are distinct, so at most one is removed; if the current type is
				// not among them, four remain and only the first three are shown.
				for(int mStp=0;mStp<mType.Count;mStp++)
				{
					if(mInit.mChooseIPtype == mType[mStp])
					{
						mType.Remove(mInit.mChooseIPtype);	
					}
				}


				for(int mWhile = 0;mWhile<3;mWhile++)
				{
					GameObject objAcc = OtherChoose.transform.FindChild(mPath+mWhile).gameObject;
				    UILabel mLable = objAcc.GetComponent<UILabel>();
					mLable.text = NetInit.FindNetChooseName(mType[mWhile]);

					BaseButtonMessager mCom = objAcc.GetComponent<BaseButtonMessager>();
					if (mCom == null) { mCom = objAcc.gameObject.AddComponent<BaseButtonMessager>(); }
					mCom.SendFunName = "OnChooseButton";
					// The value sent is the enum value plus one; if a type's value were 2, the
					// button sends 3 and OnChooseButton subtracts 1 to get 2 back.
					mCom.interVaule = (int)(mType[mWhile])+1;
						
				}

				GameObject objMain = OtherChoose.transform.FindChild("NameMain").gameObject;
				UILabel mMainLable = objMain.GetComponent<UILabel>();
				mMainLable.text =  NetInit.FindNetChooseName(mInit.mChooseIPtype);
			}
			else
			{
				 STTTools.SetIsVisible(OtherChoose, false); 
                
			}

        }
    }


	/// <summary>
	/// Closes the list, stores the chosen type, applies it with ChangeIPAdd and shows its name in
	/// IPchoose/Name.
	/// </summary>
	void OnChooseButton(int EType)
	{

        GameObject obj = GameObject.Find("LogIn");
		 NetInit mInit = GameObject.Find("GameBase").GetComponent<NetInit>();
        if (obj)
        {
            GameObject LogIn = obj.transform.FindChild("IPchoose").gameObject;
            GameObject OtherChoose = LogIn.transform.FindChild("OtherChoose").gameObject;
			STTTools.SetIsVisible(OtherChoose,false);
			mInit.mChooseIPtype = (IPType)(EType-1);
			mInit.ChangeIPAdd();
			
			
			
			GameObject objMain = LogIn.transform.FindChild("Name").gameObject;
			UILabel mMainLable = objMain.GetComponent<UILabel>();
			mMainLable.text =  NetInit.FindNetChooseName(mInit.mChooseIPtype);
        }
         
	} 




    /// <summary>
    /// Enters the reconnect state, asks the server to begin, and reinitialises HandMgr when the
    /// table manager exists.
    /// </summary>
    void RestartGAME()
    {
        Message.Client.changeState(Message.ClientState.OnGameSecene_Reconect);
        Message.SeverSend.AskBegin();

        GameObject mGameMan = GameObject.Find("GamePlayMgr");
        if (mGameMan)
        {
            HandMgr mCom = mGameMan.GetComponent<HandMgr>();
            mCom.Init();
        }
    } 


    //-----------------------








    void OnGameOpen()
    {
        // Each call advances NetInit.preLoadStep by one, if GameBase exists.
        GameObject mGameBase = GameObject.Find("GameBase");
        if(mGameBase)
        {
            NetInit mInit = mGameBase.GetComponent<NetInit>();
            mInit.preLoadStep++;
        }
    }


    /// <summary>
    /// Normal case asks to begin, shows self as ready and marks slot 0 of RoomReadySys.mIsReady;
    /// after ReOpenWithOutReady set ifNeedToClean, the click runs ReOpenReady instead.
    /// </summary>
    void OnReady()
    {

        GameObject mGamePlayMgr = GameObject.Find("GamePlayMgr");

        if (mGamePlayMgr)
        {

            HandMgr mHandMgr = mGamePlayMgr.GetComponent<HandMgr>();
            if (!mHandMgr.ifNeedToClean)
            {
                Message.SeverSend.AskBegin();
                RoomReadySys.SelfInReady();
                RoomReadySys.mIsReady[0] = true;
            }
            else
            {
                ReOpenReady();
            }

        }

    }







    void chi()
    {

        Debug.Log("按下吃牌按钮");
        ChiPaiSystem.CreatChiPaiSystem(Message.Client.Instance().mChiPai_Data);
    }


    /// <summary>
    /// Sets bIsOnduipai and clears bCanPutCard, resets and hides the action buttons and runs the
    /// card step check before sending pair; the buttons are hidden again after the send.
    /// </summary>
    void peng()
    {
        CardSyste mCom=GameObject.Find("CardSystem").GetComponent<CardSyste>();
        mCom.bIsOnduipai = true;
        mCom.bCanPutCard = false;

        Message.Client.Instance().ReSetActButton();
        Message.Client.Instance().HideActButton();
        mCom.OnRePaceCard_StpCheck();
        Message.SeverSend.pair();
        Message.Client.Instance().HideActButton();

    }

    void DeletChiSystem()
    {
        ChiPaiSystem.DelChiPaiSystem();
    }


    /// <summary>
    /// Plays the pass sound for the player's sex, sends Pass, removes the chi selection UI and
    /// resets the buttons; duiguo only sends Pass and chiguo only removes the chi UI.
    /// </summary>
    void guo()
    {
        SoundEffect.PlaySoundEffect(new SoundSet { Sex = Message.Client.Instance().SelfInfo.sex, State = ACTSoundType.Pass, Type = SoundType.type_1 });
        Message.SeverSend.Pass();
        ChiPaiSystem.DelChiPaiSystem();

        Message.Client.Instance().ReSetActButton();
        Message.Client.Instance().HideActButton();
    }

    void chiguo()
    {
        ChiPaiSystem.DelChiPaiSystem();
    }


    void duiguo()
    {
        Message.SeverSend.Pass();
    }


    void hu()
    {
        Message.SeverSend.win();

    }

    /// <summary>
    /// ID goes to the active ChiPaiSystem, which GetChiPaiSystem must return.
    /// </summary>
    void chooseBaipai(int ID)
    {
        ChiPaiSystem.GetChiPaiSystem().chooseBaiPai(ID); 
    }


    void chooseChipai(int ID)
    {

        ChiPaiSystem.GetChiPaiSystem().chooseChiPai(ID);
    }


    //------------------------------

    void Register()
    {

        // Resets the SMS-code state for registration before switching screens; OnForgetPassworld
        // does the same for password reset.
        Message.Client.InitTextCodeVaule(TextType.OnRegister);
        Message.Client.changeState(Message.ClientState.OnRegister);
    }

    void OnForgetPassworld()
    {
        Message.Client.InitTextCodeVaule(TextType.OnForgetPassword);
        Message.Client.changeState(Message.ClientState.Onforget);
    }


    void OnChangePassWorld()
    {
        GameObject mUIObj = GameObject.Find("ForGet_");
        if (!mUIObj)
        {
            NGUIDebug.Log("没有相关控件 请检查");
            return;
        }
        GameObject obj = mUIObj.transform.FindChild("forget_password").gameObject;
        GameObject obja = obj.transform.FindChild("forget_password_frame").gameObject;


        GameObject objAcc = obja.transform.FindChild("User_Name").gameObject;
        GameObject objPassWorld1 = obja.transform.FindChild("new_password").gameObject;
        GameObject objPassWorld2 = obja.transform.FindChild("confirm_new_password").gameObject;
        GameObject objPtext= obja.transform.FindChild("Text").gameObject;



        UIInput mInputAcc = objAcc.GetComponent<UIInput>();
        UIInput mInputPwd1 = objPassWorld1.GetComponent<UIInput>();
        UIInput mInputPwd2 = objPassWorld2.GetComponent<UIInput>();
        UIInput mInputText = objPtext.GetComponent<UIInput>();


        string mPassWorld1 = mInputPwd1.value;
        string mPassWorld2 = mInputPwd2.value;
        string mAcc = mInputAcc.value;
        string mTextCode = mInputText.value;


        // Checks stop at the first failure: code length equals Textbit, CheckTextState for this
        // account, password length 6 to 16 (5 characters fails), then both entries equal.
        if (mTextCode.Length != Message.Client.Textbit)
        {
            TipsModel.Inst.BoxAdd("未输入验证码\n如号码为本机会自动填写");
            return;
        }
        if (!Message.Client.CheckTextState(TextType.OnForgetPassword, mAcc))
        {
            return;
        }
        if (mPassWorld1.Length<6||mPassWorld1.Length>16)
        {
            TipsModel.Inst.BoxAdd("密码长度不符\n 请重新输入（6-16位）");
            return;
        }
        if (mPassWorld1 != mPassWorld2)
        {
            TipsModel.Inst.BoxAdd("两次密码不同\n 请重新输入");
            return;
        }



        // Both password arguments are the MD5 of the first new-password field, which equals the
        // second after the check above.
        if (mAcc != string.Empty && mPassWorld1 != string.Empty && mPassWorld1 != string.Empty && mPassWorld2 != string.Empty && mPassWorld1 == mPassWorld2)
        {
            Message.SeverSend.Send_CP_CHG_PWD(mAcc, MD5Mod.ChangeToMD5(mPassWorld1), MD5Mod.ChangeToMD5(mPassWorld1));
        }


    }




    void OnClikLogin()
    {

        GameObject mUILogin = GameObject.Find("LogIn");

        if (mUILogin)
        {
            GameObject objAcc = mUILogin.transform.FindChild("InputAcc").gameObject;
            GameObject objPassWorld = mUILogin.transform.FindChild("InputPassWorld").gameObject;

            UIInput mInputAcc = objAcc.GetComponent<UIInput>();
            UIInput mInputPasword = objPassWorld.GetComponent<UIInput>();

            string mAcc = mInputAcc.value;
            string mPassword = mInputPasword.value;
            Debug.Log("账户" + mAcc);

            // Nothing is sent when either field is empty.
            if (mAcc != string.Empty && mPassword != string.Empty)
            {

                Message.Client.Instance().Account = mAcc;
                // 记住的密码存的是 MD5, 不再算一次
                if (mPassword.Length != 32 || mPassword != PlayerPrefs.GetString("PlayerPassWord")) { mPassword = MD5Mod.ChangeToMD5(mPassword); }
                // Example: a typed abc123 has 6 characters and is hashed; a 32-character value
                // equal to the saved PlayerPassWord is sent unchanged.
                Message.Client.Instance().PassWorld = mPassword;
                Message.SeverSend.Login(mAcc, mPassword);
            }
        }



    }


    void OnClikRegisterInput()
    {
        GameObject mUIObj = GameObject.Find("registerUI");
        if (mUIObj)
        {

            GameObject obj = mUIObj.transform.FindChild("pattern").gameObject;
            GameObject mPage = obj.transform.FindChild("register_" + 2).gameObject;

            GameObject objAcc = mPage.transform.FindChild("InputAcc").gameObject;
            GameObject objPassWorld = mPage.transform.FindChild("InputPassWorld").gameObject;
            GameObject objPassWorldq = mPage.transform.FindChild("inputbox_confirm_password").gameObject;
            GameObject objInviter = mPage.transform.FindChild("inputbox_Tuiguang").gameObject;
            GameObject objTextInput = mPage.transform.FindChild("inputbox_Text").gameObject;

            GameObject objNicheng = mPage.transform.FindChild("InputName").gameObject;


            UIInput mInputAcc = objAcc.GetComponent<UIInput>();
            UIInput mInputPasword = objPassWorld.GetComponent<UIInput>();
            UIInput mInputPaswordq = objPassWorldq.GetComponent<UIInput>();
            UIInput mInputInviter = objInviter.GetComponent<UIInput>();
            UIInput mTextInput = objTextInput.GetComponent<UIInput>();
            
            UIInput mnichengInput = objNicheng.GetComponent<UIInput>();

            string mAcc = mInputAcc.value;
            string mPassword = mInputPasword.value;
            string mPasswordq = mInputPaswordq.value;
            string mInputCodeup = mInputInviter.value;
            string mTextInputVal = mTextInput.value;



            // An empty inviter field becomes 0.
            if (mInputCodeup == string.Empty)
            {
                mInputCodeup = "0";
            }

            Debug.Log("账户" + mAcc);

                    // Checks stop at the first failure: nickname present and not caught by
                    // CheckKeyword_Bool, SMS code length and state, mobile-number account,
                    // password length 6 to 16, matching confirmation.
                    if (mnichengInput.value.Length > 0)
                    {
                        if (!Keyword.CheckKeyword_Bool(mnichengInput.value))
                        {

                        }
                        else
                        {
                            TipsModel.Inst.BoxAdd("昵称非法\n请修改");
                            return;
                        }
                    }
                    else
                    {
                        TipsModel.Inst.BoxAdd("请输入昵称");
                        return;
                    }

                    if (mTextInputVal.Length != Message.Client.Textbit)
                    {
                        TipsModel.Inst.BoxAdd("未输入验证码\n如号码为本机会自动填写");
                        return;
                    }
                    if (!Message.Client.CheckTextState(TextType.OnRegister, mAcc))
                    {
                        return;
                    }


                    if (!CommonSupport.PhoneRegex.IsMobilePhone(mAcc))
                    {
                        TipsModel.Inst.BoxAdd("请输入一个合法手机号\n 请重新输入");
                        return;
                    }

                    if (mPassword.Length<6||mPassword.Length>16)
                    {
                        TipsModel.Inst.BoxAdd("密码长度不符\n 请重新输入（6-16位）");
                        return;
                    }
           
                    if (mPassword != mPasswordq  )
                    {
                        TipsModel.Inst.BoxAdd("两次密码不同\n 请重新输入");
                        return;
                    }


                    // inputstr keeps the raw inviter text; a phone number becomes 0, and text
                    // int.TryParse rejects also yields 0, so 12345 gives 12345 but abc gives 0.
                    string inputstr = mInputCodeup;
                    if (CommonSupport.PhoneRegex.IsMobilePhone(mInputCodeup))
                    {
                        mInputCodeup = "0";
                    }
                    int mTuiguang;
                    int.TryParse(mInputCodeup, out mTuiguang);
                    // The password is sent as MD5, and the account is also passed as the phone
                    // number.
                    Message.SeverSend.Register(mAcc, MD5Mod.ChangeToMD5(mPassword), mnichengInput.value, 0, null, "user@mail.example", mAcc, mTuiguang, inputstr);


        }

    }

    //------------

    void OnChickPhoneText()
    {

    }



    void OnClikRegisterReady()
    {
        Message.Client.changeState(Message.ClientState.OnLogin);
    }


    //---------------------

    void OnQuitSetting()
    {
        GameObject obj = GameObject.Find("SetUI");

        if (obj)
        {
            Object.Destroy(obj);
        }
    }

    /// <summary>
    /// Returns to login and relinks through the network component; NetObject must exist.
    /// </summary>
    void QuitAccountClick()
    {
        Message.Client.changeState(Message.ClientState.OnLogin);
        GameObject mNetObj = GameObject.Find("NetObject");
        Message.Net mCom1 = mNetObj.GetComponent<Message.Net>();

        mCom1.ReLink();
    }

    void FeedbackClick()
    {
        GameObject obj = GameObject.Find("SetUI");
        GameObject obj_Sub = obj.transform.FindChild("FeedbackView").gameObject;
        // FeedbackView is shown by moving it to its parent's origin, while SetAssView below is
        // activated instead.
        obj_Sub.transform.localPosition = new Vector3();
    }

    void SetAssClick()
    {
        GameObject obj = GameObject.Find("SetUI");
        GameObject obj_Sub = obj.transform.FindChild("SetAssView").gameObject;
        obj_Sub.SetActive(true);
    }

}
