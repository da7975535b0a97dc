/*
 * Shows the result popup at the end of a match. OpenPrizeUI picks one of three prefabs and parents
 * it under "Camera". It copies the result into the MatchPrize component on that prefab and calls
 * SetUPUI, which fills the labels found under "PrizeLable".
 */
using UnityEngine;

public class MatchPrize : MonoBehaviour {
	public bool ISNeedPhoneNumber = false;
	public string ItemName = string.Empty;
	public int Prize = 0;
	public bool mHavePrize;
	public static void OpenPrizeUI(bool NeedPhone,string PItemName,int Number,bool HavePrize){
		// Ranks beyond third get no popup; instead the client returns to the main menu state and
		// shows a tip box.
		if(Number > 3)
		{
			Message.Client.changeState(Message.ClientState.OnGameMainManue);
			TipsModel.Inst.BoxAdd("比赛冠亚季军已经产生 \n请再接再厉");
			return;
		}
		GameObject cameraObj = GameObject.Find("Camera");
		GameObject root=GameObject.Find("RootofALLUI");
		if(!cameraObj)
			return;
		GameObject obj=GameObject.Find("BSTK1");
		// Every variant is renamed "BSTK1", so this check allows only one popup at a time,
		// whichever prefab it came from.
		if(obj)return;
		GameObject go ;
		// No prize uses BSTK8, a prize that needs a phone number uses BSTK1, and any other prize
		// uses BSTK7.
		if(!HavePrize)
		{
			go = STTTools.NewResObj("UI/", "BSTK8");
			go.name = "BSTK1";
			go.transform.parent = cameraObj.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
		}else if(NeedPhone){
			go = STTTools.NewResObj("UI/", "BSTK1");
			go.name = "BSTK1";
			go.transform.parent = cameraObj.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
		}else{
			go = STTTools.NewResObj("UI/", "BSTK7");
			go.name = "BSTK1";
			go.transform.parent = cameraObj.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
		}
		
		// The chosen prefab must carry a MatchPrize component, and its labels must already exist
		// when SetUPUI runs straight after.
		MatchPrize mp = go.GetComponent<MatchPrize>();
		mp.ItemName = PItemName;
		mp.Prize = Number;
		mp.ISNeedPhoneNumber = NeedPhone;
		mp.mHavePrize = HavePrize;
		mp.SetUPUI();
	}
	public void SetUPUI()
	{
		// Looked up by global name rather than under this object, so the popup must be the only
		// active object with that name.
		GameObject lableObj = GameObject.Find ("PrizeLable");
		GameObject wenzi1 = lableObj.transform.FindChild("wenziPrize_1").gameObject;
		wenzi1.GetComponent<UILabel>().text = GetPrize();
		
		GameObject wenzi2 = lableObj.transform.FindChild("wenziPrize_2").gameObject;
		wenzi2.GetComponent<UILabel>().text = GetPrize();
		// With a prize, the item name is shown after a congratulation; without one, it is shown as
		// given.
		if(mHavePrize){
			GameObject tishi1 = lableObj.transform.FindChild("tishi1").gameObject;
			tishi1.GetComponent<UILabel>().text = "恭喜你获得 ：" + ItemName;
		}else{
			GameObject tishi1 = lableObj.transform.FindChild("tishi1").gameObject;
			tishi1.GetComponent<UILabel>().text = "" + ItemName;
		}
	}
	public void OpenPhoneNumber()
	{
		GameObject lableObj = GameObject.Find ("PrizeLable");
		GameObject tips = lableObj.transform.FindChild("Tips").gameObject;
		GameObject Input = lableObj.transform.FindChild("Input3").gameObject;

	}
	/// <summary>
	/// Ranks 1 to 3 map to fixed titles; any other value, such as 0, is shown as a plain rank
	/// number.
	/// </summary>
	public string GetPrize()
	{
		if(Prize == 1)return "冠军";
		if(Prize == 2)return "亚军";
		if(Prize == 3)return "季军";
		return "你的名次为" +Prize+"名";
	}
}
