/*
 * Reads emote definitions from a text resource fetched by URL through HK_U3D_DownLoadMannger and
 * parses them into ExpressionData entries kept on a lazily created singleton. The setUp methods
 * attach an ExpressionUnit to a GameObject using the entry that matches an enum number.
 * InitExpressinConfig has to run first, because FindData returns null for an unknown number.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpressionConfig 
{
    /**
     *  表情数据文件路径地址
     */
    public const string DataPath = "http://game.example/tst/Http_expression/ExpressionConfig_Fix.txt";
    /**
     *  表情序列图片路径
     */
    public const string  UnitDataPath = "http://game.example/tst/Http_expression/";
    /// <summary>
    /// Each frame URL is UnitDataPath + Name + "_" + a two-digit index + ".png".
    /// </summary>
    public const string  UnitNumberString = "_";
    public const string  UnitFileName = ".png";

    /**
     *  所有的表情
     */
    public List<ExpressionData> mDatas = new List<ExpressionData>();

    /**
     *  最大支持的表情数量
     */
    public int MaxExpressNumber;

    static private ExpressionConfig Self;

    static public ExpressionConfig Instance()
    {
        if (Self == null) Self = new ExpressionConfig();
        return Self;
    }

    /**
     *  初始化表情配置文件
     */
    static public void InitExpressinConfig()
    {
        string Filestr = HK_U3D_DownLoadMannger.GetStringRes(ExpressionConfig.DataPath);
        // An empty result gets one retry. If it is still empty, Split gives one empty record, the
        // loop stops at once and MaxExpressNumber becomes 0.
        if (Filestr == string.Empty)//没有配置文件: 再读一次, 仍没有就不加载表情
        {
            Filestr = HK_U3D_DownLoadMannger.GetStringRes(ExpressionConfig.DataPath);
        }
        
        //修复数据
        Filestr = Filestr.Replace("\"\"\"", "\"");
        // Removes quotes around parenthesised text, and the line above collapses tripled quotes to
        // one.
        Filestr = Filestr.Replace("\"(", "(");
        Filestr = Filestr.Replace(")\"", ")");
        Filestr = Filestr.Replace("\r\n", "\r");

        char[] Split = { '#' };
        // Records are separated by '#', not by line breaks.
        string[] lines = Filestr.Split(Split);

        char[] Split2 = { ',' };
        string[] words = { string.Empty, string.Empty, string.Empty };
        int i = 0;
        for (i = 0; i < lines.Length; i++)
        {
            // Parsing stops at the first empty record, such as the one after a trailing '#'.
            if (lines[i] == string.Empty)
            {
                break;
            }
            // The field layout is enum, name, frame count, one delay per frame and finally
            // ShowPic. For example, "3,Smile,2,0.1,0.2,2" gives enum 3 with two frames lasting 0.1
            // and 0.2 s and ShowPic 2.
            words = lines[i].Split(Split2);

            ExpressionData ne = new ExpressionData();
            ne.EnumNumber = int.Parse(words[0]);
            ne.Name = words[1];

            ne.PicNumber = int.Parse(words[2]);

            ne.ShowPic = int.Parse(words[words.Length-1]);


            for (int k = 0; k < ne.PicNumber;k++ )
            {
                string NumberString = string.Empty;
                // Frame numbers are padded to two digits, so k = 0 gives "01" and k = 9 gives
                // "10".
                if (k + 1 >= 10)
                {
                    NumberString = "" + (k + 1);
                }
                else
                {
                    NumberString = "0" + (k + 1);
                }
                string File = ExpressionConfig.UnitDataPath + ne.Name + ExpressionConfig.UnitNumberString+NumberString + ExpressionConfig.UnitFileName;
                float Time = float.Parse(words[2 + (k + 1)]);
                ne.AddPic(File, Time);
            }
            // Entries are appended and never cleared, so a second call duplicates them and
            // FindData returns the first match.
            ExpressionConfig.Instance().mDatas.Add(ne);
        }
        // i is the number of records parsed, meaning the index of the first empty record or
        // lines.Length.
        ExpressionConfig.Instance().MaxExpressNumber = i;
    }

    /// <summary>
    /// Linear search that returns the first entry with that enum, or null.
    /// </summary>
    public ExpressionData FindData(int Enum)
    {
        for (int i = 0; i < mDatas.Count; i++)
        {
            if (mDatas[i].EnumNumber == Enum)
            {
                return mDatas[i];
            }
        }
        return null;
    }

    static public ExpressionUnit setUpExpress_Static(GameObject Unit, int Enum)
    {
        if (Unit == null) return null;

        ExpressionUnit ExUint = Unit.GetComponent<ExpressionUnit>();
        // An existing ExpressionUnit is returned as it is, so Enum is ignored for objects already
        // set up.
        if (ExUint != null) return ExUint;

        ExUint = Unit.AddComponent<ExpressionUnit>();

        ExpressionData Data = ExpressionConfig.Instance().FindData(Enum);
        // The static variant shows only the ShowPic frame and does not animate.
        ExUint.InitExpressionUnit_static(Data.EnumNumber, Data.PlayTime.ToArray(), Data.FileUrl.ToArray(),Data.ShowPic);
        return ExUint;
    }

    static public ExpressionUnit setUpExpress(GameObject Unit, int Enum)
    {
        if (Unit == null) return null;

        ExpressionUnit ExUint = Unit.GetComponent<ExpressionUnit>();
        if (ExUint != null) return ExUint;

        ExUint = Unit.AddComponent<ExpressionUnit>();

        ExpressionData Data = ExpressionConfig.Instance().FindData(Enum);
        // The animated variant starts looping through its frames straight away.
        ExUint.InitExpressionUnit(Data.EnumNumber, Data.PlayTime.ToArray(), Data.FileUrl.ToArray());
        return ExUint;
    }
}
