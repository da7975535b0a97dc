/*
 * Broadcast panel that cycles the head of BroadcastModel.AllData through tipContent, lists recent
 * history from dataList, and sends a player broadcast from the input field. New messages arrive
 * through the BroadcastData event, which restarts the cycle if it had stopped and rebuilds the
 * history labels. The tip label shows the send cost taken from the client's own info.
 */
using System;
using UnityEngine;
using Message;

[System.Serializable]
public class BroadcastView : MonoBehaviour {
	public UILabel[] content;
	public UILabel tipContent;
	public GameObject ButtonSend;
	public UIInput inputContent;
	public GameObject SendObj;
	public GameObject SendView;
	public GameObject SendQuit;
	/// <summary>
	/// Time the current head entry has been shown; 0 marks the start of a slot, when the label is
	/// refreshed.
	/// </summary>
	private float mTime = 0.0f;
	public UILabel tipLabel;
	private bool isShow = false;
	private float endTime= 5.0f;
	private float OffTime= 10.0f;
	public BroadcastView() {}
	
	void Start () {
		if(BroadcastModel.Inst.AllData.Count == 0 ){
			tipContent.text = " 当前没有新广播";
		}else{
			isShow = true;
		}
		for(int i=0;i<content.Length;i++){
			content[i].text = string.Empty;
		}
		EventGame.Inst.AddEvent(EventName.BroadcastData,OnBroadcastData);
		SetSendView();
		UIEventListener.Get(ButtonSend).onClick = SendClick;
		UIEventListener.Get(SendObj).onClick = SendViewOpen;
		UIEventListener.Get(SendQuit).onClick = SendViewOff;

		tipLabel.text = "温馨提示：发送世界广播需消耗"+Client.Instance().SelfInfo.broadcastMoney
						+ STTTools.GetMoneyType(Client.Instance().SelfInfo.broadcastMoneyType) +"，发送成功后所有在线玩家均可收到";
	}
	void SendViewOff(GameObject go){
		SendView.SetActive(false);
	}
	void SendViewOpen(GameObject go){
		SendView.SetActive(true);
	}
	void SendClick(GameObject go){
		// Literal backslash escapes and real line breaks are stripped, then text made only of
		// spaces is not sent.
		String sendContent = inputContent.value.Replace("\\n",String.Empty);
		sendContent = sendContent.Replace("\\r",String.Empty);
		sendContent = sendContent.Replace("\r",String.Empty);
		sendContent = sendContent.Replace("\n",String.Empty);
		if(sendContent != String.Empty){
			for(int i=0;i<sendContent.Length;i++){
				if(sendContent[i] != ' '){
					sendContent = Keyword.CheckKeyword(sendContent);
					SeverSend.Send_SP_SEND_MESSAGE(sendContent);
					inputContent.value = string.Empty;
					break;
				}
			}
		}

	}
	void OnDestroy(){
		EventGame.Inst.RemoveEvent(EventName.BroadcastData,OnBroadcastData);
	}
	void Update () {
		if(isShow){
			if(mTime == 0){
				if(BroadcastModel.Inst.AllData.Count != 0 ){
					tipContent.text = GetString(BroadcastModel.Inst.AllData[0]);
					if(BroadcastModel.Inst.AllData[0].type == 0){
						tipContent.color = new Color(229f/255f,96f/255f,0f,1);
					}
					if(BroadcastModel.Inst.AllData[0].type == 1){
						tipContent.color = new Color(207f/255f,169f/255f,114f/255f,1);
					}
				}else{
					tipContent.text = " 当前没有新广播";
					tipContent.color = new Color(207f/255f,169f/255f,114f/255f,1);
					isShow = false;
				}
			}
			mTime+=Time.deltaTime;
			// Entries pop every endTime (5 s) while more than one is queued. The last one stays
			// OffTime (10 s) before removal, after which the next slot shows the empty placeholder
			// and stops the cycle.
			if(mTime >= endTime && BroadcastModel.Inst.AllData.Count != 1){
				mTime = 0;
				if(BroadcastModel.Inst.AllData.Count != 0){
					BroadcastModel.Inst.AllData.RemoveAt(0);
				}
			}
			if(mTime >= OffTime && BroadcastModel.Inst.AllData.Count == 1){
				mTime = 0;
				if(BroadcastModel.Inst.AllData.Count != 0){
					BroadcastModel.Inst.AllData.RemoveAt(0);
				}
			}
		}
	}
	void OnBroadcastData(params object[] obj){
		// The timer is reset only when the cycle was idle, so a new arrival does not cut short the
		// entry on screen.
		if(!isShow){
			mTime = 0;
		}
		isShow = true;
		endTime = 5.0f;
		OffTime = endTime*2;
		SetSendView();
	}
	private void SetSendView(){
		// The newest type-0 entry takes content[0]. Player entries then fill the following labels
		// newest first, starting at content[0] when there is no type-0 entry.
		int idel = 0;
		for(int i=BroadcastModel.Inst.dataList.Count-1;i>= 0;i--){
				if(BroadcastModel.Inst.dataList[i].type == 0){
					content[0].text = GetString(BroadcastModel.Inst.dataList[i]);
					content[0].color = new Color(229f/255f,96f/255f,0f,1);
					idel = 1;
					break;
				}
		}
		for(int i=BroadcastModel.Inst.dataList.Count-1;i>= 0;i--){
			if(BroadcastModel.Inst.dataList[i].type != 0){
				content[idel].text = GetString(BroadcastModel.Inst.dataList[i]);
				content[idel].color = new Color(129f/255f,81f/255f,28f/255f,1);
				idel++;
			}
		}
	}
	public static string GetString(BroadcastModel.BroadcastData temp){
		return "【"+ ((temp.type == 0 )?"系统":"玩家") +"】" + temp.name +"：" + temp.content;
	}
}
