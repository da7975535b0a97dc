using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多线程加载器 加载器
/// </summary>

public class HK_U3D_Downloader : MonoBehaviour
{
    public HK_U3D_Downloader() 
    {
    }
    /// <summary>
    /// 从指定网址进行下载文件
    /// </summary>
    /// <param name="Behavior">下载后需要运的方法</param>
    /// <param name="HostObj"></param>
    /// <param name="Url"></param>
    public void DownloadForInterNet(Behavior_Download Behavior,GameObject HostObj,string Url)
    {
        // The coroutine runs on this component, so it stops if the component's GameObject is
        // disabled or destroyed before the download ends.
        StartCoroutine(DownloadResForInterNet(Behavior, HostObj, Url));

    }
    /// <summary>
    /// 也是外部调用函数，从Unity本地进行本地文件下载
    /// </summary>
    /// <param name="Behavior"></param>
    /// <param name="HostObj"></param>
    /// <param name="Path"></param>
    /// <param name="FileName"></param>
    public void DownloadForLocal(Behavior_Download Behavior, GameObject HostObj,string Path,string FileName,HK_GameData DataUnit)
    {
       

        _DownloadResForLocal(Behavior, HostObj, Path, FileName,DataUnit);
    }
    /// <summary>
    /// 列队请求下载服务器数据
    /// </summary>
    /// <param name="Behavior">c</param>
    /// <param name="DisObj"></param>
    /// <param name="URL"></param>
    /// <returns></returns>
    private IEnumerator DownloadResForInterNet(Behavior_Download Behavior, GameObject DisObj, string URL)
    {
           
        WWW File = new WWW(URL);
        HK_GameData NewData = new HK_GameData();
        NewData.mDataUrl = URL;
        // NOACT and ADDAVATAR_TEXTURE mark the entry as DATA_PIC, and the three text behaviors
        // mark it as DATA_FILE. Any other value, such as ADDPIC_NGUI, leaves mType at the enum's
        // default.
        if(Behavior == Behavior_Download.NOACT || Behavior == Behavior_Download.ADDAVATAR_TEXTURE)
        {
            NewData.mType = HK_GameDataType.DATA_PIC;
        }
        if(Behavior == Behavior_Download.ADDTEXT_NGUI_INFO || Behavior == Behavior_Download.ADDTEXT_NGUI_TITLE ||Behavior == Behavior_Download.ADDTEXT_NGUI_TITLE_SIMPLE )
        {
            NewData.mType = HK_GameDataType.DATA_FILE;
        }
        
        // Hashed before the wait, with only its URL set, so CanWarehousing reports false and
        // DownloadRes sends repeat requests for this URL to the network.
        HK_U3D_DownLoadMannger.HashData(NewData, URL);

        yield return File;//下载进度控制器 Not Need for CS
        if (File.error != null)
        {
            Debug.LogError(File.error);
            HK_U3D_DownLoadMannger.HashRemoveData(URL);//下载失败: 不存盘不记录, 下次重新下载
            yield break;
        }
        // Returns whatever entry is hashed for the URL now, which can be a newer one if the same
        // URL was requested during the wait. The next HashData puts NewData back.
        HK_GameData Data = HK_U3D_DownLoadMannger.FindHashDataByUrl(URL);
        if (Data != null)
        {
            Data.DownForInterNetloadAccess(File);
        }
        else
        {
            Debug.LogError("Error Data Not In Hash");
        }

        HK_U3D_DownLoadMannger.HashData(NewData, URL);
        // Appends the record only when the entry's local path is set, which
        // DownForInterNetloadAccess did just above.
        HK_U3D_DownLoadMannger.Instance().WriteDBline(Data);
      
             // NOACT downloads only fill the cache and apply nothing to the UI.
             if(Behavior!=Behavior_Download.NOACT)
            SetUpRes(Behavior, DisObj, File);//进行下载文件归属工作
    }

