/*
 * Runs the avatar picker panel. It shows a preview sprite and lets the player confirm a preset
 * avatar, or take a photo or pick one from the album through Message.Client. The result goes to
 * the profile sprite, found by going up to the parent and down
 * "backGround/PlayerInfo/TouxiangBox/Sprite". The preview sprite and the chosen name are static,
 * so the static SetShowAvatar and EndUpload reach the panel set up most recently; Start or
 * StartInst must have run first. Picks arrive through the PlayerAcatarDown event or the OnPhoto
 * message, and two 10-second cooldowns limit device and confirm clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyAcatarView : MonoBehaviour
{
    private GameObject Sure;
    private UISprite MyAcatar;
    private static UISprite tempAcatar;
    private GameObject PaiZaoButton;
    private GameObject XianCeButton;
    private GameObject Quit;
    /// <summary>
    /// Holds the name of the avatar to apply. It starts as the current profile sprite name and is
    /// replaced by event picks or by EndUpload.
    /// </summary>
    static string str = string.Empty;
    // Use this for initialization
    void Start()
    {
        Sure = transform.FindChild("Sure").gameObject;
        MyAcatar = gameObject.transform.parent.gameObject.transform.FindChild("backGround").gameObject.transform.FindChild("PlayerInfo").transform.FindChild("TouxiangBox").transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
        tempAcatar = transform.FindChild("acatar").gameObject.GetComponent<UISprite>();
        PaiZaoButton = transform.FindChild("PaiZhao").gameObject;
        XianCeButton = transform.FindChild("XianCe").gameObject;
        Quit = transform.FindChild("Quit").gameObject;
        UIEventListener.Get(Sure).onClick = this.SureClick;
        UIEventListener.Get(PaiZaoButton).onClick = this.PaiZhaoClick;
        UIEventListener.Get(XianCeButton).onClick = this.XiangCeClick;
        UIEventListener.Get(Quit).onClick = this.QuitClick;
        EventGame.Inst.AddEvent(EventName.PlayerAcatarDown, this.OnPlayerAcatarDown);
        Avatar.SetAvatar(tempAcatar.gameObject,Message.Client.Instance().SelfInfo.mAvatar);
        str = MyAcatar.spriteName;
        isDown = true;
        nowTime = 0;
    }
    /// <summary>
    /// Repeats Start's lookups and resets but adds no click or event handlers, so the panel can be
    /// refreshed each time it is reopened without registering them twice.
    /// </summary>
    public void StartInst()
    {
        Sure = transform.FindChild("Sure").gameObject;
        MyAcatar = gameObject.transform.parent.gameObject.transform.FindChild("backGround").gameObject.transform.FindChild("PlayerInfo").transform.FindChild("TouxiangBox").transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
        tempAcatar = transform.FindChild("acatar").gameObject.GetComponent<UISprite>();
        PaiZaoButton = transform.FindChild("PaiZhao").gameObject;
        XianCeButton = transform.FindChild("XianCe").gameObject;
        Quit = transform.FindChild("Quit").gameObject;
        Avatar.SetAvatar(tempAcatar.gameObject, Message.Client.Instance().SelfInfo.mAvatar);
        str = MyAcatar.spriteName;
        isDown = true;
        nowTime = 0;
    }
    void OnDestroy()
    {
        EventGame.Inst.RemoveEvent(EventName.PlayerAcatarDown, this.OnPlayerAcatarDown);
    }

    /// <summary>
    /// True when the camera or album may be opened. A camera or album click clears it, and a pick
    /// event or 10 seconds in Update set it again.
    /// </summary>
    bool isDown = true;
    float nowTime;
    // Update is called once per frame
    void Update()
    {
        if (!isDown)
        {
            nowTime += Time.deltaTime;
            if (nowTime >= 10)
            {
                isDown = true;
                nowTime = 0;
            }
        }
    }

    /// <summary>
    /// Only hides the panel; the event subscription stays until the object is destroyed.
    /// </summary>
    private void QuitClick(GameObject go)
    {
        gameObject.SetActive(false);

    }
    /// <summary>
    /// Confirm cooldown flag: after a confirm click it stays false for 10 seconds through
    /// SetIsSure, so further clicks in that time do nothing.
    /// </summary>
    bool isSure=true;
    private void SureClick(GameObject go)
    {
        if (isSure)
        {

            
            // If the preview sprite is enabled, str is applied directly: the profile changes,
            // MyInfoUpdate is raised, the profile sprite is updated and the parent UI is
            // destroyed. Otherwise the picked image is uploaded instead.
            if (tempAcatar.gameObject.GetComponent<UISprite>().enabled)
            {
                Message.Client.Instance().SelfInfo.ChangeAvatar(str);
                EventGame.Inst.DispatchEvent(EventName.MyInfoUpdate, null);
                Avatar.SetAvatar(MyAcatar.gameObject, str);
                Destroy(gameObject.transform.parent.gameObject);
            }
            else
            { 
                Message.Client.UploadeImage();
            }
            isSure = false;
            StartCoroutine(SetIsSure());
        }

    }

    IEnumerator SetIsSure()
    {
        yield return new WaitForSeconds(10);
        isSure = true;
    }

    private void PaiZhaoClick(GameObject go)
    {
        if (isDown)
        {
            isDown = false;
            Message.Client.OpenCarma();
        }
        else
        {
            TipsModel.Inst.TipAdd("请等待设备响应");
        }
    }

    private void XiangCeClick(GameObject go)
    {
        if (isDown)
        {
            isDown = false;
            Message.Client.OpenPhotoData();
        }
        else
        {
            TipsModel.Inst.TipAdd("请等待设备响应");
        }
    }
    /// <summary>
    /// obj[0] is the sprite name sent by the clicked avatar. Receiving it also ends any wait for
    /// the device, so the camera and album buttons work again.
    /// </summary>
    private void OnPlayerAcatarDown(object[] obj)
    {
        str = System.Convert.ToString(obj[0]);
        Avatar.SetAvatar(tempAcatar.gameObject, str);
        DebugView.Log(str);
        isDown = true;
        nowTime = 0;
    }
    public static void SetShowAvatar(string _name)
    {
        DebugView.Log(_name);
        Avatar.SetAvatar(tempAcatar.gameObject, _name);
    }

    // 拍照/相册 (Client.OpenCarma / OpenPhotoData) 后安卓插件的回调: UnitySendMessage("AcatarView", "OnPhoto", 图片路径)
    void OnPhoto(string _path)
    {
        // Stores the full path and its file name on the client for a later upload, then previews
        // the image from that path.
        Message.Client.Instance().AveterFilePath = _path;
        Message.Client.Instance().AveterFileName = System.IO.Path.GetFileName(_path);
        SetShowAvatar(_path);
    }

    public static void StartUpload(float _progress)
    {
    }

    public static void CloseInfo()
    {
        if (GameObject.Find("MyMessage") != null)
        {
            Destroy(GameObject.Find("MyMessage").gameObject);
        }
    }
    /// <summary>
    /// Applies an uploaded avatar name the same way as a confirmed preset. It finds the profile
    /// sprite from the object named "AcatarView" and then closes "MyMessage"; both objects must
    /// exist when this is called.
    /// </summary>
    public static void EndUpload(string _name)
    {
        str = _name;
        Message.Client.Instance().SelfInfo.ChangeAvatar(str);
        EventGame.Inst.DispatchEvent(EventName.MyInfoUpdate, null);
        Avatar.SetAvatar(GameObject.Find("AcatarView").gameObject.transform.parent.gameObject.transform.FindChild("backGround").gameObject.transform.FindChild("PlayerInfo").transform.FindChild("TouxiangBox").transform.FindChild("Sprite").gameObject, str);
        Destroy(GameObject.Find("MyMessage").gameObject);
    }

}
