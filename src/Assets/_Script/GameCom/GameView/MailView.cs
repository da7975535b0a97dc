/*
 * Drives a mail-detail panel in the friend screen. It shows one FriendMail, slides itself and the
 * friend panel in and out with iTween, and sends delete, collect or reply actions. SetInfo fills
 * the labels, either when a caller passes a mail or through the MailUpdateInfo event registered in
 * Start and removed in OnDestroy. The IsMoneyType setting on the component decides whether the
 * collect button is wired and the currency block is filled. Open closes the send panel and the
 * friend detail panel before sliding in, and the actions hide this panel with Off.
 */
using UnityEngine;

public class MailView : MonoBehaviour {
	public enum IsMoney
	{
		TRUE,FALSE		
	}
	/// <summary>
	/// Set per instance. TRUE makes the panel show an attachment and wires User as the collect
	/// button.
	/// </summary>
	public IsMoney IsMoneyType;
	public UILabel Name;
	public UILabel Headline;
	public UILabel Content;
	public UILabel Money;
	public UILabel TimeLabel;

	public GameObject Delete;
	public GameObject User;
	public GameObject Reply;
	public SendMailView sendMail;

	public GameObject Quit;
	public GameObject EndposoObject;
	public GameObject firend;
	private float Endpos;
	private float startPos;
	private float friendEndpos;
	private float friendStartpos;

