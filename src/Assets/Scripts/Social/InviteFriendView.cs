/*
 * Runs the friend-invite panel. The SMS button asks the client for the phone's contacts. The
 * contacts return as a string to OnContactStr on the object named InviteFriendView, are parsed,
 * and go through SetSMSAll into the SMSInviteView under the SMSView child. The QQ and WeiXin
 * buttons share fixed invite texts and share one isDown gate that blocks repeats for 2 s.
 * OpenInviteFriend toggles the panel: it destroys an open one or loads a new one under the Camera
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InviteFriendView : MonoBehaviour
{
    GameObject mSMSInviteButton;
    GameObject mSMSInviteView;
    GameObject QuitButton;

    GameObject mQQButton;
    GameObject mWeiXinButton;

    /// <summary>
    /// Click gate shared by the QQ and WeiXin buttons: false from a share until SetIsDown resets it
    /// 2 s later.
    /// </summary>
    bool isDown = true;

	// Use this for initialization
	void Start ()
    {
        mSMSInviteButton = transform.FindChild("SMS").gameObject;
        mSMSInviteView   = transform.FindChild("SMSView").gameObject;
        QuitButton       = transform.FindChild("Quit").gameObject;

        mQQButton = transform.FindChild("QQ").gameObject;
        mWeiXinButton = transform.FindChild("WeiXin").gameObject;

        UIEventListener.Get(mSMSInviteButton).onClick = OnSMSInviteClick;
        UIEventListener.Get(mQQButton).onClick = OnQQInviteClick;
        UIEventListener.Get(mWeiXinButton).onClick = OnWeiXinInviteClick;

        UIEventListener.Get(QuitButton).onClick = OnQuitClick;

        // SMSView is hidden by parking it far off-screen, not by deactivating it.
        // SMSInviteView.SetView moves it back to the origin, and its Quit button parks it again.
        mSMSInviteView.transform.localPosition = new Vector3(10000, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Destroys the whole panel, SMSView included.
    /// </summary>
    void OnQuitClick(GameObject go)
    {
        Destroy(this.gameObject);
    }

    void OnSMSInviteClick(GameObject go)
    {
        DebugView.Log("调用 OnSMSInviteClick");
        // The contact list does not come back here; it arrives later through OnContactStr.
        Message.Client.AskContactList();
    }

    void OnQQInviteClick(GameObject go)
    {
        // Presses within 2 s of a previous share are ignored.
        if (!isDown)
        {
            return;
        }

        DebugView.Log("调用 OnQQInviteClick");
        TSTShare.instance.ShareTextToQQ("贰柒拾，好玩、刺激，乐山人永恒的经典，快来一起玩吧！http://game.example/android/game.apk");
        isDown = false;
        StartCoroutine(SetIsDown());
    }

    void OnWeiXinInviteClick(GameObject go)
    {
        if (!isDown)
        {
            return;
        }

        DebugView.Log("调用 OnWeiXinInviteClick");

        DebugView.Log("贰柒拾，好玩、刺激，乐山人永恒的经典，快来一起玩吧！http://game.example/android/game.apk");
       TSTShare.instance.ShareTextToWX("贰柒拾，好玩、刺激，乐山人永恒的经典，快来一起玩吧！http://gm.example/download/index.html", 2);
        isDown = false;
        StartCoroutine(SetIsDown());
    }

    private IEnumerator SetIsDown()
    {
        // Re-enables both share buttons after 2 s.
        yield return new WaitForSeconds(2);
        isDown = true;
    }

    /// <summary>
    /// 获取手机联系人信息回调
    /// </summary>
    /// <param name="_sms"></param>
    public static void SetSMSAll(List<string[]> _sms)
    {
        // Static so the contact callback path can call it. It finds the view by name, so the panel
        // must still be open under the name InviteFriendView.
        DebugView.Log("返回所有的电话号码");
        if (_sms.Count > 0)
        {
            DebugView.Log(_sms[0][0]);
        }

        GameObject mSMSInviteView = GameObject.Find("InviteFriendView").transform.FindChild("SMSView").gameObject;
        mSMSInviteView.GetComponent<SMSInviteView>().SetInfo(_sms);
    }

    // 手机联系人 (Client.AskContactList) 后安卓插件的回调: UnitySendMessage("InviteFriendView", "OnContactStr", "名字,号码;名字,号码")
    void OnContactStr(string _str)
    {
        // Splits "name,number" pairs on ';' and drops empty entries: "A,1;B,2;" gives
        // [["A","1"],["B","2"]]. SMSInviteView reads index 0 as the name and index 1 as the phone.
        List<string[]> sms = new List<string[]>();
        foreach (string contact in _str.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            sms.Add(contact.Split(','));
        }
        SetSMSAll(sms);
    }

    public static void OpenInviteFriend()
    {
        // Toggle: a second call while the panel exists destroys it. Without a Camera object,
        // nothing opens.
        GameObject Camera = GameObject.Find("Camera");
        GameObject ui = GameObject.Find("RootofALLUI");
        GameObject obj = GameObject.Find("InviteFriendView");
        if (obj != null)
        {
            Destroy(obj);
            return;
        }

        if (!Camera)
            return;

        GameObject go = STTTools.NewResObj("UI/", "InviteFriendView");
        // The name is set because SetSMSAll and the contact callback locate this object by the
        // name InviteFriendView.
        go.name = "InviteFriendView";
        go.transform.parent = Camera.transform;
        go.transform.localScale = Vector3.one;

        go.transform.localPosition = Vector3.zero;

    }
}