    /// <summary>
    /// 在任意时间任意地点使用的 读图工具
    /// </summary>
    /// <param name="FileName"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public Texture2D GetLocalPicFile(string FileName, int width, int height)
    {
        // Returns null when the file does not exist. Texture2D.LoadImage resizes the texture to
        // the image's own size, so width and height are only the starting size.
        string LocalName =FileName;
        FileInfo LocalFile = new FileInfo(LocalName);
        if(!LocalFile.Exists)
        {
            return null;
            
        }
        Stream ms;
        //下载文件到内存
        ms = LocalFile.OpenRead();
        byte[] buffer = new byte[LocalFile.Length];
        ms.Read(buffer, 0, (int)LocalFile.Length);
        //设置文件 
        Texture2D mMaskTexture = new Texture2D(width, height);
        mMaskTexture.LoadImage(buffer);//文件写入到图片
        ms.Close();
        ms.Dispose();
        return mMaskTexture;
    } 

   /// <summary>
   /// Joins the lines with no separator: a file holding "a" and "b" on two lines returns "ab". A
   /// missing file returns string.Empty.
   /// </summary>
   public static string GetLocalTextFile(string FileName)
    {
        StreamReader SRtexter = null;
        List<string> Lines = new List<string>();
        string AllString = string.Empty;
        try
        {
            SRtexter = File.OpenText(FileName);
        }
        catch (IOException)
        {
            return string.Empty;//没找到这个文件
            
        }
        string Line;
        while((Line= SRtexter.ReadLine())!=null)
        {
            Lines.Add(Line);
            AllString += Line;
        }
        SRtexter.Close();
        SRtexter.Dispose();

        return AllString;
        
    }

    private void _DownloadResForLocal(Behavior_Download Behavior, GameObject DisObj,string Path,string FileName,HK_GameData DataUint)
    {
        // NOACT and ADDPIC_NGUI load the file as a plain image, ADDAVATAR_TEXTURE goes through
        // SetUPMaskImage, and the three text behaviors load it as text. Any other value does
        // nothing.
        if (Behavior == Behavior_Download.NOACT || Behavior == Behavior_Download.ADDPIC_NGUI)
        {
            SetUpImage(DisObj,FileName);
        }
        else if(Behavior==Behavior_Download.ADDAVATAR_TEXTURE)
        {
            SetUPMaskImage(DisObj, FileName);
        }
        else if (Behavior == Behavior_Download.ADDTEXT_NGUI_INFO || Behavior == Behavior_Download.ADDTEXT_NGUI_TITLE||Behavior== Behavior_Download.ADDTEXT_NGUI_TITLE_SIMPLE)
        {
            SetUpText(Behavior,DisObj,FileName);
        }
    }

    private void SetUpImage(GameObject DisObj ,string FileName)//设置File下载的的物体及图像
    {
        string LocalName = FileName;
        FileInfo LocalFile = new FileInfo(LocalName);
        if (!LocalFile.Exists)
        {
            return;
        }
        Stream ms;
        //下载文件到内存
        ms = LocalFile.OpenRead();
        byte[] buffer = new byte[LocalFile.Length];
        ms.Read(buffer, 0, (int)LocalFile.Length);
        //设置文件 
        UITexture TargetTextuer = DisObj.GetComponent<UITexture>();
        if (TargetTextuer)
        {
            Texture2D mMaskTexture = new Texture2D(TargetTextuer.width, TargetTextuer.height);
            mMaskTexture.LoadImage(buffer);//文件写入到图片
            mMaskTexture.mipMapBias = -10;
            TargetTextuer.mainTexture = mMaskTexture;
        }

        ms.Close();
        ms.Dispose();
    }


    private void SetUpText(Behavior_Download Behavior, GameObject DisObj, string FileName)
    {
        StreamReader SRtexter = null;
        List<string> Lines = new List<string>();
        string AllString = string.Empty;
        try
        {
            SRtexter = File.OpenText(FileName);
        }
        catch (IOException)
        {
            return ;//没找到这个文件
           
        }
        string Line;
        while ((Line = SRtexter.ReadLine()) != null)
        {
            Lines.Add(Line);
            // Inserts a newline before every line after the first, so lines "a" and "b" become
            // "a\nb". ReadLine strips both "\r\n" and "\n", so either ending comes out as "\n".
            AllString += (Lines.Count > 1 ? "\n" : "") + Line;//保留换行
        }
        //销毁流
        SRtexter.Close();
        SRtexter.Dispose();


        // The ADDPIC_NGUI case does nothing. The three text cases set the UILabel text in the same
        // way.
        switch (Behavior)
        {
            case Behavior_Download.ADDPIC_NGUI:
                break;
            case Behavior_Download.ADDTEXT_NGUI_INFO:
               
                UILabel TargetFlag = DisObj.GetComponent<UILabel>();
                if (TargetFlag)
                {
                    TargetFlag.text  = AllString;
                }
                break;
            case Behavior_Download.ADDTEXT_NGUI_TITLE_SIMPLE:
                UILabel TargetFlags = DisObj.GetComponent<UILabel>();
                if (TargetFlags)
                {
                    TargetFlags.text = AllString;
                }
                    break;
            case Behavior_Download.ADDTEXT_NGUI_TITLE:
                   UILabel TargetFlag1 = DisObj.GetComponent<UILabel>();
                    if (TargetFlag1)
                    {
                        TargetFlag1.text = AllString;
                    }
                    break;
        }
    }


