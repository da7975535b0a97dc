/*
 * Runs the profile info panel. It fills in the name, ID, coins, diamonds and avatar from
 * Message.Client's SelfInfo, then builds one stats row for each entry in gameSum. GameZoonObject
 * serves as the first row and instantiated copies form the rest. UpdateInfo first destroys copies
 * left from an earlier run, so it can be run again. The avatar button opens the MyAcatarView
 * panel.
 */
using UnityEngine;

public class MyInfoView : MonoBehaviour
{
    public UIInput Name;
    public UILabel ID;
    public GameObject GameZoonObject;
    public UILabel money;
    public UILabel diamond;
    public UISprite avatar;
    public GameObject Quit;
    public GameObject SetAvatar;
    public GameObject myAvatarButton;
    GameObject[] ZoonArray;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(myAvatarButton).onClick = this.AvatarClick;
        UpdateInfo();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void AvatarClick(GameObject go)
    {
        // Activates the avatar panel and then refreshes it through StartInst, so a reopened panel
        // shows current data.
        SetAvatar.SetActive(true);
        SetAvatar.GetComponent<MyAcatarView>().StartInst();
    }

    private void QuitClick(GameObject go)
    {
        MyMessageView.OpenInfoView();
    }

    /// <summary>
    /// Fills the caller's 3-slot array with the labels of "zoon", "Sum" and "point", in that order,
    /// which is the index order UpdateInfo writes to.
    /// </summary>
    void InstObject(GameObject go,ref UILabel[] label)
    {
        GameObject point = go.transform.FindChild("point").gameObject;
        GameObject zoon = go.transform.FindChild("zoon").gameObject;
        GameObject Sum = go.transform.FindChild("Sum").gameObject;

        label[0] = zoon.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        label[1] = Sum.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        label[2] = point.transform.FindChild("Label").gameObject.GetComponent<UILabel>();

    }

    void UpdateInfo()
    {
        Name.value = Message.Client.Instance().SelfInfo.mName;
        ID.text = "ID:" + Message.Client.Instance().SelfInfo.accId;
        money.text = "金 币："+Message.Client.Instance().SelfInfo.money;
        diamond.text = "钻 石："+Message.Client.Instance().SelfInfo.diamond;
        Avatar.SetAvatar(avatar.gameObject, Message.Client.Instance().SelfInfo.mAvatar);
        if (ZoonArray != null)
        {
            for (int i = 0; i < ZoonArray.Length; i++)
            {
                DestroyImmediate(ZoonArray[i]);
            }
        }

        // The template is reset to a fixed position first because the end of this method moves it
        // down; without the reset each rerun would shift it further.
        GameZoonObject.transform.localPosition = new Vector3(18,100,0);
        UILabel[][] labelArray = new UILabel[Message.Client.Instance().SelfInfo.gameSum.Length][];
        for (int i = 0; i < labelArray.Length; i++)
        {
            labelArray[i] = new UILabel[3];
        }
        
        UILabel[] temp = new UILabel[3];
        InstObject(GameZoonObject,ref temp);
        labelArray[0] = temp;
        ZoonArray = new GameObject[Message.Client.Instance().SelfInfo.gameSum.Length - 1];
        // Copies go to index i in labelArray and to index i-1 in ZoonArray. Copy i sits 90 units
        // below copy i-1, starting at the template's y, so with 3 entries the copies sit at y 100
        // and 10.
        for (int i = 1; i < Message.Client.Instance().SelfInfo.gameSum.Length; i++)
        {
            GameObject ob = Instantiate(GameZoonObject) as GameObject;
            ob.transform.parent = GameZoonObject.transform.parent.gameObject.transform;
            ob.transform.localScale = new Vector3(1, 1, 1);
            ob.transform.localPosition = new Vector3(GameZoonObject.transform.localPosition.x, GameZoonObject.transform.localPosition.y - 90 * (i - 1), GameZoonObject.transform.localPosition.z);
            UILabel[] t = new UILabel[3];
            InstObject(ob, ref t);
            labelArray[i] = t;
            ZoonArray[i - 1] = ob;
        }

        // Moves the template below all copies. With 3 entries it lands at 100 - 90*2 = -80, so row
        // 0's data is shown last.
        GameZoonObject.transform.localPosition = new Vector3(GameZoonObject.transform.localPosition.x,GameZoonObject.transform.localPosition.y - 90 * ZoonArray.Length,GameZoonObject.transform.localPosition.z);
       
       for (int i = 0; i < Message.Client.Instance().SelfInfo.gameSum.Length; i++)
       {
           labelArray[i][0].text = HomeModel.Inst.GetZoonStr(Message.Client.Instance().SelfInfo.GameWinZoonID[i])+"胜率";
           labelArray[i][1].text = Message.Client.Instance().SelfInfo.winSum[i] + "胜/" + Message.Client.Instance().SelfInfo.loseSum[i] + "败/" + Message.Client.Instance().SelfInfo.tieSum[i] + "黄";
           // A games-played count of zero is replaced by 1, giving a rate of 0 instead of a
           // division by zero. For example, 7 wins of 20 gives 0.35.
           float WinRate=((float)Message.Client.Instance().SelfInfo.winSum[i] / (Message.Client.Instance().SelfInfo.gameSum[i]!=0?Message.Client.Instance().SelfInfo.gameSum[i]:1));


           // The cast truncates: 2 wins of 3 gives 66%, not 67%.
           labelArray[i][2].text = (int)(WinRate * 100)+"%";
       }

    }
}
