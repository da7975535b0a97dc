/*
 * Runs the resource-download screen under the DownLoadUI scene object. Init links the child
 * progress widgets to this component, then starts a coroutine that fetches a resource list and
 * passes its lines to DwonLoadGameRes. If an update is needed, the loading panel is swapped for
 * the download panel, and StartDownload makes Update poll the download every frame. When there is
 * no update, or the download finishes, OnGameOpen is sent to the client UI root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownLoadGameResSystem : MonoBehaviour
{
	public const string Name_LowerP = "Common_Loading_5";
	public const string Name_MedelP = "Common_Loading_6";
	public const string Name_Fullp = "Common_Loading_7";
	
	private DwonLoadGameRes	MainCom=null;
	private WWW AssetsFile = null;
	private GameObject DownLoadObject = null;  //下载进度条
	
	private GameObject LoadingObject=null; //LookingForUpdate
	
	private UIProgressBar Com_MainProgress=null;
	private UIProgressBar Com_SingProgress=null;
	
	private UIScrollBar Com_MainScroll=null;
	private UISprite    Com_Sprite = null;
	 
	/// <summary>
	/// Set only by StartSystem once an update is found, and cleared by EndDownload; while true,
	/// Update polls the download each frame.
	/// </summary>
	public    bool StartDownload = false;//标记下载
	
	public static DownLoadGameResSystem FixInstence()
	{
		// Searches the scene by name on every call and returns null when no DownLoadUI object
		// exists; Init calls it again for each assignment.
		GameObject obj = GameObject.Find("DownLoadUI");
		if(obj)
		{
			return obj.GetComponent<DownLoadGameResSystem>();
		}
		return null;
	}
	
	public static  void Init()
	{
		if(!FixInstence())
			return;
		
		GameObject DownLoadUI = FixInstence().gameObject;
		//找到进度条界面
		Component obj1= DownLoadUI.transform.FindChild("Downloading");
		GameObject DownloadingUI = obj1.gameObject;
		
		Component obj2 = DownLoadUI.transform.FindChild("LookingForUpdate");
		GameObject LookingForUI = obj2.gameObject;
		
		Component obj3 = DownloadingUI.transform.FindChild("Progress_Main");
		
		UIProgressBar mProgress =  obj3.gameObject.GetComponent<UIProgressBar>();
		Component obj4 = DownloadingUI.transform.FindChild("Progress_S");
		UIProgressBar singProgress = obj4.gameObject.GetComponent<UIProgressBar>();
		Component obj5 = DownloadingUI.transform.FindChild("Scroll_Main");
		
		UIScrollBar mScroll = obj5.gameObject.GetComponent<UIScrollBar>();
		// Found by name across the whole scene, not under the Downloading panel like the other
		// widgets.
		GameObject obj6 = GameObject.Find("Foreground_S");
		UISprite sp = obj6.GetComponent<UISprite>();
		
		FixInstence().DownLoadObject = DownloadingUI;
		FixInstence().LoadingObject = LookingForUI;
		
		FixInstence().Com_MainProgress = mProgress;
		FixInstence().Com_SingProgress = singProgress;
		FixInstence().Com_MainScroll   = mScroll;
		FixInstence().Com_Sprite       = sp;
		
		
		// Called last because the coroutine and StartSystem use the panel and widget references
		// set above.
		FixInstence().CheckList();
	}
	
	
	//开始从资源服务器获取资源列表
	public void CheckList()
	{
		StartCoroutine(DownloadList());              
	}
	
	//下载列表
	
	IEnumerator DownloadList()
	{
		STTTools.SetIsVisible(LoadingObject,true);
		STTTools.SetIsVisible(DownLoadObject,false);
		WWW DownloadList = new WWW("http://downloads.example/tst/DownlaodList.txt");
		yield return DownloadList;
		
		if(DownloadList.isDone)
		{
			// On a failed request the text is empty, so the split below gives a single empty line.
			string VerFile = DownloadList.error == null ? DownloadList.text : string.Empty;//列表下载失败: 不更新, 用本地已有的资源
			VerFile = VerFile.Replace("\"\"\"","\"");
			VerFile = VerFile.Replace("\"(","(");
			VerFile = VerFile.Replace(")\"",")");
			// Turning CRLF into CR first lets one split on CR handle both CRLF and bare CR line
			// endings.
			VerFile = VerFile.Replace("\r\n","\r");
			string[] strline = VerFile.Split(new char[] {'\r'}); 
			DwonLoadGameRes.AddDownLoadUrl(strline);
			//开始检测
			StartSystem();
		}
		DownloadList.Dispose();
	}
	
	
	
	public void StartSystem()
	{
		// Both panels and all three bars are only touched on this branch; otherwise control goes
		// straight to EndDownload.
		if(DwonLoadGameRes.Instance().ChickNeedUpdate())
        {
			STTTools.SetIsVisible(LoadingObject,false);
			STTTools.SetIsVisible(DownLoadObject,true);
			
			Com_MainProgress.value =0.0f;
			Com_SingProgress.value =0.0f;
			Com_MainScroll.value   =0.0f;
            StartDownload = true;
        }
        else
        {
            //没有更新
            EndDownload();
        }
    }

    public void EndDownload()
    {
        //结束
        StartDownload = false;
        Message.Client.Instance().UIRoot.SendMessage("OnGameOpen");
    }
	
	
	public void UpdataView()
	{
		Com_MainProgress.value  = DwonLoadGameRes.Instance().MainResProgress;
		Com_SingProgress.value  =DwonLoadGameRes.Instance().SingResProgress;
		Com_MainScroll.value    = DwonLoadGameRes.Instance().MainResProgress;
		
		// Picks the sprite by band: 0.5 falls in [0.33, 0.63) and shows Name_MedelP; at 1 or
		// above, no branch matches and the previous sprite stays.
		if (DwonLoadGameRes.Instance().MainResProgress >= 0 && DwonLoadGameRes.Instance().MainResProgress < 0.33f)
        {
            Com_Sprite.spriteName = Name_LowerP;
        }
        else if (DwonLoadGameRes.Instance().MainResProgress >= 0.33f && DwonLoadGameRes.Instance().MainResProgress < 0.63f)
        {
            Com_Sprite.spriteName = Name_MedelP;
        }
        else if (DwonLoadGameRes.Instance().MainResProgress >= 0.63f && DwonLoadGameRes.Instance().MainResProgress < 1)
        {
            Com_Sprite.spriteName = Name_Fullp;
        }
		
	}
	
	void Update () 
	{
		if(StartDownload) 
		{
			// A true result means the download is done and ends it; false refreshes the view and
			// keeps polling.
			if(!DwonLoadGameRes.Instance().DownLoadPress())
			{
				UpdataView();
			}else
			{
				EndDownload();
			}
		}
	}
}
