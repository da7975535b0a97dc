/*
 * Holds one emote's parsed definition. AddPic fills FileUrl and PlayTime together, so index i in
 * both lists refers to the same frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpressionData
{
    /**
     *  表情枚举
     */
    public int EnumNumber;

    /**
     *  名字, 图片路径的名称
     */
    public string Name;

    /**
     *  有多少张图片
     */
    public int PicNumber;

    /**
     *  表情动画最后定格在哪一帧
     */
    public int ShowPic;

    /**
     *  路径必须是数串
     *  例如 Voice_1_01.png ......
     */
    public List<string> FileUrl = new List<string>();

    /// <summary>
    /// PlayTime[i] is how long frame FileUrl[i] stays on screen, in seconds.
    /// </summary>
    public List<float> PlayTime = new List<float>();

    public void AddPic(string Url, float DlayPlayTime)
    {
        FileUrl.Add(Url);
        PlayTime.Add(DlayPlayTime);
    }


}
