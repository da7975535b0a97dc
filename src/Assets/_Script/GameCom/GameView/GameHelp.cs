/*
 * Toggles a help panel. A static method destroys any object named GameHelpTip if one exists, or
 * else loads one under the Camera. The back button found at beijing/fanhui calls the same toggle,
 * so clicking it while the tip exists removes it.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour {
	private GameObject quit;
	// Use this for initialization
	void Start () 
	{
		// Both child names must exist. A missing one leaves a null Transform, and the .gameObject
		// access throws.
		quit=this.transform.FindChild("beijing").gameObject.transform.FindChild("fanhui").gameObject;
		UIEventListener.Get(quit).onClick = QuitClick;
		
	}
	#region 界面方法
	void QuitClick(GameObject go)
	{
		OpenHelp();
	}
	#endregion
	// Update is called once per frame
	void Update () {
		
	}	
	
	public static void OpenHelp()
	{
		GameObject camera=GameObject.Find("Camera");
		GameObject root=GameObject.Find("RootofALLUI");
		GameObject obj = GameObject.Find("GameHelpTip");
		if (obj != null) {
			GameObject.Destroy (obj);
			return;
		}
		
		if (!camera){
			return;
		}
		GameObject st = STTTools.NewResObj("UI/","GameHelpTip");
		// The name must match the Find above so that the next call finds this instance and closes
		// it.
		st.name = "GameHelpTip";
		st.transform.parent = camera.transform;
		st.transform.localScale = Vector3.one ;
		st.transform.localPosition = Vector3.zero;
	}
	
}
