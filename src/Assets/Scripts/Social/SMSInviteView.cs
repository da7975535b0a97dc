/*
 * Lists phone contacts as rows cloned from the template row Data/com. Each row shows a name and
 * number, and its Invite button sends a text to the number shown on that row. The view is shown by
 * moving it to the origin and hidden by parking it at x 10000. SetInfo stores the data and calls
 * SetView, which discards old rows and builds new ones; Start must have run first so the template
 * is cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class SMSInviteView : MonoBehaviour
{
    GameObject mQuitButton;

    GameObject mSMSDataViewPrefabs;

    public List<string[]> mSMSData;

    public GameObject[] mSMSObjectAll;
    

    Vector3 posStart;
	// Use this for initialization
	void Start ()
    {
        mSMSDataViewPrefabs = transform.FindChild("Data").gameObject.transform.FindChild("com").gameObject;
        mQuitButton         = transform.FindChild("Quit").gameObject;
        // Template start position. SetView restores it before each layout because the previous
        // layout left the template on the last row's spot.
        posStart = mSMSDataViewPrefabs.transform.localPosition;

        UIEventListener.Get(mQuitButton).onClick = OnQuitClick;
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    void OnQuitClick(GameObject go)
    {
        transform.localPosition = new Vector3(10000, 0, 0);
    }

    public void SetView()
    {
        DebugView.Log("打开界面");

        mSMSDataViewPrefabs.transform.localPosition = posStart;
        // Old rows are destroyed at once, not at frame end, so old and new rows with the same
        // index names never exist together.
        if (mSMSObjectAll != null)
        {
            for (int i = 0; i < mSMSObjectAll.Length; i++)
            {
                DestroyImmediate(mSMSObjectAll[i]);
            }
            mSMSObjectAll = null;
        }

        // The template is active while cloning so the clones start active, then it is hidden
        // again.
        mSMSDataViewPrefabs.SetActive(true);

        mSMSObjectAll = new GameObject[mSMSData.Count];

        for (int i = 0; i < mSMSData.Count;i++)
        {
            GameObject obj = (GameObject)Instantiate(mSMSDataViewPrefabs);
            obj.name = i+"";
            obj.transform.parent = mSMSDataViewPrefabs.transform.parent.gameObject.transform;
            obj.transform.localScale = Vector3.one;

            // Rows stack downward one template height apart: template y 200 and height 80 put row
            // 3 at 200 - 240 = -40.
            float posY = mSMSDataViewPrefabs.transform.localPosition.y - mSMSDataViewPrefabs.GetComponent<UIWidget>().height * i;
            obj.transform.localPosition = new Vector3(mSMSDataViewPrefabs.transform.localPosition.x, posY, mSMSDataViewPrefabs.transform.localPosition.z);

            obj.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = mSMSData[i][0];
            obj.transform.FindChild("Phone").gameObject.GetComponent<UILabel>().text = mSMSData[i][1];

            UIEventListener.Get(obj.transform.FindChild("Invite").gameObject).onClick = OnSMSInviteClick;

            mSMSObjectAll[i] = obj;
        }
        // With at least one row, the template moves onto the last row's position and that row's
        // Line divider is hidden. An empty list skips this.
        if (mSMSObjectAll.Length > 0)
        {
            mSMSDataViewPrefabs.transform.localPosition = mSMSObjectAll[mSMSObjectAll.Length - 1].transform.localPosition;
            mSMSObjectAll[mSMSObjectAll.Length - 1].transform.FindChild("Line").gameObject.SetActive(false);
        }
        mSMSDataViewPrefabs.SetActive(false);

        // Showing the view means moving it back from its parked spot.
        transform.localPosition = new Vector3();
    }

    void OnSMSInviteClick(GameObject go)
    {
        // go is the row's Invite button; its parent is the row, whose Phone label holds the number
        // to text.
        string mPhone = go.transform.parent.gameObject.transform.FindChild("Phone").gameObject.GetComponent<UILabel>().text;
        Message.Client.SendTextToPhone(mPhone);
    }

    public void SetInfo(List<string[]> _sms)
    {
        // Looks the view up under InviteFriendView by name instead of using this instance, then
        // stores the data and lays it out.
        GameObject mSMSInviteView = GameObject.Find("InviteFriendView").transform.FindChild("SMSView").gameObject;
        SMSInviteView scriptinfo = mSMSInviteView.GetComponent<SMSInviteView>();
        scriptinfo.mSMSData = _sms;
        scriptinfo.SetView();
    }

}
