/*
 * Shows one announcement entry: once Data is assigned, Update starts the picture download into the
 * Texture child and writes the title text into the Label child's UILabel, each done only once
 * thanks to the flags.
 */
using UnityEngine;


public class AnnounCementUnit : MonoBehaviour {

	public	announcementData	Data;
	
	bool	PicSet = false;
	bool	TitelSet = false;
	bool	TextSet = false;
	GameObject Texture_;
	GameObject Titel;
	GameObject Label;
 	void Awake(){
			
		Texture_ = transform.FindChild("Texture").gameObject;	
		Titel = transform.FindChild("Title").gameObject;	
		Label = transform.FindChild("Label").gameObject;	
	}


	void Update () {
		// Data can be assigned after Awake, so each frame waits until it is set.
		if(Data ==null)
		{
			return ;
		}
		
		if(!PicSet)
		{
			HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI, Texture_,
				"http://gm.game.example"+Data.mPicAddress);
			PicSet = true;
		}
		
		if(!TextSet)
		{
			// The flag is set first, so a Label without a UILabel is not looked up again every
			// frame.
			TextSet = true;
			UILabel TitelComponent = Label.GetComponent<UILabel>();
			if(TitelComponent )
			{
				TitelComponent.text = Data.mTitleAddress;
			}
		}
	}
}

public class announcementData
{
	public string mPicAddress;
	public string mTitleAddress;
	public string mMainLabelAddress;
	public string mBigPicAddress;
	public string mInfoAddress;
	public	int	mIsToday;
	
	public announcementData (string PicAdd,string TitleAdd,string LabelAdd,string BigPic,string InfoAddress,int IsToday )
	{
		mPicAddress = PicAdd;
		mTitleAddress =TitleAdd;
		mBigPicAddress = BigPic;
		mInfoAddress = InfoAddress;
		mMainLabelAddress = LabelAdd;
		mIsToday = IsToday;
		
	}
}
