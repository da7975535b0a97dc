/*
 * Runs the announcement panel. OpenGonggao only sends a request to the server, and OnGonggao later
 * receives the data. OnGonggao builds the "Gonggao_Plan" prefab under the object named "Camera"
 * unless a panel already exists. It then calls Init, which caches child references and removes old
 * rows, and after that DownloadRes. DownloadRes adds one row per announcementData by cloning the
 * template "Child_Base". Each row carries a ScrollViewButtonMessager holding the name
 * OnCilckAnnouncement and its 1-based index. OnCilckAnnouncement switches to the detail page and
 * starts the large picture download.
 */
using UnityEngine;
using System.Collections.Generic;

public class announcementSystem : MonoBehaviour 
{
    /// <summary>
    /// Prepended to mBigPicAddress to form the picture URL.
    /// </summary>
    public const string PicUrlTitle = "http://gm.game.example";

    public const string LabelName = "Label";

    public const string Title = "Title";
    
    /// <summary>
    /// The first row's y value, with each later row placed DefAUYSubValue lower.
    /// </summary>
    public const float DefAUYvalue = 0.47f;

    public const float DefAUYSubValue = 0.38f;

    /// <summary>
    /// Must match the name of the private handler OnCilckAnnouncement.
    /// </summary>
    public const string ClickButtonAnswerName = "OnCilckAnnouncement";

    public GameObject Self;

    public GameObject AnnoncementUnit;

    public GameObject ScrollView;

    public GameObject ScrollViewInfo;

    public GameObject LoadingAnime;

    public GameObject BackButton;

    public List<announcementData> InfoList = new List<announcementData>();

    public announcementData[] mData;

    public int InfoCount;

    /// <summary>
    ///  打开公告对话框
    /// </summary>
    public static void OpenGonggao()
    {
        Message.SeverSend.AskAnnouncementInfo();
        return;
    }

    public static void OnGonggao(announcementData[] Data)
    {
        GameObject camera = GameObject.Find("Camera");
        GameObject root = GameObject.Find("RootofALLUI");

        // Without an object named "Camera", nothing is built.
        if (!camera) return;
        GameObject DownLoad = GameObject.Find("Gonggao_Plan");
        // A panel that is already open stops a second one from being built.
        if (DownLoad != null) return;
        
        // 创建对象
        GameObject Obj = STTTools.NewResObj("UI/", "Gonggao_Plan");
        Obj.name = "Gonggao_Plan";
        Obj.transform.parent = camera.transform;
        Obj.transform.localScale = Vector3.one;
        Obj.transform.localPosition = Vector3.zero;

        // Relies on the prefab having a child named "Gonggao_Main" that carries this component.
        announcementSystem community = Obj.transform.FindChild("Gonggao_Main").gameObject.GetComponent<announcementSystem>();
        community.mData = Data;
        community.Init();
        // Init must run first, because AddNewUnit uses the references Init caches.
        community.DownloadRes();
    }

    private void Init()
    {
        InfoCount = 0;
        Self = gameObject;
        GameObject Second = Self.transform.FindChild("popup_background").gameObject;
        GameObject Third = Second.transform.FindChild("announcement_connent").gameObject;

        ScrollViewInfo = Third.transform.FindChild("Scroll View_Info").gameObject;
        ScrollView = Third.transform.FindChild("Scroll View").gameObject;
        AnnoncementUnit = ScrollView.transform.FindChild("Child_Base").gameObject;
        LoadingAnime = Third.transform.FindChild("LoadingAnime").gameObject;
        BackButton = Second.transform.FindChild("Back").gameObject;

        if (!ScrollView || !AnnoncementUnit)
        {
            Debug.LogError("announcementSystem init error!");
        }
        // Removes every row except the template left from earlier data.
        CleanUpVeiew();
    }

    void Awake()
    {
        
    }

    void DownloadRes()
    {
        if (mData != null)
        {
            for (int i = 0; i < mData.Length; i++)
            {
                AddNewUnit(mData[i]);
            }
        }
      
    }

    static public announcementSystem inst()
    {
        GameObject obj = GameObject.Find("Gonggao_Main");
        if (obj)
        {
            return obj.GetComponent<announcementSystem>();
        }
        return null;
    }

    /// <summary>
    /// The child count includes the template, hence the minus one. With the template alone y is
    /// 0.47, and after two rows it is 0.47 - 0.76 = -0.29.
    /// </summary>
    public float CountUnitY()
    {
        int allChildCount = ScrollView.transform.childCount - 1;
        return DefAUYvalue - DefAUYSubValue * allChildCount;
    }

    void Update()
    {
        // A count of 1 or less means only the template exists, so the loading animation stays
        // visible.
        if (ScrollView.transform.childCount <= 1)
        {
            if (LoadingAnime)
            {
                STTTools.SetIsVisible(LoadingAnime, true);
            }
        }
        else 
        {
            if (LoadingAnime)
            {
                STTTools.SetIsVisible(LoadingAnime, false);
            }
        }
    }

    /// <summary>
    /// Clears the data list and the index counter but leaves the row objects in place.
    /// </summary>
    public void CleanUpALLUnit()
    {
        InfoList.Clear();
        InfoCount = 0;
    }

