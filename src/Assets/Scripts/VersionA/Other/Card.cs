/*
 * Drives one draggable card in a grid of slots addressed by line (mLine) and step (mStp); each
 * slot is a Component_Stp looked up through CardSyste. NGUI's OnPress and OnDrag events carry it
 * through pick, drag and drop: a press lifts and enlarges it, a drag moves it above every other
 * card, and a release lets Drop decide from the object under the pointer whether to play it, swap
 * it, move it or its matching step, or send it back. Each move goes through rePaceCard, which
 * leaves the old slot, resets depth, then joins and tweens to the new one.
 */
using UnityEngine;

public class Card : MonoBehaviour {

    /// <summary>
    /// The rePaceCard methods update these only after leaving the slot they name, because that slot
    /// is found from the old values.
    /// </summary>
    public int mLine;
    public int mStp;
    /// <summary>
    /// When set, dropping this card exchanges every card of its ID in its step with the cards of
    /// the target step, and pressing it skips the enlarge effect.
    /// </summary>
    public bool LineChange;

    public const string CardPicInfoName = "CardPicInfo";
    public const string BGName = "BG_";
    public const string Icon_DownName = "Icon_0";
    public const string Icon_Top = "Icon_1";
    public const string IconName = "Icon_";
    public const string RcardName = "C_R_";
    public const string BcardName = "C_B_";
    /// <summary>
    /// Base NGUI depth for cards; each line takes a band of 10 below it, see ChangeCardDepth.
    /// </summary>
    public const int NGUI3_6Depth = 40000;

    public UIRoot mRoot;
    CardSyste CradSystem;
    bool mIsDragging;
    bool mSticky;
    Transform mParent;

    float mPickStartTime;

    public int CardID;

    /// <summary>
    /// Turns on the scale-up on pick and the scale-back on drop.
    /// </summary>
    public bool PlayEffect = true;

    /// <summary>
    /// Used as the z offset in ChangeCardDepth.
    /// </summary>
    public const float alphaTime = 0.1f;

    /// <summary>
    /// Sets both icon sprites to the same name: above 10 it uses the GetRCardString prefix with the
    /// number minus 10, otherwise the GetBCardString prefix with the number, so 13 becomes the R
    /// prefix plus 3 and 7 the B prefix plus 7.
    /// </summary>
    public void InitCard(int CardNumber)
    {
        CardID = CardNumber;
        GameObject CardPicInfo = transform.FindChild(CardPicInfoName).gameObject;
        GameObject Card_Top = CardPicInfo.transform.FindChild(Icon_Top).gameObject;
        GameObject Card_Down = CardPicInfo.transform.FindChild(Icon_DownName).gameObject;
        if ( !Card_Top && !Card_Down)
        {
            Debug.Log("Not Find Card Icon Child");
            return;
        }
        UISprite Card_Top_SP = Card_Top.GetComponent<UISprite>();
        UISprite Card_Down_SP = Card_Down.GetComponent<UISprite>();

        if ( CardNumber > 10 )
        {
            Card_Top_SP.spriteName = ChangeCardBG.GetRCardString() + ( CardNumber - 10 );
            Card_Down_SP.spriteName = ChangeCardBG.GetRCardString() + (CardNumber - 10);
        }
        else
        {
            Card_Top_SP.spriteName = ChangeCardBG.GetBCardString() + CardNumber;
            Card_Down_SP.spriteName = ChangeCardBG.GetBCardString() + CardNumber;
        }
    }

    /// <summary>
    /// Fills CradSystem and mRoot from the scene objects named CardSystem and RootofALLUI; drag,
    /// drop and every rePaceCard call use them, so this has to run before any of those.
    /// </summary>
    void OnSpawned()
    {
        CradSystem = GameObject.Find("CardSystem").GetComponent<CardSyste>();
        GameObject RootObj = GameObject.Find("RootofALLUI") ;
        mRoot = RootObj.GetComponent<UIRoot>();
    }

    /// <summary>
    /// Asks an enclosing UITable, if there is one, to lay out its children again on its next
    /// update.
    /// </summary>
    void UpdateTable()
    {
        UITable table = NGUITools.FindInParents<UITable>(gameObject);
        
        if (table != null)
        {
            table.repositionNow = true;
        }
    }

