/*
 * Runs the profile detail panel, with an edit/view toggle for name and sex. AmendClick flips
 * isAmend and enables or disables the name input and sex buttons to match. Leaving edit through a
 * button click checks and submits the new name. A MyNameError event puts the stored name back in
 * the input. Sex choices only write SelfInfo.sex and swap their highlight. OpenInfoView toggles
 * the panel under the "Camera" object.
 */
using UnityEngine;

public class MyMessageView : MonoBehaviour
{
    public UISprite[] sexButton;
    public GameObject[] sexButtonView;
    public GameObject[] sexObject;

    public GameObject Sex;
    public GameObject amend;
    public GameObject ok;
    public UIInput MyName;
    public GameObject Quit;
    public UILabel Name;
    //正在修改
    private bool isAmend = true;
    // Use this for initialization
    void Start()
    {
        EventGame.Inst.AddEvent(EventName.MyNameError, this.OnMyNameError);
        
        UIEventListener.Get(amend.gameObject).onClick = this.AmendClick;
        UIEventListener.Get(ok.gameObject).onClick = this.AmendClick;
        UIEventListener.Get(sexButton[0].gameObject).onClick = this.SexButtonNan;
        UIEventListener.Get(sexButton[1].gameObject).onClick = this.SexButtonNv;
        UIEventListener.Get(Quit).onClick = this.QuitClick;

        // isAmend starts true, so this first call turns it false, which is view mode. With a null
        // GO, no name is checked or sent.
        AmendClick(null);
        InstView();

    }

    void OnMyNameError(object[] value)
    {
        MyName.value = Message.Client.Instance().SelfInfo.mName;

    }
    // Update is called once per frame
    void Update()
    {

    }

    void QuitClick(GameObject go)
    {
        Destroy(this.gameObject);
    }
    private void AmendClick(GameObject GO)
    {
        // Both the edit and ok buttons call here, so each click switches between edit mode (true)
        // and view mode (false).
        isAmend = !isAmend;



        if (isAmend)
        {
            amend.SetActive(false);
            ok.SetActive(true);
            sexButton[0].gameObject.SetActive(true);
            sexButton[1].gameObject.SetActive(true);
            MyName.GetComponent<BoxCollider>().enabled = true;
            MyName.GetComponentInChildren<UISprite>().enabled = true;
            sexObject[0].SetActive(true);
            sexObject[1].SetActive(true);
            sexButton[0].gameObject.SetActive(true);
            sexButton[1].gameObject.SetActive(true);
            Name.color = new Color(252f / 255, 222f / 255, 177f / 255);
            Sex.SetActive(false);

        }
        else
        {
            amend.SetActive(true);
            ok.SetActive(false);

            if (GO != null)
            {
                // Spaces are removed only for the checks; the value sent and stored in Temp_Name
                // keeps them, so "a b" is sent as "a b". A name of only spaces becomes empty and
                // is rejected, which restores Temp_Name.
                string name = MyName.value.Replace(" ", string.Empty);
                if (name != string.Empty && !Keyword.CheckKeyword_Bool(name))
                {
                    Message.Client.Instance().SelfInfo.Temp_Name = MyName.value;
                    Message.Client.Instance().SelfInfo.ChangePickName(MyName.value);

                }
                else
                {
                    MyName.value = Message.Client.Instance().SelfInfo.Temp_Name;
                    TipsModel.Inst.TipAdd("名字非法");
                }

            }
            sexButton[0].gameObject.SetActive(false);
            sexButton[1].gameObject.SetActive(false);
            MyName.GetComponent<BoxCollider>().enabled = false;
            MyName.GetComponentInChildren<UISprite>().enabled = false;
            Name.color = new Color(128f / 255, 89f / 255, 45f / 255);
            sexObject[0].SetActive(false);
            sexObject[1].SetActive(false);
            sexButton[0].gameObject.SetActive(false);
            sexButton[1].gameObject.SetActive(false);
            Sex.SetActive(true);
        }

        // Resyncs the sex label and buttons after every toggle. Any value other than 1 shows the
        // female choice and, through SexButtonNv, writes 0 back, so a value of 2 would become 0.
        if (Message.Client.Instance().SelfInfo.sex == 1)
        {
            Sex.GetComponent<UILabel>().text = "男";
            SexButtonNan(null);
        }
        else
        {
            Sex.GetComponent<UILabel>().text = "女";
            SexButtonNv(null);
        }
    }

    void SexButtonNan(GameObject GO)
    {
        sexButtonView[0].SetActive(true);
        sexButtonView[1].SetActive(false);
        Message.Client.Instance().SelfInfo.sex = 1;;
    }
    void SexButtonNv(GameObject go)
    {
        sexButtonView[0].SetActive(false);
        sexButtonView[1].SetActive(true);
        Message.Client.Instance().SelfInfo.sex = 0;
    }

    void InstView()
    {
        // Only the highlight is set here; unlike AmendClick, SelfInfo.sex is not written.
        if (Message.Client.Instance().SelfInfo.sex == 0)
        {
            sexButtonView[0].SetActive(false);
            sexButtonView[1].SetActive(true);
        } else
        {
            sexButtonView[0].SetActive(true);
            sexButtonView[1].SetActive(false);
        }
        
    }




    /// <summary>
    /// Works as a toggle. An existing "MyMessage" object is destroyed and nothing new is made.
    /// Otherwise the prefab is created under "Camera" and named "MyMessage", so the next call and
    /// other Find lookups can see it. Nothing happens if no "Camera" exists.
    /// </summary>
    public static void OpenInfoView()
    {
        GameObject Camera = GameObject.Find("Camera");
        GameObject RootofALLUI = GameObject.Find("RootofALLUI");
        GameObject go = GameObject.Find("MyMessage");
        if (go != null)
        {
            Destroy(go);
            return;
        }
        if (!Camera)
        {
            return;
        }
        GameObject Info = STTTools.NewResObj("UI/", "MyMessage");
        Info.name = "MyMessage";
        Info.transform.parent = Camera.transform;
        Info.transform.localScale = Vector3.one;
        Info.transform.localPosition = Vector3.zero;
    }
}
