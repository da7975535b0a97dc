/*
 * Runs a turn countdown shown on a label. The static opener creates one shared timer object under
 * GamePlayMgr, or reuses it, then Init places it at the player's TimePoint and starts counting in
 * real seconds. Update refreshes the label each frame and stops at zero. OtherPut stops it early
 * when given the timed player's id.
 */
using UnityEngine;

public class Timmer : MonoBehaviour {
    float mCreatTime;
    int mCountTime;
    bool Count;
    public UILabel LableObj;
    int mPlayerID;
    int mUWaitTime;
    private CardSyste CradSystem;

    static public void TimeerOpen(int ContTime,int PlayerID)
    {
        // The timer object lives on the client singleton, so it is built once and later calls only
        // re-run Init.
        if (!Message.Client.Instance().WaitObj)
        {
            GameObject ObjCamera = GameObject.Find("Camera");
            GameObject ui_root = GameObject.Find("GamePlayMgr");
            if (ObjCamera && ui_root)
            {
                Message.Client.Instance().WaitObj = STTTools.NewResObj("UI/", "Timeer");
                Message.Client.Instance().WaitObj.name = "Timeer";
                Message.Client.Instance().WaitObj.transform.parent = ui_root.transform;
                Message.Client.Instance().WaitObj.transform.localScale = Vector3.one;

                Message.Client.Instance().WaitObj.transform.localPosition = Vector3.zero;
            }
        }

        Timmer script = Message.Client.Instance().WaitObj.GetComponent<Timmer>();
        script.Init(ContTime,PlayerID);
    }

    public void Init(int CountTime,int PlayerID)
    {
        mPlayerID = PlayerID;

        GameObject playmger = GameObject.Find("GamePlayMgr");
        HandMgr handmgr = playmger.GetComponent<HandMgr>(); 
        GameObject targetObj = handmgr.getHandSpaceObj(PlayerID);
		gameObject.transform.position = targetObj.transform.FindChild ("TimePoint").position;
        // Real time since startup ignores time scale, so the count keeps going even when game time
        // is paused or scaled.
        mCreatTime = Time.realtimeSinceStartup;
        mCountTime = CountTime;
        mUWaitTime = CountTime;
        Count = true;
        CradSystem = GameObject.Find("CardSystem").GetComponent<CardSyste>();
    }

    public void OtherPut(int PlayerID)
    {
        if(mPlayerID == PlayerID)
        {
            mCountTime = 0;
            Count = false;
            LableObj.text = "" + 0;
        }
    }

    void Update()
    {
        GameObject playmger = GameObject.Find("GamePlayMgr");

        if(!Count)
		{
			return;
		}
		if(transform.parent != playmger.transform)
		{
			transform.parent = playmger.transform;
		}
        if(LableObj && Count)
        {
            // Remaining time is the count minus whole elapsed seconds. For example, with 15 and
            // 15.7 seconds elapsed, 15 − 15 = 0, so counting stops.
            if (mCountTime - (int)(Time.realtimeSinceStartup - mCreatTime) <= 0)
            {
                Count = false;
            }
            LableObj.text = "" + ((mCountTime - (int)(Time.realtimeSinceStartup - mCreatTime)) < 0 ? 0 : (mCountTime - (int)(Time.realtimeSinceStartup - mCreatTime)));
        }
        // From two seconds left, card placing is disabled. For example, with 15 and 13.2 seconds
        // elapsed, 2 remain.
        if (CradSystem.bCanPutCard && (mCountTime - (int)(Time.realtimeSinceStartup - mCreatTime)) <= 2)
        {
            CradSystem.bCanPutCard = false;
        }

        // This is reached only while counting, because of the early return above.
        if(!CradSystem.is_PickUpCard.IsPickUP)
        {
          CradSystem.OnCardDrop(null);
        }
    }
}
