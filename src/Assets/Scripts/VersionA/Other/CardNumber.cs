/*
 * Keeps the notes_Shengyupai label under GamePlayMgr/other in step with the game's card count.
 * InitCardSystem shows that label and notes_Dizhu, attaches this component to notes_Shengyupai and
 * writes the starting values from Message.Client. SetCardNumber and OnDelete then find that label
 * again by path and call onSetCardNumber on its component, which stores the count and rewrites the
 * text.
 */
using UnityEngine;

public class CardNumber : MonoBehaviour {
    public const int MaxCardNumber = 19;

    public GameObject SelfObj;

    public int WhenTimeCard;
    /// <summary>
    /// Does nothing unless an object named Camera exists; notes_Dizhu gets Dizhu from
    /// Message.Client, and the count starts at LastCardNumebr.
    /// </summary>
    public static void InitCardSystem()
    {
        GameObject MainCamera = GameObject.Find("Camera");
        if (MainCamera)
        {

            GameObject GamePlayMgr  = GameObject.Find("GamePlayMgr");
            GameObject Other        = GamePlayMgr.transform.FindChild("other").gameObject;
  
            GameObject dizhu        = Other.transform.FindChild("notes_Dizhu").gameObject;
            GameObject will         = Other.transform.FindChild("notes_Shengyupai").gameObject;

            STTTools.SetIsVisible(will, true);
            STTTools.SetIsVisible(dizhu, true);

            CardNumber CN_Script    = will.AddComponent<CardNumber>();
            CN_Script.SelfObj       = will;
            UILabel DizhuLabel      = dizhu.GetComponent<UILabel>();
            DizhuLabel.text         = "底注 " + Message.Client.Instance().Dizhu;

            SetCardNumber(Message.Client.Instance().LastCardNumebr);
        }
    }

    /// <summary>
    /// Static setter that relies on InitCardSystem having already attached the component to
    /// notes_Shengyupai.
    /// </summary>
    public static void SetCardNumber(int CardNumber)
    {
        GameObject GamePlayMgr  = GameObject.Find("GamePlayMgr");
        GameObject Other        = GamePlayMgr.transform.FindChild("other").gameObject;
        GameObject dizhu = Other.transform.FindChild("notes_Dizhu").gameObject;
        GameObject will = Other.transform.FindChild("notes_Shengyupai").gameObject;
        GameObject CObj = Other.transform.FindChild("notes_Shengyupai").gameObject;


        if (CObj == null)
        {
            return;
        }
        CardNumber CS = CObj.GetComponent<CardNumber>();
        CS.onSetCardNumber(CardNumber);
    }

    /// <summary>
    /// Counts one card off by writing back the stored WhenTimeCard minus one, so 40 becomes 39;
    /// skipped if no component is attached yet.
    /// </summary>
    public static void OnDelete()
    {
        GameObject GamePlayMgr  = GameObject.Find("GamePlayMgr");
        GameObject Other        = GamePlayMgr.transform.FindChild("other").gameObject;
        GameObject dizhu        = Other.transform.FindChild("notes_Dizhu").gameObject;
        GameObject will         = Other.transform.FindChild("notes_Shengyupai").gameObject;
        GameObject CObj         = Other.transform.FindChild("notes_Shengyupai").gameObject;


        if (CObj == null)
        {
            return;
        }
        CardNumber CS           = CObj.GetComponent<CardNumber>();
        if (CS != null)
        {
            int WhenTime        = CS.WhenTimeCard;
            CS.onSetCardNumber(WhenTime - 1);
        }
    }

    /// <summary>
    /// Stores the count in WhenTimeCard, the value OnDelete decrements, and writes it into the
    /// UILabel on the same object.
    /// </summary>
    public void onSetCardNumber( int Number )
    {
        WhenTimeCard        = Number;
        UILabel CardNumber  = GetComponent<UILabel>();
        CardNumber.text     = "剩余 " + Number + " 牌";
    }
}
