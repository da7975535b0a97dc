/*
 * Works out which resources are out of date and downloads them one at a time. AddDownLoadUrl
 * parses the list into AllRes, ChickNeedUpdate compares each entry's version with the one stored
 * in PlayerPrefs and fills NeedRes, and DownLoadPress must then be called repeatedly to drive one
 * WWW request at a time and update the progress fields. A version is saved only after its download
 * succeeds, so an interrupted update repeats those resources next time.
 */
using System.Collections.Generic;
using UnityEngine;

// 资源版本检查和下载: 列表每行 "资源名,版本,地址", 本地版本记在 PlayerPrefs,
// 下载的文件交给 HK_U3D_DownLoadMannger 记录 (按地址找本地文件)
public class DwonLoadGameRes
{
    class ResUnit
    {
        public string Name;
        public string Version;
        public string Url;
    }

    private static DwonLoadGameRes Self;

    private List<ResUnit> AllRes = new List<ResUnit>();
    private List<ResUnit> NeedRes = new List<ResUnit>();
    private int DoneNumber = 0;
    /// <summary>
    /// The request for NeedRes[DoneNumber]; null between resources.
    /// </summary>
    private WWW Loading = null;

    /// <summary>
    /// MainResProgress is the fraction of NeedRes finished; SingResProgress is the current file's
    /// progress from 0 to 1.
    /// </summary>
    public float MainResProgress = 0;
    public float SingResProgress = 0;

    public static DwonLoadGameRes Instance()
    {
        if (Self == null)
        {
            Self = new DwonLoadGameRes();
        }
        return Self;
    }

    public static void AddDownLoadUrl(string[] Lines)
    {
        Instance().AllRes.Clear();
        for (int i = 0; i < Lines.Length; i++)
        {
            // For example "a,3,u" gives Name a, Version 3, Url u; lines with fewer than three
            // fields are skipped and extra fields are ignored.
            string[] Parts = Lines[i].Trim().Split(',');
            if (Parts.Length < 3)
            {
                continue;
            }
            Instance().AllRes.Add(new ResUnit { Name = Parts[0], Version = Parts[1], Url = Parts[2] });
        }
    }

    static string VersionKey(ResUnit Res)
    {
        return "ResVer_" + Res.Name;
    }

    // 找出版本不同的资源
    public bool ChickNeedUpdate()
    {
        // Counters are reset, so calling this again restarts the whole pass.
        HK_U3D_DownLoadMannger.Instance().Init();
        NeedRes.Clear();
        DoneNumber = 0;
        MainResProgress = 0;
        SingResProgress = 0;
        foreach (ResUnit Res in AllRes)
        {
            if (PlayerPrefs.GetString(VersionKey(Res)) != Res.Version)
            {
                NeedRes.Add(Res);
            }
        }
        return NeedRes.Count > 0;
    }

    // 每帧推进下载, 全部完成返回 true
    public bool DownLoadPress()
    {
        // An empty NeedRes reports completion on the first call.
        if (DoneNumber >= NeedRes.Count)
        {
            return true;
        }
        ResUnit Res = NeedRes[DoneNumber];
        if (Loading == null)
        {
            Loading = new WWW(Res.Url);
        }
        SingResProgress = Loading.progress;
        if (Loading.isDone)
        {
            if (Loading.error == null)
            {
                HK_U3D_DownLoadMannger.SetUPRes(Loading);
                PlayerPrefs.SetString(VersionKey(Res), Res.Version);
            }
            else
            {
                Debug.LogError("下载失败 " + Res.Url + " " + Loading.error);
                // The failed request is dropped without advancing DoneNumber, so the next call
                // starts the same URL again, with no retry limit.
                Loading = null;//不算完成, 重新下载
                return false;
            }
            Loading = null;
            DoneNumber++;
            SingResProgress = 1;
        }
        // For example 2 of 5 resources done gives 0.4.
        MainResProgress = (float)DoneNumber / NeedRes.Count;
        return false;
    }
}
