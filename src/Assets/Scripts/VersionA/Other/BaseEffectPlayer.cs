/*
 * Shows a short action effect over a player's hand: a background that steps through numbered
 * sprite frames, then a label sprite that scales in, after which the whole object hides itself.
 * EffecterOpen is the entry point; it creates one shared effect object when needed, stores it on
 * Message.Client.Instance().EffectObj, makes it visible and passes the player and state to Init.
 * Init picks the background set, places the object at the hand's EffectPoint and starts a
 * two-second countdown, and Update then drives the frame animation and the countdown each frame.
 * Calling EffecterOpen again while an effect runs restarts the same object rather than creating a
 * second one.
 */
using UnityEngine;

public class BaseEffectPlayer : MonoBehaviour {

    /// <summary>
    /// Label sprite names indexed by the integer value of the state passed to Init, so their order
    /// has to follow the enum's order; a value of 6 or more would throw IndexOutOfRangeException.
    /// </summary>
    public static string [] EffectFileName = 
    {
        "Game_Room_Lable_Effect_Eat",
        "Game_Room_Lable_Effect_Hu",
        "Game_Room_Lable_Effect_Huangzhuang",
        "Game_Room_Lable_Effect_Dui",
        "Game_Room_Lable_Effect_Kai",
        "Game_Room_Lable_Effect_Kai"
    };

    /// <summary>
    /// Background frame prefixes; Update appends the frame number, so frame 3 of the bright set is
    /// this string followed by 3.
    /// </summary>
    public static string EffectBGName_Dark = "Game_Room_Effect_Template_Dark_";
    public static string EffectBGName_Bright = "Game_Room_Effect_Template_Bright_";

    private string      mUseing_EffectBG    = string.Empty;
    private string      mUseing_EffectChat  = string.Empty;

    private float       mCreatTime;
    private int         mCountTime;
    /// <summary>
    /// Seconds the effect stays up; Init copies it into mCountTime for the countdown in Update.
    /// </summary>
    private const int   mUWaitTime = 2;

    public const string ChildName = "Sprite_Label";

    private int         mPlayerID;

    private float       EffectWhentTime;
    /// <summary>
    /// Seconds between background frames, measured on the scaled Time.time clock, so the frame pace
    /// follows Time.timeScale while the countdown uses unscaled real time.
    /// </summary>
    private float       EffectTime = 0.1f;
    /// <summary>
    /// Frame counter from 1 to 5; Init resets it to 1 and Update stops advancing it at 5.
    /// </summary>
    private int         WhenTimeEffect = 1;

    /// <summary>
    /// Lets the label's scale tween start only once per effect, even though the last-frame branch
    /// in Update repeats every 0.1 seconds.
    /// </summary>
    private bool        IsHaveItween;

    bool Count;

    void Start()
    {
        IsHaveItween = true;
    }

    /// <summary>
    /// Finds or creates the shared effect object under GamePlayMgr, shows it and restarts it for
    /// the given player and state.
    /// </summary>
    public static void EffecterOpen(int PlayerID, Caozuozhuangtai State)
    {
        GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
 
        // The object is created only when it is missing and an object named Camera exists; it gets
        // unit scale and zero local offset under GamePlayMgr.
        if (!Message.Client.Instance().EffectObj)
        {
            GameObject MCamera = GameObject.Find("Camera");
            
            if (MCamera)
            {
                Message.Client.Instance().EffectObj = STTTools.NewResObj("UI/", "Effect");
                Message.Client.Instance().EffectObj.name = "Effect";
                Message.Client.Instance().EffectObj.transform.parent = GamePlayMgr.transform;
                Message.Client.Instance().EffectObj.transform.localScale = Vector3.one;
                Message.Client.Instance().EffectObj.transform.localPosition = Vector3.zero;
            }
        }

        if (!Message.Client.Instance().EffectObj.activeSelf)
        {
            STTTools.SetIsVisible(Message.Client.Instance().EffectObj, true);
        }
        BaseEffectPlayer EffectBase = Message.Client.Instance().EffectObj.GetComponent<BaseEffectPlayer>();

        EffectBase.Init(PlayerID, State);
    }

