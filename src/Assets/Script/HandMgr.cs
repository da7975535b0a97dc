/*
 * Maps player IDs to three on-screen seats and builds card widgets under the seat anchors. Init
 * caches the seat, hand, action and played-card objects under "GamePlayMgr". The card and position
 * methods index those arrays, so Init must run first. GetPlayerRoomStepByIDandStp turns a player's
 * server position into a seat index relative to the local player, and records it in positionState
 * and positionID, which FindPlayerSpaceByID later searches. The add and remove methods mirror seat
 * data into the per-player arrays of Message.Client.Instance(), using the same seat index, and
 * ReAddPlayerInfo replays those arrays to rebuild the seats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Message;

public class HandMgr : MonoBehaviour
{
    public const int PlayerPointLFlag = 1;
    public const int PlyePointLFlag = 0;
    /// <summary>
    /// Number of seats; it sizes every per-seat array in this class and bounds its seat loops.
    /// </summary>
    public const int Maxplayer = 3;
    public const int PlayerHandUISpace = 2;

    /// <summary>
    /// Number of "Panel N" rows that OnReactionCard searches for a free row.
    /// </summary>
    public const int MaxReactionCardSpace = 7;
    public const int MaxLineCount = 4;

    public const string HandUI_R = "Hand_Right";
    public const string HandUI_L = "Hand_Left";

    public const string HandUIName = "HandUI";
    public const string HandUINromalIcon = "avatar";
    public const string HandUIInPutIcon = "countdown_bg";
    /// <summary>
    /// Prefix joined with the 1-based seat number, so seat 0 is found as "PLayerHandPoint_1".
    /// </summary>
    public const string HDPoint = "PLayerHandPoint_";
    /// <summary>
    /// Set by Init to the "GamePlayMgr" object, under which all per-seat anchors are found.
    /// </summary>
    GameObject MainRoot = null;

    [HideInInspector]
    public bool ifNeedToClean = false;
    float time;
    /// <summary>
    /// Init fills this array and the next two with the same seat object; getHandSpace reads this
    /// one, and getHandSpaceObj reads playpoint.
    /// </summary>
    GameObject[] playerComePoint = new GameObject[Maxplayer];
    GameObject[] playerPoint = new GameObject[Maxplayer];
    GameObject[] playpoint = new GameObject[Maxplayer];
    /// <summary>
    /// "PlayerCard_N" roots, each holding "N_line" rows of slots named from "0", filled by
    /// OnPlayeredCard.
    /// </summary>
    GameObject[] HandCard = new GameObject[Maxplayer];

    /// <summary>
    /// Every card that OnCardGotoList creates is appended here.
    /// </summary>
    public List<GameObject> CardArray = new List<GameObject>();

    /// <summary>
    /// "PlayerActPoint_N" roots, each holding rows "Panel 1" to "Panel 7" with slots named from
    /// "1", filled by OnReactionCard.
    /// </summary>
    GameObject[] MainGotoList = new GameObject[Maxplayer];
    /// <summary>
    /// "PlayerPlayedPoint_N" roots whose children "1" to "14" are handed out in turn by
    /// getEmpListSys.
    /// </summary>
    GameObject[] MainPlayedPoint = new GameObject[Maxplayer];
    /// <summary>
    /// Per-seat count of played-card slots used so far; getEmpListSys wraps it back after 14.
    /// </summary>
    public int[] PlayedCard = new int[Maxplayer];
    /// <summary>
    /// 1 marks a seat as taken. It is set by GetPlayerRoomStepByIDandStp and cleared by the remove
    /// methods.
    /// </summary>
    int[] positionState = new int[Maxplayer];
    /// <summary>
    /// Player ID held by each seat, with 0 meaning empty. It is the table FindPlayerSpaceByID
    /// searches.
    /// </summary>
    int[] positionID = new int[Maxplayer];
    int[] positionData = new int[Maxplayer];

    void Start()
    {
        // OnDestroy removes this handler, so the event does not reach a destroyed component.
        EventGame.Inst.AddEvent(EventName.ChatButtonTypeUpdate, UpdateRoomInfo);
        // The array is public and so serialized; reallocating it here drops any inspector values
        // and starts every seat's played-card count at 0.
        PlayedCard = new int[Maxplayer];
	}

    /// <summary>
    /// Hides the avatar, icon, nickname and match-point widgets on all three seats. Each FindChild
    /// must succeed, because a missing child returns null and .gameObject then throws.
    /// </summary>
    public void Close()
    {
        GameObject GameMgr = GameObject.Find("GamePlayMgr");

        for (int i = 0; i < Maxplayer; i++)
        {
            GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (i + 1)).gameObject;
            GameObject handUI = PlayerInfoPoint.transform.FindChild(HandUINromalIcon).gameObject;
            GameObject handIcon = PlayerInfoPoint.transform.FindChild("Icon").gameObject;
            GameObject handName = PlayerInfoPoint.transform.FindChild("nickname").gameObject;
            GameObject MatchPointNumber = PlayerInfoPoint.transform.FindChild("MatchPoint_Number").gameObject;
            GameObject MatchPointPic = PlayerInfoPoint.transform.FindChild("MatchPoint_Pic").gameObject;

            STTTools.SetIsVisible(handUI, false);
            STTTools.SetIsVisible(handIcon, false);
            STTTools.SetIsVisible(handName, false);

            STTTools.SetIsVisible(MatchPointNumber, false);
            STTTools.SetIsVisible(MatchPointPic, false);
        }
    }

    /// <summary>
    /// Shows the avatar, icon and nickname of all three seats again; the match-point widgets hidden
    /// by Close stay hidden until SetPlayerPoint shows them.
    /// </summary>
    public void ReOpen()
    {
        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        for (int i = 0; i < Maxplayer; i++)
        {
            GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (i + 1)).gameObject;
            GameObject handUI = PlayerInfoPoint.transform.FindChild(HandUINromalIcon).gameObject;
            GameObject handIcon = PlayerInfoPoint.transform.FindChild("Icon").gameObject;
            GameObject handName = PlayerInfoPoint.transform.FindChild("nickname").gameObject;

            STTTools.SetIsVisible(handUI, true);
            STTTools.SetIsVisible(handIcon, true);
            STTTools.SetIsVisible(handName, true);
        }
    }

    public void SetHandUIIcon(int playerID, bool isNormal)
    {
    }

    /// <summary>
    /// Returns the next played-card slot for the player's seat, or null if the player holds no
    /// seat. Example: with PlayedCard[num] at 13, slot "14" is returned and the count becomes 14;
    /// on the next call 15 exceeds 14, so the count resets, slot "1" is returned and the count
    /// becomes 1.
    /// </summary>
    public GameObject getEmpListSys(int playerID)
    {
        int num = FindPlayerSpaceByID(playerID);
        if (num < 0)
            return null;

        GameObject CardPoint = MainPlayedPoint[num];
        GameObject returnObj = null;

        int playerNum = PlayedCard[num];
        if (playerNum + 1 <= 14)
        {
            returnObj = CardPoint.transform.FindChild(string.Empty + (playerNum + 1)).gameObject;
            PlayedCard[num] += 1;
        }
        else
        {
            PlayedCard[num] = 0;

            returnObj = CardPoint.transform.FindChild(string.Empty + 1).gameObject;

            PlayedCard[num] += 1;
        }

        return returnObj;
    }

    /// <summary>
    /// Puts one card into the next played-card slot of the player's seat, or logs and returns null
    /// when the player holds no seat.
    /// </summary>
    public GameObject OnCardGotoList(int playerID, int Cards)
    {
        GameObject point = getEmpListSys(playerID);
        if (point == null)
        {
            Debug.LogError("OnCardGotoList --  PlayerID:" + playerID);
            return null;
        }

        GameObject temp = STTTools.NewResObj("UI/", "ReactionCard");
        temp.name = "ReactionCard_" + Cards;

        // Assigning transform.parent keeps the world transform, so scale and position are reset to
        // place the card at the slot origin at its own scale.
        temp.transform.parent = point.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;

        GameObject Icon = temp.transform.FindChild("Icon").gameObject;
        UISprite temp_US = Icon.GetComponent<UISprite>();

        UIWidget temp_size = point.GetComponent<UIWidget>();
        UISprite temp_bg = temp.GetComponent<UISprite>();

        // The card background takes the size of the slot widget, so cards fit slots of any size.
        temp_bg.width = temp_size.width;
        temp_bg.height = temp_size.height;

        // Values above 10 use the GetRCardString prefix with 10 subtracted, others the
        // GetBCardString prefix. For example, 13 gives the R prefix plus "3", and 7 gives the B
        // prefix plus "7".
        if (Cards > 10)
        {
            temp_US.spriteName = ChangeCardBG.GetRCardString() + (Cards - 10);
        }
        else
        {
            temp_US.spriteName = ChangeCardBG.GetBCardString() + Cards;
        }

        CardArray.Add(temp);

        return temp;
    }

    /// <summary>
    /// Widens each byte (0 to 255) to an int and forwards it to OnReactionCard, whose returned
    /// objects are dropped.
    /// </summary>
    public void OnReactionCard_Byte(int playerID, byte[] Cards)
    {
        int[] temp = new int[Cards.Length];

        for (int i = 0; i < Cards.Length; i++)
        {
            temp[i] = Cards[i];
        }

        OnReactionCard(playerID, temp);
    }

    /// <summary>
    /// Lays a group of cards into the first free "N_line" row of the player's hand root. PlayerID
    /// must hold a seat, because num indexes HandCard directly.
    /// </summary>
    public void OnPlayeredCard(int PlayerID, int[] Cards)
    {
        List<GameObject> returnCards = new List<GameObject>();

        int num = FindPlayerSpaceByID(PlayerID);
        int realCardListPoint = 0;

        for (int i = 0; i < 10; i++)
        {
            int temp = 0;

            // Seat 1 scans rows from "10_line" down to "1_line", and the other seats scan upward.
            // For example, if rows 10 and 9 have a card in slot "0", seat 1 picks "8_line".
            if (num == 1)
            {
                temp = 9 - i;
            }
            else
                temp = i;

            GameObject topPanel = HandCard[num].transform.FindChild((temp + 1)+ "_line").gameObject;
            GameObject CardavailablePanel = topPanel.transform.FindChild(0 + string.Empty).gameObject;
            // A row counts as free when its slot "0" has no children. If no row is free,
            // realCardListPoint stays 0 and cards go into "1_line".
            if (CardavailablePanel.transform.childCount == 0)
            {
                realCardListPoint = temp;
                break;
            }
        }

    
        for (int i = 0; i < Cards.Length; i++)
        {
            GameObject temp = STTTools.NewResObj("UI/", "ReactionCard");
            temp.name = string.Empty + Cards[i];
         

            // Hand slots are named from "0", so card i goes into slot "i". The reaction rows in
            // OnReactionCard are named from "1".
            temp.transform.parent = HandCard[num].transform.FindChild((realCardListPoint+1) + "_line").transform.FindChild(i + string.Empty);

            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;


            returnCards.Add(temp);

            GameObject point = HandCard[num].transform.FindChild((realCardListPoint + 1) + "_line").transform.FindChild(i + string.Empty).gameObject;
            UIWidget temp_size = point.GetComponent<UIWidget>();

            GameObject Icon = temp.transform.FindChild("Icon").gameObject;
            UISprite temp_US = Icon.GetComponent<UISprite>();

            UISprite temp_bg = temp.GetComponent<UISprite>();

            temp_bg.width = temp_size.width;
            temp_bg.height = temp_size.height;

            if (Cards[i] > 10)
            {
                temp_US.spriteName = ChangeCardBG.GetRCardString() + (Cards[i] - 10);
            }
            else
            {
                temp_US.spriteName = ChangeCardBG.GetBCardString() + Cards[i];
            }
        }
    }
    
    /// <summary>
    /// Creates one card per value in the first free "Panel N" row of the player's action root, and
    /// returns them in the order of Cards. PlayerID must hold a seat, because num indexes
    /// MainGotoList directly.
    /// </summary>
    public GameObject[] OnReactionCard(int playerID, int[] Cards)
    {
        List<GameObject> returnCards = new List<GameObject>();

        int num = FindPlayerSpaceByID(playerID);
        int realCardListPoint = 0;
        for (int i = 0; i < MaxReactionCardSpace; i++)
        {
            GameObject topPanel = MainGotoList[num].transform.FindChild("Panel " + (i + 1)).gameObject;
            GameObject CardavailablePanel = topPanel.transform.FindChild("1").gameObject;
            // A row is free when its slot "1" is empty. If all seven are taken, realCardListPoint
            // stays 0 and Panel 1 is reused. For example, with Panels 1 and 2 filled and Cards {3,
            // 12}, slot "1" of Panel 3 gets the B prefix plus "3", and slot "2" gets the R prefix
            // plus "2".
            if (CardavailablePanel.transform.childCount == 0)
            {
                realCardListPoint = i;
                break;
            }
        }

        for (int i = 0; i < Cards.Length; i++)
        {
            GameObject temp = STTTools.NewResObj("UI/", "ReactionCard");
            temp.name = string.Empty + Cards[i];
            temp.transform.parent = MainGotoList[num].transform.FindChild("Panel " + (realCardListPoint + 1)).transform.FindChild((i + 1) + string.Empty);

            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;


            returnCards.Add(temp);

            GameObject point = MainGotoList[num].transform.FindChild("Panel " + (realCardListPoint + 1)).transform.FindChild((i + 1) + string.Empty).gameObject;
            UIWidget temp_size = point.GetComponent<UIWidget>();

            GameObject Icon = temp.transform.FindChild("Icon").gameObject;
            UISprite temp_US = Icon.GetComponent<UISprite>();

            UISprite temp_bg = temp.GetComponent<UISprite>();

            temp_bg.width = temp_size.width;
            temp_bg.height = temp_size.height;

            if (Cards[i] > 10)
            {
                temp_US.spriteName = ChangeCardBG.GetRCardString() + (Cards[i] - 10);
            }
            else
            {
                temp_US.spriteName = ChangeCardBG.GetBCardString() + Cards[i];
            }
        }

        return returnCards.ToArray();
    }

    /// <summary>
    /// Caches the per-seat objects under "GamePlayMgr". It leaves positionState, positionID and
    /// PlayedCard untouched, so seat assignments survive a re-Init.
    /// </summary>
    public void Init()
    {
        GameObject mainUI = GameObject.Find("RootofALLUI");

        MainRoot = GameObject.Find("GamePlayMgr");

        for (int i = 0; i < Maxplayer; i++)
        {
            playerComePoint[i] = MainRoot.transform.FindChild(HDPoint + (i + 1)).gameObject;
            playerPoint[i] =  playerComePoint[i];
            playpoint[i] = playerComePoint[i];
            HandCard[i] = MainRoot.transform.FindChild("PlayerCard_" + (i + 1)).gameObject;
            MainGotoList[i] = MainRoot.transform.FindChild(string.Format("PlayerActPoint_{0}",(i+1))).gameObject;
            MainPlayedPoint[i] = MainRoot.transform.FindChild("PlayerPlayedPoint_" + (i + 1)).gameObject;
        }
    }

    /// <summary>
    /// Every frame, shows the "other/notes" label when whenTimeQuan is nonzero, with its text set
    /// to "圈" followed by Fstring.GetfantiByInt of that value, and hides the label when the value
    /// is 0.
    /// </summary>
    void Update()
    {
        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        GameObject NotesObj = GameMgr.transform.FindChild("other/notes").gameObject;

        if (Message.Client.Instance().whenTimeQuan != 0)
        {
            STTTools.SetIsVisible(NotesObj, true);
            UILabel notes = NotesObj.GetComponent<UILabel>();
            notes.text = "圈" + Fstring.GetfantiByInt(Message.Client.Instance().whenTimeQuan);
        }
        else
        {
            STTTools.SetIsVisible(NotesObj, false);
        }
    }

    void OnDestroy()
    {
        EventGame.Inst.RemoveEvent(EventName.ChatButtonTypeUpdate, UpdateRoomInfo);
    }

    /// <summary>
    /// Ignores the event arguments and only calls Message.Client.SetRoomInfo.
    /// </summary>
    void UpdateRoomInfo(params object[] obj) {
        Message.Client.SetRoomInfo();
    }

    /// <summary>
    /// 查找空位置
    /// </summary>
    /// <returns></returns>
    public int FindEmptyPace()
    {
        // Returns the first seat with both state and ID at 0. When all seats are taken it returns
        // 100, not -1, so callers must test for 100.
        for (int i = 0; i < Maxplayer; i++)
        {
            if (positionState[i] == 0 && positionID[i] == 0)
            {
                return i;
            }
        }
        return 100;
    }

    /// <summary>
    /// 按ID查找位置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int FindPlayerSpaceByID(int ID)
    {
        // Returns the first seat whose ID matches, or -1. Because empty seats hold 0, an ID of 0
        // returns the first empty seat.
        for (int i = 0; i < Maxplayer; i++)
        {
            if (positionID[i] == ID)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 按ID查找位置  旧方法-----
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int FindPlayerSpaceByID_Old(int ID)
    {
        // Same search and result as FindPlayerSpaceByID.
        for (int i = 0; i < Maxplayer; i++)
        {
            if (positionID[i] == ID)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 设置庄家
    /// </summary>
    /// <param name="PlayerID"></param>
    public void SetBanker(int PlayerID)
    {
        int num = FindPlayerSpaceByID_Old(PlayerID);
        if (num == -1)
            return;
        // Transform converts to false when FindChild returns null, so a seat without a "zhuang"
        // child is skipped. Nothing in this class hides the marker again.
        Transform temp = playerComePoint[num].transform.FindChild("zhuang");
        if (temp)
        {
            STTTools.SetIsVisible(temp.gameObject, true);
        }
    }
    /// <summary>
    /// 根据座位查找人
    /// </summary>
    /// <param name="Space_"></param>
    /// <returns></returns>
    public int FindPlayerIDBYSpace(int Space_)
    {
        // Returns 0 for an empty seat; a Space_ outside 0 to 2 throws.
        return positionID[Space_];
    }
    /// <summary>
    /// 重新添加玩家信息
    /// </summary>
    public void ReAddPlayerInfo()
    {
        // Re-caches seat objects before the replay below, which uses them.
        Init();

        // The entry whose ID equals SelfInfo.accId goes first. GetPlayerRoomStepByIDandStp seats
        // other players relative to PlayerSelfStp_, which it records only for the ID equal to
        // SelfInfo.gameID. While that value is still -100, every other ID maps to -1.
        for (int i = 0; i<Message.Client.Instance().mpositionID.Length;i++)
        {
            if (Message.Client.Instance().mpositionID[i] != 0 && Message.Client.Instance().SelfInfo.accId == Message.Client.Instance().mpositionID[i])
            {
                AddPlayerASnew(Message.Client.Instance().mpositionID[i],Message.Client.Instance().mGameStp[i], Message.Client.Instance().mPlayerName[i],Message.Client.Instance().mSex[i], Message.Client.Instance().HandIcon[i]);
            }
        }

        // Second pass over every nonzero entry, including the one handled above. Seat mapping only
        // overwrites the same values, so repeating it is harmless.
        for (int i = 0; i < Message.Client.Instance().mpositionID.Length; i++)
        {
            if (Message.Client.Instance().mpositionID[i] != 0 )
            {
                AddPlayerASnew(Message.Client.Instance().mpositionID[i], Message.Client.Instance().mGameStp[i], Message.Client.Instance().mPlayerName[i], Message.Client.Instance().mSex[i], Message.Client.Instance().HandIcon[i]);
            }
        }

        // Match point widgets are restored only when the room found for SpaceID and RoomInfoID
        // exists and has the match type.
        HomeModel.HomeAreaRoom chang = HomeModel.Inst.GetHomeAreaDataID(Message.Client.Instance().SpaceID, Message.Client.Instance().RoomInfoID);
        if (chang != null)
        {
            if (chang.type == HomeModel.AreaType.match)
            {
                MatchPoint.SetPlayerPoint(Message.Client.Instance().MacthPlayerMoneyID, Message.Client.Instance().MacthPlayerMoney);
            }
        }
    }

    /// <summary>
    /// 移除人
    /// </summary>
    /// <param name="PlayerID"></param>
    public void RemPlayerInfo(int PlayerID)
    {
        // Clears the seat and the Client arrays at the same index. It relies on those arrays being
        // indexed by seat; the visible widgets are left as they are.
        int num = FindPlayerSpaceByID(PlayerID);
        if (num == -1)
        {
            return;
        }
        positionState[num] = 0;
        positionID[num] = 0;
        Message.Client.Instance().HandIcon[num] = string.Empty;
        Message.Client.Instance().mPlayerName[num] = string.Empty;
        Message.Client.Instance().mSex[num] = 0;
        Message.Client.Instance().mpositionID[num] = 0;
        Message.Client.Instance().mGameStp[num] = 0;
    }

    /// <summary>
    /// 移除人
    /// </summary>
    /// <param name="PlayerID"></param>
    public void RemPlayerOnSTP_AccState(int PlayerID)
    {
        // Like RemPlayerInfo, but also resets mKaiNumber; the seat widgets stay visible.
        int num = FindPlayerSpaceByID(PlayerID);

        if (num < 0)
            return;
        positionState[num] = 0;
        positionID[num] = 0;
        Message.Client.Instance().HandIcon[num] = string.Empty;
        Message.Client.Instance().mPlayerName[num] = string.Empty;
        Message.Client.Instance().mSex[num] = 0;
        Message.Client.Instance().mpositionID[num] = 0;
        Message.Client.Instance().mGameStp[num] = 0;
        Message.Client.Instance().mKaiNumber[num] = 0;

        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (num + 1)).gameObject;
        GameObject handUI = PlayerInfoPoint.transform.FindChild(HandUINromalIcon).gameObject;
        GameObject handIcon = PlayerInfoPoint.transform.FindChild("Icon").gameObject;
        GameObject handName = PlayerInfoPoint.transform.FindChild("nickname").gameObject;
    }

    public void RemPlayerOnSTp(int PlayerID)
    {
        int num = FindPlayerSpaceByID(PlayerID);
        if (num == -1)
        {
            return;
        }

        // The local player, matched by SelfInfo.accId, is never removed this way.
        if (PlayerID == Message.Client.Instance().SelfInfo.accId)
        {
            return;
        }

        // Clears the seat data, then hides the seat's widgets, including the match-point ones.
        positionState[num] = 0;
        positionID[num] = 0;
        Message.Client.Instance().HandIcon[num] = string.Empty;
        Message.Client.Instance().mPlayerName[num] = string.Empty;
        Message.Client.Instance().mSex[num] = 0;
        Message.Client.Instance().mpositionID[num] = 0;
        Message.Client.Instance().mGameStp[num] = 0;


        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (num + 1)).gameObject;
        GameObject handUI = PlayerInfoPoint.transform.FindChild(HandUINromalIcon).gameObject;
        GameObject handIcon = PlayerInfoPoint.transform.FindChild("Icon").gameObject;
        GameObject handName = PlayerInfoPoint.transform.FindChild("nickname").gameObject;
        GameObject MatchPointNumber = PlayerInfoPoint.transform.FindChild("MatchPoint_Number").gameObject;
        GameObject MatchPointPic = PlayerInfoPoint.transform.FindChild("MatchPoint_Pic").gameObject;

        STTTools.SetIsVisible(handUI, false);
        STTTools.SetIsVisible(handIcon, false);
        STTTools.SetIsVisible(handName, false);

        STTTools.SetIsVisible(MatchPointNumber, false);
        STTTools.SetIsVisible(MatchPointPic, false);
    }

    /// <summary>
    /// 设置当前持有分数
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="Point"></param>
    public void SetPlayerPoint(int ID,int Point)
    {
        int num = -1;
        // Searches the Client's mpositionID rather than positionID. With no break, the last
        // matching index wins.
        for (int i = 0; i < Message.Client.Instance().mpositionID.Length; i++)
        {
            if (Message.Client.Instance().mpositionID[i] == ID)
            {
                num = i;
            }
        }
        if (num == -1)
        {
            DebugView.LogError("Stp NotFind");
            return;
        }
        // A missing object along the lookup chain throws; the exception is caught and logged, so
        // the score is simply not shown.
        try
        {
            GameObject GameMgr = GameObject.Find("GamePlayMgr");
            GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (num + 1)).gameObject;
            GameObject MatchPointNumber = PlayerInfoPoint.transform.FindChild("MatchPoint_Number").gameObject;
            GameObject MatchPointPic = PlayerInfoPoint.transform.FindChild("MatchPoint_Pic").gameObject;

            STTTools.SetIsVisible(MatchPointNumber, true);
            STTTools.SetIsVisible(MatchPointPic, true);

            UILabel ScoreNumber = MatchPointNumber.GetComponent<UILabel>();

            ScoreNumber.text = string.Empty+Point;
        }
        catch
        {
            DebugView.LogError("赛卷");
        }
    }
    /// <summary>
    /// 添加人
    /// </summary>
    /// <param name="PlayerID"></param>
    /// <param name="position"></param>
    /// <param name="PlayerName"></param>
    /// <param name="Sex"></param>
    /// <param name="Icon"></param>
    public void AddPlayerASnew(int PlayerID, byte position, string PlayerName, byte Sex, string Icon)
    {

        // Mapping also marks the seat occupied. This overload only updates widgets, does not write
        // the Client arrays and does not retry on -1.
        int num = GetPlayerRoomStepByIDandStp(PlayerID, position);

        if (num == -1)
        {
            Debug.LogError("Stp NotFind");
            return;
        }

        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (num + 1)).gameObject;
        GameObject handUI = PlayerInfoPoint.transform.FindChild(HandUINromalIcon).gameObject;
        GameObject handIcon = PlayerInfoPoint.transform.FindChild("Icon").gameObject;
        GameObject handName = PlayerInfoPoint.transform.FindChild("nickname").gameObject;

        STTTools.SetIsVisible(handUI, true);
        STTTools.SetIsVisible(handIcon, true);
        STTTools.SetIsVisible(handName, true);

        UILabel PlayerNameLabel = playerComePoint[num].transform.FindChild("nickname").gameObject.GetComponent<UILabel>();
        PlayerNameLabel.text = PlayerName;
        Avatar.SetAvatar(playerComePoint[num].transform.FindChild("Icon").gameObject, Icon);


    }

    /// <summary>
    /// Writes seat data into the Client arrays without touching widgets. On failure it retries
    /// after 0.7 s through DelayAddPlayer, which calls the widget-updating AddPlayerASnew, not this
    /// method.
    /// </summary>
    public void AddPlayerASnew_AccSteat(int PlayerID, byte position, string PlayerName, byte Sex, byte[] Icon, byte Isready)
    {
        int num = GetPlayerRoomStepByIDandStp(PlayerID, position);

        if (num == -1)
        {
            Debug.Log("PlayerID:" + PlayerID);
            DelayAddPlayer(0.7f, PlayerID, position, PlayerName, Sex, Icon, Isready);

            return;
        }

        string icon_Name = Avatar.GetAvatarName(Icon);
        Message.Client.Instance().HandIcon[num] = icon_Name;
        Message.Client.Instance().mPlayerName[num] = PlayerName;
        Message.Client.Instance().mSex[num] = Sex;
        Message.Client.Instance().mpositionID[num] = PlayerID;
        Message.Client.Instance().mGameStp[num] = position;
        Message.Client.Instance().mKaiNumber[num] = 0;


        // Only an Isready value of exactly 1 marks the player ready.
        if (Isready == 1)
        {
            RoomReadySys.OtherReady(num, PlayerID);
        }
    }

    /// <summary>
    /// Shows and fills the seat widgets, then stores the same data in the Client arrays at the seat
    /// index.
    /// </summary>
    public void AddPlayerASnew(int PlayerID, byte position, string PlayerName, byte Sex, byte[] Icon, byte Isready)
    {

        int num = GetPlayerRoomStepByIDandStp(PlayerID, position);

        // Each failed mapping schedules another attempt after 0.7 s. Attempts repeat until the
        // local player's position is recorded, because -1 is returned only while PlayerSelfStp_ is
        // not 0, 1 or 2.
        if (num == -1)
        {
            Debug.Log("PlayerID:" + PlayerID);
            DelayAddPlayer(0.7f, PlayerID, position, PlayerName, Sex, Icon, Isready);

            return;
        }

        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (num + 1)).gameObject;
        GameObject handUI = PlayerInfoPoint.transform.FindChild(HandUINromalIcon).gameObject;
        GameObject handIcon = PlayerInfoPoint.transform.FindChild("Icon").gameObject;
        GameObject handName = PlayerInfoPoint.transform.FindChild("nickname").gameObject;

        STTTools.SetIsVisible(handUI, true);
        STTTools.SetIsVisible(handIcon, true);
        STTTools.SetIsVisible(handName, true);

        UILabel PlayerNameLabel = playerComePoint[num].transform.FindChild("nickname").gameObject.GetComponent<UILabel>();
        PlayerNameLabel.text = PlayerName;

        // Avatar.SetAvatar returns the avatar name, which is kept in HandIcon so ReAddPlayerInfo
        // can restore it later.
        string icon_Name = Avatar.SetAvatar(playerComePoint[num].transform.FindChild("Icon").gameObject, Icon);

        Message.Client.Instance().HandIcon[num] = icon_Name;
        Message.Client.Instance().mPlayerName[num] = PlayerName;
        Message.Client.Instance().mSex[num] = Sex;
        Message.Client.Instance().mpositionID[num] = PlayerID;
        Message.Client.Instance().mGameStp[num] = position;
        Message.Client.Instance().mPlayerBool[num] = true;
        Message.Client.Instance().mKaiNumber[num] = 0;
        if (Isready == 1)
        {
            RoomReadySys.OtherReady(num, PlayerID);
        }
    }

    public void DelayAddPlayer(float DelayTime, int PlayerID, byte position, string PlayerName, byte Sex, byte[] Icon, byte Isready)
    {
        // The coroutine runs on this component, so Unity stops it if the component is destroyed or
        // its object deactivated before the delay ends.
        StartCoroutine(OnDelayAddPlayer(DelayTime, PlayerID, position, PlayerName, Sex, Icon, Isready));
    }
    private IEnumerator OnDelayAddPlayer(float DelayTime, int PlayerID, byte position, string PlayerName, byte Sex, byte[] Icon, byte Isready)
    {
        yield return new WaitForSeconds(DelayTime);

        AddPlayerASnew(PlayerID, position, PlayerName, Sex, Icon, Isready);
    }

    public void DelayReady(float _Time, int ID)
    {
        StartCoroutine(OnDelayReady(_Time, ID));
    }

    /// <summary>
    /// After the delay, uses the HandMgr found on "GamePlayMgr" rather than this instance. An ID
    /// without a seat reaches OtherReady as -1.
    /// </summary>
    private IEnumerator OnDelayReady(float _Time, int ID)
    {
        yield return new WaitForSeconds(_Time);
        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        if (GameMgr)
        {
            HandMgr Com = GameMgr.GetComponent<HandMgr>();
            RoomReadySys.OtherReady(Com.FindPlayerSpaceByID(ID), ID);

            bool HaveTreePeople = true;
            // Calls CloseWaitString only when all three Client mpositionID entries are nonzero.
            for (int i = 0; i < Maxplayer; i++)
            {
                if (Message.Client.Instance().mpositionID[i] == 0)
                {
                    HaveTreePeople = false;
                }
            }

            if (HaveTreePeople)
            {
                Message.Client.CloseWaitString();
            }
        }
    }

    /// <summary>
    /// Hides the seat widgets but keeps the seat data. The player must hold a seat, because a -1
    /// index would look up "PLayerHandPoint_0".
    /// </summary>
    public void DelPlayer(int PlayerID)
    {
        int num = FindPlayerSpaceByID(PlayerID);

        GameObject GameMgr = GameObject.Find("GamePlayMgr");
        GameObject PlayerInfoPoint = GameMgr.transform.FindChild(HDPoint + (num + 1)).gameObject;
        GameObject handUI = PlayerInfoPoint.transform.FindChild(HandUINromalIcon).gameObject;
        GameObject handIcon = PlayerInfoPoint.transform.FindChild("Icon").gameObject;
        GameObject handName = PlayerInfoPoint.transform.FindChild("nickname").gameObject;

        STTTools.SetIsVisible(handUI, false);
        STTTools.SetIsVisible(handIcon, false);
        STTTools.SetIsVisible(handName, false);
    }

    /// <summary>
    /// 获取位置
    /// </summary>
    public int PlayerSelfStp_ = -100;
    /// <summary>
    /// -100 means the local player's server position is not known yet; GetPlayerRoomStepByIDandStp
    /// then returns -1 for every other player.
    /// </summary>
    int selfSTP = -100;
    /// <summary>
    /// The local player (SelfInfo.gameID) always takes seat 2. Seat 1 gets server position (self +
    /// 1) % 3 and seat 0 gets (self + 2) % 3. For example, with the local player at position 2, a
    /// player at position 1 lands in seat 0 and one at position 0 lands in seat 1. Any position
    /// that matches no branch falls to that branch's else seat. Each successful call also marks the
    /// seat taken and stores the ID, so it is not a pure lookup.
    /// </summary>
    public int GetPlayerRoomStepByIDandStp(int PlayerID, int _Stp)
    {
        if (PlayerID == Message.Client.Instance().SelfInfo.gameID)
        {
            positionState[2] = 1;
            positionID[2] = PlayerID;
            PlayerSelfStp_ = _Stp;
            return 2;
        }

        if (PlayerSelfStp_ == 0)
        {
            if (_Stp == 1)
            {
                positionState[1] = 1;
                positionID[1] = PlayerID;
                return 1;
            }
            else
            {
                positionState[0] = 1;
                positionID[0] = PlayerID;
                return 0;
            }
        }
        else if (PlayerSelfStp_ == 1)
        {
            if (_Stp == 0)
            {
                positionState[0] = 1;
                positionID[0] = PlayerID;
                return 0;
            }
            else
            {
                positionState[1] = 1;
                positionID[1] = PlayerID;
                return 1;
            }
        }
        else if (PlayerSelfStp_ == 2)
        {
            if (_Stp == 1)
            {
                positionState[0] = 1;
                positionID[0] = PlayerID;
                return 0;
            }
            else
            {
                positionState[1] = 1;
                positionID[1] = PlayerID;
                return 1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the seat's world position. The ID must hold a seat, because -1 would throw.
    /// </summary>
    public Vector3 getHandSpace(int ID)
    {
        int num = FindPlayerSpaceByID(ID);
        return this.playerComePoint[num].transform.position;
    }

    /// <summary>
    /// Returns the cached seat object; an ID without a seat throws in the same way.
    /// </summary>
    public GameObject getHandSpaceObj(int ID)
    {
        int num = FindPlayerSpaceByID(ID);
        return this.playpoint[num];
    }

    /// <summary>
    /// 游戏开始刷新人物
    /// </summary>
    /// <param name="PlayerID"></param>
    /// <param name="position"></param>
    /// <param name="PlayerName"></param>
    /// <param name="Sex"></param>
    /// <param name="Icon"></param>
    public void OnGameBegin(int[] PlayerID, byte[] position, string[] PlayerName, byte[] Sex, List<byte[]> Icon)
    {
        // Re-caches the seat objects through Init.
        Init();
    }
}
