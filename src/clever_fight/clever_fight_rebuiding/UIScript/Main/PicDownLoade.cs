/*
 * Downloads images with WWW and caches each finished request by URL in a static table shared by
 * all callers. The static helpers route through the PicDownLoade on RootofALLUI, which hosts the
 * coroutines. Cached requests without an error are reused; failed or missing ones start a new
 * download.
 */
using UnityEngine;
using System.Collections;

public class PicDownLoade : MonoBehaviour {
	
	static Hashtable PicHash = new Hashtable();
	
	/// <summary>
	/// Returns null both for unknown URLs and for URLs whose download is still running.
	/// </summary>
	public static WWW FindPic(string Url)
	{
		if(PicHash.Contains(Url))
		{
			return (WWW)PicHash[Url];	
		}
		return null;
	}
	
	public static void HashPic(WWW obj,string Url)
	{
		if(PicHash.Contains(Url))
		{
			PicHash.Remove(Url);
		}
		PicHash.Add(Url,obj);
	}
	public static void HashRemoveObj(string Url)
	{
		if(PicHash.Contains(Url))
		{
			PicHash.Remove(Url);
		}
	}
	
	/////*************************************
	/////静态函数
	////////**************************************

	static public PicDownLoade Inst()
	{
		GameObject ss=GameObject.Find("RootofALLUI");
		return ss.GetComponent<PicDownLoade>();	
	}
	
	public static void SetPic(GameObject DisObj,string URL)
	{
		Inst().DownloadAndSetPic(DisObj,URL);
	}
	
	public static WWW DownLaodRes(string Url)
	{
		return Inst().Download(Url);
	}
	
	public WWW Download(string Url)
	{	
		WWW table=FindPic(Url);
		if(table != null&&table.error==null)
		{
			return table;	
		}
						
		StartCoroutine(DownloadRes(Url));
		return null;
	}
	
	public void DownloadAndSetPic(GameObject DisObj,string URL)
	{
		WWW table=FindPic(URL);
		if(table !=null&&table.error==null)
		{
			ReAddRes(DisObj,table);
			return;
		}
		StartCoroutine(DownloadRes(DisObj,URL));
	}
	
	public void ReAddRes(GameObject DisObj,WWW File)
	{
		UITexture TextureCom = DisObj.GetComponent<UITexture>();
		TextureCom.mainTexture = File.texture;
	}
	
	IEnumerator DownloadRes(string URL)
	{
		WWW File=new WWW(URL);
		// Holds a null entry while the request runs; the finished WWW replaces it, even when the
		// download failed.
		HashPic(null, URL);
		yield return File;
		if(File.error != null)
		{
			Debug.Log(File.error);
		}
		HashPic(File, URL);
	}
	
	/// <summary>
	/// Applies the texture only if DisObj still exists when the download ends, then caches the
	/// request.
	/// </summary>
	IEnumerator DownloadRes(GameObject DisObj,string URL)
	{	
		WWW File=new WWW(URL);
		yield return File;
		if(File.error!=null)
		{
			Debug.Log(File.error);
		}
		if(DisObj)//下载中物体已销毁
		{
			UITexture TextureCom = DisObj.GetComponent<UITexture>();
			TextureCom.mainTexture = File.texture;
		}
		HashPic(File, URL);
	}
}
