/*
 * Runs a share panel with QQ, WeiXin and XinLang buttons. QQ and XinLang move the panel
 * off-screen, capture a screenshot to Picture.png, wait 1 s, move the panel back, and share the
 * file from persistentDataPath; XinLang also sends text. WeiXin shares text only. Share texts
 * include the static contentMoney. One isDown gate blocks any share for 5 s and shows a waiting
 * tip on extra presses. OpenShare toggles the panel under the Camera object.
 */
using UnityEngine;
using System.Collections;

public class ShareView : MonoBehaviour
{
    GameObject mQuit;
    GameObject mQQ;
    GameObject mWeiXin;
    GameObject mXinLang;
    
    /// <summary>
    /// Static file name of the last capture, read by the coroutines to build the full path.
    /// </summary>
    public static string path;
    public static string contentMoney;
    /// <summary>
    /// Shared by all three share buttons; SetIsDown re-enables them 5 s after a share.
    /// </summary>
    bool isDown = true;

    string content = string.Empty;


    // Use this for initialization
    void Start ()
    {
        mQuit   = transform.FindChild("Quit").gameObject;
        mQQ     = transform.FindChild("QQ").gameObject;
        mWeiXin = transform.FindChild("WeiXin").gameObject;
        mXinLang = transform.FindChild("XinLang").gameObject;

        UIEventListener.Get(mQuit).onClick   = OnQuitClick;
        UIEventListener.Get(mQQ).onClick     = OnQQClick;
        UIEventListener.Get(mWeiXin).onClick = OnWeiXinClick;
        UIEventListener.Get(mXinLang).onClick = OnXinLangClick;
    }

    void OnXinLangClick(GameObject go)
    {
        if (isDown)
        {
            isDown = false;
            // The panel is parked off-screen before the capture so it does not appear in the
            // screenshot.
            this.gameObject.transform.localPosition = new Vector3(10000, 0, 0);
            string path = string.Empty;

            path = "Picture.png";
               
            // A relative file name; the coroutine expects the image under
            // Application.persistentDataPath.
            Application.CaptureScreenshot(path);
            ShareView.path = path;

            StartCoroutine(OnXinLangClickTime());
            StartCoroutine(SetIsDown());
        }
        else
        {
            TipsModel.Inst.TipAdd("正在跳转，请稍等！！");
        }
    }

    IEnumerator OnXinLangClickTime()
    {
        // The 1 s wait gives the end-of-frame capture time to write the file before the panel
        // returns and the image is shared.
        yield return new WaitForSeconds(1);
        this.gameObject.transform.localPosition = Vector3.zero;
        content = "我正在进行贰柒拾游戏，赢得了" + contentMoney + "，好玩、刺激，你们也来试试吧！http://game.example/android/game.apk";
        DebugView.Log(Application.persistentDataPath+"/"+path);
        TSTShare.instance.ShareToWBWithImg(content, Application.persistentDataPath + "/" + path);
    }

    void OnWeiXinClick(GameObject go)
    {
        if (isDown)
        {
            isDown = false;
            // Text-only share; no screenshot is taken, so the panel stays in place.
            content = "我正在进行贰柒拾游戏，赢得了" + contentMoney + "，好玩、刺激，你们也来试试吧！http://gm.example/download/index.html";
            
            DebugView.Log("调用 OnWeiXinClick");
            TSTShare.instance.ShareTextToWX(content, 1);
            
            StartCoroutine(SetIsDown());
        }
        else
        {
            TipsModel.Inst.TipAdd("正在跳转，请稍等！！");
        }
    }

    void OnQQClick(GameObject go)
    {
        if (isDown)
        {
            isDown = false;
            // Same capture sequence as the XinLang button, followed by an image-only share.
            this.gameObject.transform.localPosition = new Vector3(10000, 0, 0);
            string path = string.Empty;

            path = "Picture.png";
            
            Application.CaptureScreenshot(path);
            ShareView.path = path;
            
            StartCoroutine(OnQQClickTime());
            StartCoroutine(SetIsDown());
        }
        else
        {
            TipsModel.Inst.TipAdd("正在跳转，请稍等！！");
        }
    }

    IEnumerator OnQQClickTime()
    {
        // Waits for the capture, brings the panel back and shares the saved image file.
        yield return new WaitForSeconds(1);
        this.gameObject.transform.localPosition = Vector3.zero;
        isDown = false;
        DebugView.Log("调用 OnQQClick");
        TSTShare.instance.ShareImgToQQ(Application.persistentDataPath + "/" + path);
    }

    IEnumerator SetIsDown()
    {
        // Five seconds after a share starts, any share button works again.
        yield return new WaitForSeconds(5);
        isDown = true;
    }

    void OnQuitClick(GameObject go)
    {
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update ()
    {
	
	}

    public static void OpenShare()
    {
        // Toggle: a second call while the panel exists destroys it. Without a Camera object,
        // nothing opens.
        GameObject Camera = GameObject.Find("Camera");
        GameObject ui     = GameObject.Find("RootofALLUI");
        GameObject obj = GameObject.Find("ShareView");
        if (obj != null)
        {
            Destroy(obj);
            return;
        }

        if (!Camera)
            return;

        GameObject go = STTTools.NewResObj("UI/", "ShareView");
        go.name = "ShareView";
        go.transform.parent = Camera.transform;
        go.transform.localScale = Vector3.one;

        go.transform.localPosition = Vector3.zero;
    }
}