    /// <summary>
    /// Sends the card back into its current slot after DelayTime seconds, registering it there
    /// again.
    /// </summary>
    public void MoveCardToStp(float DelayTime)
    {
        rePaceCard(mLine, mStp, DelayTime);
    }

    #region -方法区-
    /// <summary>
    /// Exchanges the cards with this card's ID in its step with the cards in TargetStp, line by
    /// line: the occupant of (i, TargetStp) goes to (i, source step) and the match at line i takes
    /// the occupant's old slot, or moves to TargetStp in its own line if that slot is empty.
    /// Example: matches at (0,2) and (1,2), with one card at (0,5) and TargetStp 5; that card goes
    /// to (0,2), the match from (0,2) to (0,5), and the match from (1,2) to (1,5).
    /// </summary>
    public void DoLineChange(int TargetStp)
    {
        // Captured first because this card is itself one of the matches, and rePaceCard changes
        // its mStp partway through the second loop.
        int SourceStp   = mStp;  //卡的原始MST

        // One entry per line, left null where that line of the current step holds no card with
        // this ID.
        Card[] TempCradArr = new Card[CardSyste.MaxLine];

        for (int i = 0; i < CardSyste.MaxLine; i++)
        {
            GameObject SpaceObj = CradSystem.FindCardSpaceObj(i, mStp);
            Component_Stp Space = SpaceObj.GetComponent<Component_Stp>();
            TempCradArr[i]      = null;
            if (Space.mCard != null)
            {
                Card SpaceCard  = Space.mCard.GetComponent<Card>();
                if (SpaceCard.CardID == CardID)
                {
                    TempCradArr[i]  = SpaceCard;
                }
            }
        }
        for (int i = 0; i < CardSyste.MaxLine; ++i)
        {
            GameObject SpaceObj = CradSystem.FindCardSpaceObj(i, TargetStp);
            Component_Stp Space = SpaceObj.GetComponent<Component_Stp>();
            if (Space.IsHaveCardOnSpace())
            {
                GameObject    MidCard = Space.GiveSpaceCard();
                Card          MidScript = MidCard.GetComponent<Card>();

                int TempLine    = MidScript.mLine;
                int TempStp     = MidScript.mStp;
                
                MidScript.rePaceCard(i,SourceStp);
                if ( TempCradArr[i] != null )
                {
                    TempCradArr[i].rePaceCard(TempLine, TempStp);
                }
            }
            else
            {
                if (TempCradArr[i] != null)
                {
                    TempCradArr[i].rePaceCard(TempCradArr[i].mLine, TargetStp);
                }
            }
        }

        // Lets the card system react to the new layout once all moves are done.
        CradSystem.OnRePaceCard_StpCheck();
    }
    /// <summary>
    /// Decides where a released card goes from the collider under the pointer: a put point plays it
    /// if the card system allows, a slot moves or swaps it, and anything else returns it to its own
    /// slot.
    /// </summary>
    void Drop()
    {
        bool reSetStp = false;
        // CardStop runs first, so depth, scale and the pick-up record are restored before any
        // move.
        CardStop();
        Collider col = UICamera.lastHit.collider;
        Component_Stp       Space       = col != null ? col.gameObject.GetComponent<Component_Stp>() : null;
        Component_PutCard   PutCarPoint = col != null ? col.gameObject.GetComponent<Component_PutCard>() : null;

        // A put point counts only while bCanPutCard is set; if CheckIfCanPutCard refuses the card,
        // it goes back to its own slot.
        if ( PutCarPoint != null && CradSystem.bCanPutCard )
        {
            if (CradSystem.CheckIfCanPutCard(CardID))
            {
                // After a successful put, the card system takes the card, the put sound plays for
                // this card and the player's sex, and Message.Client.OnSelfPutCard reports it with
                // the player's gameID.
                CradSystem.PutCard(CardID, gameObject, gameObject.GetComponent<Card>());
                //播放出牌音效
                SoundEffect.PlaySoundEffect(new SoundSet { Sex = Message.Client.Instance().SelfInfo.sex, IsCardSound = true, Card = CardID, State = ACTSoundType.Kaishi, Type = SoundType.type_1 });
                Message.Client.OnSelfPutCard(Message.Client.Instance().SelfInfo.gameID, (byte)CardID, false);

            }
            else
            {
                rePaceCard(mLine, mStp);
            }


            CradSystem.OnRePaceCard_StpCheck();
            return;
        }
        if (Space != null)
        {
            // The slot is fetched again through the card system by its line and step instead of
            // using the hit object directly.
            GameObject SpaceObj =  CradSystem.FindCardSpaceObj(Space.mLine, Space.mStep);
            Component_Stp SpaceScript   = SpaceObj.GetComponent<Component_Stp>();

            // Step mode does the same exchange as DoLineChange(Space.mStep): occupants of the
            // dropped-on step move into this card's step, and the matching cards take their
            // places.
            if ( LineChange )
            {
                int SourceStep  = Space.mStep;  //当前可以放置卡牌的位置
                // Captured before the loop for the same reason as in DoLineChange: this card's
                // mStp changes when it is moved.
                int TargetStep  = mStp;         //卡的原始MST

                Card[] TempCradArr = new Card[CardSyste.MaxLine];

                for (int i = 0; i < CardSyste.MaxLine; i++)
                {
                    GameObject StpObj   = CradSystem.FindCardSpaceObj(i, mStp);
                    Component_Stp Space1= StpObj.GetComponent<Component_Stp>();
                    TempCradArr[i]      = null;
                    if ( Space1.mCard != null)
                    {
                        Card BackUpCard = Space1.mCard.GetComponent<Card>();
                        if ( BackUpCard.CardID == CardID )
                        {
                            TempCradArr[i] = BackUpCard;    //Two Card In one Card Id Space
                        }
                    }

                }

                for (int i = 0; i < CardSyste.MaxLine; ++i)
                {
                    GameObject SpaceObj1 = CradSystem.FindCardSpaceObj(i, SourceStep);
                    Component_Stp Space1 = SpaceObj1.GetComponent<Component_Stp>();
                    
                    if (Space1.IsHaveCardOnSpace())
                    {
                        GameObject MidCard      = Space1.GiveSpaceCard();
                        Card       MidScript    = MidCard.GetComponent<Card>();

                        int T_TestLine          = MidScript.mLine;
                        int T_TestStp           = MidScript.mStp;
                        MidScript.rePaceCard ( i, TargetStep ) ;
                        if (TempCradArr[i] != null)
                        {
                            TempCradArr[i].rePaceCard(T_TestLine, T_TestStp);
                        }
                    }
                    else
                    {
                        if (TempCradArr[i] != null)
                        {
                            TempCradArr[i].rePaceCard(TempCradArr[i].mLine, SourceStep);
                        }
                    }
                }

                CradSystem.OnRePaceCard_StpCheck();
                return;
            }
            else
            {
                // The target slot is occupied, and the branch taken depends on newCanSwitchCard
                // for this card and the occupant.
                if (SpaceScript.IsHaveCardOnSpace())
                {
                    GameObject CardObj = SpaceScript.GiveSpaceCard();
                    // When it returns false, an occupant in step mode moves its whole step into
                    // this card's step; otherwise the two cards trade slots.
                    if ( !CradSystem.newCanSwitchCard( gameObject, CardObj) )
                    {
                        Card MCard = CardObj.GetComponent<Card>();
                        if (MCard.LineChange)
                        {
                            MCard.DoLineChange(mStp);
                        }
                        else
                        {
                            MCard.rePaceCard(mLine, mStp);
                            rePaceCard(Space.mLine, Space.mStep);
                        }
                    }
                    else
                    {
                        if (Space.mStep == mStp)
                        {
                            Card TestCard = CardObj.GetComponent<Card>();
                            TestCard.rePaceCard(mLine, mStp);
                            rePaceCard(Space.mLine, Space.mStep);
                        }
                        else
                        {
                            for (int i = 0; i < CardSyste.MaxLine; i++)
                            {
                                GameObject T_SpaceObj   = CradSystem.FindCardSpaceObj(i, Space.mStep);
                                Component_Stp T_Space   = T_SpaceObj.GetComponent<Component_Stp>();
                                if ( T_Space.mCard == null)
                                {
                                    rePaceCard(i, Space.mStep);
                                    break;
                                }
                            }
                        }
                    }
                    CradSystem.OnRePaceCard_StpCheck();
                }
                else
                {
                    // The slot is empty: if LineLock reports the target step locked, the card
                    // returns home, otherwise it moves in; both paths recheck steps below.
                    if (CradSystem.LineLock( Space.mStep ) )
                    {
                        rePaceCard(mLine, mStp);
                        reSetStp = true;
                    }
                    else
                    {
                        rePaceCard(Space.mLine, Space.mStep);
                        reSetStp = true;
                    }
                }
            }
        }
        else
        {
            // Dropped on neither a put point nor a slot, the card returns to its own slot.
            rePaceCard(mLine, mStp);
            reSetStp = true;
        }

        if (reSetStp)
        {
            CradSystem.OnRePaceCard_StpCheck();
        }

        IsDown = false;
    }

