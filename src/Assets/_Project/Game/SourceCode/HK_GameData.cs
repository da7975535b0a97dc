/*
 * Tracks one downloaded resource: its source URL, its type, the local file it was saved to, and
 * the WWW request that fetched it. The local file name comes from the URL through
 * MD5Mod.ChangeToMD5, and HK_U3D_DownLoadMannger.WriteData writes the file under
 * persistentDataPath. An entry read from the record file has no WWW, so LoadRes reads its saved
 * file from disk. An entry filled by a download keeps its WWW, and LoadRes hands that WWW straight
 * to HK_U3D_Downloader.SetUpRes.
 */
using System.IO;


using UnityEngine;

/// <summary>
/// HK_GameData 自定义 多线程加载器 加载单体
/// </summary>


public class HK_GameData
{
    /// <summary>
    /// Marker for a URL or path not yet set. CanWarehousing reports false while either field still
    /// equals it.
    /// </summary>
    private const string InitString = "NoneInfo";
    /// <summary>
    /// 此文件类型
    /// </summary>
    public HK_GameDataType mType;
    ///文件网址地址,和本体数据地址
    public string mDataUrl;
    public string mDataLocalPath;
    /// <summary>
    /// 数据绑定
    /// </summary>
    private WWW m_HK_GameDataFile;
    public HK_GameData()
    {
        mDataUrl = InitString;
        mDataLocalPath = InitString;
        m_HK_GameDataFile = null;
    }
    public string GetFileName()
    {
        return MD5Mod.ChangeToMD5(mDataUrl);
    }
    public void DownForInterNetloadAccess(WWW InternetRes)
    {
        m_HK_GameDataFile = InternetRes;
	 WriteRes();
    }
    /// <summary>
    /// Writes the file under persistentDataPath but leaves mDataLocalPath as it was, unlike
    /// DownForInterNetloadAccess.
    /// </summary>
    public void DownForLoaclloadAccess(WWW InternetRes)
    {
        m_HK_GameDataFile = InternetRes;
        WriteRes_NotSetPath();
    }
    public bool HaveRes()
    {
        // Reads the WWW directly, so one of the DownFor methods must have run first. Entries read
        // from the record file keep it null.
        if (m_HK_GameDataFile.isDone) return true;
        return false;
    }
    public bool CanWarehousing()
    {
        if (mDataUrl != InitString && mDataLocalPath != InitString) return true;
        return false;
    }
    public void LoadRes(Behavior_Download Behavior, GameObject UsingObject,string Url,HK_U3D_Downloader DownLoaderCom)
    {
        if (m_HK_GameDataFile != null)
            HK_U3D_Downloader.SetUpRes(Behavior, UsingObject, m_HK_GameDataFile);
        else
            DownLoaderCom.DownloadForLocal(Behavior, UsingObject, Application.persistentDataPath, mDataLocalPath, this);//load Res Use Unit Data
    }

    public string WriteRes(string Path)
    {
        if (!m_HK_GameDataFile.isDone)
        {
            Debug.LogError("WWW Res is not Ready");
            return string.Empty;
        }
        // The written path is kept in mDataLocalPath. Each Write method returns string.Empty on
        // every path, so callers get the location only through that field.
        mDataLocalPath = HK_U3D_DownLoadMannger.WriteData(Path, GetFileName(), m_HK_GameDataFile.bytes, m_HK_GameDataFile.bytes.Length);
        return string.Empty;
    }

   public string WriteRes_NotSetPath()
    {
        if (!m_HK_GameDataFile.isDone)
        {
            Debug.LogError("WWW Res is not Ready");
            return string.Empty;
        }
       HK_U3D_DownLoadMannger.WriteData(Application.persistentDataPath, GetFileName(), m_HK_GameDataFile.bytes, m_HK_GameDataFile.bytes.Length);
        return string.Empty;
    }
    public string WriteRes()
    {
        if (!m_HK_GameDataFile.isDone)
        {
            Debug.LogError("WWW Res is not Ready");
            return string.Empty;
        }
        mDataLocalPath = HK_U3D_DownLoadMannger.WriteData(Application.persistentDataPath, GetFileName(), m_HK_GameDataFile.bytes, m_HK_GameDataFile.bytes.Length);
        return string.Empty;
    }
}
