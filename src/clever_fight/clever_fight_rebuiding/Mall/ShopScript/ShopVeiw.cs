/*
 * Runs the mall window. OpenShop instantiates the Mall prefab under the Camera once, Init wires
 * three page buttons and selects the starting page, and each page change clears the grid and asks
 * the server for that page's items. CreatShopList takes an item array and clones a template cell
 * into four grid rows. Clicking a cell opens the TK purchase panel and records PickItem, which
 * BuyPickItem then buys either by posting a cash order over HTTP or by sending an in-game purchase
 * message. ShopData.WhenTimeSelct holds the current page.
 */
using UnityEngine;

using System.Collections.Generic;

public class ShopVeiw : MonoBehaviour
{
    /// <summary>
    /// Set to this component's GameObject in Init; its name is the message target given to each
    /// cloned cell.
    /// </summary>
    public GameObject Self = null;
    /// <summary>
    /// Page buttons are indexed by ItemType value, so any ItemType used as a page must be 0 to
    /// MaxShopPage - 1.
    /// </summary>
    public GameObject[] ButtonGrpup;
    public GameObject Sprite_BG;
    /// <summary>
    /// The item whose purchase panel is open; CreatBuyUI sets it and BuyPickItem reads it.
    /// </summary>
    public ShopUnit PickItem;
    /// <summary>
    /// Items of the current page as last passed to CreatShopList; OnShopButton indexes it with the
    /// cell's 1-based value.
    /// </summary>
    public ShopUnit[] mList;
    public Vector3 Color_Y = new Vector3(0, 0, 0);
    public Vector3 Color_W = new Vector3(1, 1, 1);           //白色

    const string PathOfContainer = @"ScrollMainPage/Scroll View/Container";
    const string PathOfShopPage = @"Container/";
    const int MaxShopPage = 3;  //最大页数

    /// <summary>
    /// Returns null when the mall is not open, so static callers such as BuyPickItem need the
    /// window to exist.
    /// </summary>
    public static GameObject GetShopVeiw()
    {
        return GameObject.Find("Mall");
    }

    public static void OpenShop(ItemType Type)
    {
        GameObject Camer = GameObject.Find("Camera");

        GameObject ui = GameObject.Find("RootofALLUI");

        // Without a Camera the window has no parent, so nothing is created.
        if (!Camer)
        {
            return;
        }

        GameObject N = GameObject.Find("Mall");
        // A Mall already in the scene means the shop is open; returning keeps a single instance,
        // and the requested page is not switched.
        if (N)
        {
            return;
        }

		// Renamed to Mall right away because GetShopVeiw and ShopButt find the window by that
		// name.
		GameObject handle=STTTools.NewResObj("UI/","Mall");
		handle.name="Mall";
		handle.transform.parent=Camer.transform;
		handle.transform.localScale= Vector3.one;
		handle.transform.localPosition=Vector3.zero;
        ShopVeiw Script = handle.GetComponent<ShopVeiw>();
		Script.Init(Type);	
		// Init only restyles buttons and empties the grid; this request is what asks the server
		// for the starting page's items.
		Message.SeverSend.AskMaillInfo_New(Message.Client.HK_Game_GID_TST,(int)Type);
	
    }


    public void Init(ItemType Type)
    {
		Self=base.gameObject;
		Sprite_BG = Self.transform.FindChild(PathOfContainer).gameObject;
		ButtonGrpup = new GameObject[MaxShopPage];
		for (int i = 0; i < MaxShopPage; i++)
        {
            // Buttons must exist as Container/Button_0 to Button_2, since a missing child makes
            // FindChild return null and the gameObject access throws.
            GameObject ButtonSelf = Self.transform.FindChild(PathOfShopPage + "Button_" + i).gameObject;
            ButtonGrpup[i] = ButtonSelf;
            // Index i becomes the button's ItemType, so Button_0 opens page 0.
            AddButtEvent(ButtonSelf, i);
        }

		//商城页面切换
        ChangeShopPage_First(Type);
        ShopData.Instance().WhenTimeSelct = Type;
		CleanShop();
    }

    /// <summary>
    /// ShopButt stores ItemType + 1, so subtracting 1 recovers the page; a button value of 1 maps
    /// back to ItemType 0.
    /// </summary>
    void OnButton(int Enum)
    {
		//商城页面切换回调函数，从1开始
        ChangeShopPage((ItemType)(Enum - 1));
	}

