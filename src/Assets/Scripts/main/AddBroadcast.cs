/*
 * On start, spawns the BGCom broadcast strip as a child, resets its scale and position, and hands
 * it this component's Type so one prefab serves either mode.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AddBroadcast : MonoBehaviour {
	public BroadcastModel.BroadcastType Type;
	public AddBroadcast() {}
	void Start () {
		OpenFriend ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void OpenFriend()
	{
		GameObject HomeBase = STTTools.NewResObj ("UI/", "BGCom");
		HomeBase.name = "BGCom";
		HomeBase.transform.parent = gameObject.transform;
		//设置模型的比例和位置
		HomeBase.transform.localScale = Vector3.one;
		HomeBase.transform.localPosition = Vector3.zero;
		HomeBase.GetComponent<BroadcastCom>().Type = this.Type;
	}
}
