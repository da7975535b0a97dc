/*
 * Table chat panel that sends free text, preset phrases and expressions, and routes incoming
 * messages to the seat bubbles in chatComArray. Messages use a small text protocol: a leading '^'
 * plus a number is an expression, and 'text&n' is preset phrase n, whose number also picks a
 * sound. Free text has '&' and '^' replaced with full-width forms, so it never matches either
 * form. Sends share a 5-second cooldown, and the panel is shown or hidden by moving it on and off
 * screen rather than deactivating it.
 */
using System;
using UnityEngine;
using Message;

[System.Serializable]
public class ChatView : MonoBehaviour {
	public ChatCom[] chatComArray;
	public GameObject OpenButton;
	public GameObject BGButton;
	UISprite animButton;
	UISprite commonButton;
	GameObject animObject;
	GameObject commonObject;
	UIInput sendInput;
	GameObject sendButton;
	GameObject animObjectInst;
	UIGrid animGrid;
	GameObject[] commonSendButton;
	GameObject[] animSendButton;
	float NowTime = 0.0f;
	float SendTime = 5.0f;
	/// <summary>
	/// False during the cooldown after a send; Update turns it back on after SendTime seconds.
	/// </summary>
	bool isSend = true;
	// Use this for initialization
	void Inst(){
		EventGame.Inst.AddEvent(EventName.ChatUpdate,OnChatUpdate);
		EventGame.Inst.AddEvent(EventName.ChatButtonTypeUpdate,OnChatTypeUpdate);
		GameObject Obj = transform.FindChild("beijing").gameObject;
		animButton = Obj.transform.FindChild("biaoti1").gameObject.GetComponent<UISprite>();
		commonButton = Obj.transform.FindChild("biaoti2").gameObject.GetComponent<UISprite>();
		animObject = transform.FindChild("neirong").gameObject;
		commonObject = transform.FindChild("neilong").gameObject;
		sendButton = transform.FindChild("Send").gameObject;
		sendInput = transform.FindChild("Input1").gameObject.GetComponent<UIInput>();
		animGrid = animObject.transform.FindChild("Grid").gameObject.GetComponent<UIGrid>();
		animObjectInst = animGrid.transform.FindChild("1").gameObject;
		commonSendButton = new GameObject[6];
		for(int i=0;i<6;i++){
			commonSendButton[i] = commonObject.transform.FindChild((i+1).ToString()).gameObject;
		}

	}
	void OnDestroy(){
		EventGame.Inst.RemoveEvent(EventName.ChatUpdate,OnChatUpdate);
		EventGame.Inst.RemoveEvent(EventName.ChatButtonTypeUpdate,OnChatTypeUpdate);
	}
	void Start () {
		Inst();
		UIEventListener.Get(animButton.gameObject).onClick = AnimButtonClick;
		UIEventListener.Get(commonButton.gameObject).onClick = CommonButtonClick;
		UIEventListener.Get(sendButton).onClick = SendButtonClick;
		UIEventListener.Get(OpenButton).onClick = OpenButtonClick;
		UIEventListener.Get(BGButton).onClick = BGButtonClick;
		// Zone data is requested if absent. The loop then hides the open button in match rooms,
		// or, when the current zone has no room list yet, records its index and requests the list
		// so OnChatTypeUpdate can check again later.
		if(HomeModel.Inst.HomeArea.Count == 0 ){
			SeverSend.Send_CP_ZONE_INFO();
		}
		for(int i=0;i<HomeModel.Inst.HomeArea.Count;i++){
			if(Client.Instance().SpaceID == HomeModel.Inst.HomeArea[i].id){
				if(HomeModel.Inst.HomeArea[i].room.Count != 0 ){
					if(HomeModel.Inst.HomeArea[i].room[0].type == HomeModel.AreaType.match ){
						OpenButton.SetActive(false);
						break;	
					}
				}else{
					HomeModel.Inst.idel = i;
					SeverSend.Send_CP_ROOM_INFO_EX(Client.Instance().SpaceID);
				}
			}
		}
	}

	/// <summary>
	/// Built once, on the first Open. The existing first button is the template for the rest, and
	/// each clone is named by its 1-based index so the click handler can read the expression number
	/// from the name.
	/// </summary>
	void InstStart(){
		animSendButton = new GameObject[ExpressionConfig.Instance().MaxExpressNumber];
		if(ExpressionConfig.Instance().MaxExpressNumber > 0){
			animSendButton[0] = animObjectInst;
		}
		for(int i=1;i<animSendButton.Length;i++){
			animSendButton[i] = GameObject.Instantiate(animObjectInst) as GameObject;
			animSendButton[i].transform.parent = animGrid.transform;
			animSendButton[i].name = (i+1).ToString();
			animSendButton[i].transform.transform.localScale = new Vector3(1,1,1);
			animGrid.AddChild(animSendButton[i].transform);
		}
		for(int i=0;i<animSendButton.Length;i++){
			UIEventListener.Get(animSendButton[i]).onClick = animSendClick;
			ExpressionConfig.setUpExpress_Static(animSendButton[i],i+1);
		}
		for(int i=0;i<commonSendButton.Length;i++){
			UIEventListener.Get(commonSendButton[i]).onClick = commonSendClick;
		}

	}

