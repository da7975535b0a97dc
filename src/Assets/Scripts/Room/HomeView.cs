/*
 * Drives the home screen: a four-label carousel naming the previous, current and next game areas,
 * a row of room cards for the chosen area, and buttons that open other panels. Start subscribes to
 * EventGame events, which OnDestroy removes again, and wires the NGUI clicks. Arrow clicks are
 * re-dispatched as events whose handlers rotate the label array and call HomeClick. HomeClick
 * stores the chosen index in HomeModel.Inst.idel, fades homeBG in, sends Send_CP_ROOM_INFO_EX for
 * that area when the fade ends, and fades it out. OnHomeAreaRoomUpdate rebuilds the room cards by
 * cloning areaRoom or matchRoom.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class HomeView: MonoBehaviour
{
    #region UI  
    public GameObject areaRoom;
    public GameObject matchRoom;

    public GameObject[] GameArea;

    /// <summary>
    /// Carousel labels taken from GameArea in Start. Slot 1 is the centred current area, slots 0
    /// and 2 are its neighbours, and slot 3 repeats the current name. The arrow handlers rotate
    /// this array, so label objects change slots.
    /// </summary>
    UILabel[] AreaText;

    public UIPanel homeBG;

    public GameObject FriendButton;
    public GameObject MyInfoButton;


    public GameObject Gonggao_Main;

    public GameObject MallButton;

    public GameObject GameHelpButton;

    public UISprite playerAvatar;

    public GameObject SettingButton;

    public GameObject speedGame;

    public GameObject TopViewButton;

    public UILabel MoneyJB;
    public UILabel MoneyZS;

    public GameObject AddJB;
    public GameObject AddZS;


    public UILabel PlayerName;
    #endregion

    private void Start()
    {
        // Each handler added here is removed again in OnDestroy; keep the two lists paired when
        // adding events.
        EventGame.Inst.AddEvent(EventName.HomeAreaUpdate, OnHomeAreaUpdate);
        EventGame.Inst.AddEvent(EventName.MyInfoUpdate, OnMyInfoUpdate);
        EventGame.Inst.AddEvent(EventName.HomeAreaRoomUpdate, OnHomeAreaRoomUpdate);
        EventGame.Inst.AddEvent(EventName.HomeRoomLeftDown, LeftButtonClick);
        EventGame.Inst.AddEvent(EventName.HomeRoomRightDown, RightButtonClick);
        EventGame.Inst.AddEvent(EventName.MoveMomeZone, OnMoveMomeZone);
        EventGame.Inst.AddEvent(EventName.IsFriendUpdate, OnIsFriendUpdate);

        UIEventListener.Get(MallButton).onClick     =   MallClick;
        UIEventListener.Get(speedGame).onClick      =   SpeedGameClick;
        UIEventListener.Get(FriendButton).onClick   =   FriendOpenClick;
        UIEventListener.Get(MyInfoButton).onClick   =   MyInfoClick;
        UIEventListener.Get(SettingButton).onClick  =   SettingClick;
        UIEventListener.Get(Gonggao_Main).onClick   =   Gonggao_MainClick;

        UIEventListener.Get(AddJB).onClick = AddJBClick;
        UIEventListener.Get(AddZS).onClick = AddZSClick;

        UIEventListener.Get(GameHelpButton).onClick = GameHelpButtonClick;

        UIEventListener.Get(TopViewButton).onClick = OnTopViewClick;
        // Arrow clicks go through the event bus instead of calling the handlers directly, so any
        // dispatch of HomeRoomLeftDown or HomeRoomRightDown moves the carousel the same way.
        UIEventListener.Get(LeftButton.gameObject).onClick = go => EventGame.Inst.DispatchEvent(EventName.HomeRoomLeftDown);
        UIEventListener.Get(RightButton.gameObject).onClick = go => EventGame.Inst.DispatchEvent(EventName.HomeRoomRightDown);

        // Assumes GameArea has at least four entries, each with a UILabel among its children;
        // HomeClick indexes slots 0 to 3.
        AreaText = new UILabel[4];
        AreaText[0] = GameArea[0].gameObject.GetComponentInChildren<UILabel>();
        AreaText[1] = GameArea[1].gameObject.GetComponentInChildren<UILabel>();
        AreaText[2] = GameArea[2].gameObject.GetComponentInChildren<UILabel>();
        AreaText[3] = GameArea[3].gameObject.GetComponentInChildren<UILabel>();

        // The full-screen background starts opaque; InstView() later fades it to transparent
        // through OnUpdate.
        background.gameObject.SetActive(true);
        background.color = new Color(background.color.r, background.color.g, background.color.b, 1);

        // The friend badge stays hidden until OnIsFriendUpdate reports 1.
        FriendButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(false);

        StartCoroutine(DownloadRes());
    }

    //商店
    void AddJBClick(GameObject go)
    {
        // Both currency buttons open the shop page with the same ItemID and differ only in
        // ItemType: gold here, gem in AddZSClick.
        JumpEvent mJumpEvent = new JumpEvent();
        mJumpEvent.PageEnum = PageEnum.PAGE_SHOP;
        mJumpEvent.ItemID   = 10000;
        mJumpEvent.ItemType = (int)ItemType.gold;
        Jump.JumpToPage(mJumpEvent);
    }
    //商店
    void AddZSClick(GameObject go)
    {
        JumpEvent mJumpEvent = new JumpEvent();
        mJumpEvent.PageEnum = PageEnum.PAGE_SHOP;
        mJumpEvent.ItemID = 10000;
        mJumpEvent.ItemType = (int)ItemType.gem;
        Jump.JumpToPage(mJumpEvent);
    }

    //前往前20
    void OnTopViewClick(GameObject go)
    {
        TopView.OpenTopView();
    }

    //是否有好友申请
    void OnIsFriendUpdate(System.Object[] obj)
    {
        // obj[0] must convert to int; only 1 shows the badge, and any other value hides it.
        int value = Convert.ToInt32(obj[0]);
        if (value == 1)
        {
            FriendButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(true);
        }
        else
        {
            FriendButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(false);
        }
    }
    //左移动
    void LeftButtonClick(System.Object[] obj)
    {
        // Left moves to the next area index and wraps past the end: with 3 areas and idel 2, idel
        // becomes 3, which exceeds 2, so it wraps to 0.
        int idel = HomeModel.Inst.idel + 1;
        if (idel > HomeModel.Inst.HomeArea.Count-1)
        {
            idel = 0;
        }
        // Rotates the labels one step left, [a,b,c,d] to [b,c,d,a], so the label that showed the
        // next area becomes the centre slot. HomeClick then rewrites texts and styles by slot.
        UILabel text = AreaText[0];
        for (int i = 0; i < AreaText.Length - 1;i++)
        {
            AreaText[i] = AreaText[i + 1];
        }
        AreaText[AreaText.Length-1] = text;
        HomeClick(idel);
    }

    //右移动
    void RightButtonClick(System.Object[] obj)
    {
        // Mirror of LeftButtonClick: previous index, wrapping from 0 to the last area.
        int idel = HomeModel.Inst.idel - 1;
        if (idel < 0)
        {
            idel = HomeModel.Inst.HomeArea.Count-1;
        }
        // Rotates the labels one step right, [a,b,c,d] to [d,a,b,c].
        UILabel text = AreaText[AreaText.Length-1];
        for (int i = AreaText.Length - 1; i > 0; i--)
        {
            AreaText[i] = AreaText[i-1];
        }
        AreaText[0] = text;
        HomeClick(idel);
    }
    /// <summary>
    /// iTween calls this by name during the one-second background fade started in InstView(); only
    /// alpha changes.
    /// </summary>
    void OnUpdate(float value)
    {
        background.color = new Color(background.color.r, background.color.g, background.color.b, value);

    }

    /// <summary>
    /// Shows both room templates for 0.1 s with a fully transparent tint, then hides them with an
    /// opaque white tint, so both are back at rest before any clone is made from them.
    /// </summary>
    private IEnumerator DownloadRes()
    {
        areaRoom.SetActive(true);
        areaRoom.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);

        matchRoom.SetActive(true);
        matchRoom.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);

        yield return new WaitForSeconds(0.1f);

        areaRoom.SetActive(false);
        areaRoom.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);

        matchRoom.SetActive(false);
        matchRoom.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);

        // With the UIAnchor removed, the position read next stays fixed as the point
        // GameHelpButtonEnd snaps back to. The tween end point lies 35 units left and 25 up from
        // it.
        Destroy(GameHelpButton.GetComponent<UIAnchor>());
        GameHelpPosStart = GameHelpButton.transform.localPosition;
        GameHelpPosEnd = new Vector3(GameHelpButton.transform.localPosition.x-35, GameHelpButton.transform.localPosition.y+25, GameHelpButton.transform.localPosition.z);

        // The carousel is first filled when OnHomeAreaUpdate runs InstView().
        Message.SeverSend.Send_CP_ZONE_INFO();

        FriendModel.mInst.GetShowNewInst();
    }

    Vector3 GameHelpPosStart;
    Vector3 GameHelpPosEnd;

    void GameHelpButtonClick(GameObject go)
    {
        // Slides the button to GameHelpPosEnd over 0.5 s in local space. iTween then calls
        // GameHelpButtonEnd by name on this object, which opens help and puts the button back.
        iTween.MoveTo(go, iTween.Hash("position", GameHelpPosEnd, "time", 0.5f,"islocal",true,"oncomplete", "GameHelpButtonEnd", "oncompletetarget", this.gameObject));
    }

    void GameHelpButtonEnd()
    {
        GameHelp.OpenHelp();
        GameHelpButton.transform.localPosition =   GameHelpPosStart;
    }

    //商店
    void MallClick(GameObject go)
    {
        ShopSystem.OnOpenShopSystem(ItemType.gem);
    }

    //极速游戏
    void SpeedGameClick(GameObject go)
    {
        // Joins with the id of the currently selected area. InstView(data, room) shows this button
        // for common areas and hides it for match areas.
        Message.SeverSend.AskJoin(HomeModel.Inst.HomeArea[HomeModel.Inst.idel].id , 0);
    }

    //设置
    void SettingClick(GameObject go)
    {
        Config.GameSetting.OpenGameSetting();
    }

    //公告
    void Gonggao_MainClick(GameObject go)
    {
        announcementSystem.OpenGonggao();
    }

    //打开自己的信息
    void MyInfoClick(GameObject go)
    {
        MyMessageView.OpenInfoView();
    }

    //打开好友
    void FriendOpenClick(GameObject go)
    {
        // Opening the friend panel clears the new-request badge.
        FriendButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(false);
        FriendView.OpenFriend();
    }

    private void Update()
    {
    }
    /// <summary>
    /// Mirrors the subscriptions made in Start.
    /// </summary>
    private void OnDestroy()
    {
        EventGame.Inst.RemoveEvent(EventName.HomeAreaUpdate, OnHomeAreaUpdate);
        EventGame.Inst.RemoveEvent(EventName.MyInfoUpdate, OnMyInfoUpdate);
        EventGame.Inst.RemoveEvent(EventName.HomeAreaRoomUpdate, OnHomeAreaRoomUpdate);

        EventGame.Inst.RemoveEvent(EventName.HomeRoomLeftDown, LeftButtonClick);
        EventGame.Inst.RemoveEvent(EventName.HomeRoomRightDown, RightButtonClick);
        EventGame.Inst.RemoveEvent(EventName.MoveMomeZone, OnMoveMomeZone);
        EventGame.Inst.RemoveEvent(EventName.IsFriendUpdate, OnIsFriendUpdate);
    }

    void OnMoveMomeZone(System.Object[] obj)
    {
        // Converts a zone value to an area index through HomeModel and selects it. Unlike the
        // arrow handlers, this leaves the label array unrotated; HomeClick only rewrites the
        // slots.
        int mZone = Convert.ToInt32(obj[0]);
        int iIdel = HomeModel.Inst.GetHomeIdel(mZone);
        HomeClick(iIdel);
    }

    void OnMyInfoUpdate(System.Object[] obj)
    {
        UpdateMyInfo();
    }

    /// <summary>
    /// All values come from the client's SelfInfo; both currencies go through STTTools.GetMoneyStr.
    /// </summary>
    private void UpdateMyInfo()
    {
        MoneyJB.text = STTTools.GetMoneyStr(Message.Client.Instance().SelfInfo.money);
        MoneyZS.text = STTTools.GetMoneyStr(Message.Client.Instance().SelfInfo.diamond);
        PlayerName.text = Message.Client.Instance().SelfInfo.mName;

        //头像
        Avatar.SetAvatar(playerAvatar.gameObject, Message.Client.Instance().SelfInfo.mAvatar);
    }

    /// <summary>
    /// Handler for HomeAreaUpdate: refreshes the player panel, re-selects the stored index, which
    /// sends a new room request after the fade, and fades the background from opaque to clear over
    /// 1 s.
    /// </summary>
    private void InstView()
    {
        UpdateMyInfo();

        HomeClick(HomeModel.Inst.idel);

        background.gameObject.SetActive(true);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", 1, "onupdate", "OnUpdate"));

    }

    /// <summary>
    /// Rebuilds the room cards. It destroys the old root with all earlier clones, makes a new root
    /// under the template's parent, clones the template once per room in a horizontal row, and
    /// gives each clone its room data. data.room must be non-empty because its first entry picks
    /// the branch; types other than common and match change nothing.
    /// </summary>
    public void InstView(HomeModel.HomeAreaData data, GameObject room)
    {
        //房间
        if (data.room[0].type == HomeModel.AreaType.common)
        {
            // The room argument becomes the template; OnHomeAreaRoomUpdate passes areaRoom itself.
            areaRoom = room;
            Destroy(this.root);
            this.root = new GameObject();
            // The template is activated so that each clone starts active, and it is deactivated
            // again after the loop.
            areaRoom.SetActive(true);
            UISprite sprite = areaRoom.GetComponent<UISprite>();
            root.transform.parent = areaRoom.gameObject.transform.parent.gameObject.transform;
            root.transform.localPosition = new Vector3();
            root.transform.localScale = new Vector3(1f, 1f, 1f);

            //极速游戏
            speedGame.SetActive(true); 


            roomArray = new HomeAreaFangJianCom[data.room.Count];

            for (int i = 0; i < data.room.Count; i++)
            {
                GameObject Prefab = null; 
                Prefab = Instantiate(areaRoom) as GameObject ;
                // Clearing the anchor stops the clone from following the template's anchor
                // targets, so the position set below holds.
                Prefab.GetComponent<UISprite>().SetAnchor(null,0,0,0,0);

                Prefab.transform.parent = root.transform;
                Prefab.transform.localScale = new Vector3(1f, 1f, 1f);

                // Cards sit side by side with a 20-unit gap: template x -400 and width 300 put
                // card 2 at -400 + 320 × 2 = 240.
                float posX = areaRoom.transform.localPosition.x + (areaRoom.GetComponent<UISprite>().width + 20) * i;
                Prefab.transform.localPosition = new Vector3(posX, areaRoom.transform.localPosition.y, areaRoom.transform.localPosition.z);


                // roomArray keeps each clone's HomeAreaFangJianCom, filled from its matching room
                // entry.
                roomArray[i] = Prefab.GetComponent<HomeAreaFangJianCom>();
                roomArray[i].InstView(data.room[i]);
            }
            areaRoom.SetActive(false);
        }

        if (data.room[0].type == HomeModel.AreaType.match)
        {

            // Same build as the common branch with matchRoom as template, except speedGame is
            // hidden.
            matchRoom = room;
            Destroy(this.root);
            this.root = new GameObject();
            matchRoom.SetActive(true);
            UISprite sprite = matchRoom.GetComponent<UISprite>();
            root.transform.parent = matchRoom.gameObject.transform.parent.gameObject.transform;
            root.transform.localPosition = new Vector3();
            root.transform.localScale = new Vector3(1f, 1f, 1f);

            //极速游戏
            speedGame.SetActive(false);


            roomArray = new HomeAreaFangJianCom[data.room.Count];
            for (int i = 0; i < data.room.Count; i++)
            {
                GameObject Prefab = Instantiate(matchRoom) as GameObject;
                Prefab.GetComponent<UISprite>().SetAnchor(null, 0, 0, 0, 0);

                Prefab.transform.parent = root.transform;
                Prefab.transform.localScale = new Vector3(1f, 1f, 1f);

                float posX = matchRoom.transform.localPosition.x + (matchRoom.GetComponent<UISprite>().width+20) * i;
                Prefab.transform.localPosition = new Vector3(posX, matchRoom.transform.localPosition.y, matchRoom.transform.localPosition.z);


                roomArray[i] = Prefab.GetComponent<HomeAreaFangJianCom>();
                roomArray[i].InstView(data.room[i]);
            }
            matchRoom.SetActive(false);
        }
    }

    void OnHomeAreaUpdate(System.Object[] value)
    {
        InstView();
    }

    void OnHomeAreaRoomUpdate(System.Object[] value)
    {
        // value[0] must be a HomeAreaData. An empty room list destroys the current root so no
        // cards from the previous area stay on screen.
        HomeModel.HomeAreaData data = value[0] as HomeModel.HomeAreaData;
        if (data.room.Count != 0)
        {
            if (data.room[0].type == HomeModel.AreaType.common)
            {
                InstView(data, areaRoom);
            }
            if (data.room[0].type == HomeModel.AreaType.match)
            {
                InstView(data, matchRoom);
            }
        }
        else
        {
            Destroy(root);
        }
        
    }

    /// <summary>
    /// 点击首页
    /// </summary>
    /// <param name="value"></param>
    void HomeClick(int value)
    {
        // Fills the four slots for an index that must lie in 0..Count-1 of a non-empty HomeArea.
        // With areas A,B,C,D and value 0: slot 0 gets D (wrapped), slot 1 A, slot 2 B, slot 3 A.
        // With one area, every slot shows it.
        int lastValue = value;
        if (value - 1 >= 0)
        {
            AreaText[0].text = HomeModel.Inst.HomeArea[value - 1].name;
        }
        else
        {
            AreaText[0].text = HomeModel.Inst.HomeArea[HomeModel.Inst.HomeArea.Count-1].name;
        }
        AreaText[1].text = HomeModel.Inst.HomeArea[value].name;
        if (value + 1 <= HomeModel.Inst.HomeArea.Count-1)
        {
            AreaText[2].text = HomeModel.Inst.HomeArea[value + 1].name;
        }
        else
        {
            AreaText[2].text = HomeModel.Inst.HomeArea[0].name;
        }

        AreaText[3].text = HomeModel.Inst.HomeArea[value].name;

        // Styles are reset by slot on each call because the arrow handlers move label objects
        // between slots. The centre gets a yellow gradient at size 50; the others get brown at 45.
        AreaText[2].applyGradient = false;
        AreaText[2].color = new Color(0.58f, 0.4f, 0.188f);
        AreaText[2].fontSize = 45;
        AreaText[1].applyGradient = true;
        AreaText[1].gradientTop = new Color(1, 0.92f, 0);
        AreaText[1].gradientBottom = new Color(1, 0.68f, 0);
        AreaText[1].color = new Color(0.95f, 0.85f, 0);
        AreaText[1].fontSize = 50;
        AreaText[0].applyGradient = false;
        AreaText[0].color = new Color(0.58f, 0.4f, 0.188f);
        AreaText[0].fontSize = 45;
        AreaText[3].applyGradient = false;
        AreaText[3].color = new Color(0.58f, 0.4f, 0.188f);
        AreaText[3].fontSize = 45;

        // Both branches start the same 0.2 s fade of homeBG to opaque; the else branch first
        // records the new index. HomeBGOver receives the index through oncompleteparams.
        if (HomeModel.Inst.idel == lastValue)
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.2f, "onupdate", "HomeBGUpdate", "oncomplete", "HomeBGOver", "oncompleteparams", lastValue));
        }
        else
        {
            HomeModel.Inst.idel = lastValue;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.2f, "onupdate", "HomeBGUpdate", "oncomplete", "HomeBGOver", "oncompleteparams", lastValue));
        }
    }

    //变黑
    void HomeBGUpdate(float value)
    {
        // Driven from 0 to 1 before the room request and from 1 to 0 after it.
        homeBG.alpha = value;
    }

    void HomeBGOver(System.Object value)
    {
        // The index arrives boxed from oncompleteparams; the request uses that area's id, then
        // homeBG fades back out over 0.2 s.
        int valueInt = Convert.ToInt32(value);
        Message.SeverSend.Send_CP_ROOM_INFO_EX(HomeModel.Inst.HomeArea[valueInt].id);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.2f, "onupdate", "HomeBGUpdate"));
    }

    /// <summary>
    /// Full-screen sprite faded out by InstView() through OnUpdate.
    /// </summary>
    public UISprite        background;

    public HomeAreaCom[]    homeArray;

    public UISprite LeftButton;
    public UISprite RightButton;
    /// <summary>
    /// Parent of the current room clones; replaced on each rebuild and destroyed when an area has
    /// no rooms.
    /// </summary>
    public GameObject root;
    HomeAreaFangJianCom[] roomArray;
    float time;
}