	/// <summary>
	/// Unlike ChangeShopPage, this always restyles, even when Type is already selected, and sends
	/// no server request, because OpenShop sends one after Init.
	/// </summary>
	public void ChangeShopPage_First(ItemType Type)
	{
		//商城页面切换
		//根据子按钮设置代码对元素进行切换
        GameObject NowButt = ButtonGrpup[(int)Type];

        // Resets every button to the idle look: background sprite shown, depths 9 and 11.
        for (int i = 0; i < MaxShopPage; i++)
        {
            STTTools.SetIsVisible(ButtonGrpup[i].transform.FindChild("Sprite").gameObject, true);

            ButtonGrpup[i].GetComponent <UISprite>().depth = 9;
            ButtonGrpup[i].transform.FindChild("LabelPic").gameObject.GetComponent<UISprite>().depth = 11;
        } 

		// The chosen button hides its Sprite and gets depths 40 and 41, so it draws above the idle
		// buttons.
		STTTools.SetIsVisible(NowButt.transform.FindChild("Sprite").gameObject, false);

        NowButt.GetComponent<UISprite>().depth = 40;
        NowButt.transform.FindChild("LabelPic").gameObject.GetComponent<UISprite>().depth = 41;
		
		ShopData.Instance().WhenTimeSelct = Type;
		CleanShop();
	}
	
	/// <summary>
	/// Does nothing when Type is already the current page, so repeated clicks don't refetch.
	/// Otherwise it restyles like ChangeShopPage_First, clears the grid and requests the new page's
	/// items.
	/// </summary>
	public void ChangeShopPage(ItemType Type)
	{
		//商城页面切换
		//根据子按钮设置代码对元素进行切换
		if(ShopData.Instance().WhenTimeSelct !=Type)
		{
			GameObject NowButt = ButtonGrpup[(int)Type];
            for (int i = 0; i < MaxShopPage; i++)
            {
                STTTools.SetIsVisible(ButtonGrpup[i].transform.FindChild("Sprite").gameObject, true);

                ButtonGrpup[i].GetComponent<UISprite>().depth = 9;
                ButtonGrpup[i].transform.FindChild("LabelPic").gameObject.GetComponent<UISprite>().depth = 11;
            }

			STTTools.SetIsVisible(NowButt.transform.FindChild("Sprite").gameObject, false);

            NowButt.GetComponent<UISprite>().depth = 40;
            NowButt.transform.FindChild("LabelPic").gameObject.GetComponent<UISprite>().depth = 41;

			ShopData.Instance().WhenTimeSelct = Type;
			CleanShop();

			Message.SeverSend.AskMaillInfo_New(Message.Client.HK_Game_GID_TST, (int) Type);
		}
	}
	/// <summary>
	/// Shop must carry a ShopButt component; the value set here comes back through OnButton.
	/// </summary>
	public void AddButtEvent(GameObject Shop,int Enum)
	{
		ShopButt Butt = Shop.GetComponent<ShopButt>();
		Butt.SetButEnum((ItemType)Enum);
	}
	
    /// <summary>
    /// Empties the four grid rows Grid_Line_1 to Grid_Line_4; missing rows are skipped.
    /// </summary>
    public void CleanShop()
    {
        List<GameObject> cleanList = new List<GameObject>();
        for (int i = 0; i < 4; i++)     //遍历四行
        {
            Transform childObj = Sprite_BG.transform.FindChild("Grid_Line_" + (i + 1));

            if (childObj)
            {
                for (int j = 0; j < childObj.childCount; j++)	//拿出每一项
                {
                    cleanList.Add(childObj.GetChild(j).gameObject);
                }
            }
        }

        // Destroying waits until collection is done because DestroyImmediate detaches a child at
        // once, which would shift the GetChild indices mid-loop and skip items.
        for(int i = 0; i < cleanList.Count; i++)
        {
            DestroyImmediate(cleanList[i]);
        }
    }

    public void InitSystem()
    {

    }