	void OnChatTypeUpdate(params object[] obj){
		for(int i=0;i<HomeModel.Inst.HomeArea.Count;i++){
			if(Client.Instance().SpaceID == HomeModel.Inst.HomeArea[i].id){
				
				if(HomeModel.Inst.HomeArea[i].room.Count != 0 ){
					if(HomeModel.Inst.HomeArea[i].room[0].type == HomeModel.AreaType.match ){
						OpenButton.SetActive(false);
						break;	
					}
				}else{
					HomeModel.Inst.idel = i;
					SeverSend.Send_CP_ROOM_INFO_EX(Client.Instance().SpaceID);
				}
			}
		}
	}
	void OnChatUpdate(params object[] obj){
		int ID = Convert.ToInt32(obj[0]);
		if(Convert.ToString(obj[1])[0] !='^'){
			string[] contentArray = Convert.ToString(obj[1]).Split('&');
			string temp = null;
			// A line break is inserted after the eleventh character, so a 15-character text
			// becomes 11 characters, a newline, then 4.
			for(int i=0;i<contentArray[0].Length;i++){
				temp +=  contentArray[0][i];
				if(i == 10 ){
					temp += "\n";
				}
			}
			contentArray[0] = temp;
			int[] byDirectionID = Client.Instance().mpositionID;
			// The sender's index in mpositionID is its seat, and the bubble whose idel equals that
			// seat shows the message.
			for(int i=0;i<byDirectionID.Length;i++){
				if(byDirectionID[i] == ID){
					for(int j=0;j<chatComArray.Length;j++){
						if( i == chatComArray[j].idel){
							chatComArray[j].SetInfo(contentArray[0]);
						}
					}
				}
			}
			// A second part after '&' marks a preset phrase. Its number is cast to SoundType and
			// played in the sender's voice, with the sex taken from own info or looked up by ID.
			if(contentArray.Length > 1){
				SoundSet soundset = new SoundSet ();
				soundset.IsRandom = false;
				soundset.IsCardSound = false;
				soundset.Card = 0;
				if(ID == Client.Instance().SelfInfo.accId){
					soundset.Sex = Client.Instance().SelfInfo.sex;
				}
				else{
					soundset.Sex = Client.OnGetPlayerSex(ID);
				}
				soundset.State = ACTSoundType.common;
				soundset.Type = (SoundType)Convert.ToInt32(contentArray[1]);
				SoundEffect.PlaySoundEffect(soundset);
			}
		}else{
			string[] content = Convert.ToString(obj[1]).Split('^');
			int[] byDirectionID = Client.Instance().mpositionID;
			for(int i=0;i<byDirectionID.Length;i++){
				if(byDirectionID[i] == ID){
					for(int j=0;j<chatComArray.Length;j++){
						if( i == chatComArray[j].idel){
							int idel = Convert.ToInt32(content[1]);
							chatComArray[j].SetBiaoQing(idel);
						}
					}
				}
			}
		}
		
	}
	// Update is called once per frame
	void Update () {
		if(!isSend){
			NowTime += Time.deltaTime;
			if( NowTime >= SendTime){
				isSend = true;
				NowTime = 0;
			}
		}

	}
	void commonSendClick(GameObject go){
		if(isSend){
			int idel = Convert.ToInt32(go.name);
			string send =  go.GetComponent<UILabel>().text + "&"+ idel;
			SeverSend.Send_CP_DESK_MESSAGE(send);
			Off();
			isSend = false;
		}else{
			// The remaining wait is truncated, so at NowTime 1.3 the tip shows 3 seconds.
			TipsModel.Inst.TipAdd("请等待" + (int)(SendTime - NowTime )+"秒后发送" );
		}
	}
	void animSendClick(GameObject go){
		if(isSend){
			int idel = Convert.ToInt32(go.name);
			string send = "^" + idel;
			SeverSend.Send_CP_DESK_MESSAGE(send);
			Off();
			isSend = false;
		}else{
			TipsModel.Inst.TipAdd("请等待" + (int)(SendTime - NowTime )+"秒后发送" );
		}
	}
	void AnimButtonClick(GameObject go){
		commonButton.depth = 2;
		animButton.depth = 10;
		commonObject.SetActive(false);
		animObject.SetActive(true);
	}
	void CommonButtonClick(GameObject go){
		commonButton.depth = 10;
		animButton.depth = 2;
		commonObject.SetActive(true);
		animObject.SetActive(false);
	}
	void SendButtonClick(GameObject go){
		if(isSend){
			if(sendInput.value != string.Empty){
				String content = Keyword.CheckKeyword(sendInput.value).Replace('&', '＆').Replace('^', '＾');
				SeverSend.Send_CP_DESK_MESSAGE(content);
				sendInput.value = string.Empty;
				Off();
				isSend = false;
			}
		}else{
			TipsModel.Inst.TipAdd("请等待" + (int)(SendTime - NowTime )+"秒后发送" );
		}
			
	}
	void OpenButtonClick(GameObject go){
		Open();
	}
	void BGButtonClick(GameObject go){
		Off();
	}
	public void Open(){
		if(animSendButton == null){
			InstStart();
		}
		gameObject.transform.localPosition = new Vector3(0,0,0);
		BGButton.transform.localPosition = new Vector3(0,0,0);
	}
	public void Off(){
		// Hiding moves the panel and its background off screen, so Open only has to move them back
		// and the built buttons stay in place.
		gameObject.transform.localPosition = new Vector3(5000,0,0);
		BGButton.transform.localPosition = new Vector3(10000,0,0);
	}
}
