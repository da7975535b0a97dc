/*
 * Runs the bankruptcy subsidy panel. Update shows a countdown from SubsidyModel.subsidyTime and
 * lowers that shared value by each frame's time, so the countdown only moves while the panel is
 * open. At zero, the claim text appears and the claim button becomes fully opaque; clicking it
 * then sends the confirm request and closes the panel. OpenSubsidyView creates the panel with the
 * button dimmed, or closes one that exists.
 */
using UnityEngine;

public class SubsidyView : MonoBehaviour
{

    private UILabel subsidyTime;
    private GameObject mall;
    private GameObject subsidy;
    private GameObject Quit;
    private UILabel MoneyTypeLabel;
    // Use this for initialization
    void Start()
    {
        subsidyTime = transform.FindChild("subsidyTime").gameObject.GetComponent<UILabel>();
        mall = transform.FindChild("mall").gameObject;
        subsidy = transform.FindChild("subsidy").gameObject;
        Quit = transform.FindChild("Quit").gameObject;
        MoneyTypeLabel = transform.FindChild("MoneyType").gameObject.GetComponent<UILabel>();
        UIEventListener.Get(mall).onClick = this.OnMallClick;
        UIEventListener.Get(subsidy).onClick = this.OnSubsidyClick;
        UIEventListener.Get(Quit).onClick = this.OnQuitClick;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
        }
        // Truncation means 0.7 seconds left already counts as 0 and enables claiming.
        int subsidyTimeTotal = (int)SubsidyModel.Inst.subsidyTime;
        if (subsidyTimeTotal > 0)
        {
            // For example, 3700 seconds gives 1 hour with 100 left over, which is 1 minute 40
            // seconds, shown as "01:01:40". Values under 10 get a leading zero; hours of 100 or
            // more are not padded.
            int hour = subsidyTimeTotal / 3600;
            int subsidyTimeReduceHour = subsidyTimeTotal % 3600;
            int miuute = subsidyTimeReduceHour / 60;
            int second = subsidyTimeReduceHour % 60;

            string Hour = hour.ToString().Length < 2 ? "0" + hour : hour.ToString();
            string Minute = miuute.ToString().Length < 2 ? "0" + miuute : miuute.ToString();
            string Second = second.ToString().Length < 2 ? "0" + second : second.ToString();
            subsidyTime.text = Hour + ":" + Minute + ":" + Second + " 后可领取破产补助";

            // The decrement is made on the model, not on a local copy, so a reopened panel
            // continues from the time that was left.
            SubsidyModel.Inst.subsidyTime = SubsidyModel.Inst.subsidyTime - Time.deltaTime;
        }
        else
        {
            subsidyTime.text = "可领取破产补助 "+SubsidyModel.Inst.subsidyMoney+" "+STTTools.GetMoneyType(SubsidyModel.Inst.moenyType);


            // Restores full alpha on the button that OpenSubsidyView dimmed to 100/255, marking it
            // claimable. This runs every frame while the time is zero or less.
            subsidy.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            subsidy.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = new Color(128f / 255, 89f / 255, 45f / 255, 1);
        }

    }

    private void OnQuitClick(GameObject go)
    {
        DestroyImmediate(this.gameObject);
    }
    /// <summary>
    /// Opens the shop page with item 10000 of the gold type and closes this panel.
    /// </summary>
    private void OnMallClick(GameObject go)
    {
        JumpEvent e = new JumpEvent();
        e.PageEnum =PageEnum.PAGE_SHOP;
        e.ItemID = 10000;
        e.ItemType = (int)ItemType.gold;
        Jump.JumpToPage(e);
        DestroyImmediate(this.gameObject);
    }
    private void OnSubsidyClick(GameObject go)
    {
        // Uses the same truncation as Update, so the button works exactly when the claim text is
        // shown; clicks before that do nothing.
        int subsidyTimeTotal = (int)SubsidyModel.Inst.subsidyTime;
        if (subsidyTimeTotal <= 0)
        {

            Message.SeverSend.SEND_CP_SUBSIDY_CONFIRM();
            DestroyImmediate(this.gameObject);
        }
        else
        { 
        
        }
    }



    /// <summary>
    /// Works as a toggle, like MyMessageView.OpenInfoView. An existing "SubsidyView" is destroyed
    /// and nothing new is made. Otherwise the prefab goes under "Camera", the money type label is
    /// set and the claim button stays dimmed until Update finds the time has run out.
    /// </summary>
    public static void OpenSubsidyView()
    {
        GameObject Camera = GameObject.Find("Camera");
        GameObject RootofALLUI = GameObject.Find("RootofALLUI");
        GameObject go = GameObject.Find("SubsidyView");
        if (go != null)
        {
            Destroy(go);
            return;
        }
        if (!Camera)
        {
            return;
        }
        GameObject Info = STTTools.NewResObj("UI/", "SubsidyView");
        Info.name = "SubsidyView";
        Info.transform.parent = Camera.transform;
        Info.transform.localScale = Vector3.one;
        Info.transform.localPosition = Vector3.zero;


        Info.transform.FindChild("MoneyType").gameObject.GetComponent<UILabel>().text = STTTools.GetMoneyType(SubsidyModel.Inst.moenyType) + "不足";
        Info.transform.FindChild("subsidy").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 100f / 255);
        Info.transform.FindChild("subsidy").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = new Color(128f / 255, 89f / 255, 45f / 255, 100f / 255);
    }

}
