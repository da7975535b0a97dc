/*
 * Keeps the local player's hand twice: mBaseCards is the list of card IDs that counting and the
 * play rules read, and mCards holds the Card objects laid out in a MaxStp by MaxLine grid of
 * Component_Stp slots. Hand changes remove or add both and are followed by OnRePaceCard_StpCheck,
 * which repacks the grid and refreshes kan locking and the dark overlay. The single card on the
 * table is tracked in the WhenCard fields: ShowWhenCard replaces it and pushes an unclaimed
 * previous card to HandMgr's list, while the pair, open and chi handlers mark it taken and pass
 * the melds to HandMgr.OnReactionCard. Server replies come in through static handlers that find
 * the live instance with GetInst.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;

// 自己的手牌 (GameRoom 的 shou_pai, 进房间后改名 CardSystem)
// 理牌 拖牌 出牌, 桌上当前打出/翻出的牌, 对 吃 开 后的牌面
public class CardSyste : MonoBehaviour
{
    public const int MaxLine = HandMgr.MaxLineCount;    //每列 4 张
    /// <summary>
    /// mSpaces is indexed [column, row].
    /// </summary>
    public const int MaxStp = 12;                       //手牌列数

    public const string CardSpaceName = "CardSpace";    //手牌位置 (列_行)
    public const string PutCardAreaName = "PutCardArea";//出牌区
    public const string OutCardName = "OutCard_";       //各座位当前打出的牌 1-3
    public const string CardResName = "Card";
    public const string ReactionCardResName = "ReactionCard";
    public const string BlackName = "Card_Black";

    /// <summary>
    /// Used only for slot objects InitCardSpace has to create: column 2, row 3 then sits at (144,
    /// 120, 0), and its collider is one step wide and high.
    /// </summary>
    public float SpaceWidth = 72f;
    public float SpaceHeight = 40f;

    /// <summary>
    /// Counting, kan detection and playability all read this list, not the card objects, so it has
    /// to change together with mCards.
    /// </summary>
    public List<int> mBaseCards = new List<int>();      //手牌
    public bool bCanPutCard = false;                    //轮到自己出牌
    public bool bIsOnduipai = false;                    //点了对 等服务器回应
    public PickUpCardInfo is_PickUpCard = new PickUpCardInfo();

    public int WhenCardID = 0;                          //当前打出/翻出的牌
    public int WhenCardOwnner = 0;                      //这张牌是谁的
    /// <summary>
    /// Once set, ShowWhenCard no longer sends this card to its owner's list, and later pair, open
    /// or chi reports for it are ignored.
    /// </summary>
    public bool WhenCardTaken = false;                  //已被 对 吃 开 拿走
    public bool WhenCardIsFlop = false;                 //翻出来的牌

    public List<int> mLimitCards = new List<int>();     //吃牌后本轮不能打的牌

    private static CardSyste mInst;
    private List<Card> mCards = new List<Card>();
    private Component_Stp[,] mSpaces;
    private bool mAllBlack = false;                     //托管中 手牌全部变暗
    /// <summary>
    /// Lets OtherPutCard skip the server echo of a card already placed by OtherPutCard_OffLine.
    /// </summary>
    private bool mSelfPutShown = false;                 //自己打的牌已先显示
    private GameObject mOutCard;

    void Awake()
    {
        mInst = this;
        InitCardSpace();
    }

    void OnDestroy()
    {
        // Clears the static only if it still points here, so a newer instance registered in its
        // own Awake is kept.
        if (mInst == this)
        {
            mInst = null;
        }
    }

    public static CardSyste GetInst()
    {
        if (mInst)
        {
            return mInst;
        }
        // Fallback when no instance is registered; looks the component up on the in-room object
        // name.
        GameObject Obj = GameObject.Find("CardSystem");
        return Obj ? Obj.GetComponent<CardSyste>() : null;
    }

    static int SelfID
    {
        get { return Client.Instance().SelfInfo.gameID; }
    }

    HandMgr GetHandMgr()
    {
        if (transform.parent != null && transform.parent.GetComponent<HandMgr>() != null)
        {
            return transform.parent.GetComponent<HandMgr>();
        }
        GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
        return GamePlayMgr ? GamePlayMgr.GetComponent<HandMgr>() : null;
    }

    #region -手牌位置-
    //手牌位置: CardSpace 下的 "列_行", 没有就按间距建出来
    void InitCardSpace()
    {
        // Existing "column_row" children under CardSpace are reused as laid out in the scene; only
        // a missing root or slot is created.
        Transform Root = transform.FindChild(CardSpaceName);
        if (Root == null)
        {
            GameObject RootObj = new GameObject(CardSpaceName);
            RootObj.layer = gameObject.layer;
            Root = RootObj.transform;
            Root.parent = transform;
            Root.localScale = Vector3.one;
            Root.localPosition = Vector3.zero;
        }
        mSpaces = new Component_Stp[MaxStp, MaxLine];
        for (int stp = 0; stp < MaxStp; stp++)
        {
            for (int line = 0; line < MaxLine; line++)
            {
                string Name = stp + "_" + line;
                Transform SpaceT = Root.FindChild(Name);
                if (SpaceT == null)
                {
                    GameObject Obj = new GameObject(Name);
                    Obj.layer = gameObject.layer;
                    SpaceT = Obj.transform;
                    SpaceT.parent = Root;
                    SpaceT.localScale = Vector3.one;
                    SpaceT.localPosition = new Vector3(stp * SpaceWidth, line * SpaceHeight, 0);
                    BoxCollider Box = Obj.AddComponent<BoxCollider>();
                    Box.size = new Vector3(SpaceWidth, SpaceHeight, 0);
                }
                Component_Stp Space = SpaceT.GetComponent<Component_Stp>();
                if (Space == null)
                {
                    Space = SpaceT.gameObject.AddComponent<Component_Stp>();
                }
                Space.mLine = line;
                Space.mStep = stp;
                Space.mCard = null;
                mSpaces[stp, line] = Space;
            }
        }
    }

    public GameObject FindCardSpaceObj(int Line, int Stp)
    {
        // The argument order is (row, column) while the array is [column, row]; out-of-range input
        // returns null.
        if (Line < 0 || Line >= MaxLine || Stp < 0 || Stp >= MaxStp)
        {
            return null;
        }
        return mSpaces[Stp, Line].gameObject;
    }

    int LineCount(int Stp)
    {
        int Count = 0;
        for (int line = 0; line < MaxLine; line++)
        {
            if (mSpaces[Stp, line].mCard != null)
            {
                Count++;
            }
        }
        return Count;
    }

    //这一列是坎 别的牌放不进来
    public bool LineLock(int Stp)
    {
        for (int line = 0; line < MaxLine; line++)
        {
            GameObject CardObj = mSpaces[Stp, line].mCard;
            // A column is locked when any of its cards has three or more copies in mBaseCards.
            if (CardObj != null && CountCard(CardObj.GetComponent<Card>().CardID) >= 3)
            {
                return true;
            }
        }
        return false;
    }

    //拖到有牌的位置: true 放进那一列, false 两张对换
    public bool newCanSwitchCard(GameObject CardObj, GameObject TargetObj)
    {
        Card Self = CardObj.GetComponent<Card>();
        Card Target = TargetObj.GetComponent<Card>();
        // A card that belongs to a kan can't take another card into its column, so the two are
        // swapped instead.
        if (Target.LineChange)
        {
            return false;
        }
        if (Target.mStp == Self.mStp)
        {
            return true;
        }
        return LineCount(Target.mStp) < MaxLine;
    }

    //重排: 每列往下靠, 空列去掉往左靠, 一列放不下的另起一列; 更新坎和变暗
    public void OnRePaceCard_StpCheck()
    {
        if (mSpaces == null)
        {
            return;
        }
        // Destroyed cards compare equal to null in Unity, so they are dropped before the layout is
        // rebuilt.
        mCards.RemoveAll(c => c == null);
        // Every slot link is cleared because each card is relinked below from its new position.
        for (int stp = 0; stp < MaxStp; stp++)
        {
            for (int line = 0; line < MaxLine; line++)
            {
                mSpaces[stp, line].mCard = null;
            }
        }
        int[] Count = new int[MaxStp];
        List<Card> Sorted = new List<Card>(mCards);
        // Sorting by old column, then row keeps each column's stacking order.
        Sorted.Sort((a, b) => a.mStp != b.mStp ? a.mStp.CompareTo(b.mStp) : a.mLine.CompareTo(b.mLine));
        int NewStp = -1;
        int LastStp = -1;
        for (int i = 0; i < Sorted.Count; i++)
        {
            Card C = Sorted[i];
            // A new column opens when the card came from a different old column than the previous
            // card or the current new column is full, so empty columns vanish and cards shift
            // left: old columns 0, 0, 3 become 0, 0, 1, and five cards sharing one old column fill
            // one new column and open the next.
            if (C.mStp != LastStp || (NewStp < MaxStp && Count[NewStp] >= MaxLine))
            {
                NewStp++;
                LastStp = C.mStp;
            }
            int stp = NewStp;
            // Once the columns run out, the loop stops at the first column with a free row,
            // because assigning stp ends the loop condition; if all are full the card keeps its
            // old fields and gets no slot.
            for (int s = 0; stp >= MaxStp && s < MaxStp; s++)
            {
                if (Count[s] < MaxLine)
                {
                    stp = s;
                }
            }
            if (stp < MaxStp)
            {
                PlaceCard(C, Count[stp], stp);
                Count[stp]++;
            }
        }
        for (int i = 0; i < mCards.Count; i++)
        {
            Card C = mCards[i];
            C.LineChange = CountCard(C.CardID) >= 3;    //坎整列移动
            C.enabled = !mAllBlack;
            Transform Black = C.transform.FindChild(BlackName);
            if (Black != null)
            {
                // The dark overlay shows on each card that can't be played: kan cards, cards
                // limited after a chi, and all cards while hosted.
                STTTools.SetIsVisible(Black.gameObject, !CheckIfCanPutCard(C.CardID));
            }
        }
    }

    void PlaceCard(Card C, int Line, int Stp)
    {
        // Moved cards get new fields, depth by row and Card.UpdateCardSpace(0); unmoved cards are
        // linked straight back into the slot just cleared.
        if (C.mLine != Line || C.mStp != Stp)
        {
            C.mLine = Line;
            C.mStp = Stp;
            C.ChangeCardDepth(Line);
            C.UpdateCardSpace(0);
        }
        else
        {
            mSpaces[Stp, Line].AddCardToThisSpace(C.gameObject);
        }
    }
    #endregion

    #region -手牌-
    public int CountCard(int CardID)
    {
        int Count = 0;
        for (int i = 0; i < mBaseCards.Count; i++)
        {
            if (mBaseCards[i] == CardID)
            {
                Count++;
            }
        }
        return Count;
    }

    //坎不能拆, 吃后的限制牌不能打, 托管时都不能动
    public bool CheckIfCanPutCard(int CardID)
    {
        if (mAllBlack || mLimitCards.Contains(CardID))
        {
            return false;
        }
        // Only one or two copies are playable: 0 means the card isn't held, and 3 or more means it
        // is part of a kan.
        return CountCard(CardID) > 0 && CountCard(CardID) < 3;
    }

    //亮牌: 发到手里的牌 (开局 重连)
    public void OpenCard(int[] Cards)
    {
        ClearHand();
        mBaseCards = new List<int>(Cards);
        // Columns past the last one are piled into column MaxStp - 1 and the repack below moves
        // the overflow into free columns; rows past MaxLine get no object.
        List<List<int>> Space = DistributionCardSystem.Instance().GetCardSpace(Cards);
        for (int stp = 0; stp < Space.Count; stp++)
        {
            for (int line = 0; line < Space[stp].Count && line < MaxLine; line++)
            {
                AddCardObj(Space[stp][line], line, Mathf.Min(stp, MaxStp - 1));
            }
        }
        OnRePaceCard_StpCheck();
        Client.Instance().IsOpenTrusteeship = true;     //有牌了才能托管
        StartCoroutine(DelayInitCardNumber());
    }

    //剩余牌数 (重连时牌数在亮牌之后才设置)
    System.Collections.IEnumerator DelayInitCardNumber()
    {
        yield return null;
        HandMgr HM = GetHandMgr();
        Transform Will = HM ? HM.transform.FindChild("other/notes_Shengyupai") : null;
        if (Will != null)
        {
            // Without a CardNumber component the counter is set up from scratch; otherwise only
            // its value is refreshed from Client.LastCardNumebr.
            if (Will.GetComponent<CardNumber>() == null)
            {
                CardNumber.InitCardSystem();
            }
            else
            {
                CardNumber.SetCardNumber(Client.Instance().LastCardNumebr);
            }
        }
    }

    /// <summary>
    /// Creates the object only; the caller keeps mBaseCards in step.
    /// </summary>
    void AddCardObj(int CardID, int Line, int Stp)
    {
        GameObject Obj = STTTools.NewResObj("UI/", CardResName);
        if (Obj == null)
        {
            return;
        }
        Obj.name = "Card_" + CardID;
        Obj.transform.parent = transform;
        Obj.transform.localScale = Vector3.one;
        Obj.transform.position = mSpaces[Stp, Line].transform.position;
        Card C = Obj.GetComponent<Card>();
        C.InitCard(CardID);
        C.mLine = Line;
        C.mStp = Stp;
        C.ChangeCardDepth(Line);
        C.UpdateCardSpace(0);
        UIEventListener.Get(Obj).onClick = OnClickCard;
        mCards.Add(C);
    }

    //放回一张牌: 先放同样牌的列, 再放空列, 再放有空的位置
    void AddCard(int CardID)
    {
        mBaseCards.Add(CardID);
        int Target = -1;
        // First choice is a column whose bottom card has the same ID and a free row, e.g. a
        // returned 5 goes to column 2 when that column starts with a 5 and holds two cards.
        for (int stp = 0; stp < MaxStp && Target < 0; stp++)
        {
            GameObject Bottom = mSpaces[stp, 0].mCard;
            if (Bottom != null && Bottom.GetComponent<Card>().CardID == CardID && LineCount(stp) < MaxLine)
            {
                Target = stp;
            }
        }
        for (int stp = 0; stp < MaxStp && Target < 0; stp++)
        {
            if (LineCount(stp) == 0)
            {
                Target = stp;
            }
        }
        // Last resort is any column with room that isn't a kan column; if none is found the ID
        // stays counted in mBaseCards but no object is made.
        for (int stp = 0; stp < MaxStp && Target < 0; stp++)
        {
            if (LineCount(stp) < MaxLine && !LineLock(stp))
            {
                Target = stp;
            }
        }
        if (Target >= 0)
        {
            AddCardObj(CardID, LineCount(Target), Target);
        }
    }

    Card FindCardObj(int CardID)
    {
        // Picks the highest row among matching cards, so removals take from the top of a stack
        // first; null when none match.
        Card Find = null;
        for (int i = 0; i < mCards.Count; i++)
        {
            //取最上面的一张
            if (mCards[i] != null && mCards[i].CardID == CardID && (Find == null || mCards[i].mLine > Find.mLine))
            {
                Find = mCards[i];
            }
        }
        return Find;
    }

    void RemoveCardObj(Card C)
    {
        if (C == null)
        {
            return;
        }
        GameObject SpaceObj = FindCardSpaceObj(C.mLine, C.mStp);
        if (SpaceObj != null)
        {
            SpaceObj.GetComponent<Component_Stp>().RemCardToThisSpace(C.gameObject);
        }
        // Removed from mCards right away because Destroy only takes effect at the end of the
        // frame.
        mCards.Remove(C);
        Destroy(C.gameObject);
    }

    //从手里拿走几张, 返回拿走的张数
    int RemoveHandCards(int CardID, int Number)
    {
        int Removed = 0;
        for (int i = 0; i < Number; i++)
        {
            // Stops once the ID is gone from mBaseCards, so asking for 3 with 2 held removes 2 and
            // returns 2; callers repack afterwards.
            if (!mBaseCards.Remove(CardID))
            {
                break;
            }
            RemoveCardObj(FindCardObj(CardID));
            Removed++;
        }
        return Removed;
    }

    public void DeleteCard(int CardID)
    {
        RemoveHandCards(CardID, 1);
        OnRePaceCard_StpCheck();
    }

    void ClearHand()
    {
        for (int i = 0; i < mCards.Count; i++)
        {
            if (mCards[i] != null)
            {
                Destroy(mCards[i].gameObject);
            }
        }
        mCards.Clear();
        mBaseCards.Clear();
        mLimitCards.Clear();
        if (mSpaces != null)
        {
            foreach (Component_Stp Space in mSpaces)
            {
                Space.mCard = null;
            }
        }
    }

    //托管: 手牌变暗不能动
    public static void BlackAllCard()
    {
        CardSyste Inst = GetInst();
        if (Inst != null)
        {
            // The put-area light goes off and the repack disables and darkens every card.
            Inst.mAllBlack = true;
            Inst.OnCardDrop(null);
            Inst.OnRePaceCard_StpCheck();
        }
    }

    //取消托管: 手牌恢复
    public static void RePareALLCard()
    {
        CardSyste Inst = GetInst();
        if (Inst != null)
        {
            Inst.mAllBlack = false;
            Inst.OnRePaceCard_StpCheck();
        }
    }
    #endregion

    #region -出牌-
    //拿起牌: 能打就亮出牌区
    public void OnCardMove(GameObject CardObj)
    {
        Card C = CardObj ? CardObj.GetComponent<Card>() : null;
        SetPutAreaLight(bCanPutCard && C != null && CheckIfCanPutCard(C.CardID));
    }

    public void OnCardDrop(GameObject CardObj)
    {
        SetPutAreaLight(false);
    }

    void SetPutAreaLight(bool IsOn)
    {
        Transform Area = transform.FindChild(PutCardAreaName);
        Component_PutCard Put = Area != null ? Area.GetComponent<Component_PutCard>() : null;
        if (Put != null)
        {
            Put.SetLight(IsOn);
        }
    }

    //点一下也能出牌 (拖到出牌区同样)
    void OnClickCard(GameObject CardObj)
    {
        Card C = CardObj.GetComponent<Card>();
        // Ignored unless it is this player's turn and the card is playable, so kan and chi-limited
        // cards can't be clicked out.
        if (C == null || !bCanPutCard || !CheckIfCanPutCard(C.CardID))
        {
            return;
        }
        PutCard(C.CardID, CardObj, C);
        SoundEffect.PlaySoundEffect(new SoundSet { Sex = Client.Instance().SelfInfo.sex, IsCardSound = true, Card = C.CardID, State = ACTSoundType.Kaishi, Type = SoundType.type_1 });
        Client.OnSelfPutCard(SelfID, (byte)C.CardID, false);
        OnRePaceCard_StpCheck();
    }

    public void PutCard(int CardID, GameObject CardObj, Card C)
    {
        // The turn flag is cleared before sending so the card can't be played twice while waiting
        // for the server.
        bCanPutCard = false;
        // The chi limit lasts only until this player's next played card.
        mLimitCards.Clear();
        mBaseCards.Remove(CardID);
        RemoveCardObj(C);
        OnCardDrop(null);
        SeverSend.PutCard(CardID);
    }

    //服务器不让出: 牌回到手里
    public static void Handle_SP_PUT_RESPONSE(int CardID)
    {
        CardSyste Inst = GetInst();
        if (Inst == null)
        {
            return;
        }
        // If our own rejected card is still shown on the table it is removed and the table state
        // reset, so ShowWhenCard won't later send it to the owner's list.
        if (Inst.WhenCardID == CardID && Inst.WhenCardOwnner == SelfID && !Inst.WhenCardTaken)
        {
            Inst.HideWhenCard();
            Inst.WhenCardID = 0;
            Inst.WhenCardOwnner = 0;
        }
        // The card comes back through AddCard's column choice rather than its old position.
        Inst.AddCard(CardID);
        Inst.bCanPutCard = true;
        Inst.OnRePaceCard_StpCheck();
    }

    //自己打的牌 不等服务器先摆上桌
    public void OtherPutCard_OffLine(int PlayerID, int CardID, bool ISfloop)
    {
        ShowWhenCard(PlayerID, CardID, ISfloop);
        // Set after ShowWhenCard, which clears the flag, so only a non-flipped card of our own is
        // marked as already shown.
        mSelfPutShown = PlayerID == SelfID && !ISfloop;
    }

    //有人打出或翻出一张牌
    public void OtherPutCard(int PlayerID, int CardID, bool ISfloop)
    {
        // The echo of a card already placed offline is consumed once and otherwise ignored.
        if (mSelfPutShown && PlayerID == SelfID && !ISfloop && WhenCardID == CardID)
        {
            mSelfPutShown = false;
            return;
        }
        if (PlayerID == SelfID && !ISfloop)
        {
            DeleteCard(CardID);     //托管时服务器替自己打的牌
        }
        ShowWhenCard(PlayerID, CardID, ISfloop);
    }

    //上一张没人要的牌进打牌区, 新牌摆到那人面前
    void ShowWhenCard(int PlayerID, int CardID, bool ISfloop)
    {
        HandMgr HM = GetHandMgr();
        // An unclaimed previous card goes to its owner's list before it is replaced; a taken one
        // was already shown as a meld.
        if (HM != null && WhenCardID != 0 && !WhenCardTaken)
        {
            HM.OnCardGotoList(WhenCardOwnner, WhenCardID);
        }
        HideWhenCard();
        mSelfPutShown = false;
        bIsOnduipai = false;
        WhenCardID = CardID;
        WhenCardOwnner = PlayerID;
        WhenCardTaken = false;
        WhenCardIsFlop = ISfloop;

        int Seat = HM != null ? HM.FindPlayerSpaceByID(PlayerID) : -1;
        // Seats are zero-based while the nodes are numbered from 1; an unknown player leaves the
        // state updated but shows no card.
        Transform Point = transform.FindChild(OutCardName + (Seat + 1));
        if (Seat < 0 || Point == null)
        {
            return;
        }
        mOutCard = NewReactionCard(Point, CardID, "WhenCard_" + CardID);
    }

    void HideWhenCard()
    {
        if (mOutCard)
        {
            Destroy(mOutCard);
        }
        mOutCard = null;
    }

    void TakeWhenCard()
    {
        WhenCardTaken = true;
        HideWhenCard();
    }

    //在一个位置上摆一张反应牌 (同 HandMgr)
    public static GameObject NewReactionCard(Transform Point, int CardID, string Name)
    {
        GameObject Obj = STTTools.NewResObj("UI/", ReactionCardResName);
        if (Obj == null)
        {
            return null;
        }
        Obj.name = Name;
        Obj.transform.parent = Point;
        Obj.transform.localScale = Vector3.one;
        Obj.transform.localPosition = Vector3.zero;

        // The card takes the size of the point's UIWidget when both widgets exist, so it fits the
        // slot it is placed on.
        UIWidget Size = Point.GetComponent<UIWidget>();
        UISprite BG = Obj.GetComponent<UISprite>();
        if (Size != null && BG != null)
        {
            BG.width = Size.width;
            BG.height = Size.height;
        }
        UISprite Icon = Obj.transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
        // IDs 11-20 use the red prefix with 10 subtracted and 1-10 the black prefix, e.g. 15
        // becomes the red prefix plus "5".
        Icon.spriteName = CardID > 10 ? ChangeCardBG.GetRCardString() + (CardID - 10) : ChangeCardBG.GetBCardString() + CardID;
        return Obj;
    }
    #endregion

    #region -对 吃 开-
    //有人对了当前的牌
    public void DuiPai(int PlayerID)
    {
        ApplyPair(PlayerID, WhenCardID);
    }

    //自己对牌成功
    public static void Handle_SP_PAIR_RESPONSE(int CardID)
    {
        CardSyste Inst = GetInst();
        if (Inst != null)
        {
            Inst.ApplyPair(SelfID, CardID);
        }
        Client.Instance().ReSetActButton();
        Client.Instance().HideActButton();
    }

    void ApplyPair(int PlayerID, int CardID)
    {
        if (CardID == 0)
        {
            return;
        }
        // If the table card was already taken, e.g. by an earlier report of this same pair,
        // nothing is removed or shown again.
        if (CardID == WhenCardID)
        {
            if (WhenCardTaken)
            {
                return;     //已经摆过了
            }
            TakeWhenCard();
        }
        if (PlayerID == SelfID)
        {
            bIsOnduipai = false;
            // Two copies come from the hand; the third is the table card.
            RemoveHandCards(CardID, 2);
            OnRePaceCard_StpCheck();
        }
        HandMgr HM = GetHandMgr();
        if (HM != null)
        {
            HM.OnReactionCard(PlayerID, new int[] { CardID, CardID, CardID });
        }
    }

    //有人开了当前的牌: 手里的坎或已对的三张 加上这张成四张
    public void TERNATEDuiPai(int PlayerID)
    {
        int CardID = WhenCardID;
        if (CardID == 0 || WhenCardTaken)
        {
            return;
        }
        TakeWhenCard();
        HandMgr HM = GetHandMgr();
        bool Done = false;
        // We hold the kan ourselves: three copies leave the hand and Done stays false, so a new
        // four-card group is shown below.
        if (PlayerID == SelfID && CountCard(CardID) >= 3)
        {
            RemoveHandCards(CardID, 3);
            OnRePaceCard_StpCheck();
        }
        else
        {
            // Otherwise the fourth card fills a matching three-card group already shown for that
            // player; when none exists, a full four-card group is shown instead.
            Done = AddToTriple(HM, PlayerID, CardID);
        }
        if (!Done && HM != null)
        {
            HM.OnReactionCard(PlayerID, new int[] { CardID, CardID, CardID, CardID });
        }
    }

    //已摆的三张一样的牌, 第四个位置补上
    bool AddToTriple(HandMgr HM, int PlayerID, int CardID)
    {
        int Seat = HM != null ? HM.FindPlayerSpaceByID(PlayerID) : -1;
        // Meld areas are named PlayerActPoint_ plus seat + 1 under HandMgr; without one the caller
        // falls back to a new group.
        Transform Act = Seat >= 0 ? HM.transform.FindChild("PlayerActPoint_" + (Seat + 1)) : null;
        if (Act == null)
        {
            return false;
        }
        for (int i = 1; i <= HandMgr.MaxReactionCardSpace; i++)
        {
            Transform Panel = Act.FindChild("Panel " + i);
            // Only panels with an empty slot 4 qualify, so a group that already has four cards is
            // skipped.
            if (Panel == null || Panel.FindChild("4") == null || Panel.FindChild("4").childCount > 0)
            {
                continue;
            }
            bool Same = true;
            for (int j = 1; j <= 3 && Same; j++)
            {
                Transform Point = Panel.FindChild("" + j);
                // Slots 1-3 must each hold a child named with the ID as text, the same naming used
                // for the fourth card below.
                Same = Point != null && Point.childCount > 0 && Point.GetChild(0).name == "" + CardID;
            }
            if (Same)
            {
                NewReactionCard(Panel.FindChild("4"), CardID, "" + CardID);
                return true;
            }
        }
        return false;
    }

    //有人吃了当前的牌: 吃的一组, 有摆牌再摆一组
    public void otherChi(byte[] ChiPai, byte[] ZhanShi, int PlayerID, bool IsZhanShi)
    {
        int CardID = WhenCardID;
        if (WhenCardTaken)
        {
            return;
        }
        TakeWhenCard();
        bool IsSelf = PlayerID == SelfID;
        List<int[]> Groups = new List<int[]>();
        // Each group is two cards plus the table card, e.g. chi cards 3 and 4 on a table 5 give 3,
        // 4, 5.
        Groups.Add(new int[] { ChiPai[0], ChiPai[1], CardID });
        if (IsZhanShi)
        {
            Groups.Add(new int[] { ZhanShi[0], ZhanShi[1], CardID });
        }
        HandMgr HM = GetHandMgr();
        for (int i = 0; i < Groups.Count; i++)
        {
            if (IsSelf)
            {
                //吃的那张不在手里, 摆的一组三张都从手里出
                for (int j = 0; j < (i == 0 ? 2 : 3); j++)
                {
                    RemoveHandCards(Groups[i][j], 1);
                }
            }
            // Sorting waits until after removal because the loop above relies on the table card
            // being last in the first group.
            System.Array.Sort(Groups[i]);
            if (HM != null)
            {
                HM.OnReactionCard(PlayerID, Groups[i]);
            }
        }
        if (IsSelf)
        {
            OnRePaceCard_StpCheck();
        }
    }
    #endregion
}
