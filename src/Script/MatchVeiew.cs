/*
 * Shows the detail window for one match room and keeps it up to date. IntoMatchRoom stores the
 * zone and room IDs on Message.Client and requests the room info. OpenUpRoom builds "matchUI"
 * once, clones the hidden "Child_Rname" template into "Child" and runs perSetup; later calls only
 * refresh through SetUp. Update resends the request every UpdateTime seconds using the stored IDs,
 * counts mInfo.Endtime down and redraws the countdown. On the first frame after perSetup, it also
 * realigns the clone to the template.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ContdownTime{
	public int mDay;
	public int mHours;
	public int mMinutes;
	public int mSeconds;

	/// <summary>
	/// Returns empty only when hours and minutes are both negative. A day count above zero selects
	/// the longer form; otherwise hours, minutes and seconds are joined with dashes.
	/// </summary>
	public string ReturnTimeCountDown(){
		if(mHours < 0 && mMinutes < 0){
			return string.Empty;
		}
		if(mDay > 0){
			return mDay + "天"+ mHours + "小时" + mMinutes + "分" + mSeconds + "秒";
		}else{
			return "" + mHours + "小时-" + mMinutes + "分-" + mSeconds + "秒";
		}
	}
	public int getSeconds(){
		// For example, 1 day, 2 hours, 3 minutes and 4 seconds give 4 + 180 + 7200 + 86400 =
		// 93784.
		return mSeconds+mMinutes*60+mHours*3600+mDay*86400;
	}
}
public class MatchGame
{
	private int ZoonID;
	private int RoomID;
}
public class MatchVeiew:MonoBehaviour{
	//Buton
	public const string Button_1 = "Button1";
	public const string Button_2 = "Button2";
	public const string Button_3 = "bishajinxing";
	public const string Button_4 = "Button3";
	public const string Wenzi_OpenTime = "wenzi1";
	public const string Wenzi_Cast = "wenzi2";
	public const string Wenzi_People = "wenzi3";
	public const string Wenzi_LeftTime = "wenzi4";
	public const string prize_1 = "jiangpingming1";
	public const string prize_2 = "jiangpingming2";
	public const string prize_3 = "jiangpingming3";
	public const string Lable ="neirong";
	public const string Title_1= "fenlei_1";
	public const string Title_2="fenlei_2";
	
	
	//比赛
	public const float UpdateTime = 3.0f;
	public float StartTime;
	public MatchGame WhenSlecetRoomInfo;
	public MatchGame WhenWekUpRoomInfo;
	public MatchDataInfo mInfo;
	/// <summary>
	/// Set by perSetup so that the next Update repositions the cloned "Child" once.
	/// </summary>
	private	bool NeedSetUP = false;
	/// <summary>
	/// The hidden template whose position and scale the clone copies.
	/// </summary>
	private GameObject ChildMain;
	public int RoomID;
	public int ZoonID;
	/// <summary>
	/// Starts at zero, so the first Update sends a request as soon as more than UpdateTime seconds
	/// have passed since startup.
	/// </summary>
	public float LastTime = 0.0f;
	public static void IntoMatchRoom( int ZoonID,int RoomID )
	{
		// The IDs are kept on the client so that Update can repeat this request and SetUp can look
		// up the room's match type.
		Message.Client.Instance().MatchRoomID = RoomID;
		Message.Client.Instance().MatchZoonID= ZoonID;
		Message.SeverSend.Send_CP_REQ_COMPETITION_ROOM_INFO(ZoonID,RoomID);

	}
	public static void CloseMatchUI()
	{
		GameObject go = GameObject.Find("matchUI");
		if(go)
			GameObject.DestroyImmediate(go);
	}
	public static void OpenUpRoom(MatchDataInfo Info)
	{
		
		GameObject cameraObj = GameObject.Find("Camera");
		GameObject root=GameObject.Find("RootofALLUI");
		if(!cameraObj)
			return;
		GameObject go = GameObject.Find("matchUI");
		// An open window is only refreshed through SetUp; the prize icons set by perSetup are not
		// loaded again.
		if(go){
			GetCom().SetUp(Info);
			return;
		}
		GameObject obj = STTTools.NewResObj("UI/", "matchUI");
		obj.name = "matchUI";
		obj.transform.parent = cameraObj.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;

		GameObject ScorollObj = obj.transform.FindChild("Scroll").gameObject;
		GameObject ChildObject = ScorollObj.transform.FindChild("Child_Rname").gameObject;
		// The clone becomes "Child", which perSetup, SetUp and Update find by name; the template
		// is hidden and kept as ChildMain.
		GameObject go_1 = GameObject.Instantiate(ChildObject) as GameObject;
		go_1.name = "Child";
		go_1.transform.parent = ScorollObj.transform;
		// The world position is copied so the clone sits on top of the template after being
		// reparented.
		go_1.transform.position = new Vector3(ChildObject.transform.position.x,ChildObject.transform.position.y,ChildObject.transform.position.z);
		go_1.transform.localScale = ChildObject.transform.localScale;
		GetCom().perSetup(Info);
		GetCom().ChildMain = ChildObject;
		STTTools.SetIsVisible(GetCom().ChildMain,false);
	}
	public static MatchVeiew GetCom()
	{
		GameObject go = GameObject.Find("matchUI");
		if(go)
			return go.GetComponent<MatchVeiew>();
		return null;
	}
	public static void Close()
	{
		GameObject go = GameObject.Find("matchUI");
		if(go)
			GameObject.Destroy(go);
	}
	void Update()
	{
		if(NeedSetUP){
			NeedSetUP = false;
			// Puts the clone back on the template; SerChild then clears its widget anchor half a
			// second later.
			GameObject ScorollObj = GameObject.Find("Child");
			StartCoroutine( SerChild() );
			ScorollObj.transform.position = new Vector3(ChildMain.transform.position.x,ChildMain.transform.position.y,ChildMain.transform.position.z);
			ScorollObj.transform.localScale = ChildMain.transform.localScale;
		}
		// The poll interval uses real time, while Endtime below is reduced by scaled deltaTime.
		if(Time.realtimeSinceStartup - LastTime > UpdateTime)
		{
			LastTime = Time.realtimeSinceStartup;
			IntoMatchRoom(Message.Client.Instance().MatchZoonID,Message.Client.Instance().MatchRoomID);
		}
		// Endtime is treated as seconds remaining and is cast to uint for the countdown.
		mInfo.Endtime -= Time.deltaTime;
		GameObject LefttimeObj = transform.FindChild("neirong2").FindChild(MatchVeiew.Wenzi_LeftTime).gameObject;
		if(LefttimeObj)
		{
			UILabel LeftTimeLable = LefttimeObj.GetComponent<UILabel>();
			ContdownTime ConterDownTime = 	 STTTools.GetCountDownTime((uint)mInfo.Endtime);
			// Once the countdown reads zero, the request goes out on every frame for as long as it
			// stays there.
			if(ConterDownTime.mHours <=0 && ConterDownTime.mMinutes <= 0 && ConterDownTime.mSeconds <= 0){
				IntoMatchRoom(Message.Client.Instance().MatchZoonID,Message.Client.Instance().MatchRoomID);
			}
			LeftTimeLable.text = "" + ConterDownTime.ReturnTimeCountDown();
		}
	}
	private IEnumerator SerChild()
	{
		yield return new WaitForSeconds (0.5f);
		GameObject ScorollObj = GameObject.Find("Child");
		// Passing null clears the widget's anchor targets.
		ScorollObj.GetComponent<UIWidget>().SetAnchor(null,0,0,0,0);
	}
	public void perSetup(MatchDataInfo info)
	{
		//处理奖品
		mInfo = info;
		// Requires the "Child" clone made by OpenUpRoom to exist under "Scroll".
		GameObject ScorollObj = GameObject.Find("Scroll");
		GameObject ChildObject = ScorollObj.transform.FindChild("Child").gameObject;
		List<GameObject> GJ_Icons = new List<GameObject>();
		GJ_Icons.Add(ChildObject.transform.FindChild("jiangpintu1").gameObject);
		GJ_Icons.Add(ChildObject.transform.FindChild("jiangpintu2").gameObject);
		GJ_Icons.Add(ChildObject.transform.FindChild("jiangpintu3").gameObject);
		// All three prize slots are hidden and cleared first, so a room with fewer prizes shows no
		// leftover entries.
		for(int i=0;i<3;i++)
		{
			STTTools.SetIsVisible(ChildObject.transform.FindChild("guangjun"+(i+1)).gameObject,false);
			STTTools.SetIsVisible(GJ_Icons[i],false);
			ChildObject.transform.FindChild(MatchVeiew.prize_1).gameObject.GetComponent<UILabel>().text = string.Empty;
			ChildObject.transform.FindChild(MatchVeiew.prize_2).gameObject.GetComponent<UILabel>().text = string.Empty;
			ChildObject.transform.FindChild(MatchVeiew.prize_3).gameObject.GetComponent<UILabel>().text = string.Empty;
		}
		// Handles at most three prizes; a fourth would index past GJ_Icons.
		for(int i=0;i<info.Prizes.Count;i++)
		{
			STTTools.SetIsVisible(ChildObject.transform.FindChild("guangjun"+(i+1)).gameObject,true);
			STTTools.SetIsVisible(GJ_Icons[i],true);
			// A prize without an image URL has its marker and icon hidden again; otherwise the
			// image is downloaded into the icon.
			if(info.Prizes[i].PrizeUrl != string.Empty)
			{
				HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI,GJ_Icons[i],info.Prizes[i].PrizeUrl);
			}else{
				STTTools.SetIsVisible(GJ_Icons[i],false);
				STTTools.SetIsVisible(ChildObject.transform.FindChild("guangjun"+(i+1)).gameObject,false);
			}
		}
		// SetUp fills in the text after the icons are prepared, and StartTime records when the
		// window was set up.
		NeedSetUP = true;
		SetUp(info);
		StartTime = Time.realtimeSinceStartup;
	}
	public void SetUp(MatchDataInfo info)
	{
		//比赛种类
		mInfo = info;
		// Labels are found by global name, so only one "matchUI" may be active.
		UILabel Title1 = GameObject.Find(Title_1).GetComponent<UILabel>();
		UILabel Title2 = GameObject.Find(Title_2).GetComponent<UILabel>();
		List<UILabel> GJ_Lables = new List<UILabel>();
		UILabel prize1 = GameObject.Find(prize_1).GetComponent<UILabel>();
		UILabel prize2 = GameObject.Find(prize_2).GetComponent<UILabel>();
		UILabel prize3 = GameObject.Find(prize_3).GetComponent<UILabel>();

		GJ_Lables.Add(prize1);
		GJ_Lables.Add(prize2);
		GJ_Lables.Add(prize3);
		//比赛简介
		UILabel Lable_1 = GameObject.Find ("neirong_2").GetComponent<UILabel> ();
		// Lable_1 goes to "neirong_2" and Lable_2 to "neirong_1".
		UILabel Lable_2 = GameObject.Find ("neirong_1").GetComponent<UILabel> ();
		Title1.text = info.RoomName;
		Title2.text = info.RoomName;
		GameObject ScorollObj = GameObject.Find("Scroll");
		GameObject ChildObject = ScorollObj.transform.FindChild("Child").gameObject;
		for(int i=0;i<info.Prizes.Count;i++)
		{
			STTTools.SetIsVisible(ChildObject.transform.FindChild("jiangpingming"+(i+1)).gameObject,true);
			GJ_Lables[i].text = info.Prizes[i].PrizeLabel;
		}
		Lable_1.text = info.Lable_1;
		Lable_2.text = info.Lable_2;
		string C_Time = STTTools.TimeToString(info.OpenUpTime,"yy.MM.dd    HH:mm");
		// The two-digit year from the "yy" format is widened to four digits by prefixing "20".
		string FullTime = "20" + C_Time;
		UILabel wenzi2 = GameObject.Find(Wenzi_Cast).GetComponent<UILabel> ();
		wenzi2.text = "" + info.Cast + STTTools.GetMoneyType((int)info.CastType);
		MatchRoomType Mrt = info.RoomType;
		// Rooms that start by head count show the fill ratio and hide the countdown. Other rooms
		// show the start time and the countdown and hide the progress bar.
		if(Mrt == MatchRoomType.MathRoom_People)//按人数
		{
			UILabel wenzi1 = GameObject.Find (Wenzi_OpenTime).GetComponent<UILabel> ();
			wenzi1.text = "报名满"+ info.MaxPeople + "人即可开赛";
			UILabel wenzi3 = GameObject.Find (Wenzi_People).GetComponent<UILabel> ();
			wenzi3.text = "" + info.WhenPeople + "/" + info.MaxPeople;
			
			UIProgressBar PGS_Bar = transform.FindChild("ProGress").gameObject.GetComponent<UIProgressBar>();
			// Multiplying by 1.0f forces float division: 12 of 20 gives 0.6 rather than 0.
			PGS_Bar.value = 1.0f*info.WhenPeople/info.MaxPeople;
			STTTools.SetIsVisible(transform.FindChild("neirong2").FindChild(MatchVeiew.Wenzi_LeftTime).gameObject,false);
		}
		else//按时间
		{
			UILabel LeftTimeLable = transform.FindChild("neirong2").FindChild(MatchVeiew.Wenzi_LeftTime).gameObject.GetComponent<UILabel>();
			UILabel wenzi1 = GameObject.Find (Wenzi_OpenTime).GetComponent<UILabel> ();
			wenzi1.text = FullTime;
			LeftTimeLable.text = "开赛剩余时间"+STTTools.GetCountDownTime((uint)mInfo.Endtime).ReturnTimeCountDown();
			UILabel wenzi3 = GameObject.Find (Wenzi_People).GetComponent<UILabel> ();
			wenzi3.text = "" + info.WhenPeople;

			STTTools.SetIsVisible(transform.FindChild("ProGress").gameObject,false);
		}
		// Every action button and the "Jijiangkaishi" notice are hidden first, so the switch below
		// shows at most one of them.
		STTTools.SetIsVisible( GameObject.Find(Button_3),false);
		STTTools.SetIsVisible(GameObject.Find(Button_1),false);
		STTTools.SetIsVisible(GameObject.Find(Button_2),false);
		STTTools.SetIsVisible(GameObject.Find(Button_4),false);
		STTTools.SetIsVisible(GameObject.Find("Jijiangkaishi"),false);
		
		// Invalid or stopped rooms show "Jijiangkaishi". During matching, SelfState 1 shows
		// "Button3", and otherwise "bishajinxing". During sign-up, any other SelfState shows
		// "Button1". After sign-up closes, SelfState 1 shows "Button3", and otherwise
		// "Jijiangkaishi". Any other state shows nothing.
		switch (info.State)
		{
		case RoomState.MRS_INVALID:
			STTTools.SetIsVisible(transform.FindChild("Jijiangkaishi").gameObject,true);
			break;
		case RoomState.MRS_MATCHING:
			if(info.SelfState == 1){
				STTTools.SetIsVisible(transform.FindChild(Button_4).gameObject,true);
			}
			else{
				STTTools.SetIsVisible( transform.FindChild(Button_3).gameObject,true);
			}
			break;
		case RoomState.MRS_SIGNUPING:
			if(info.SelfState == 1){
				HomeModel.HomeAreaRoom tc = HomeModel.Inst.GetHomeAreaDataID(Message.Client.Instance().MatchZoonID,Message.Client.Instance().MatchRoomID);
				// For cycle matches, type 1 shows "Button3" instead of "Button2"; other match
				// types always show "Button2".
				if(tc.matchType == HomeModel.MatchType.cycleMatch)
				{
					if(mInfo.type == 1)
					{
						STTTools.SetIsVisible(transform.FindChild(Button_2).gameObject,false);
						STTTools.SetIsVisible(transform.FindChild(Button_4).gameObject,true);
					}else{
						STTTools.SetIsVisible(transform.FindChild(Button_2).gameObject,true);
						STTTools.SetIsVisible(transform.FindChild(Button_4).gameObject,false);
					}
				}else{
					STTTools.SetIsVisible(transform.FindChild(Button_2).gameObject,true);
					STTTools.SetIsVisible(transform.FindChild(Button_4).gameObject,false);
				}
			}else{
				STTTools.SetIsVisible(transform.FindChild(Button_1).gameObject,true);
			}
			break;
		case RoomState.MRS_STOPED:
			STTTools.SetIsVisible(transform.FindChild("Jijiangkaishi").gameObject,true);
			break;
		case RoomState.MRS_STOP_SIGNUP:
			if(info.SelfState == 1)
				STTTools.SetIsVisible(transform.FindChild(Button_4).gameObject,true);
			else
				STTTools.SetIsVisible(transform.FindChild("Jijiangkaishi").gameObject,true);
			break;
			
		}
	}
}