    public static string ReadLine(string Text, int Line)
    {
        /// Split/替换工作
        string AllText = Text;
        AllText = AllText.Replace("\"\"\"", "\"");
        AllText = AllText.Replace("\"(", "(");
        AllText = AllText.Replace(")\"", ")");
        AllText = AllText.Replace("\r\n", "\r");
        string[] LineAll = AllText.Split('\r');

        string LineText = LineAll[Line - 1];
        int Lines = 1;

        return LineAll[Line - 1];
    }
    public static string ReadLineAfter(string Text, int Line)
    {

        ///未定义函数不可用

        return string.Empty;
    }
    /// <summary>
    /// Same steps as SetUpImage, but static, and it does nothing when the file is missing.
    /// </summary>
    public static void SetUPMaskImage(GameObject HostObect, string filePath)	// This is SynchReceive Use
    {
        string LocalName = filePath;
        FileInfo LocalFile = new FileInfo(LocalName);
        if (!LocalFile.Exists)
        {
            return;
        }
        Stream ms;
        //下载文件到内存
        ms = LocalFile.OpenRead();
        byte[] buffer = new byte[LocalFile.Length];
        ms.Read(buffer, 0, (int)LocalFile.Length);
        //设置文件 
        UITexture TargetTextuer = HostObect.GetComponent<UITexture>();
        if (TargetTextuer)
        {
            Texture2D mMaskTexture = new Texture2D(TargetTextuer.width, TargetTextuer.height);
            mMaskTexture.LoadImage(buffer);//文件写入到图片
            mMaskTexture.mipMapBias = -10;
            TargetTextuer.mainTexture = mMaskTexture;
        }

        ms.Close();
        ms.Dispose();
    }

    public static void SetUPMaskImage(GameObject HostObect, Texture2D Texture_)	// This is SynchReceive Use
    {
        UITexture TargetTextuer = HostObect.GetComponent<UITexture>();
        if (TargetTextuer)
        {
            TargetTextuer.mainTexture = Texture_;
        }
    }
    public static void SetUpRes(Behavior_Download Behavior, GameObject HostObject, WWW Res)//设置File下载的的物体及图像
    {
        if (HostObject == null) return;
        switch (Behavior)
        {
            case Behavior_Download.ADDPIC_NGUI:
                UITexture TargetTextuer = HostObject.GetComponent<UITexture>();
                if (TargetTextuer)
                {
                    TargetTextuer.mainTexture = Res.texture;
                }
                break;
            case Behavior_Download.ADDTEXT_NGUI_INFO:
                UILabel TargetFlag = HostObject.GetComponent<UILabel>();
                if (TargetFlag)
                {
                    TargetFlag.text  = Res.text;
                }
                break;
            case Behavior_Download.ADDTEXT_NGUI_TITLE_SIMPLE:
                UILabel TargetFlagS = HostObject.GetComponent<UILabel>();
                if (TargetFlagS)
                {
                    TargetFlagS.text = Res.text;
                }
                break;
            case Behavior_Download.ADDTEXT_NGUI_TITLE:
                UILabel TargetFlag1 = HostObject.GetComponent<UILabel>();
                if (TargetFlag1)
                {
                    TargetFlag1.text = Res.text;
                }
                break;
            case Behavior_Download.ADDAVATAR_TEXTURE:
                SetUPMaskImage(HostObject,Res.texture);
                break;
        }
    }
}
