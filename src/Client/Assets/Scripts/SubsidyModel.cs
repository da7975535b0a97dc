/*
 * A lazily created singleton that holds the bankruptcy subsidy amount, the seconds left until it
 * can be claimed and the money type. SubsidyView counts subsidyTime down each frame.
 */
using UnityEngine;

public class SubsidyModel 
{

    private static SubsidyModel inst;

    public int subsidyMoney;
    public float subsidyTime;
    public int moenyType;
    public SubsidyModel()
    {
        subsidyMoney = 1000;
        // 3600 + 60 + 40 = 3700 seconds, shown as 01:01:40.
        subsidyTime = (1 * 3600 + 1 * 60 + 40);
    
    }
    public static SubsidyModel Inst
    {

        get
        {
            if (inst == null)
            {
                inst = new SubsidyModel();
            }
            return inst;
        }
    }


    public void SetTime(int _time)
    {
        subsidyTime = _time;

    }

    internal void Handle_SP_SUBSIDY(byte moneyType, int money, int time)
    {
        subsidyMoney=money;
        subsidyTime = time;
        this.moenyType = moneyType;
        DebugView.Log(time);
        GameObject view = GameObject.Find("SubsidyView");
        // DestroyImmediate is needed because OpenSubsidyView destroys and returns if it still
        // finds the view. A deferred Destroy would leave the view findable this frame, and no
        // fresh view would open.
        if (view != null) Object.DestroyImmediate(view);
        SubsidyView.OpenSubsidyView();
    }
}