    bool IsDown;
    
    /// <summary>
    /// Each drag event lifts the card above all lines and shifts it by the pointer delta, converted
    /// from screen pixels to UI units through pixelSizeAdjustment.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        CardMove();
        transform.localPosition += (Vector3)delta * mRoot.pixelSizeAdjustment;
    }

    /// <summary>
    /// Ignored while the component is disabled. A press picks the card up and a release runs Drop;
    /// the collider is off while held so pointer hits during the drag land on the slot or put point
    /// beneath, which Drop reads from UICamera.lastHit.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (isPressed) 
            {
                CardBePick(); 
            }
            mIsDragging = false;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled =! isPressed;
            if ( !isPressed ) Drop();
        }
    }

    #endregion

    #region -Public-
    /// <summary>
    /// Same as the two-argument rePaceCard, but the tween to the new slot starts after delay
    /// seconds; does nothing if the card's GameObject has been destroyed.
    /// </summary>
    public void rePaceCard(int Line, int Stp, float delay)
    {
        if (!gameObject) return;
        GameObject SLastSpaceObj = CradSystem.FindCardSpaceObj(mLine, mStp);
        Component_Stp SLastSpace = SLastSpaceObj.GetComponent<Component_Stp>();
        SLastSpace.RemCardToThisSpace(gameObject);

        ChangeCardDepth( Line );

        mLine   = Line;
        mStp    = Stp;
        UpdateCardSpace(delay);
    }

    /// <summary>
    /// Same move as rePaceCard without a delay, done in one block: leave the old slot, update the
    /// position, set depth for the new line, join the new slot and tween there.
    /// </summary>
    public void rePaceCard_System(int Line, int Stp)
    {

        GameObject SLastSpaceObj = CradSystem.FindCardSpaceObj(mLine, mStp);
        Component_Stp SLastSpace = SLastSpaceObj.GetComponent<Component_Stp>();
        SLastSpace.RemCardToThisSpace(gameObject);

        mLine = Line;
        mStp = Stp;

        GameObject SpaceObj = CradSystem.FindCardSpaceObj(mLine, mStp);
        Component_Stp SpaceScript = SpaceObj.GetComponent<Component_Stp>();
        ChangeCardDepth( mLine );
        SpaceScript.AddCardToThisSpace(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(SpaceObj.transform.position.x, SpaceObj.transform.position.y, transform.position.z),
        "Time", 0.3f, "easeType", iTween.EaseType.spring));
    }

    /// <summary>
    /// Moves the card to (Line, Stp) at once: it leaves the slot named by the old mLine and mStp,
    /// so those must still be set, takes the new line's depth and z, then UpdateCardSpace joins and
    /// tweens to the new slot.
    /// </summary>
    public void rePaceCard( int Line, int Stp )
    {
        GameObject SLastSpaceObj    = CradSystem.FindCardSpaceObj(mLine, mStp);
        Component_Stp SLastSpace    = SLastSpaceObj.GetComponent<Component_Stp>();
        SLastSpace.RemCardToThisSpace(gameObject);
        
        // Depth is set before the tween because ChangeCardDepth writes the z position that
        // UpdateCardSpace then keeps as the tween's z.
        ChangeCardDepth(Line);

        mLine   = Line;
        mStp    = Stp;
        
        UpdateCardSpace(0);
    }

    /// <summary>
    /// Registers the card with the slot at mLine and mStp and tweens it there over 0.3 seconds with
    /// spring easing, keeping the current z.
    /// </summary>
    public void UpdateCardSpace( float DelayTime )
    {
        GameObject SpaceObj = CradSystem.FindCardSpaceObj( mLine, mStp );
        Component_Stp SpaceScript   = SpaceObj.GetComponent<Component_Stp>();
        SpaceScript.AddCardToThisSpace( gameObject );

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(SpaceObj.transform.position.x, SpaceObj.transform.position.y, transform.position.z),
        "Time", 0.3f, "delay", DelayTime, "easeType", iTween.EaseType.spring));
    }
    
    /// <summary>
    /// Line -10 puts the card above every line: depth 40000 + 100 = 40100 and z -10/1000 - 0.1 =
    /// -0.11.
    /// </summary>
    public void ChangeCardDepth()
    {
        ChangeCardDepth(-10);
    }

    public void ChangeCardDepth( int LineNumber )
    {
        GameObject CardPicInfo          = transform.FindChild(CardPicInfoName).gameObject;
        GameObject Card_Black           = transform.FindChild("Card_Black").gameObject;

        if (!CardPicInfo)
        {
            Debug.Log("Error: CardChild CardPicInfo not find!");
            return;
        }

        UISprite m_Sprite               = GetComponent<UISprite>();
        UISprite CardPicInfo_Sprite     = CardPicInfo.GetComponent<UISprite>();
        UISprite Card_Black_Sprite      = Card_Black.GetComponent<UISprite>();

        Card_Black_Sprite.depth         = NGUI3_6Depth - LineNumber * 10 + 5;
        m_Sprite.depth                  = NGUI3_6Depth - LineNumber * 10;
        CardPicInfo_Sprite.depth        = NGUI3_6Depth - LineNumber * 10 + 1;
        

        for (int i = 0; i < 2; i++)
        {
            UISprite BGTemp     = CardPicInfo.transform.FindChild(BGName + i).gameObject.GetComponent<UISprite>();
            UISprite IconTemp   = CardPicInfo.transform.FindChild(IconName + i).gameObject.GetComponent<UISprite>();

            BGTemp.depth = NGUI3_6Depth - LineNumber * 10 + 2;
            IconTemp.depth = NGUI3_6Depth - LineNumber * 10 + 3;
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, LineNumber / 1000f - alphaTime);
    }

    /// <summary>
    /// Appends the card ID and the current hour and minute to a CardPickUpLog file under
    /// persistentDataPath, tells the card system the card is moving, enlarges it to 1.5 over 0.5
    /// seconds unless it is in step mode or PlayEffect is off, and records it as the picked-up
    /// card.
    /// </summary>
    public void CardBePick()
    {
        HK_U3D_DownLoadMannger.stWriteDBFileLine(Application.persistentDataPath, "CardPickUpLog"
          , "CardID:" + CardID + " Time -H:" + System.DateTime.Now.Hour + " Time -M:" + System.DateTime.Now.Minute);

        CradSystem.OnCardMove(gameObject);
        if (PlayEffect && LineChange == false)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.5f));
        }
        mPickStartTime = Time.time;
        CradSystem.is_PickUpCard.CardID     = CardID;
        CradSystem.is_PickUpCard.IsPickUP   = true;
    }

    public void CardMove()
    {
        ChangeCardDepth();
    }

    /// <summary>
    /// Undoes CardBePick: reports the drop to the card system, restores the depth of the card's
    /// line, scales back to 1 and clears the pick-up record to ID 0 and not picked.
    /// </summary>
    public void CardStop()
    {
        CradSystem.OnCardDrop(gameObject);
        ChangeCardDepth(mLine);
        if (PlayEffect)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f));
        }
        CradSystem.is_PickUpCard.CardID = 0;
        CradSystem.is_PickUpCard.IsPickUP = false;
    }

    #endregion
}
