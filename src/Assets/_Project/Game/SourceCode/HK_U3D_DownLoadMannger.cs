/*
 * Keeps a URL-keyed cache of downloaded files plus a record of them on disk. Init reads the record
 * file from persistentDataPath, one "url,localPath,type" line per entry, into mData. It then puts
 * each entry into the static hashtable and attaches an HK_U3D_Downloader to the GameObject named
 * RootofALLUI. DownloadRes either loads a recorded entry from its local file or starts a network
 * download, which writes the file and appends a record line when it completes. Downloads add
 * entries to the hashtable only, not to mData, so SaveDBFile rewrites just the entries read at
 * Init.
 */
using System.Collections;
using System;
using System.IO;

using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 多线程加载器 加载管理器
/// </summary>


public class HK_U3D_DownLoadMannger
{
    public const string PathErrorString = "Error,Path Empty";
    public const string HK_U3D_DownLoadManngerExcelName = "HK_U3D_ResFile";
    public const string U3D_OBJECT_ROOT_Name = "RootofALLUI";//游戏最大物体控制v  自动加载根部
    public string ProgramPath;//程序目录
    public HK_U3D_Downloader DownloaderCom;//用于插载HK_U3D_Download
    public List<HK_GameData> mData = new List<HK_GameData>();//Set Unit From Data to Unit Info

    static HK_U3D_DownLoadMannger Self;

    /// <summary>
    /// Maps a URL string to its HK_GameData. It is static and separate from the singleton's mData
    /// list.
    /// </summary>
    static Hashtable DataHash = new Hashtable();
    //全局静态 HASH 用以记录 Data
    public static HK_U3D_DownLoadMannger Instance()
    {
        if (Self == null)
        { 
            Self = new HK_U3D_DownLoadMannger();
        }
        return Self;
    }

    /// <summary>
    /// 查找名称为 Url的本地信息单元
    /// </summary>
    /// <param name="Url"></param>
    /// <returns></returns>
    public static HK_GameData FindHashDataByUrl(string Url)
    {
        if (DataHash.Contains(Url))
        {
            return (HK_GameData)DataHash[Url];
        }
        return null;
    }

    /// <summary>
    /// Removing the key first lets a second call for the same URL replace the entry; Hashtable.Add
    /// alone would throw on the duplicate key.
    /// </summary>
    public static void HashData(HK_GameData obj, string Url)
    {
        if (DataHash.Contains(Url))
        {
            DataHash.Remove(Url);
        }
        DataHash.Add(Url, obj);
    }

    public static void HashRemoveData(string Url)
    {
        if (DataHash.Contains(Url))
        {
            DataHash.Remove(Url);
        }
    }

    public void Init()
    {
        ProgramPath = Application.persistentDataPath;
        ReadDBFile(ProgramPath, HK_U3D_DownLoadManngerExcelName);
        CreatHashTable();
        MountDownloader();
    }

