/*
 * Drives a slide-in panel that shows one friend's profile and their win record for each zone.
 * Start caches child objects by name and records where the panel and the friends list rest. Open
 * slides both to their target positions and Off slides them back. The three-argument SetInfo
 * stores the list index and type, which decide whether the delete button shows. The one-argument
 * SetInfo fills the labels and rebuilds one row per game_Sum entry. Both overloads rely on the
 * references that Start caches.
 */
using UnityEngine;

public class FriendParticularCom : MonoBehaviour {

    /// <summary>
    /// Set by both SetInfo overloads; HaveDeleteClick sends its temp_id to the server.
    /// </summary>
    public FriendModel.FriendData Info;
    UILabel NameLabel = null;
    GameObject AvatarSprite = null;
    UILabel IDLabel=null;
    UILabel JBLabel=null;
    UILabel ZSLabel=null;
    UILabel SexLabel=null;
    GameObject Quit = null;
    GameObject firend = null;
    /// <summary>
    /// The local y of the "Child" object under friends_background, which Open slides the panel to;
    /// startPos is where Off returns it.
    /// </summary>
    float Endpos;
    float startPos;
    float friendEndpos;
    float friendStartpos;
    FriendCom.FriendType Type;
    GameObject DeleteFriend=null;
    GameObject EndposoObject = null;
    /// <summary>
    /// Clones made by the last SetInfo call, destroyed at the start of the next one so rows don't
    /// pile up.
    /// </summary>
    GameObject[] ZoonArray=null;
    /// <summary>
    /// The template row: it is cloned for extra entries and also serves as one row itself.
    /// </summary>
    public GameObject GameZoonObject=null;
    /// <summary>
    /// The list index given to the three-argument SetInfo; a delete adds it to FriendModel's
    /// DeleteIdel.
    /// </summary>
    int idel;

    private void InstParameters()
    {
        NameLabel = gameObject.transform.FindChild("name").gameObject.GetComponent<UILabel>();
        AvatarSprite = gameObject.transform.FindChild("TouxiangBox").gameObject.transform.FindChild("Avatar").gameObject;
        IDLabel = gameObject.transform.FindChild("ID").gameObject.GetComponent<UILabel>();
        JBLabel = gameObject.transform.FindChild("jb").gameObject.GetComponent<UILabel>();
        ZSLabel = gameObject.transform.FindChild("zs").gameObject.GetComponent<UILabel>();
        SexLabel = gameObject.transform.FindChild("sex").gameObject.transform.FindChild("sex").gameObject.GetComponent<UILabel>();
        GameZoonObject = gameObject.transform.FindChild("zoonWin").gameObject;
        Quit = gameObject.transform.FindChild("quit").gameObject;
        // The friends list is a sibling under this panel's parent, so this panel must be parented
        // beside it.
        firend = gameObject.transform.parent.gameObject.transform.FindChild("friends_background").gameObject;
        GameObject TempBackGround = gameObject.transform.FindChild("backGround").gameObject;
        DeleteFriend = TempBackGround.transform.FindChild("delete").gameObject;
        EndposoObject = firend.transform.FindChild("Child").gameObject;
    }

    // Use this for initialization
    void Start () {
        InstParameters();
        UIEventListener.Get(Quit).onClick = QuitClick;
        startPos = gameObject.transform.localPosition.y;
      
        Endpos = EndposoObject.transform.localPosition.y;
         
        // Open slides the friends list to this fixed local x; its starting x is restored by Off.
        friendEndpos = 193;
        friendStartpos = firend.transform.localPosition.x;
	}

 

    void QuitClick(GameObject go)
    {
        Off();
    }

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// 更新
	/// </summary>
	public void SetInfo(FriendModel.FriendData info,int idel,FriendCom.FriendType type)
	{
		Info = info;
        Type = type;
        this.idel = idel;
        DeleteFriend.SetActive(false);
        switch (Type)
        {
            case FriendCom.FriendType.Have:
                DeleteFriend.SetActive(true);
                UIEventListener.Get(DeleteFriend).onClick = HaveDeleteClick;
                break;
            default:
                DeleteFriend.SetActive(false);
                break;
        }
  
	}

    /// <summary>
    /// Fills the label slots in a fixed order: 0 zone name, 1 win/loss/tie tally, 2 win percentage.
    /// The array needs at least three slots.
    /// </summary>
    private void InstObject(GameObject go,ref UILabel[] label)
    {
        GameObject PointObject = go.transform.FindChild("point").gameObject;
        GameObject ZoonObject = go.transform.FindChild("zoon").gameObject;
        GameObject SumObject = go.transform.FindChild("Sum").gameObject;
        label[0] = ZoonObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        label[1] = SumObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        label[2] = PointObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();

    }

