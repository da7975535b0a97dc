/*
 * Submits a text verification code as soon as a complete one is in the attached UIInput. When the
 * input's length equals Message.Client.Textbit and its value changed, Update reads the phone
 * number from the register or forgot-password form, checks it with PhoneRegex and calls
 * SetTextCode. TextUpdateEvent can also write a code into the input, and that value is then
 * submitted through the same Update path.
 */
using UnityEngine;

public class EventAnswer : MonoBehaviour {
	
	public	TextType	Type;
	string TextVaule;
	string OldString;
	// Use this for initialization
	void Start () {
		EventGame.Inst.AddEvent(EventName.TextUpdateEvent,OnchatUPText);
	}
	
	/// <summary>
	/// Removes the listener added in Start, so the event stops calling into a destroyed input.
	/// </summary>
	void OnDestroy()
	{
		EventGame.Inst.RemoveEvent(EventName.TextUpdateEvent,OnchatUPText);
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<UIInput>().value.Length ==Message.Client.Textbit)//默认验证码验证比数
		{
			if(OldString !=GetComponent<UIInput>().value)
			{
				// Recorded before the phone check, so an invalid phone blocks resubmitting this
				// same code until the input changes.
				OldString=GetComponent<UIInput>().value;
			
			switch (Type )
			{
				case	TextType.OnRegister	:
				{
					GameObject gshow = GameObject.Find("registerUI");
					if(gshow)
					{
						GameObject ui_pattern = gshow.transform.FindChild("pattern").gameObject;
			
						// Register page 2 holds the phone number in InputAcc.
						GameObject showobj = ui_pattern.transform.FindChild("register_"+2).gameObject;
						GameObject Tshow = showobj.transform.FindChild("InputAcc").gameObject;
						UIInput	 Temp = Tshow.GetComponent<UIInput>();
						
						string MobilePhone = Temp.value;
						if(!CommonSupport.PhoneRegex.IsMobilePhone(MobilePhone))
						{
							return ;
						}
						
						Message.Client.SetTextCode((GetComponent<UIInput>().value),MobilePhone);
						
					}
				}
				break;
				
				case	TextType.OnForgetPassword:
				{
					GameObject gsh = GameObject.Find("ForGet_") ;
					if(!gsh)
					{
						NGUIDebug.Log("没有相关控件 请检查") ;
						return ;
					}
					GameObject LoginPage = gsh.transform.FindChild("forget_password").gameObject;
					GameObject LoginPageFrame = LoginPage.transform.FindChild("forget_password_frame").gameObject;
					UIInput	 ManAcc = LoginPageFrame.transform.FindChild("User_Name").gameObject.GetComponent<UIInput>();
					string MobilePhone = ManAcc.value;
					if(!CommonSupport.PhoneRegex.IsMobilePhone(MobilePhone))
						{
							return ;
						}
					Message.Client.SetTextCode((GetComponent<UIInput>().value),MobilePhone);
				}
				break;
			}
			}
		}
	}
	
	void OnchatUPText(object[] T)
	{
		// The first event argument is converted to text and replaces the input value.
		string Strval = System.Convert.ToString(T[0]);
		GetComponent<UIInput>().value =Strval;
	}
}