    public void Init( int PlayerID, Caozuozhuangtai State )
    {
        // The hu and huangzhuang states use the dark background frames; every other state uses the
        // bright ones.
        if ( State == Caozuozhuangtai.hu || State == Caozuozhuangtai.huangzhuang )
        {
            mUseing_EffectBG = EffectBGName_Dark;
        }
        else
        {
            mUseing_EffectBG = EffectBGName_Bright;
        }

        // The label stays hidden while the background frames play; Update shows it on the last
        // frame.
        GameObject EffectText = gameObject.transform.FindChild(ChildName).gameObject;
        STTTools.SetIsVisible(EffectText, false);

        WhenTimeEffect      = 1;
        IsHaveItween        = true;

        mPlayerID           = PlayerID;

        GameObject         GamePlayMgr  = GameObject.Find("GamePlayMgr");
        HandMgr HMgr                    = GamePlayMgr.GetComponent<HandMgr>();
        GameObject HandSpace            = HMgr.getHandSpaceObj(PlayerID);

        gameObject.transform.FindChild(ChildName).gameObject.GetComponent<UISprite>().spriteName = EffectFileName[(int)State];
        // Moves the effect in world space to the EffectPoint child of the hand space that HandMgr
        // returns for this player.
        gameObject.transform.position = HandSpace.transform.FindChild("EffectPoint").transform.position;


   
        // Starts the countdown on the real-time clock; Update hides everything once two whole
        // seconds have passed.
        mCreatTime = Time.realtimeSinceStartup;
        mCountTime = mUWaitTime;
        Count = true;
    }

    void Update()
    {
        GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");

        bool IsLastFrame = false;
        // Runs at most once per 0.1 seconds of game time, not once per frame.
        if ( Time.time - EffectWhentTime > EffectTime )
        {
            int CCount = 0;
            // Tracing from WhenTimeEffect 1, the ticks show frames 2, 3, 4 and 5 and leave the
            // counter at 5; each later tick shows frame 5 again and sets IsLastFrame.
            if ( WhenTimeEffect == 5 )
            {
                CCount      = WhenTimeEffect;
                IsLastFrame = true;
            }
            else
            {
                CCount = WhenTimeEffect + 1;
                WhenTimeEffect++;
            }

            GameObject BGObj = gameObject.transform.FindChild("Sprite_BG").gameObject;
            UISprite Bsp    = BGObj.GetComponent<UISprite>();
            Bsp.spriteName  = mUseing_EffectBG + CCount;

            EffectWhentTime = Time.time;
        }

        // IsLastFrame is set only on a tick, so this block runs on the ticks after the animation
        // ends, not on every frame.
        if ( IsLastFrame )
        {
            GameObject EffectText   = gameObject.transform.FindChild(ChildName).gameObject;
            STTTools.SetIsVisible(EffectText, true);
            if (IsHaveItween)
            {
                IsHaveItween    = false;
                TweenScale T_Sacle  = EffectText.GetComponent<TweenScale>();
                // Resetting tweenFactor to 0 restarts the scale tween from its start value each
                // time the object is reused.
                T_Sacle.tweenFactor = 0;
                T_Sacle.enabled     = true;
                T_Sacle.Play();
            }
        }   

        if (!Count)
        {
            return;
        }

        if (Count)
        {
            // Elapsed time is truncated to whole seconds, so with mCountTime 2, an elapsed 1.9
            // gives 2 - 1 = 1 and the effect stays; it hides from 2.0 seconds on.
            if ( mCountTime - ( int ) ( Time.realtimeSinceStartup - mCreatTime ) <= 0 )
            {
                Count = false;
                GameObject CObj = gameObject.transform.FindChild(ChildName).gameObject;
                STTTools.SetIsVisible(CObj, false);
                // The counter and tween flag are reset here as well as in Init, before the object
                // itself is hidden.
                WhenTimeEffect = 1;
                IsHaveItween = true;
                STTTools.SetIsVisible(gameObject, false);
            }
        }
    }
}
