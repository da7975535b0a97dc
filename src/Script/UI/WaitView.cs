/*
 * Shows a wait indicator: OpenWaitView toggles an instance under Camera, and each frame its child
 * obj turns 2 degrees about Z.
 */
using UnityEngine;

public class WaitView : MonoBehaviour 
{
	 public GameObject obj;

	// Use this for initialization
	void Start () {
		obj = transform.FindChild("obj").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
        obj.transform.Rotate(new Vector3(0, 0, 2)); 	
	}

    public static void OpenWaitView()
    {
        GameObject mRoot = GameObject.Find("Camera");

        GameObject UIROOT = GameObject.Find("RootofALLUI");

        GameObject mWaitViw = GameObject.Find("WaitView");
        // An existing WaitView is destroyed instead, so a second call closes what the first
        // opened.
        if (mWaitViw != null)
        {
            Object.Destroy(mWaitViw);
            return;
        }

        if (mRoot == null)
        {
            return;
        }

        GameObject mInst = STTTools.NewResObj("UI/", "WaitView");
        mInst.name = "WaitView";
        mInst.transform.parent = mRoot.transform;
        mInst.transform.localScale = Vector3.one;
        mInst.transform.localPosition = Vector3.zero;


    }

}
