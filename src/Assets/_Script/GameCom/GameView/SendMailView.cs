/*
 * Runs the compose-mail panel. SetInfo records the recipient, and Open closes both mail views and
 * the friend detail panel, then slides this one in. Send checks the subject and the optional
 * amount before sending. Off slides the panel back and clears the inputs, and SetOff reaches the
 * panel under Friend/SX to close it from outside.
 */
using UnityEngine;

public class SendMailView : MonoBehaviour {
	
	public UILabel Name;
	public UIInput Headline;
	public UIInput Content;
	public UIInput MoneySum;

	public GameObject Send;
	public GameObject Quit;

	private int ID;
	public MailView mailHave;
	public MailView mailNowHave;
	public GameObject EndposoObject;
	public GameObject firend;

	private float Endpos;
	private float startPos;
	private float friendEndpos;
	private float friendStartpos;
	
	// Use this for initialization
	void Start () {

		UIEventListener.Get (Send).onClick = SendClick;
		UIEventListener.Get (Quit).onClick = QuitClick;

		startPos = this.gameObject.transform.localPosition.y;
		Endpos = EndposoObject.transform.localPosition.y;
		friendEndpos=180;
		friendStartpos=firend.transform.localPosition.x;

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	private void QuitClick(GameObject go)
	{
		this.Off ();
	}
	private void SendClick(GameObject go)
	{
	
		string content = Content.value;
		string headline = Headline.value;
		string moneySum = MoneySum.value;
		// A subject is required; the content may be empty.
		if (Headline.value != string.Empty) {
				int mon = 0;
				// An empty amount sends 0. Otherwise the amount must parse and be at least 10:
				// "5", "-3" and "abc" show a tip, while "10" sends 10.
				if (MoneySum.value != string.Empty && !int.TryParse (MoneySum.value, out mon)) mon = -1;
				if (mon == 0 || mon>=10 ) {
						Message.SeverSend.Send_CP_SEND_FRIEND_MSG (ID, headline, content, mon);
						this.Off ();
				} else {
					TipsModel.Inst.TipAdd(TipString.GetString(TipStringEnum.MailTip2));
				}
		} else {
				TipsModel.Inst.TipAdd(TipString.GetString(TipStringEnum.MailTip1));
		}
	}

	public void SetInfo(string name,int ID)
	{
		this.ID = ID;
		Name.text = name;
	}

	public void Open()
	{
		mailHave.Off ();
		mailNowHave.Off ();
		GameObject.Find ("Friend").transform.FindChild("Info").gameObject.GetComponent<FriendParticularCom> ().Off ();
		iTween.MoveTo(this.gameObject,iTween.Hash("y",Endpos,"time",0.2f,"islocal",true));		
		iTween.MoveTo(firend,iTween.Hash("x",friendEndpos,"time",0.2f,"islocal",true));

	}
	
	public void Off()
	{		
		iTween.MoveTo(this.gameObject,iTween.Hash("y",startPos,"time",0.2f,"islocal",true));
		iTween.MoveTo(firend,iTween.Hash("x",friendStartpos,"time",0.2f,"islocal",true));
		// Clearing makes a reopened panel start blank, so SetInfo must run again to show the
		// recipient's name.
		Name.text = string.Empty;
		Headline.value = string.Empty;
		Content.value = string.Empty;
		MoneySum.value = string.Empty;
		
	}
	
	public static void SetOff()
	{

		GameObject.Find ("Friend").transform.FindChild("SX").gameObject.GetComponent<SendMailView> ().Off ();
	}	
}
