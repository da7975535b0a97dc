/*
 * Drives one broadcast label from the shared BroadcastModel.AllData queue. In AllBriadcast mode it
 * only mirrors the head entry and hides after 10 seconds of an empty queue. In GameBriadcast mode
 * it pops entries on a timer as BroadcastView does, so both read from and remove from the same
 * list. The BroadcastData event switches the object back on, and OnDestroy removes that handler.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BroadcastCom : MonoBehaviour {
	public UILabel content;
	public BroadcastModel.BroadcastType Type;
	/// <summary>
	/// Seconds the current head entry has been shown in GameBriadcast mode; 0 doubles as the signal
	/// to refresh the label.
	/// </summary>
	private float mTime = 0.0f;
	private float offTime = 0.0f;
	private float endTime= 5.0f;
	private float offEndTime= 10.0f;
	public bool isShow = false;
	public BroadcastCom() {}
	
	void Start () {
		// Registered before the possible SetActive(false), so a later broadcast can still switch
		// the hidden object back on.
		EventGame.Inst.AddEvent(EventName.BroadcastData,OnBroadcastData);
		if(BroadcastModel.Inst.AllData.Count == 0 ){
			content.text = string.Empty;
			gameObject.SetActive(false);
		}else{
			isShow = true;
		}
	}
	
	void Update () {
		switch(Type){
			case BroadcastModel.BroadcastType.AllBriadcast:
				if(BroadcastModel.Inst.AllData.Count != 0 ){
					content.text = BroadcastView.GetString(BroadcastModel.Inst.AllData[0]);
					if(BroadcastModel.Inst.AllData[0].type == 0){
						content.color = new Color(229f/255f,96f/255f,0f,1);
					}
					if(BroadcastModel.Inst.AllData[0].type == 1){
						content.color = new Color(207f/255f,169f/255f,114f/255f,1);
					}
				}else{
					content.text =  string.Empty;
					content.color = new Color(207f/255f,169f/255f,114f/255f,1);
				}
				if(BroadcastModel.Inst.AllData.Count == 0){
					offTime += Time.deltaTime;
				}else{
					offTime = 0;
				}
				if(offTime >= offEndTime){
					gameObject.SetActive(false);
				}
				break;
			case BroadcastModel.BroadcastType.GameBriadcast:
				if(isShow){
					if(mTime == 0 ){
						if(BroadcastModel.Inst.AllData.Count != 0 ){
							content.text = BroadcastView.GetString(BroadcastModel.Inst.AllData[0]);
							if(BroadcastModel.Inst.AllData[0].type == 0){
								content.color = new Color(229f/255f,96f/255f,0f,1);
							}
							if(BroadcastModel.Inst.AllData[0].type == 1){
								content.color = new Color(207f/255f,169f/255f,114f/255f,1);
							}
						}else{
							content.text =  string.Empty;
							content.color = new Color(207f/255f,169f/255f,114f/255f,1);
							isShow = false;
						}
					}
					mTime+=Time.deltaTime;
					// A lone entry stays up offEndTime (10 s) instead of endTime (5 s); with three
					// queued, the first two last 5 s each and the last one 10 s.
					if(BroadcastModel.Inst.AllData.Count == 1){
						if(mTime >= offEndTime){
							mTime = 0;
							if(BroadcastModel.Inst.AllData.Count != 0){
								BroadcastModel.Inst.AllData.RemoveAt(0);
							}
						}
					}else{
						if(mTime >= endTime){
							mTime = 0;
							if(BroadcastModel.Inst.AllData.Count != 0){
								BroadcastModel.Inst.AllData.RemoveAt(0);
							}
						}
					}
				}
				if(BroadcastModel.Inst.AllData.Count == 0){
					gameObject.SetActive(false);
				}
				break;
		}
	}
	void OnDestroy(){
		EventGame.Inst.RemoveEvent(EventName.BroadcastData,OnBroadcastData);
	}
	void OnBroadcastData(params object[] obj){
		if(!isShow){
			mTime = 0;
		}
		isShow = true;
		gameObject.SetActive(true);
		Debug.Log(true);
	}
}
