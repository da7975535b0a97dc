/*
 * Runs a leaderboard panel built on NGUI widgets. Start finds the child widgets by path, wires the
 * buttons and subscribes to three EventGame events. After a short delay it builds zone tabs and
 * sub-type buttons from TopModel and asks the server for the first ranking list. The server's
 * answer comes back through the TopUpdata event, whose handler clones row templates into the
 * scroll view and fills in the player's own summary. The season arrows change
 * TopModel.Inst.NowType, zone tabs set zoneIdel and sub-type buttons pick a Data entry, and every
 * one of these requests a new list with the same type formula.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TopView : MonoBehaviour
{
    /// <summary>
    /// Hidden template for the zone tabs; InstView clones it once per TopZoneData entry, laid out
    /// horizontally.
    /// </summary>
    private GameObject MainZone;
    /// <summary>
    /// Hidden template for the sub-type buttons; SetTypeData clones it once per Data entry of the
    /// selected zone, stacked downwards.
    /// </summary>
    private GameObject TopTypeObject;
    /// <summary>
    /// Row template for Point rankings, which also gives the parent, x position and row height for
    /// every cloned row, money rows included.
    /// </summary>
    private GameObject dataObecjt;
    /// <summary>
    /// Row template for Money and Recharge rankings.
    /// </summary>
    private GameObject dataMoneyObecjt;
    private UIScrollView DataPanel;
    private UILabel PlayerName;
    private GameObject Playeravatar;
    private UILabel PlaceLabel;
    private UILabel PointLabel;
    private UILabel WinLabel;
    private UILabel TieLabel;
    private UILabel LoseLabel;
    private UILabel PlayerMoneyLabel;
    private UISprite PlayerMoneySprite;
    private UILabel PlayerMoneyType;
    private UILabel PlayerMoneyRecharge;
    private GameObject UpTopButton;
    private GameObject Quit;
    private GameObject LeftButton;
    private GameObject RightButton;
    private GameObject HelpButton;
    private UILabel ViewName1;
    private UILabel ViewName2;
    /// <summary>
    /// Live clones of MainZone; each is named by its index so that TopZoneClick can parse the index
    /// back.
    /// </summary>
    private List<GameObject> TopZoneType = new List<GameObject>();
    /// <summary>
    /// Live clones of TopTypeObject, named by index in the same way.
    /// </summary>
    private List<GameObject> TopType = new List<GameObject>();
    /// <summary>
    /// Rows cloned for the current ranking; they are destroyed whenever the season, zone or data
    /// changes.
    /// </summary>
    private List<GameObject> TopDataList = new List<GameObject>();
    /// <summary>
    /// Index into TopModel.Inst.TopZoneData of the selected zone tab; it is reset to 0 on every
    /// season change.
    /// </summary>
    private int zoneIdel;
    void Start ()
    {
        // Every lookup here assumes the prefab hierarchy has exactly these child names; a missing
        // child throws when .gameObject is read.
        MainZone = transform.FindChild("type").gameObject.transform.FindChild("Button").gameObject;
        TopTypeObject = transform.FindChild("type1").gameObject.transform.FindChild("Button").gameObject;
        dataObecjt = transform.FindChild("data").gameObject.transform.FindChild("DataView").gameObject;
        dataMoneyObecjt = transform.FindChild("data").gameObject.transform.FindChild("DataView1").gameObject;
        DataPanel = transform.FindChild("data").gameObject.GetComponent<UIScrollView>();
            
                

        GameObject TopInfo = transform.FindChild("MyInfo").gameObject;
        PlayerName = TopInfo.transform.FindChild("Name").gameObject.GetComponent<UILabel>();
        Playeravatar = TopInfo.transform.FindChild("avatar").gameObject.transform.FindChild("Sprite").gameObject;
        PlaceLabel = TopInfo.transform.FindChild("Place").gameObject.GetComponent<UILabel>();
        PlayerMoneySprite = TopInfo.transform.FindChild("MonrySprite").gameObject.GetComponent<UISprite>();
        PlayerMoneyType = TopInfo.transform.FindChild("MoneyType").gameObject.GetComponent<UILabel>();
        PlayerMoneyRecharge = TopInfo.transform.FindChild("MoneyRecharge").gameObject.GetComponent<UILabel>();
        WinLabel = TopInfo.transform.FindChild("win").gameObject.GetComponent<UILabel>();
        LoseLabel = TopInfo.transform.FindChild("lose").gameObject.GetComponent<UILabel>();
        TieLabel = TopInfo.transform.FindChild("tie").gameObject.GetComponent<UILabel>();
        PlayerMoneyLabel = TopInfo.transform.FindChild("money").gameObject.GetComponent<UILabel>();
        PointLabel = TopInfo.transform.FindChild("Point").gameObject.GetComponent<UILabel>();
        UpTopButton = transform.FindChild("UpTop").gameObject;
        Quit = transform.FindChild("Quit").gameObject;
        LeftButton = transform.FindChild("Left").gameObject;
        RightButton = transform.FindChild("Right").gameObject;
        HelpButton = transform.FindChild("Help").gameObject;
        ViewName1 = transform.FindChild("beijing").gameObject.transform.FindChild("fenlei1").gameObject.GetComponent<UILabel>();
        ViewName2 = transform.FindChild("beijing").gameObject.transform.FindChild("fenlei2").gameObject.GetComponent<UILabel>();
        // Quit and UpTop both end in OpenTopView, which closes this panel because an instance
        // named "TopView" already exists.
        UIEventListener.Get(Quit).onClick = QuitClick;
        UIEventListener.Get(UpTopButton).onClick = OnUpTopClick;
        UIEventListener.Get(LeftButton).onClick = OnLeftClick;
        UIEventListener.Get(RightButton).onClick = OnRightClick;
        UIEventListener.Get(HelpButton).onClick = OnHelpClick;
        // These three subscriptions are removed in OnDestroy; a handler added here without a
        // matching removal would keep firing on a destroyed panel.
        EventGame.Inst.AddEvent(EventName.TopUpdata, OnTopUpdate);
        EventGame.Inst.AddEvent(EventName.TopPlayerPointUpdata, SetPlayerInfo);
        EventGame.Inst.AddEvent(EventName.TopPlayerMoneyUpdata, SetPlayerMoneyInfo);

        // The panel is built one frame group later in a coroutine instead of directly here, so
        // Start returns before any tabs exist.
        StartCoroutine(DownloadRes());

        // With a single season there is nothing to cycle through, so the arrows and the help
        // button are hidden.
        if (TopModel.Inst.SeasonData.Count == 1)
        {
            LeftButton.SetActive(false);
            RightButton.SetActive(false);
            HelpButton.SetActive(false);
        }

        // SeasonData must hold at least one entry, otherwise indexing [0] throws.
        ViewName1.text = TopModel.Inst.SeasonData[0].Name;
        ViewName2.text = TopModel.Inst.SeasonData[0].Name;
	}

    IEnumerator DownloadRes()
    {
        // Waits 0.1 s before building the tabs and sending the first request.
        yield return new WaitForSeconds(0.1f);
        InstView();
        SetTypeData(0);
        // The row templates stay hidden until OnTopUpdate needs to clone them.
        dataObecjt.gameObject.SetActive(false);
        dataMoneyObecjt.gameObject.SetActive(false);
        // NowType is set to 0 after InstView and SetTypeData have already read it.
        TopModel.Inst.NowType = 0;
        // Combines zone and season into one request code: zone Type plus season Type times ten.
        // For example, zone Type 2 in season Type 1 gives 12, which is sent as a byte.
        int SeverType = TopModel.Inst.TopZoneData[zoneIdel].Type + TopModel.Inst.SeasonData[TopModel.Inst.NowType].Type*10;
            // The default request uses the last Data entry's id, which matches SetTypeData marking
            // the last sub-type button as the selected one.
            Message.SeverSend.Send_CP_RANKING_LIST((byte)SeverType, TopModel.Inst.TopZoneData[zoneIdel].Data[TopModel.Inst.TopZoneData[zoneIdel].Data.Count - 1].id);
        // Every summary widget is hidden and cleared until the server's answer arrives in
        // OnTopUpdate.
        PlayerMoneySprite.gameObject.SetActive(false);
        PlayerMoneyType.gameObject.SetActive(false);
        PlayerMoneyRecharge.gameObject.SetActive(false);
        WinLabel.gameObject.SetActive(false);
        LoseLabel.gameObject.SetActive(false);
        TieLabel.gameObject.SetActive(false);
        PlayerMoneyLabel.gameObject.SetActive(false);
        PointLabel.gameObject.SetActive(false);
        PlayerName.text = string.Empty;
        PlaceLabel.text = string.Empty;
        transform.FindChild("MyInfo").gameObject.transform.FindChild("avatar").gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves to the previous season, wrapping around, then rebuilds the tabs and requests the first
    /// zone's default list.
    /// </summary>
    void OnLeftClick(GameObject go)
    {
        DataPanel.ResetPosition();
        TopModel.Inst.NowType--;
        // Wraps below zero to the last season; with three seasons, going left from 0 lands on 2.
        if (TopModel.Inst.NowType < 0)
        {
            TopModel.Inst.NowType = TopModel.Inst.SeasonData.Count - 1;
        }
        // The tabs are rebuilt because their sprites depend on the season's Type.
        InstView();
        SetTypeData(0);
        zoneIdel = 0;
        int SeverType = TopModel.Inst.TopZoneData[zoneIdel].Type + TopModel.Inst.SeasonData[TopModel.Inst.NowType].Type * 10;
        Message.SeverSend.Send_CP_RANKING_LIST((byte)SeverType, TopModel.Inst.TopZoneData[zoneIdel].Data[TopModel.Inst.TopZoneData[zoneIdel].Data.Count - 1].id);
        ViewName1.text = TopModel.Inst.SeasonData[TopModel.Inst.NowType].Name;
        ViewName2.text = TopModel.Inst.SeasonData[TopModel.Inst.NowType].Name;
        // The old rows and the model's TopData are cleared so that the previous season's ranking
        // is not shown before the new answer arrives.
        for (int i = 0; i < TopDataList.Count; i++)
        {
            DestroyImmediate(TopDataList[i]);
        }
        TopDataList.Clear();
        TopModel.Inst.TopData.Clear();
    }
    /// <summary>
    /// Mirror of OnLeftClick, stepping to the next season instead.
    /// </summary>
    void OnRightClick(GameObject go)
    {
        DataPanel.ResetPosition();
        TopModel.Inst.NowType++;
        // Wraps past the end to 0; with three seasons, going right from 2 lands on 0.
        if (TopModel.Inst.NowType > TopModel.Inst.SeasonData.Count - 1)
        {
            TopModel.Inst.NowType = 0;
        }
        InstView();
        SetTypeData(0);
        zoneIdel = 0;
        int SeverType = TopModel.Inst.TopZoneData[zoneIdel].Type + TopModel.Inst.SeasonData[TopModel.Inst.NowType].Type * 10;
        Message.SeverSend.Send_CP_RANKING_LIST((byte)SeverType, TopModel.Inst.TopZoneData[zoneIdel].Data[TopModel.Inst.TopZoneData[zoneIdel].Data.Count - 1].id);
        ViewName1.text = TopModel.Inst.SeasonData[TopModel.Inst.NowType].Name;
        ViewName2.text = TopModel.Inst.SeasonData[TopModel.Inst.NowType].Name;
        for (int i = 0; i < TopDataList.Count; i++)
        {
            DestroyImmediate(TopDataList[i]);
        }
        TopDataList.Clear();
        TopModel.Inst.TopData.Clear();
    }
    /// <summary>
    /// Shows the help panel by moving its HelpView child to this panel's local origin.
    /// </summary>
    void OnHelpClick(GameObject go)
    {
        GameObject obj = gameObject.transform.FindChild("HelpView").gameObject;
        obj.transform.localPosition = Vector3.zero;
    }
    void QuitClick(GameObject go)
    {
        OpenTopView();
	}
    void OnDestroy()
    {
        EventGame.Inst.RemoveEvent(EventName.TopUpdata, OnTopUpdate);
        EventGame.Inst.RemoveEvent(EventName.TopPlayerPointUpdata, SetPlayerInfo);
        EventGame.Inst.RemoveEvent(EventName.TopPlayerMoneyUpdata, SetPlayerMoneyInfo);
    }
    void Update ()
    {
	        
	}

    /// <summary>
    /// Acts on the type of the last ranking received, TopDataType, not on the selected tab, and
    /// closes the panel after every case.
    /// </summary>
    void OnUpTopClick(GameObject go)
    {
        switch ((TopModel.TopType)TopModel.Inst.TopDataType)
        {
            case TopModel.TopType.Money:
                // Money and Recharge both open shop item 10000, choosing the gem or gold item type
                // from the player's currency type; if the currency is neither of these, no jump
                // happens.
                if (TopModel.Inst.MymoneyType == (int)GoldeType.Gem)
                {
                    Jump.JumpToPage((new JumpEvent()
                    {
                        PageEnum = PageEnum.PAGE_SHOP,
                        ItemID = 10000,
                        ItemType = (int)ItemType.gem
                    }));

                }
                if (TopModel.Inst.MymoneyType == (int)GoldeType.Golde)
                {
                    Jump.JumpToPage((new JumpEvent()
                    {
                        PageEnum = PageEnum.PAGE_SHOP,
                        ItemID = 10000,
                        ItemType = (int)ItemType.gold
                    }));
                }
                break;
            case TopModel.TopType.Point:
                // Zone ID 0 is sent as zone 1; any other ID is passed on unchanged in the
                // MoveMomeZone event.
                if (TopModel.Inst.TopZoneID == 0)
                {
                    EventGame.Inst.DispatchEvent(EventName.MoveMomeZone, new object[] { 1 });
                }
                else
                {
                    EventGame.Inst.DispatchEvent(EventName.MoveMomeZone, new object[] { TopModel.Inst.TopZoneID });
                }
                break;
            case TopModel.TopType.Recharge:
                if (TopModel.Inst.MymoneyType == (int)GoldeType.Gem)
                {
                    Jump.JumpToPage((new JumpEvent()
                    {
                        PageEnum = PageEnum.PAGE_SHOP,
                        ItemID = 10000,
                        ItemType = (int)ItemType.gem
                    }));

                }
                if (TopModel.Inst.MymoneyType == (int)GoldeType.Golde)
                {
                    Jump.JumpToPage((new JumpEvent()
                    {
                        PageEnum = PageEnum.PAGE_SHOP,
                        ItemID = 10000,
                        ItemType = (int)ItemType.gold
                    }));
                }
                break;
        }
        OpenTopView();
    }
    /// <summary>
    /// Rebuilds the zone tabs: destroys the old clones, then clones MainZone once for each
    /// TopZoneData entry.
    /// </summary>
    void InstView()
    {
        for (int i = 0; i < TopZoneType.Count; i++)
        {
            DestroyImmediate(TopZoneType[i]);
        }
        TopZoneType.Clear();
        // The template is switched on only while cloning so the clones come out active, then
        // switched off again at the end.
        MainZone.SetActive(true);
        for (int a = 0; a < TopModel.Inst.TopZoneData.Count; a++)
        {
            GameObject go = Instantiate(MainZone) as GameObject;
            go.name = a.ToString();
            go.transform.parent = MainZone.transform.parent.gameObject.transform;
            go.transform.localScale = Vector3.one;
            // Tabs overlap by 7 units. For a template width of 150 the step is 143, so tab 2 sits
            // at the template x plus 286.
            float Height = MainZone.transform.localPosition.x + (go.GetComponent<UIWidget>().width-7) * a;
            // The anchor is removed from the clone so it cannot pull the tab back to the
            // template's anchored position.
            Destroy(go.GetComponent<UIAnchor>());
            go.transform.localPosition = new Vector3(Height, MainZone.transform.localPosition.y, MainZone.transform.localPosition.z);
            // Season Type 0 always uses the zone name as the tab sprite; other season types show
            // "Ranking_Earn" for Money zones instead.
            if (TopModel.Inst.SeasonData[TopModel.Inst.NowType].Type == 0)
            {
                go.transform.FindChild("Label").gameObject.GetComponent<UISprite>().spriteName = TopModel.Inst.TopZoneData[a].Name;
            }
            else
            {
                if (TopModel.Inst.TopZoneData[a].Type == (byte)TopModel.TopType.Money)
                {
                    go.transform.FindChild("Label").gameObject.GetComponent<UISprite>().spriteName = "Ranking_Earn";
                }
                else
                {
                    go.transform.FindChild("Label").gameObject.GetComponent<UISprite>().spriteName = TopModel.Inst.TopZoneData[a].Name;
                }
            }
            // Tab 0 starts as the selected one; a selected button has its "Sprite" child hidden.
            if (a == 0)
            {
                SetButtonSprite(go, false);
            }
            else
            {
                SetButtonSprite(go, true);
            }
            TopZoneType.Add(go);
            UIEventListener.Get(go).onClick = TopZoneClick;
        }
        MainZone.SetActive(false);
    }
    /// <summary>
    /// Rebuilds the sub-type buttons for zone index idel, which must be a valid index into
    /// TopZoneData.
    /// </summary>
    public void SetTypeData(int idel)
    {
        for (int i = 0; i < TopType.Count; i++)
        {
            DestroyImmediate(TopType[i]);
        }
        TopType.Clear();
        TopTypeObject.SetActive(true);
        for (int a = 0; a<TopModel.Inst.TopZoneData[idel].Data.Count; a++)
        {
            GameObject go = Instantiate(TopTypeObject) as GameObject;
            go.name = a.ToString();
            go.transform.parent = TopTypeObject.transform.parent.gameObject.transform;
            go.transform.localScale = Vector3.one;
            Destroy(go.GetComponent<UIAnchor>());
            // Buttons are stacked downwards with a 7-unit overlap. For a height of 60 the step is
            // 53, so button 2 sits 106 below the template.
            float Height = TopTypeObject.transform.localPosition.y - (go.GetComponent<UIWidget>().height-7) * a;
            go.transform.localPosition = new Vector3(TopTypeObject.transform.localPosition.x, Height, TopTypeObject.transform.localPosition.z);
            go.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = TopModel.Inst.TopZoneData[idel].Data[a].name;
            // The last entry is marked as selected, matching the default request that uses the
            // last Data id.
            if (a == TopModel.Inst.TopZoneData[idel].Data.Count-1)
            {
                SetButtonSprite(go, false);
            }
            else
            {
                SetButtonSprite(go, true);
            }
            TopType.Add(go);
            UIEventListener.Get(go).onClick = TopTypeClick;
        }

        TopTypeObject.SetActive(false);
    }
    /// <summary>
    /// Passing false hides the "Sprite" child, which is how the code marks a button as selected;
    /// true marks it as unselected.
    /// </summary>
    void SetButtonSprite(GameObject go, bool isactive)
    {
        go.transform.FindChild("Sprite").gameObject.SetActive(isactive);
    }
    /// <summary>
    /// Switches to the clicked zone, whose index is parsed from the clone's name, and requests that
    /// zone's default list for the current season.
    /// </summary>
    void TopZoneClick(GameObject go)
    {
        DataPanel.ResetPosition();
        // Old rows and the summary widgets are cleared before the request so that stale data is
        // not shown.
        for (int i = 0; i < TopDataList.Count; i++)
        {
            DestroyImmediate(TopDataList[i]);
        }
        TopDataList.Clear();
        PlayerMoneySprite.gameObject.SetActive(false);
        PlayerMoneyType.gameObject.SetActive(false);
        PlayerMoneyRecharge.gameObject.SetActive(false);
        WinLabel.gameObject.SetActive(false);
        LoseLabel.gameObject.SetActive(false);
        TieLabel.gameObject.SetActive(false);
        PlayerMoneyLabel.gameObject.SetActive(false);
        PointLabel.gameObject.SetActive(false);
        int idel = System.Convert.ToInt32(go.name);
        zoneIdel = idel;
        for (int i = 0; i < TopZoneType.Count; i++)
        {
            if (i == idel)
            {
                SetButtonSprite(TopZoneType[i], false);
            }
            else
            {
                SetButtonSprite(TopZoneType[i], true);
            }
        }
        // The sub-type buttons are rebuilt for the new zone, and its last entry becomes the
        // selected one again.
        SetTypeData(idel);
        int SeverType = TopModel.Inst.TopZoneData[idel].Type + TopModel.Inst.SeasonData[TopModel.Inst.NowType].Type * 10;
        Message.SeverSend.Send_CP_RANKING_LIST((byte)SeverType , TopModel.Inst.TopZoneData[idel].Data[TopModel.Inst.TopZoneData[idel].Data.Count - 1].id);
    }
    /// <summary>
    /// Selects a sub-type within the current zone; zoneIdel is left unchanged and the request uses
    /// the clicked entry's id rather than the last one.
    /// </summary>
    void TopTypeClick(GameObject go)
    {
        DataPanel.ResetPosition();
        int idel = System.Convert.ToInt32(go.name);
        for (int i = 0; i < TopType.Count; i++)
        {
            if (i == idel)
            {
                SetButtonSprite(TopType[i], false);
            }
            else
            {
                SetButtonSprite(TopType[i], true);
            }
        }
        int SeverType = TopModel.Inst.TopZoneData[zoneIdel].Type + TopModel.Inst.SeasonData[TopModel.Inst.NowType].Type * 10;
        Message.SeverSend.Send_CP_RANKING_LIST((byte)SeverType, TopModel.Inst.TopZoneData[zoneIdel].Data[idel].id);
    }
    /// <summary>
    /// Handles the TopUpdata event by rebuilding one row per TopModel.Inst.TopData entry, then
    /// filling in the player's own summary according to TopDataType.
    /// </summary>
    void OnTopUpdate(params object[] obj)
    {
        for (int i = 0; i < TopDataList.Count; i++)
        {
            DestroyImmediate(TopDataList[i]);
        }
        TopDataList.Clear();
        // Both templates are switched on so the clones come out active; they are switched off
        // again after the loop.
        dataObecjt.SetActive(true);
        dataMoneyObecjt.SetActive(true);

        #region   修复锚点导致的问题
        dataObecjt.GetComponent<UISprite>().SetAnchor(null,0,0,0,0); dataMoneyObecjt.GetComponent<UISprite>().SetAnchor(null, 0, 0, 0, 0);
        #endregion
        for (int a = 0; a < TopModel.Inst.TopData.Count; a++)
        {
            GameObject go = null;
            // Money and Recharge rows use the money template and Point rows use the plain
            // template; a Type matching none of these leaves go null.
            if (TopModel.Inst.TopData[a].Type == (byte)TopModel.TopType.Money)
            {
                go = Instantiate(dataMoneyObecjt) as GameObject;
            }
            if (TopModel.Inst.TopData[a].Type == (byte)TopModel.TopType.Recharge)
            {
                go = Instantiate(dataMoneyObecjt) as GameObject;
            }
            if (TopModel.Inst.TopData[a].Type == (byte)TopModel.TopType.Point)
            {
                go = Instantiate(dataObecjt) as GameObject;
            }
            go.name = "Data";
            go.transform.parent = dataObecjt.transform.parent.gameObject.transform;
            go.transform.localScale = Vector3.one;
            // Rows are spaced by the plain template's height and shifted up by 5. For a height of
            // 100 the rows sit at the template y plus 5, minus 95, minus 195, and so on.
            float Height = dataObecjt.transform.localPosition.y - dataObecjt.GetComponent<UISprite>().height * a + 5;
            go.transform.localPosition = new Vector3( dataObecjt.transform.localPosition.x,Height,0);


            SetGameObjectData(go, TopModel.Inst.TopData[a]);
            TopDataList.Add(go);

        }
        dataObecjt.SetActive(false);
        dataMoneyObecjt.SetActive(false);

        // The NoTop child is shown only when the list is empty.
        if (TopModel.Inst.TopData.Count == 0)
        {
            transform.FindChild("NoTop").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("NoTop").gameObject.SetActive(false);
        }
        
        PlayerName.text = Message.Client.Instance().SelfInfo.mName;

        transform.FindChild("MyInfo").gameObject.transform.FindChild("avatar").gameObject.SetActive(true);

        Avatar.SetAvatar(Playeravatar, Message.Client.Instance().SelfInfo.mAvatar);
        
        // Each summary branch activates only the widgets it fills and hides the rest, so a change
        // of ranking type never leaves widgets from the previous type visible.
        PlaceLabel.text = TopModel.Inst.GetPlayerPlace();
        switch ((TopModel.TopType)TopModel.Inst.TopDataType)
        {
            case TopModel.TopType.Money:
                WinLabel.gameObject.SetActive(false);
                TieLabel.gameObject.SetActive(false);
                LoseLabel.gameObject.SetActive(false);
                PointLabel.gameObject.SetActive(false);

                PlayerMoneyRecharge.gameObject.SetActive(true);
                PlayerMoneyType.gameObject.SetActive(false);
                PlayerMoneySprite.gameObject.SetActive(true);
                PlayerMoneyLabel.gameObject.SetActive(false);

                if (TopModel.Inst.MymoneyType == (int)GoldeType.Gem)
                {
                    PlayerMoneySprite.spriteName = "Common_Diamond";
                    PlayerMoneyRecharge.text = TopModel.Inst.playerRechargeContent;
                }
                if (TopModel.Inst.MymoneyType == (int)GoldeType.Golde)
                {
                    PlayerMoneySprite.spriteName = "Common_Coin";
                    PlayerMoneyRecharge.text = TopModel.Inst.playerRechargeContent;
                }
                break;
            case TopModel.TopType.Point:
                WinLabel.gameObject.SetActive(true);
                TieLabel.gameObject.SetActive(true);
                LoseLabel.gameObject.SetActive(true);
                PointLabel.gameObject.SetActive(true);

                PlayerMoneyRecharge.gameObject.SetActive(false);
                PlayerMoneyType.gameObject.SetActive(false);
                PlayerMoneySprite.gameObject.SetActive(false);
                PlayerMoneyLabel.gameObject.SetActive(false);
                // With one season and zone ID 0, the summary uses the player's totals; with any
                // other zone it uses that zone's counters. With more than one season it uses
                // TopModel's PlayerPointSum.
                if (TopModel.Inst.SeasonData.Count == 1)
                {
                    if (TopModel.Inst.TopZoneID == 0)
                    {
                        int[] my = Message.Client.Instance().SelfInfo.GetGamePointAll();
                        WinLabel.text = my[0] + "胜";
                        LoseLabel.text = my[2] + "败";
                        TieLabel.text = my[1] + "黄";
                        float MyInfoSum = my[0] + my[2] + my[1];
                        // The win rate is wins divided by the sum of the three counts, with a zero
                        // sum replaced by 1. For example, 7, 1 and 2 give 7/10, which is 70.
                        PointLabel.text = (int)(((float)my[0] / (MyInfoSum == 0 ? 1 : MyInfoSum)) * 100) + "%胜率";

                    }
                    else
                    {
                        int idel = (Message.Client.Instance().SelfInfo.GetGameSumIdel(TopModel.Inst.TopZoneID));
                        WinLabel.text = Message.Client.Instance().SelfInfo.winSum[idel] + "胜";
                        LoseLabel.text = Message.Client.Instance().SelfInfo.loseSum[idel] + "败";
                        TieLabel.text = Message.Client.Instance().SelfInfo.tieSum[idel] + "黄";
                        // In this branch the divisor is gameSum for the zone, not the sum of the
                        // three counters shown.
                        PointLabel.text = (int)((float)(Message.Client.Instance().SelfInfo.winSum[idel]) / (Message.Client.Instance().SelfInfo.gameSum[idel] == 0 ? 1 : Message.Client.Instance().SelfInfo.gameSum[idel]) * 100) + "%胜率";
                    }
                }
                if (TopModel.Inst.SeasonData.Count > 1)
                {
                    int[] my = TopModel.Inst.PlayerPointSum;
                    WinLabel.text = my[0] + "胜";
                    LoseLabel.text = my[2] + "败";
                    TieLabel.text = my[1] + "黄";
                    float MyInfoSum = my[0] + my[2] + my[1];
                    PointLabel.text = (int)(((float)my[0] / (MyInfoSum == 0 ? 1 : MyInfoSum)) * 100) + "%胜率";
                }

                break;
            case TopModel.TopType.Recharge:
                WinLabel.gameObject.SetActive(false);
                TieLabel.gameObject.SetActive(false);
                LoseLabel.gameObject.SetActive(false);
                PointLabel.gameObject.SetActive(false);

                PlayerMoneyRecharge.gameObject.SetActive(false);
                PlayerMoneyType.gameObject.SetActive(true);
                PlayerMoneySprite.gameObject.SetActive(false);
                PlayerMoneyLabel.gameObject.SetActive(true);
                if (TopModel.Inst.MymoneyType == (int)GoldeType.Gem)
                {
                    PlayerMoneyType.text = "共充值钻石";
                    PlayerMoneyLabel.text = TopModel.Inst.playerRechargeContent;
                }
                if (TopModel.Inst.MymoneyType == (int)GoldeType.Golde)
                {
                    PlayerMoneyType.text = "共兑换金币";
                    PlayerMoneyLabel.text = TopModel.Inst.playerRechargeContent;
                }
                break;
        }

    }
    /// <summary>
    /// Repeats the Point summary from OnTopUpdate for the TopPlayerPointUpdata event and ignores
    /// its arguments.
    /// </summary>
    void SetPlayerInfo(params object[] obj)
    {
        WinLabel.gameObject.SetActive(true);
        TieLabel.gameObject.SetActive(true);
        LoseLabel.gameObject.SetActive(true);
        PointLabel.gameObject.SetActive(true);

        PlayerMoneyRecharge.gameObject.SetActive(false);
        PlayerMoneyType.gameObject.SetActive(false);
        PlayerMoneySprite.gameObject.SetActive(false);
        PlayerMoneyLabel.gameObject.SetActive(false);
        if (TopModel.Inst.SeasonData.Count == 1)
        {
            if (TopModel.Inst.TopZoneID == 0)
            {
                int[] my = Message.Client.Instance().SelfInfo.GetGamePointAll();
                WinLabel.text = my[0] + "胜";
                LoseLabel.text = my[2] + "败";
                TieLabel.text = my[1] + "黄";
                float MyInfoSum = my[0] + my[2] + my[1];
                PointLabel.text = (int)(((float)my[0] / (MyInfoSum == 0 ? 1 : MyInfoSum)) * 100) + "%胜率";

            }
            else
            {
                int idel = (Message.Client.Instance().SelfInfo.GetGameSumIdel(TopModel.Inst.TopZoneID));
                WinLabel.text = Message.Client.Instance().SelfInfo.winSum[idel] + "胜";
                LoseLabel.text = Message.Client.Instance().SelfInfo.loseSum[idel] + "败";
                TieLabel.text = Message.Client.Instance().SelfInfo.tieSum[idel] + "黄";
                PointLabel.text = (int)((float)(Message.Client.Instance().SelfInfo.winSum[idel]) / (Message.Client.Instance().SelfInfo.gameSum[idel] == 0 ? 1 : Message.Client.Instance().SelfInfo.gameSum[idel]) * 100) + "%胜率";
            }
        }
        if (TopModel.Inst.SeasonData.Count > 1)
        {
            int[] my = TopModel.Inst.PlayerPointSum;
            WinLabel.text = my[0] + "胜";
            LoseLabel.text = my[2] + "败";
            TieLabel.text = my[1] + "黄";
            float MyInfoSum = my[0] + my[2] + my[1];
            PointLabel.text = (int)(((float)my[0] / (MyInfoSum == 0 ? 1 : MyInfoSum)) * 100) + "%胜率";
        }
    }
    /// <summary>
    /// Expects obj[0] to be the currency type and obj[1] to be the amount; a type that is neither
    /// gem nor gold leaves the widgets unchanged.
    /// </summary>
    void SetPlayerMoneyInfo(params object[] obj)
    {
        byte type = System.Convert.ToByte(obj[0]);
        int num = System.Convert.ToInt32(obj[1]);
        if (type == (byte)GoldeType.Gem)
        {
            PlayerMoneySprite.spriteName = "Common_Diamond";
            PlayerMoneyRecharge.text = num.ToString();
        }
        if (type == (byte)GoldeType.Golde)
        {
            PlayerMoneySprite.spriteName = "Common_Coin";
            PlayerMoneyRecharge.text = num.ToString();
        }
      
    }
    /// <summary>
    /// Fills one cloned row from a ranking entry and highlights it when it belongs to the local
    /// player.
    /// </summary>
    void SetGameObjectData(GameObject go, TopModel.Top data)
    {

        Color Applycolor1 = new Color(255 / 255f, 157 / 255f, 20 / 255f); 
        Color Applycolor2 = new Color(255 / 255f, 189 / 255f, 19 / 255f);
        Color color = new Color(0 / 255f, 0 / 255f, 0 / 255f, 150 / 255f);
        bool isname = false;
        string phone = string.Empty;
        // Builds the player's phone number with the characters at indexes 3 to 6 replaced by '*'.
        // For an 11-digit number this keeps the first three and the last four digits; the result
        // is compared with the row's Name to find the player's own row.
        for (int i = 0; i < Message.Client.Instance().SelfInfo.phoneNumber.Length; i++)
        {
            if (i >= 3 && i <= 6)
            {
                phone += "*";
            }
            else
            {
                phone += Message.Client.Instance().SelfInfo.phoneNumber[i];
            }
        }
        if (data.Name == phone)
        {
            isname = true;
        }

        UILabel name = go.transform.FindChild("Name").gameObject.GetComponent<UILabel>();
        GameObject avatar = go.transform.FindChild("avatar").gameObject.transform.FindChild("Sprite").gameObject;
        UILabel place = go.transform.FindChild("Place").gameObject.GetComponent<UILabel>();
        UILabel point = go.transform.FindChild("Point").gameObject.GetComponent<UILabel>();
        UISprite TopPlaceImg = go.transform.FindChild("PlaceSptite").gameObject.GetComponent<UISprite>();
        // The place sprite name is built from the place number, for example "Ranking_No2" for
        // place 2.
        TopPlaceImg.spriteName = "Ranking_No"+data.Place.ToString();
        // For places 1 to 3 the numeric label is hidden, leaving only the sprite.
        if (data.Place < 4)
        {
            place.gameObject.SetActive(false);
        }

        name.text = data.Name;
        Avatar.SetAvatar(avatar, data.mAvatar);
        place.text = data.Place.ToString();
        // The player's own row gets a gradient, an outline and white base colours on its name and
        // point labels.
        if (isname)
        {
            name.applyGradient = true ; point.applyGradient = true ;

            name.gradientBottom = Applycolor1; name.effectStyle = UILabel.Effect.Outline; point.effectStyle = UILabel.Effect.Outline;
            name.gradientTop = Applycolor2;
            point.gradientBottom = Applycolor1;
            point.gradientTop = Applycolor2; point.color = new Color(255/255f, 255/255f  , 255/255f  , 255/255f);
            name.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
            point.effectColor = color ; name.effectColor = color;

        }
        switch ((TopModel.TopType)data.Type)
        {
            case TopModel.TopType.Money:
                UISprite MoneySpriteName = go.transform.FindChild("MoneySprite").gameObject.GetComponent<UISprite>();
                MoneySpriteName.gameObject.SetActive(true);
                if (data.moneyType == (int)GoldeType.Gem)
                {
                    MoneySpriteName.spriteName = "Common_Diamond";
                }
                if (data.moneyType == (int)GoldeType.Golde)
                {
                    MoneySpriteName.spriteName = "Common_Coin";
                }
                point.text = data.Content;
                break;
            case TopModel.TopType.Point:
                UILabel Content = go.transform.FindChild("Content").gameObject.GetComponent<UILabel>();
                Content.text = data.Content;
                float sumGameInfo = data.PointInfo[0] + data.PointInfo[1] + data.PointInfo[2];
                // The win rate uses PointInfo[0] over the sum of all three entries, with a zero
                // sum replaced by 1. For example, 3, 1 and 0 give 75%.
                point.text = (int)(data.PointInfo[0] / (sumGameInfo == 0 ? 1 : sumGameInfo) * 100) + "%";
                if (isname)
                {
                    Content.applyGradient = true;
                    Content.gradientBottom = Applycolor1; Content.effectStyle = UILabel.Effect.Outline;
                    Content.gradientTop = Applycolor2;
                    Content.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                    Content.effectColor = color;
                }
                break;
            case TopModel.TopType.Recharge:
                UISprite MoneyName = go.transform.FindChild("MoneySprite").gameObject.GetComponent<UISprite>();
                // Recharge rows reuse the money template but hide its currency sprite.
                MoneyName.gameObject.SetActive(false);
                point.text = data.Content;
                break;
        }
        
    }

    //入口
    public static void OpenTopView()
    {
        // Works as a toggle: if an object named "TopView" exists it is destroyed and the method
        // returns; otherwise a new panel is created under the "Camera" object.
        GameObject Cameraa = GameObject.Find("Camera");
        GameObject ImageRoot = GameObject.Find("RootofALLUI");
        GameObject TopView = GameObject.Find("TopView");
        if (TopView != null)
        {
            GameObject.Destroy(TopView);
            return;
        }
        // Without a "Camera" object no panel is created.
        if (!Cameraa)
        {
            return;
        }
        GameObject NewTopView = STTTools.NewResObj("UI/", "TopView");
        // The clone is renamed to "TopView" so the next call finds it and closes it.
        NewTopView.name = "TopView";
        NewTopView.transform.parent = Cameraa.transform;
        NewTopView.transform.localScale = Vector3.one;
        NewTopView.transform.localPosition = Vector3.zero;

    }
}