    /// <summary>
    /// Acts on the open Mall's PickItem, so CreatBuyUI must have opened a purchase panel first.
    /// </summary>
    public static void BuyPickItem()
    {

        ShopVeiw Gb = GetShopVeiw().GetComponent<ShopVeiw>();
        GameObject MallInScline = GetShopVeiw();
        ShopUnit Temp = Gb.PickItem;

        if (Temp.mItemCast_Type == 1)			//如果是现金方式购买
        {
            // Order fields in order: account id, formatted price, item type number, item ID, the
            // literal text null and quantity 1.
            POST_RECORD mz = new POST_RECORD(
                "" + Message.Client.Instance().SelfInfo.accId,
                STTTools.GetPriceString(Temp.mItemCast),
                "" + ((int)Temp.mType),
                "" + Temp.mItemID,
                "null",
                "1"
            );
            Gb.MakeOder(mz);
        }
        else
        {
            // Non-cash costs go straight to the game server with an empty first argument and a
            // count of 1.
            Message.SeverSend.BuySomething("", 1, Temp.mItemID, (int)Temp.mType);
        }
    }

    /// <summary>
    /// Needs a PosHttpClient_ss on the Mall object; the POST runs as a coroutine of this component,
    /// so it stops if the mall is destroyed first.
    /// </summary>
    public void MakeOder(POST_RECORD MyOder)
    {
        PosHttpClient_ss xx = GetComponent<PosHttpClient_ss>();
        StartCoroutine(xx.POST_Rrcord("http://pay.game.example/GamePayInterface/insertGameOrder", MyOder));
    }
    public void OnJumpShopButton(ShopUnit thing)
    {
        CreatBuyUI(thing);
    }

    /// <summary>
    /// Called by name from cell messengers with the 1-based value set in CreatShopUnit; the third
    /// cell passes 3 and picks mList[2].
    /// </summary>
    private void OnShopButton(int Type)
    {
        CreatBuyUI(mList[Type - 1]);
    }

