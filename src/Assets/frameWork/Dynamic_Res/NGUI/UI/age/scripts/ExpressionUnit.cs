/*
 * Plays an emote as a flipbook on a UITexture. The Init methods clone the host object for each
 * frame, parent the clones under it with depth +100 and give each a texture from
 * HK_U3D_DownLoadMannger. They show only the current clone. Update swaps the visible clone once
 * the current frame's delay has passed and wraps to frame 0 after the last. onStop and onPlay only
 * toggle mPlay. InitExpressionUnit_static builds a single clone showing frame SowPic and leaves
 * mPlay false.
 */
using UnityEngine;

public class ExpressionUnit : MonoBehaviour 
{
    private int mEnum; 

    public UITexture mSelfTextureCom;

    /// <summary>
    /// Indexed in step with mObjs, and an entry of 0 or less advances on the next Update.
    /// </summary>
    public float[] mPlayTime;
    
    public GameObject[] mObjs;

    public bool mPlay = false;

    private int MaxPic = 0;

    private int WhenPlay = 0;

    private float DelayTime = 0;

    private float StartTime;

    void Start()
    {
        mSelfTextureCom = GetComponent<UITexture>();
    }

    /**
     *  初始化自身表情数据
     *  Enum: 枚举
     *  PlayTime: 每播放一帧的时间
     *  Urls:     播放的动画序列
     *  SowPic:   重播时播放第几张图片

     */
    public void InitExpressionUnit_static(int Enum, float[] PlayTime, string[] Urls, int SowPic)
    {
        mSelfTextureCom = GetComponent<UITexture>();

        mEnum = Enum;
        MaxPic = 0;
        WhenPlay = 0;
        DelayTime = 0;
        mPlayTime = PlayTime;
        // Sized for every frame, but the loop below fills only slot 0.
        mObjs = new GameObject[Urls.Length];


        // The host is cloned once as a template, and each frame object is cloned from that
        // template, which is then destroyed.
        GameObject copyObj = Instantiate(this.gameObject) as GameObject;
        for (int i = 0; i < 1; i++)
        {
            mObjs[i] = (GameObject)Instantiate(copyObj);

            // Destroy is deferred until the end of the frame.
            Destroy(mObjs[i].GetComponent<BoxCollider>());

            mObjs[i].transform.position = this.transform.position;
            mObjs[i].transform.parent = this.gameObject.transform;

            mObjs[i].transform.localScale = this.transform.localScale;
            mObjs[i].transform.localRotation = this.transform.localRotation;
            // The clones are drawn 100 depth levels above the host texture.
            mObjs[i].GetComponent<UITexture>().depth = mSelfTextureCom.depth + 100;
            Debug.Log("Loade:" + Urls[i]);
            // SowPic is 1-based and must lie in 1..Urls.Length. For example, SowPic 3 shows
            // Urls[2].
            mObjs[i].GetComponent<UITexture>().mainTexture = HK_U3D_DownLoadMannger.Get2DTextureRes(Urls[SowPic-1], mSelfTextureCom.width, mSelfTextureCom.height);

            STTTools.SetIsVisible(mObjs[i], false);
        }
        Destroy(copyObj);

        MaxPic = Urls.Length;
        // Frame 0 is made visible and its delay starts counting from StartTime.
        DelayTime = mPlayTime[WhenPlay];
        STTTools.SetIsVisible(mObjs[WhenPlay], true);
        StartTime = Time.time;
        // Playback stays off, so the single image stays fixed.
        mPlay = false;
    }

    /**
     *  初始化自身表情数据
     *  Enum: 枚举
     *  PlayTime: 每播放一帧的时间
     *  Urls:     播放的动画序列
     */
    public void InitExpressionUnit(int Enum,float[] PlayTime,string[] Urls)
    {
        mSelfTextureCom = GetComponent<UITexture>();

        mEnum = Enum;
        MaxPic = 0;
        WhenPlay = 0;
        DelayTime = 0;
        mPlayTime = PlayTime;
        mObjs = new GameObject[Urls.Length];


        GameObject copyObj = Instantiate(this.gameObject) as GameObject;
        // One clone per URL, kept in the same order as mPlayTime.
        for (int i = 0; i < Urls.Length; i++)
        {
            mObjs[i] = (GameObject)Instantiate(copyObj);

            Destroy(mObjs[i].GetComponent<BoxCollider>());

            mObjs[i].transform.position = this.transform.position;
            mObjs[i].transform.parent = this.gameObject.transform;

            mObjs[i].transform.localScale = this.transform.localScale;
            mObjs[i].transform.localRotation = this.transform.localRotation;
            mObjs[i].GetComponent<UITexture>().depth =mSelfTextureCom.depth + 100;
            Debug.Log("Loade:" + Urls[i]);
            mObjs[i].GetComponent<UITexture>().mainTexture = HK_U3D_DownLoadMannger.Get2DTextureRes(Urls[i], mSelfTextureCom.width, mSelfTextureCom.height);

            STTTools.SetIsVisible(mObjs[i],false);
        }
        Destroy(copyObj);

        MaxPic = Urls.Length;
        DelayTime = mPlayTime[WhenPlay];
        STTTools.SetIsVisible(mObjs[WhenPlay],true);
        StartTime = Time.time;
        mPlay = true;
    }

    /**
     *  停止表情动画
     */
    public void onStop()
    {
        mPlay = false;
    }

    /**
     *  播放表情动画
     */
    public void onPlay()
    {
        mPlay = true;
    }

    void Update()
    {
        if (mPlay == false)
        {
            return;
        }           
        
        // With delays 0.1, 0.2 and 0.3, frame 0 shows for 0.1 s, frame 1 for 0.2 s and frame 2 for
        // 0.3 s before returning to frame 0.
        if (DelayTime < Time.time - StartTime) // 切换一次图片
        {
            int UnAlpha = 0;

            if (WhenPlay < MaxPic - 1)
            {
                UnAlpha = WhenPlay;
                WhenPlay = WhenPlay + 1;
            }
            else
            {
                UnAlpha = WhenPlay;
                WhenPlay = 0;
            }

            // Timing restarts at each switch, so any overshoot past a delay is not carried into
            // the next frame.
            StartTime = Time.time;


            STTTools.SetIsVisible(mObjs[UnAlpha],false);
            STTTools.SetIsVisible(mObjs[WhenPlay], true);

            if (mPlayTime[WhenPlay]<=0)
            {
                DelayTime = 0;
            }
            else
            {
                DelayTime = mPlayTime[WhenPlay];
            }
        }
    }
}