    public static bool UrlHaveLocalHash(string Url)
    {
        HK_GameData Data = FindHashDataByUrl(Url);
        if (Data != null) { return true; }
        return false;
    }
    /// <summary>
    /// Looks for the MD5-named file directly under ProgramPath, not at mDataLocalPath. ProgramPath
    /// is set only by Init; before that it is null, and the checked path becomes "/" plus the name.
    /// </summary>
    public static bool UrlHaveLocalData(string Url)
    {
        HK_GameData Data = FindHashDataByUrl(Url);
        if (Data != null)
        {
            string TestName = Data.GetFileName();
            FileInfo LocalFile = new FileInfo(Instance().ProgramPath + "/" + TestName);
            if(!LocalFile.Exists)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Assumes the URL is in the hashtable. With no entry, Data is null and the next line throws,
    /// so check UrlHaveLocalHash first. GetStringRes below has the same precondition.
    /// </summary>
    public static Texture2D Get2DTextureRes(string Url, int width, int height)
    {
        HK_GameData Data = FindHashDataByUrl(Url);
       return Instance().MountDownloader().GetLocalPicFile(Data.mDataLocalPath,width,height);
         
    }

    public static string GetStringRes(string Url)
    {
        HK_GameData Data = FindHashDataByUrl(Url);
        return HK_U3D_Downloader.GetLocalTextFile(Data.mDataLocalPath);//Set Text 
    }

    /// <summary>
    /// A download in progress re-hashes the URL with a new entry, so a repeat request for the same
    /// URL during the wait replaces the pending entry and starts a second download.
    /// </summary>
    public static void DownloadRes(Behavior_Download Behavior, GameObject UsingObject,string Url)
    {
        HK_GameData Data = FindHashDataByUrl(Url);
        if (Data != null && Data.CanWarehousing())//还在下载中的单元没有本地文件, 也从网上下载
            Data.LoadRes(Behavior, UsingObject, Url, Instance().MountDownloader());//load Res Use Unit Data
        else
            Instance().MountDownloader().DownloadForInterNet(Behavior, UsingObject, Url);//load_Internet
    }

    public static WWW CreatWWW(string Url)
    {
        return new WWW(Url);
    }
    public  static void ReAddLocalFile(WWW File, string Url)
    {
        HK_GameData TargetData = FindHashDataByUrl(Url);
        if (TargetData != null)
        {
            TargetData.DownForInterNetloadAccess(File);
        }
    }

    /// <summary>
    /// Builds a fresh entry for the WWW's URL and hashes it, so the lookup inside the if returns
    /// that same entry. When the request finished without error, DownForInterNetloadAccess writes
    /// the file and sets the local path, and then the record line is appended. Otherwise the entry
    /// stays hashed with only its URL, and DownloadRes treats it as not yet stored.
    /// </summary>
    public static void SetUPRes(WWW File)
    {
        HK_GameData tmpData = new HK_GameData();
        tmpData.mDataUrl = File.url;
        tmpData.mType = HK_GameDataType.DATA_PIC;
        HK_U3D_DownLoadMannger.HashData(tmpData, File.url);
      
        if (File.isDone && File.error == null)
        {
             HK_GameData TargetData = FindHashDataByUrl(File.url);
             if (TargetData != null)
             {
                 TargetData.DownForInterNetloadAccess(File);
             }
             else
             {
                 Debug.LogError("Error Data Not In Hash");
             }
       
            HK_U3D_DownLoadMannger.HashData(tmpData, File.url);
            HK_U3D_DownLoadMannger.Instance().WriteDBline(TargetData);
        }
    }
    /// <summary>
    /// The first call needs a GameObject named RootofALLUI in the scene, because GameObject.Find
    /// returns null without one. Later calls return the cached component.
    /// </summary>
    private HK_U3D_Downloader MountDownloader()//插载器
    {
        if (DownloaderCom != null)
        {
            return DownloaderCom;
        }
        GameObject Root = GameObject.Find(U3D_OBJECT_ROOT_Name);
        DownloaderCom = Root.AddComponent<HK_U3D_Downloader>();
        return DownloaderCom;
    }

    private void CreatHashTable()
    {
        if (mData == null || mData.Count == 0) return;
        for(int i  = 0; i < mData.Count;i++)
        {
            HashData(mData[i], mData[i].mDataUrl);
        }
    }
    /// <summary>
    /// A line that does not split into exactly three fields is skipped, which includes a URL that
    /// itself contains a comma. If the type name fails to parse, Enum.TryParse leaves mType at the
    /// enum's default.
    /// </summary>
    private void ReadLine(string LineInfo)
    {
       string[] Line = LineInfo.Split(',');
        if (Line.Length == 3)
        {
            string Url = Line[0];
            string LocalPath = Line[1];
            HK_GameData Data = new HK_GameData();
            Data.mDataUrl = Url;
            Data.mDataLocalPath = LocalPath;
            Enum.TryParse(Line[2], out Data.mType);
            mData.Add(Data);
        }
    }
    public static void SaveDBFile()
    {
        List<HK_GameData> Datas = Instance().mData;
        for ( int i = 0; i < Datas.Count;i++ )
        {
            Instance().WriteDBline(Datas[i]);
        }
    }
    /// <summary>
    /// Builds a line such as "url,path,DATA_PIC" and appends it only when that exact text is not
    /// already in the file. The whole record file is read on every call, so the cost grows with the
    /// number of records.
    /// </summary>
    public void WriteDBline(HK_GameData Data)
    {
        if (Data.CanWarehousing())
        {
            string Line = Data.mDataUrl + "," + Data.mDataLocalPath + ","+ Data.mType;
            string DBFile = ProgramPath + "//" + HK_U3D_DownLoadManngerExcelName;
            if (!File.Exists(DBFile) || Array.IndexOf(File.ReadAllLines(DBFile), Line) < 0)//已记录的不再追加
                WriteDBFileLine(ProgramPath, HK_U3D_DownLoadManngerExcelName, Line);

        }
    }
    /// <summary>
    /// 以写入模式写入一个文件，如果原文件存在就重新写入
    /// 否则就创建文件后写入
    /// </summary>
    /// <param name="Buffer">写入的byte[]</param>
    /// <param name="Length">写入的长度 </param>
     public static string WriteData(string Path, string FileName, byte[] Buffer, int Length)
    {
      
        // Both branches create a new file and write the first Length bytes, so an existing file is
        // replaced rather than appended to. The combined path is returned, and callers store it as
        // mDataLocalPath.
        string LocalName = Path + "//" + FileName;
        FileInfo LocalFile = new FileInfo(LocalName);
        Stream sw;
        if (LocalFile.Exists==false)
        {
            //如果此文件不存在则创建
            sw = LocalFile.Create();

        }
        else
        {
            LocalFile.Delete();
            FileInfo NewFile = new FileInfo(LocalName);
            sw = NewFile.Create();
            //否则直接写入
            sw.Write(Buffer, 0, Length);
            sw.Close();
            sw.Dispose();
            return LocalName;
        }
        //以行的形式写入信息
        sw.Write(Buffer,0,Length);
        sw.Close();
        sw.Dispose();

        return LocalName;
    }

     /// <summary>
     /// Same behavior as WriteDBFileLine, but static.
     /// </summary>
     public static void stWriteDBFileLine(string Path, string Name, string Line)
     {
         StreamWriter SWtexter;
         FileInfo LocalFile = new FileInfo( Path + "//" + Name);
         if (LocalFile.Exists == false)
         {
             //如果此文件不存在则创建
             SWtexter = LocalFile.CreateText();

         }
         else
         {
             //如果存在则打开以继续写入
             SWtexter = LocalFile.AppendText();
         }
         //以行的形式写入信息
         SWtexter.WriteLine(Line);
         //关闭流
         SWtexter.Close();
         //销毁流
         SWtexter.Dispose();
     }
     public void WriteDBFileLine(string Path, string Name, string Line)
    {
         StreamWriter SWtexter;
         FileInfo LocalFile = new FileInfo(Path + "//" + Name);
        if(LocalFile.Exists==false)
        {
                  //如果此文件不存在则创建
            SWtexter = LocalFile.CreateText();
               
        }
        else
        {
                //如果存在则打开以继续写入
           SWtexter=LocalFile.AppendText();
        }
            //以行的形式写入信息
            SWtexter.WriteLine(Line);
            //关闭流
            SWtexter.Close();
            //销毁流
            SWtexter.Dispose();
        }
    /// <summary>
    /// A missing file or folder makes File.OpenText throw an IOException subtype, which is caught,
    /// so mData stays empty and Init goes on.
    /// </summary>
    private void ReadDBFile(string Path, string Name)
    {
        StreamReader SRtexter=null;
        try
        {
             SRtexter = File.OpenText(Path + "//" + Name);
        }
        catch (IOException)
        {
            return;//没找到这个文件
            
        }
        
        
        string Line;
        while ((Line = SRtexter.ReadLine()) != null)
        {
            ReadLine(Line);
        }
        //销毁流
        SRtexter.Close();
        SRtexter.Dispose();
    }
}