	private FriendModel.FriendMail Info;

	
	// Use this for initialization
	void Start () {
		switch (IsMoneyType) {
		case IsMoney.FALSE:	
			break;
		case IsMoney.TRUE:
			UIEventListener.Get (User).onClick = UserClick;	
			break;
		}	

		UIEventListener.Get (Delete).onClick = DeleteClick;
		UIEventListener.Get (Reply).onClick = ReplyClick;		
		UIEventListener.Get (Quit).onClick = QuitClick;	

		EventGame.Inst.AddEvent( EventName.MailUpdateInfo,OnMailUpdateInfo );
		// Open and Off use the positions captured here, so they depend on Start having run.
		startPos = this.gameObject.transform.localPosition.y;
		// Open slides this panel to local y 75 and the friend panel to local x 180.
		Endpos = 75;
		friendEndpos=180;
		friendStartpos=firend.transform.localPosition.x;

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnDestroy() 
	{
		EventGame.Inst.RemoveEvent( EventName.MailUpdateInfo,OnMailUpdateInfo );
	}


	private void QuitClick (GameObject go)
	{
		this.Off ();
	}
	private void ReplyClick(GameObject go)
	{
		// The panel slides out before either reply path runs. A player mail opens the send panel
		// addressed to the sender; a system mail opens the friend screen and jumps to the mail's
		// target page.
		this.Off ();
		switch (Info.type) {
		case FriendModel.MailType.PLAYER:
			sendMail.SetInfo(Info.Name,Info.FriendID);
			sendMail.Open();
			break;
		case FriendModel.MailType.SYSTEM:
			FriendView.OpenFriend();
			Jump.JumpToPage(Info.jump);
			break;
		}
	}
	private void UserClick(GameObject go)
	{
		// Nothing changes here; SetInfo refreshes the panel when MailUpdateInfo is dispatched.
		Message.SeverSend.Send_CP_RECV_FRIEND_MSG_WEALTH (Info.MailID);
	}

	private void DeleteClick (GameObject go)
	{


		// isUser is checked first. A mail whose attachment was collected is deleted, an
		// uncollected money mail is refused with a tip box, and a mail without money is deleted
		// directly.
		if (Info.isUser) {
			Message.SeverSend.Send_CP_DEL_FRIEND_MSG (Info.MailID);
			Off ();
		} else if (Info.isMoney) {
			TipsModel.Inst.BoxAdd(TipString.GetString(TipStringEnum.MailTipMoney));
		} else {
			Message.SeverSend.Send_CP_DEL_FRIEND_MSG (Info.MailID);
			Off ();		
		}
	}

	void OnMailUpdateInfo( params object[] obj)
	{
		// Whatever mail the event carries replaces the shown one, with no id comparison.
		FriendModel.FriendMail temp = obj [0] as FriendModel.FriendMail;
		SetInfo (temp);
	}


	public void SetInfo(FriendModel.FriendMail info)
	{
		Info = info;		
		Headline.text = Info.headline;
		Content.text = Info.content;	
		Name.text=Info.Name;		

		// Player senders get a plain brown name; system senders get a gold name with a dark
		// outline.
		if (info.type == FriendModel.MailType.PLAYER) {
			Name.color=new Color(128.0f/255,89.0f/255,45.0f/255);
			Name.effectStyle=UILabel.Effect.None;
		}
		if (info.type == FriendModel.MailType.SYSTEM) {
			Name.color=new Color(248.0f/255,181.0f/255,81.0f/255);
			Name.effectStyle=UILabel.Effect.Outline;
			Name.effectColor=new Color(106.0f/255,57.0f/255,6.0f/255);

		}

		switch (IsMoneyType) {
		case IsMoney.FALSE:	

			break;
		case IsMoney.TRUE:	

			// Only the first entry of moneyType and money is shown. Each branch resizes the icon
			// and swaps the button and caption text for gems or gold.
			if(Info.moneyType[0]==GoldeType.Gem)
			{
				GameObject MoneyTypeSprite=this.transform.FindChild("neirong").gameObject.transform.FindChild("MoneyTypeSprite").gameObject;
				GameObject tishi=this.transform.FindChild("neirong").gameObject.transform.FindChild("tishi").gameObject;

				MoneyTypeSprite.GetComponent<UISprite>().height=32;
				MoneyTypeSprite.GetComponent<UISprite>().width=38;
				User.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text="收取钻石";
				tishi.GetComponent<UILabel>().text="所含钻石";
				MoneyTypeSprite.GetComponent<UISprite>().spriteName="Common_Diamond";
			}
			if(Info.moneyType[0]==GoldeType.Golde)
			{
				GameObject MoneyTypeSprite=this.transform.FindChild("neirong").gameObject.transform.FindChild("MoneyTypeSprite").gameObject;
				GameObject tishi=this.transform.FindChild("neirong").gameObject.transform.FindChild("tishi").gameObject;

				MoneyTypeSprite.GetComponent<UISprite>().height=35;
				MoneyTypeSprite.GetComponent<UISprite>().width=33;
				User.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text="收取金币";
				tishi.GetComponent<UILabel>().text="所含金币";
				MoneyTypeSprite.GetComponent<UISprite>().spriteName="Common_Coin";
			}
			// Once the attachment is collected, the amount reads as collected and the collect
			// button is hidden.
			Money.text = Info.isUser ? "已收取" : Info.money [0].ToString ();
			User.SetActive (!Info.isUser);
			break;
		}
		switch (Info.type) {
		case FriendModel.MailType.PLAYER:
			break;
		case FriendModel.MailType.SYSTEM:
			// A system mail with a jump target relabels Reply as a go-now button; a system mail
			// without one hides Reply. Player mails leave Reply as it is.
			if(Info.jump.PageEnum!=PageEnum.PAGE_NONE){
				Reply.GetComponentInChildren<UILabel>().text = "立即前往";
			}
			else{
				Reply.SetActive(false);
			}
			break;
		}

		TimeLabel.text = info.time;
	}


	public void Open()
	{
		sendMail.Off ();
		// The friend detail panel is found by the path Friend/Info and must exist when Open runs.
		GameObject.Find ("Friend").transform.FindChild("Info").gameObject.GetComponent<FriendParticularCom> ().Off ();
		// Both tweens take 0.2 s in local space, moving this panel vertically and the friend panel
		// horizontally.
		iTween.MoveTo(this.gameObject,iTween.Hash("y",Endpos,"time",0.2f,"islocal",true));		
		iTween.MoveTo(firend,iTween.Hash("x",friendEndpos,"time",0.2f,"islocal",true));
	}

	public void Off()
	{		
		iTween.MoveTo(this.gameObject,iTween.Hash("y",startPos,"time",0.2f,"islocal",true));
		iTween.MoveTo(firend,iTween.Hash("x",friendStartpos,"time",0.2f,"islocal",true));
	}




}