    public void SetInfo(FriendModel.FriendData info)
    {
        Info = info;
        NameLabel.text = info.temp_Name;
        Avatar.SetAvatar(AvatarSprite, info.mAvatar);
        IDLabel.text = "ID: "+info.temp_id;
        JBLabel.text = "金币：" + STTTools.GetMoneyStr(info.temp_Money);
        ZSLabel.text = "钻石：" + STTTools.GetMoneyStr(info.temp_Gem);
        SexLabel.text = info.temp_sex == 0 ? "女" : "男";
        DeleteFriend.SetActive(false);
        // Type keeps whatever the three-argument overload last set, or its default if that
        // overload never ran.
        switch (Type)
        {
            case FriendCom.FriendType.Have:
                DeleteFriend.SetActive(true);
                UIEventListener.Get(DeleteFriend).onClick = HaveDeleteClick;
                break;
            default:
                DeleteFriend.SetActive(false);
                break;
        }
       
        if (ZoonArray!=null)
        {
            for (int i = 0; i < ZoonArray.Length; i++)
            {
                // Immediate destruction removes the old rows before the new clones are placed.
                DestroyImmediate(ZoonArray[i]);
            }

        }
       
        // Resets the template, because the previous call moved it below its clones.
        GameZoonObject.transform.localPosition = new Vector3(-25, 0, 0);

        UILabel[][] uilabel = new UILabel[info.game_Sum.Length][];
        for (int i = 0; i < uilabel.Length; i++)
        {
            uilabel[i] = new UILabel[3];
        }

        UILabel[] tempLabel = new UILabel[3];
        InstObject(GameZoonObject, ref tempLabel);
        uilabel[0] = tempLabel;

        // game_Sum needs at least one entry; an empty array fails on uilabel[0] above.
        ZoonArray = new GameObject[info.game_Sum.Length-1];
        for (int i = 1; i < info.game_Sum.Length;i++)
        {
            GameObject go = Instantiate(GameZoonObject) as GameObject;
            go.transform.parent = GameZoonObject.transform.parent.gameObject.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            // Clone i is placed at the template y minus 90*(i-1). With three entries, the clones
            // sit at y 0 and -90.
            go.transform.localPosition = new Vector3(GameZoonObject.transform.localPosition.x, GameZoonObject.transform.localPosition.y - (90 * (i - 1)), GameZoonObject.transform.localPosition.z);
            UILabel[] tempLabels = new UILabel[3];
            InstObject(go, ref tempLabels);
            uilabel[i] = tempLabels;

            ZoonArray[i - 1] = go;
        }

        // The template then moves below the clones, to y -90*ZoonArray.Length (-180 in the
        // example). Because uilabel[0] holds the template's labels, entry 0 shows in the bottom
        // row.
        GameZoonObject.transform.localPosition = new Vector3(GameZoonObject.transform.localPosition.x, GameZoonObject.transform.localPosition.y-(90* ZoonArray.Length), GameZoonObject.transform.localPosition.z);
              
        for (int i = 0; i < info.game_Sum.Length; i++)
        {
            uilabel[i][0].text = HomeModel.Inst.GetZoonStr(info.zoonID[i]) + "胜率";
            uilabel[i][1].text = info.temp_Win[i] + "胜/" + info.lose_sum[i]+"败/"+info.tie_sum[i]+"黄";
            // Wins divided by games, with a zero game count replaced by 1. For example, 7 of 10
            // gives "70%", and 2 of 3 truncates to "66%".
            float temp=(float)info.temp_Win[i] / (float)(info.game_Sum[i]!=0?info.game_Sum[i]:1);
            uilabel[i][2].text = ((int)(temp * 100)) + "%";
        }

    }

    void HaveDeleteClick(GameObject go)
    {
        Message.SeverSend.Send_CP_DEL_USR_FRIEND(Info.temp_id);
        FriendModel.mInst.DeleteIdel.Add(idel);
        Off();
    }

    public void Open()
    {
        // Closes the three mail views under "Friend" before sliding in, so they don't overlap this
        // panel.
        GameObject.Find("Friend").transform.FindChild("SX").gameObject.GetComponent<SendMailView>().Off();
        GameObject.Find("Friend").transform.FindChild("SXS").gameObject.GetComponent<MailView>().Off();
        GameObject.Find("Friend").transform.FindChild("SXW").gameObject.GetComponent<MailView>().Off();
        iTween.MoveTo(gameObject, iTween.Hash("y",Endpos, "time", 0.5f, "islocal",true));
        iTween.MoveTo(firend, iTween.Hash("x", friendEndpos, "time", 0.5f, "islocal", true));
    }

    public void Off()
    {
        // Closing takes 0.2 seconds, against 0.5 for opening.
        iTween.MoveTo(gameObject, iTween.Hash("y",startPos, "time", 0.2f, "islocal", true));
        iTween.MoveTo(firend, iTween.Hash("x", friendStartpos, "time", 0.2f, "islocal", true));

    }

}