    /// <summary>
    /// Shows the TK panel filled for Pick: effect text, a bonus line only when SendEffect_Type is
    /// non-zero, and the icon fetched from the item's image path.
    /// </summary>
    private void CreatBuyUI(ShopUnit Pick)
    {
        PickItem = Pick;
        GameObject Tshow = transform.FindChild("TK").gameObject;
        STTTools.SetIsVisible(Tshow, true);
        GameObject Rongqi = Tshow.transform.FindChild("neirong").gameObject;

        GameObject GetLable = Rongqi.transform.FindChild("BuyEffectLable").gameObject;
        GameObject GetTex = Rongqi.transform.FindChild("BuyIcon").gameObject;

        GameObject SendLable = Rongqi.transform.FindChild("BuySendLabel").gameObject;
        // Hidden first so a bonus line from the previously picked item does not linger.
        STTTools.SetIsVisible(SendLable, false);

        UILabel GetLableComp = GetLable.GetComponent<UILabel>();
        UILabel SendLableComp = SendLable.GetComponent<UILabel>();

        GetLableComp.text = GetStringByType(PickItem.mEffect_Type, PickItem.mEffect_Vaule);
        if (PickItem.SendEffect_Type != 0)
        {
            STTTools.SetIsVisible(SendLable, true);
            SendLableComp.text = "送 " + GetStringByType(PickItem.SendEffect_Type, PickItem.SendEffect_Vaule);
        }

        HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI, GetTex, "http://gm.game.example" + PickItem.mShopUrl);
    }


    /// <summary>
    /// Rebuilds the grid by dealing items round-robin into the four rows. With six items Num runs
    /// 1,2,3,4,1,2, so items 0 and 4 go to Grid_Line_1 and items 1 and 5 go to Grid_Line_2.
    /// </summary>
    public void CreatShopList(ShopUnit[] List)
    {
        CleanShop();

        mList = List;
        int Num = 1;
        for (int i = 0; i < List.Length; i++)
        {
            if (Num > 4)
            {
                Num = 1;
            }

            CreatShopUnit(List[i], Num, i);
            Num++;
        }

        // The jump's page type is taken from the first item, so an empty list skips the jump.
        if (List.Length > 0)
        {
            ShopSystem.JumpPage(List[0].mType, List);
        }

        Sprite_BG.GetComponent<UIWidget>().SetAnchor(null, 0, 0, 0, 0);

        // Clears any pending jump, so it applies only to the first list built after JumpTo.
        ShopSystem.Clean();
    }

    /// <summary>
    /// Clones the hidden template Sprite_Obj; the template is shown before Instantiate so the clone
    /// starts active, then hidden again.
    /// </summary>
    public void CreatShopUnit(ShopUnit List, int Number, int Index)
    {
        GameObject Show = Sprite_BG.transform.FindChild("Sprite_Obj").gameObject;
        STTTools.SetIsVisible(Show, true);
        GameObject NeoObj = Instantiate(Show) as GameObject;

        ScrollViewButtonMessager Script = NeoObj.AddComponent<ScrollViewButtonMessager>();
        // The messenger sends OnShopButton to the object named like Self, passing Index + 1.
        if (Script.ReSetUpSendTo(Self.name) == false)
        {
            Debug.LogError("Error Check out File:announcementSystem Line 154");
        }

        Script.SendFunName = "OnShopButton";
        Script.interVaule = Index + 1;

        setUnitInfo(List, NeoObj);

        NeoObj.GetComponent<UIWidget>().SetAnchor(null, 0, 0, 0, 0);
        NeoObj.name = "Child" + Number;

        // Row Grid_Line_Number must exist with a UIGrid; Number ranges from 1 to 4 as set by
        // CreatShopList.
        Sprite_BG.transform.FindChild("Grid_Line_" + (Number)).gameObject.GetComponent<UIGrid>().AddChild(NeoObj.transform);
        NeoObj.transform.localScale = Show.transform.localScale;

        STTTools.SetIsVisible(Show, false);

        // ShopInfoType 1 to 4 adds a corner tag; 0 or any other value adds none.
        switch (List.ShopInfoType)
        {
            case 0: break;
            case 1: MallPropCom.SetDiscount(NeoObj, "新品"); break;
            case 2: MallPropCom.SetDiscount(NeoObj, "打折"); break;
            case 3: MallPropCom.SetDiscount(NeoObj, "促销"); break;
            case 4: MallPropCom.SetDiscount(NeoObj, "热卖"); break;
        }
    }

    /// <summary>
    /// Fills a cloned cell with price text, an optional bonus line, a title and an image; Lable
    /// must have Cast, sendEffect, Title and Tex children.
    /// </summary>
    public void setUnitInfo(ShopUnit List, GameObject Lable)
    {
        GameObject Cast = Lable.transform.FindChild("Cast").gameObject;
        GameObject sendEffect = Lable.transform.FindChild("sendEffect").gameObject;
        GameObject Title = Lable.transform.FindChild("Title").gameObject;
        STTTools.SetIsVisible(sendEffect, false);
        UILabel CastComp = Cast.GetComponent<UILabel>();
        UILabel SendComp = sendEffect.GetComponent<UILabel>();
        UILabel TitleComp = Title.GetComponent<UILabel>();
        GameObject Texture = Lable.transform.FindChild("Tex").gameObject;

        HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI, Texture, "http://gm.game.example" + List.mShopUrl);

        CastComp.text = GetStringByType_Cast(List.mItemCast_Type, List.mItemCast);
        if (List.SendEffect_Type != 0)
        {
            STTTools.SetIsVisible(sendEffect, true);
            SendComp.text = "送 " + GetStringByType(List.SendEffect_Type, List.SendEffect_Vaule);
        }

        TitleComp.text = GetStringByType(List.mEffect_Type, List.mEffect_Vaule);
        // Gem items get a white title and a gold price, gold items the reverse; other types keep
        // the prefab colors.
        if (List.mEffect_Type == (int)GoldeType.Gem)
        {
            TitleComp.color = new Color(1, 1, 1);
            CastComp.color = new Color(1, 202.0f / 255, 92.0f / 255);
        }
        if (List.mEffect_Type == (int)GoldeType.Golde)
        {
            TitleComp.color = new Color(1, 202.0f / 255, 92.0f / 255);
            CastComp.color = new Color(1, 1, 1); ;
        }
    }

    /// <summary>
    /// Type 0 yields empty text, 100 yields a friend-card count, and 1 to 4 yield a money string
    /// plus Ch_LableText[Type - 1]. For example, Type 2 with 500 gives the formatted 500 followed
    /// by 金币.
    /// </summary>
    public string GetStringByType(int Type, int Number)
    {
        if (Type == 0)
        {
            return "";
        }
        if (Type == 100)
        {
            return "" + Number + "个好友卡";
        }
        return STTTools.GetMoneyStr(Number) + " " + ShopData.Ch_LableText[Type - 1];
    }

    /// <summary>
    /// Same mapping for prices, but the float is formatted with GetPriceString and the friend-card
    /// count is truncated, so 3.7 becomes 3.
    /// </summary>
    public string GetStringByType_Cast(int Type, float Number)
    {
        if (Type == 0)
        {
            return "";
        }
        if (Type == 100)
        {
            return "" + (int)Number + "个好友卡";
        }
        return STTTools.GetPriceString(Number) + " " + ShopData.Ch_LableText[Type - 1];
    }





}
