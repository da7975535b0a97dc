/*
 * Shows a single match-start countdown popup that closes itself. Open builds the popup under
 * "Camera" and arms its component. Update rewrites the remaining seconds on every frame. Once the
 * given time has passed, it calls Close, which destroys the popup by name.
 */
using UnityEngine;

public class MatchTips:MonoBehaviour {
	public bool IsGoon = false;
	public int _TimeLifet = 0;
	public float LastTime;
	public float startTime;
	public GameObject TimeUI;
	public static void Open(int Time_){
		GameObject cameraObj = GameObject.Find("Camera");
		GameObject root=GameObject.Find("RootofALLUI");
		if(!cameraObj)
			return;
		GameObject MatchCoutDown = GameObject.Find("MatchCountDown");
		// Only one countdown exists at a time; a second Open leaves the running one untouched.
		if(MatchCoutDown)return;
		GameObject MatchCoutDownObj = STTTools.NewResObj("UI/", "MatchCountDown");
		MatchCoutDownObj.name = "MatchCountDown";
		MatchCoutDownObj.transform.parent = cameraObj.transform;
		MatchCoutDownObj.transform.localScale = Vector3.one;
		MatchCoutDownObj.transform.localPosition = Vector3.zero;
		MatchTips mt = MatchCoutDownObj.GetComponent<MatchTips>();
		mt._TimeLifet = Time_;
		mt.TimeUI = MatchCoutDownObj.transform.FindChild("tishi2").gameObject;
		// Real time since startup is used here and in Update, so the countdown is not affected by
		// Time.timeScale.
		mt.startTime = Time.realtimeSinceStartup;
		mt.IsGoon = true;

		GameObject BUT1 = MatchCoutDownObj.transform.FindChild ("Label_Out").gameObject;
		GameObject BUT2 = MatchCoutDownObj.transform.FindChild ("Label_In").gameObject;
		GameObject BUT3 = MatchCoutDownObj.transform.FindChild("tishi1").gameObject;
		GameObject BUT4 = MatchCoutDownObj.transform.FindChild("tishi2").gameObject;
		BUT1.GetComponent<UILabel> ().text = "退出比赛";
		BUT2.GetComponent<UILabel> ().text = "进入比赛";
		BUT3.GetComponent<UILabel>().text = "您报名参赛的比赛即将开始";
		BUT4.GetComponent<UILabel>().text = ""+Time_;
	}
	public static void Close()
	{
		GameObject MatchCoutDown = GameObject.Find("MatchCountDown");
		if(MatchCoutDown){
			
			DestroyObject(MatchCoutDown);
		}
	}
	void Update(){
		// Does nothing until Open sets IsGoon.
		if(!IsGoon)return;
		if(TimeUI){
			// Remaining time is truncated to whole seconds: a 10 second lifetime after 3.4 seconds
			// shows 6.
			TimeUI.GetComponent<UILabel>().text = "" + (int)(_TimeLifet - (Time.realtimeSinceStartup - startTime));
		}
		if(UnityEngine.Time.realtimeSinceStartup - startTime > _TimeLifet ){
			Close();
		}
	}
}
