using UnityEngine;

/// <summary>
/// 分享: 交给手机 (Android 的 currentActivity) 调起 QQ 微信 微博
/// </summary>
public class TSTShare
{
    public static readonly TSTShare instance = new TSTShare();

    // 文字分享到 QQ
    public void ShareTextToQQ(string Text)
    {
        CallActivity("ShareTextToQQ", Text);
    }

    // 图片分享到 QQ
    public void ShareImgToQQ(string ImgPath)
    {
        CallActivity("ShareImgToQQ", ImgPath);
    }

    // 文字分享到微信, Scene: 微信的分享场景 (调用方: 1 炫耀战绩, 2 邀请好友)
    public void ShareTextToWX(string Text, int Scene)
    {
        CallActivity("ShareTextToWX", Text, Scene);
    }

    // 文字加图片分享到微博
    public void ShareToWBWithImg(string Text, string ImgPath)
    {
        CallActivity("ShareToWBWithImg", Text, ImgPath);
    }

    void CallActivity(string Method, params object[] Args)
    {
        AndroidJavaClass UnityMainClaass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject pobj = UnityMainClaass.GetStatic<AndroidJavaObject>("currentActivity");
        pobj.Call(Method, Args);
    }
}