    /// <summary>
    /// 清理视图对象(与对象池无关)
    /// </summary>
    public void CleanUpVeiew()
    {
        List<GameObject> childObjs = new List<GameObject>();
        // Rows are collected first because DestroyImmediate removes a child at once, which would
        // shift the indices of this loop.
        for (int i = 0; i < ScrollView.transform.childCount; i++)
        {
            if (ScrollView.transform.GetChild(i).gameObject.name != "Child_Base")
            {
                childObjs.Add(ScrollView.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < childObjs.Count; i++)
        {
            DestroyImmediate(childObjs[i]);
        }
    }

    public void ChangePageTo_List()
    {
        STTTools.SetIsVisible(ScrollView,true);	
        STTTools.SetIsVisible(ScrollViewInfo, false);
        STTTools.SetIsVisible(BackButton, false);
    }

    public void ChangeListTo_Page()
    {
        STTTools.SetIsVisible(ScrollView, false);
        STTTools.SetIsVisible(ScrollViewInfo, true);
        STTTools.SetIsVisible(BackButton, true);

        // Clears the previous detail content before the new one is filled in.
        ScrollViewInfo.transform.FindChild("Child_Base").FindChild("Info").gameObject.GetComponent<UILabel>().text = string.Empty;
        ScrollViewInfo.transform.FindChild("Child_Base").FindChild( Title).gameObject.GetComponent<UILabel>().text = string.Empty;
        ScrollViewInfo.transform.FindChild("Child_Base").FindChild("Texture_New").gameObject.GetComponent<UITexture>().mainTexture = null;
    }

    public static void S_BackToList()
    {
        GameObject root = GameObject.Find("Gonggao_Main");
        // Finds the panel by its object name "Gonggao_Main".
        announcementSystem Self = root.GetComponent<announcementSystem>();
        Self.ChangePageTo_List();
    } 

	public void SetUpInfoPage(announcementData Data)
    {
        ChangeListTo_Page();
        UILabel labelIn = ScrollViewInfo.transform.FindChild("Child_Base").FindChild("Info").gameObject.GetComponent<UILabel>();
        if (labelIn)
        {
            labelIn.text = Data.mInfoAddress; 
        }

        UILabel labelTile = ScrollViewInfo.transform.FindChild("Child_Base").FindChild(Title).gameObject.GetComponent<UILabel>();
        if (labelTile)
        {
            labelTile.text = Data.mTitleAddress; 
        }

        // Hands the picture URL to HK_U3D_DownLoadMannger with the ADDPIC_NGUI behaviour and the
        // Texture_New object as its target.
        HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI, ScrollViewInfo.transform.FindChild("Child_Base").FindChild("Texture_New").gameObject, PicUrlTitle + Data.mBigPicAddress);
        
    }

    public void AddNewUnit(announcementData Data)
    {
        InfoList.Add(Data);
        // The template is shown and re-anchored for a moment so that the clone copies its laid-out
        // position, then hidden again below.
        STTTools.SetIsVisible(AnnoncementUnit, true);
        AnnoncementUnit.GetComponent<UIWidget>().UpdateAnchors();

        //CountUnitY
        float addY = CountUnitY();


        GameObject getButtom = Instantiate(AnnoncementUnit) as GameObject;
        // Clearing the clone's anchor stops it from following the template's anchor targets.
        getButtom.GetComponent<UIWidget>().SetAnchor((GameObject)null, 0, 0, 0, 0);
        getButtom.name = "Child";
        getButtom.transform.parent = ScrollView.transform;
        // The row's y is set in world space from CountUnitY, while x and z come from the template.
        getButtom.transform.position = new Vector3(AnnoncementUnit.transform.position.x, addY, AnnoncementUnit.transform.position.z);
        getButtom.transform.localScale = AnnoncementUnit.transform.localScale;

        STTTools.SetIsVisible(getButtom, true);

        AnnounCementUnit unitScript = getButtom.AddComponent<AnnounCementUnit>();
        ScrollViewButtonMessager mess = getButtom.AddComponent<ScrollViewButtonMessager>();
        // Click messages are routed to the object named like this panel, and a failed setup is
        // only logged.
        if (!mess.ReSetUpSendTo(Self.name))
        {
            Debug.LogError("Error Check out File:announcementSystem Line 154");
        }
        mess.SendFunName = ClickButtonAnswerName;
        // Rows are numbered from 1. For example, the third row gets 3 and opens InfoList[2].
        mess.interVaule = InfoCount+1;
        unitScript.Data = Data;

        GameObject is_new = getButtom.transform.FindChild("picture_frame").gameObject;
        
        // The "new" frame stays visible only when mIsToday equals 1.
        if (Data.mIsToday != 1)
        {
            STTTools.SetIsVisible(is_new, false);
        }

        STTTools.SetIsVisible(AnnoncementUnit, false);

        InfoCount++;
    }

    /// <summary>
    /// Reached by the name stored in SendFunName, not by a direct call, and Number is the row's
    /// 1-based index.
    /// </summary>
    private void OnCilckAnnouncement(int Number)
    {
        SetUpInfoPage(InfoList[Number-1]);
    }

}
