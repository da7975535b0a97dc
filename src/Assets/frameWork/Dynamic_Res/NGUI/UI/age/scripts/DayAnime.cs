/*
 * Animates a UISprite through frames named EffectFileName plus 0 to 6. ShowEffect(true) shows
 * frame 0 and starts playback. Update then waits DalayTime, advances one frame every EffectTime
 * seconds and stops once frame 6 is reached. ShowEffect(false) jumps straight to frame 6 and does
 * not animate.
 */
using UnityEngine;

public class DayAnime : MonoBehaviour 
{
    public static string EffectFileName = "Sign_Complete_animation_";
    public static string EffectNotShow = "EffectNotShow";
    private float mCreatTime;

    private float EffectTime = 0.1f;

    private float DelayCreatTime;

    private float DalayTime = 0.1f;

    private int WhenTimeEffect = 1;

    private bool Play = false;

	// Use this for initialization
	void Start () 
    {
	
	}

    public void ShowEffect(bool IsPlay)
    {
        UISprite sprite = GetComponent<UISprite>();
        // Both branches below overwrite this name right away.
        sprite.spriteName = EffectNotShow;

        if (IsPlay == true)
        {
            sprite.spriteName = EffectFileName + 0;
            WhenTimeEffect = 0;
            Play = true;
            DelayCreatTime = Time.time;
        }
        else
        {
            sprite.spriteName = EffectFileName + 6;
            WhenTimeEffect = 6;
            Play = false;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (Play == false) return;
        if (WhenTimeEffect == 6) return;
        // The start delay is measured from the time ShowEffect(true) was called.
        if (Time.time - DelayCreatTime < DalayTime) return;
        // On the first pass mCreatTime is 0, so frame 1 appears as soon as the delay ends. Frames
        // then step 1 to 6, about 0.1 s apart.
        if (Time.time - mCreatTime > EffectTime)
        {
            int Num = 0;

            if (WhenTimeEffect == 6)
            {
                Num = 6;
            }
            else
            {
                Num = WhenTimeEffect + 1;
                WhenTimeEffect++;
            }

            UISprite sprite = GetComponent<UISprite>();
            sprite.spriteName = EffectFileName + Num;
            mCreatTime = Time.time;
        }
    }
}
