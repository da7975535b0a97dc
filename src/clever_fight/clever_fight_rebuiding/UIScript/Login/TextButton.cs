/*
 * Swaps between the send button and a countdown button each frame: while Message.Client reports
 * seconds left for Mtype, but2 shows them followed by 秒重发; otherwise But1 is shown.
 */
using UnityEngine;

public class TextButton : MonoBehaviour {
	public	TextType	Mtype;
	public	GameObject	But1;
	public	GameObject	but2;
	public	UILabel		But1Lable;
	public	UILabel		But2Lable;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Message.Client.GetLeftTimeText(Mtype)>0)
		{
			STTTools.SetIsVisible(But1,false);
			STTTools.SetIsVisible(but2,true);
			But2Lable.text = Message.Client.GetLeftTimeText(Mtype)+"秒重发";
			
		}
		else
		{
			STTTools.SetIsVisible(But1,true);
			STTTools.SetIsVisible(but2,false);
		}
	}
	
}
