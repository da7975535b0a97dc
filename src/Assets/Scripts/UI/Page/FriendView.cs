/*
 * Builds and drives a friends window with three tabs: friends, friend requests and friend
 * messages. Start looks up the child objects, subscribes to EventGame friend events and wires the
 * button clicks. It then asks the server for all friend statuses and, after a short delay, builds
 * the rows from the data lists in FriendModel.mInst. Each row is a FriendCom cloned from a hidden
 * template and kept in a list whose index matches the model list it was built from. Later events
 * either rebuild every row through SetView or move, refresh or remove single rows, while Update
 * polls the model's flags for the tab badges.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 好友界面
/// </summary>
public class FriendView : MonoBehaviour
{
    GameObject MyFriendButton;          //我的好友按钮
    GameObject FriendAddButton;         //朋友请求按钮
    GameObject FriendMessageButton;     //朋友信息按钮
    /// <summary>
    /// 我的好友，朋友请求，朋友信息按钮变化图
    /// </summary>
    GameObject HaveFriendButtonSprite,FriendAddButtonSprite,FriendMessageButtonSprite;
    GameObject HaveFriendObject;        //我的好友对象
    GameObject FriendAddObject;         //朋友请求对象
    GameObject FriendMessageObject;     //朋友信息对象
    FriendCom AddFriend;                //添加朋友
    UIInput FriendInput;                //朋友输入
    GameObject AddFriendButton;         //添加做朋友按钮
    GameObject Quit;//退出页面
    GameObject MyFriendPanel,FriendAddPanel,FriendMessagePanel;//三个面板

    /// <summary>
    /// The three row lists line up by index with FriendModel's HaveFriendData, FriendAddData and
    /// FriendMessageData, and the handlers below index both sides with the same i.
    /// </summary>
    List<FriendCom> HaveFriend = new List<FriendCom>();//好友
    List<FriendCom> FriendAdd = new List<FriendCom>();//请求好友
    List<FriendCom> FriendMessage = new List<FriendCom>();//好友消息


    UILabel ID;

    GameObject AddFriendSum;            //添加好友上限
    GameObject IsHaveFriend;            //显示没有好友
    GameObject IsFriendMessage;         //显示没有公告

    MailView mailViewHaveMoney;        //带钱的邮箱
    MailView mailViewNotMoney;         //不带钱的邮箱

    /// <summary>
    /// Target local y for the search result row, set in Start as AddFriend's y minus its widget
    /// height minus 10. For example, y 100 and height 80 give 10.
    /// </summary>
    float FriendAddEndPos;              //请求好友是最高高度

    GameObject InviteFriendButton;      //邀请好友按钮
    /// <summary>
    /// 实例化
    /// </summary>
    void InstParameters()
    {
        // Every lookup assumes the prefab hierarchy holds these exact child names, and FindChild
        // yields null when one is missing, so the following .gameObject access fails. It must run
        // before anything else reads these fields.
        GameObject friends_background = transform.FindChild("friends_background").gameObject;
        GameObject button = friends_background.transform.FindChild("button").gameObject;
        MyFriendButton = button.transform.FindChild("MyFriend").gameObject;
        FriendAddButton = button.transform.FindChild("FriendAdd").gameObject;
        FriendMessageButton = button.transform.FindChild("FriendMessage").gameObject;
        HaveFriendButtonSprite = MyFriendButton.transform.FindChild("bg").gameObject;
        FriendAddButtonSprite = FriendAddButton.transform.FindChild("bg").gameObject;
        FriendMessageButtonSprite = FriendMessageButton.transform.FindChild("bg").gameObject;
        MyFriendPanel = friends_background.transform.FindChild("HaveFriendPanel").gameObject;
        FriendAddPanel = friends_background.transform.FindChild("FriendADD").gameObject;
        FriendMessagePanel = friends_background.transform.FindChild("FriendMessagePanel").gameObject;
        HaveFriendObject = MyFriendPanel.transform.FindChild("FriendCom").gameObject;
        GameObject addFriendPanel = FriendAddPanel.transform.FindChild("FriendAddPanel").gameObject;
        GameObject MessagePanel = addFriendPanel.transform.FindChild("MessagePanel").gameObject;
        GameObject MessageScrollView = MessagePanel.transform.FindChild("pos").gameObject;
        FriendAddObject = MessageScrollView.transform.FindChild("FriendCom").gameObject;

        FriendMessageObject = FriendMessagePanel.transform.FindChild("FriendCom").gameObject;
        AddFriend = addFriendPanel.transform.FindChild("FriendAdd").gameObject.GetComponent<FriendCom>();
        GameObject newfriend = FriendAddPanel.transform.FindChild("Sprite").gameObject;
        FriendInput = newfriend.transform.FindChild("Input").gameObject.GetComponent<UIInput>();
        AddFriendButton = newfriend.transform.FindChild("Sprite").gameObject;
        Quit = button.transform.FindChild("Quit").gameObject;

        ID = newfriend.transform.FindChild("ID").gameObject.GetComponent<UILabel>();
        AddFriendSum = newfriend.transform.FindChild("AddFriendSum").gameObject;
        IsHaveFriend = MyFriendPanel.transform.FindChild("tip").gameObject;
        IsFriendMessage = FriendMessagePanel.transform.FindChild("tip").gameObject;

        mailViewHaveMoney = transform.FindChild("SXS").gameObject.GetComponent<MailView>();
        mailViewNotMoney = transform.FindChild("SXW").gameObject.GetComponent<MailView>();

        InviteFriendButton = FriendAddPanel.transform.FindChild("InviteFriend").gameObject;
    }

    //初始化（委托，实例化）
    void Start()
    {
        // Must come first, because the listeners and click handlers below use the fields it fills.
        InstParameters();
        // Each handler added here has a matching RemoveEvent in OnDestroy, so the two lists must
        // stay in step when events change.
        EventGame.Inst.AddEvent(EventName.FriendDelete,OnFriendDelete);//添加事件  删除
        EventGame.Inst.AddEvent(EventName.FriendInst,OnFriendInst);                 //实例化
        EventGame.Inst.AddEvent(EventName.FriendAdd, OnFriendAdd);                  //增加
        EventGame.Inst.AddEvent(EventName.FriendComUpdate, OnFriendComUpdate);      //更新一项
        EventGame.Inst.AddEvent(EventName.FriendFind, OnFriendFind);                //找用户
        EventGame.Inst.AddEvent(EventName.FriendMessageStartPos, OnFriendMessageStartPos);                //初始位置
        EventGame.Inst.AddEvent(EventName.FriendAllUpdate, OnFriendAllUpdate);                //全部更新
        EventGame.Inst.AddEvent(EventName.FriendMailInfo, OnFriendMailInfo);
        UIEventListener.Get(MyFriendButton).onClick = MyFriendClick;         //按钮监听
        UIEventListener.Get(FriendAddButton).onClick = FriendAddClick;
        UIEventListener.Get(FriendMessageButton).onClick = FriendMessageClick;
        UIEventListener.Get(AddFriendSum).onClick = AddFriendSumClick;
        UIEventListener.Get(AddFriendButton).onClick = AddFriendClick;
        UIEventListener.Get(Quit).onClick = QuitClick;
        UIEventListener.Get(InviteFriendButton).onClick = OnInviteFriendClick;
        // Asks the server for every friend's status. The answer comes back through the events
        // registered above.
        Message.SeverSend.Send_CP_ALL_FRIEND_STATUS();                              //刷新所有的好友
        // Builds the lists one delay later, not right away.
        StartCoroutine(DownloadRes());                                              //下载资源
        // Read once from AddFriend's starting position, so OnFriendFind and
        // OnFriendMessageStartPos always aim at the same y.
        FriendAddEndPos = AddFriend.gameObject.transform.localPosition.y - AddFriend.gameObject.GetComponent<UIWidget>().height - 10;
        FriendModel.mInst.FriendMessageSort();
    }

    void Update()
    {
        // Polled every frame, so the two badges follow the model's flags without any event.
        bool isMail = FriendModel.mInst.GetIsMail();//是否是邮件按钮
        bool isAdd = FriendModel.mInst.GetIsAdd();//是否是请求
        
        if (isMail) //如果是邮件按钮
        {
            FriendMessageButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(true);
        }
        else        //如果不是邮件按钮
        {
            FriendMessageButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(false);
		}
        if (isAdd)
        {
            FriendAddButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(true);
        }
        else
        {
            FriendAddButton.transform.FindChild("HaveNewGonggao").gameObject.SetActive(false);
        }
        if (!isMail && !isAdd)
        {
            // Sent every frame for as long as neither flag is set.
            EventGame.Inst.DispatchEvent(EventName.IsFriendUpdate, new object[] { 2 });
        }
    }

    // 邀请好友界面
    void OnInviteFriendClick(GameObject go) 
    {
        InviteFriendView.OpenInviteFriend();
    }

    //添加好友上限
    void AddFriendSumClick(GameObject go) 
    {
        // Sends the player to the shop page with the item preset to ItemID 10000 and ItemType 2.
        Jump.JumpToPage(new JumpEvent { PageEnum = PageEnum.PAGE_SHOP,ItemID =10000,ItemType = 2});
    }

    void QuitClick(GameObject go)
    {
        // Destroying the window triggers OnDestroy, which unsubscribes the events.
        Destroy(gameObject);
    }

    IEnumerator DownloadRes()
    {
        // Turns both templates on with alpha 0 for 0.1 seconds, so they stay invisible while
        // active. It then restores alpha, hides them and builds the lists.
        HaveFriendObject.SetActive(true);
        FriendAddObject.SetActive(true);
        HaveFriendObject.GetComponent<UIWidget>().alpha = 0;
        FriendAddObject.GetComponent<UIWidget>().alpha = 0;
        yield return new WaitForSeconds(0.1f);
        HaveFriendObject.GetComponent<UIWidget>().alpha = 1;
        FriendAddObject.GetComponent<UIWidget>().alpha = 1;
        HaveFriendObject.SetActive(false);
        FriendAddObject.SetActive(false);
        // SetView itself turns the templates back on while it clones them.
        SetView();
        yield break;
    }

    //销毁（事件删除）
    void OnDestroy()
    {
        EventGame.Inst.RemoveEvent(EventName.FriendDelete, OnFriendDelete);
        EventGame.Inst.RemoveEvent(EventName.FriendInst, OnFriendInst);
        EventGame.Inst.RemoveEvent(EventName.FriendAdd, OnFriendAdd);
        EventGame.Inst.RemoveEvent(EventName.FriendComUpdate, OnFriendComUpdate);
        EventGame.Inst.RemoveEvent(EventName.FriendFind, OnFriendFind);
        EventGame.Inst.RemoveEvent(EventName.FriendMessageStartPos, OnFriendMessageStartPos);
        EventGame.Inst.RemoveEvent(EventName.FriendAllUpdate, OnFriendAllUpdate);
        EventGame.Inst.RemoveEvent(EventName.FriendMailInfo, OnFriendMailInfo);
    }

    void OnFriendMailInfo(object[] obj)
    {
        // Closes both mail views first, so that only one is ever left open. It then opens the
        // money or no-money view according to info.isMoney.
        FriendModel.FriendMail info = obj[0] as FriendModel.FriendMail;
        
        mailViewHaveMoney.Off();
        mailViewNotMoney.Off();
        if (info.isMoney)
        {
            mailViewHaveMoney.SetInfo(info);
            mailViewHaveMoney.Open();
        }
        else
        {
            mailViewNotMoney.SetInfo(info);
            mailViewNotMoney.Open();
        }
    }

    void OnFriendFind(object[] value)
    {
        FriendModel.FriendData data = value[0] as FriendModel.FriendData;
        // Slides the search result row to FriendAddEndPos over 0.5 seconds.
        iTween.MoveTo(AddFriend.gameObject, iTween.Hash("y",FriendAddEndPos,"time",0.5f,"islocal",true));
        // Diff is taken from AddFriend's current y. Each request row is moved by the same amount,
        // so the list keeps its spacing relative to the result row.
        float Diff = FriendAddEndPos - AddFriend.gameObject.transform.localPosition.y;
        for (int i = 0; i < FriendAdd.Count; i++)
        {
            float value1 = FriendAdd[i].gameObject.transform.localPosition.y + Diff;
            iTween.MoveTo(FriendAdd[i].gameObject, iTween.Hash("y", value1, "time", 0.5f, "islocal", true));
        }
        // The found user's data is shown in the result row with index 0.
        AddFriend.SetInfo(data, 0);
    }

    void OnFriendMessageStartPos(object[] obj)
    {
        // The argument must be a boxed float, because the unboxing cast fails for any other
        // numeric type.
        float count = (float)obj[0];

        // With FriendAddEndPos 10 and an argument of 40, count becomes -30. Each request row then
        // moves to y + 30 over one second.
        count = FriendAddEndPos - count;
        for (int i = 0; i < FriendAdd.Count; i++)
        {
            float offsetY = FriendAdd[i].gameObject.transform.localPosition.y - count;
            iTween.MoveTo(FriendAdd[i].gameObject, iTween.Hash("y", offsetY, "time", 1.0f, "islocal", true));
        }
    }

    void AddFriendClick(GameObject go)
    {
        // The input text goes through UTF-8 and back; the bytes are what the server request sends.
        // An empty string is checked on the decoded copy.
        Byte[] temp = System.Text.Encoding.UTF8.GetBytes(FriendInput.value);            //先转换
        string strname = System.Text.Encoding.UTF8.GetString(temp);
        if (strname == string.Empty)                                                    //没有输入帐号
        {
            TipsModel.Inst.TipAdd("请输入帐号");
        }
        else if (FriendInput.value == Message.Client.Instance().SelfInfo.mName)         //添加自己
        {
            TipsModel.Inst.TipAdd("不能加自己");
        }
        else if (!FriendModel.mInst.isFindFriend)
        {
            Message.SeverSend.Send_CP_USR_INFO(temp, 0);
            FriendModel.mInst.isFindFriend = true;
        }
        else
        {
            TipsModel.Inst.TipAdd("请稍等....");
        }
    }
    //全部更新
    void OnFriendAllUpdate(object[] obj)
    {
        // The first argument picks the list: 1 refreshes the message rows and 2 refreshes the
        // friend rows. Any other value does nothing.
        int num = Convert.ToByte(obj[0]);           //强转   1 好友消息  2 好友
        switch (num)
        {
            case 1:
                // Iterates over the view rows and reads the model at the same index, so the model
                // list must have at least as many entries as there are rows.
                for (int i = 0; i < FriendMessage.Count; i++)
                {
                    FriendMessage[i].SetInfo(FriendModel.mInst.FriendMessageData[i], (byte)i);
                }
                break;
            case 2:
                for (int i = 0; i < HaveFriend.Count; i++)
                {
                    HaveFriend[i].SetInfo(FriendModel.mInst.HaveFriendData[i], (byte)i);
                }
                break;
        }
    }
    //消息
    void FriendMessageClick(GameObject go)
    {
        // The selected tab's bg sprite is hidden and its depth raised to 10, while the other two
        // tabs get depth 4. All three panels stay active and only their alpha shows or hides them.
        // The two sibling handlers follow the same pattern for their own tabs.
        HaveFriendButtonSprite.SetActive(true);
        FriendAddButtonSprite.SetActive(true);
        FriendMessageButtonSprite.SetActive(false);
        FriendAddButton.GetComponent<UISprite>().depth = 4;
        MyFriendButton.GetComponent<UISprite>().depth = 4;
        FriendMessageButton.GetComponent<UISprite>().depth = 10;
        MyFriendPanel.GetComponent<UIPanel>().alpha = 0;
        FriendAddPanel.GetComponent<UIWidget>().alpha = 0;
        FriendMessagePanel.GetComponent<UIPanel>().alpha = 1;
    }
    //请求
    void FriendAddClick(GameObject go)
    {
        HaveFriendButtonSprite.SetActive(true);
        FriendAddButtonSprite.SetActive(false);
        FriendMessageButtonSprite.SetActive(true);
        FriendAddButton.GetComponent<UISprite>().depth = 10;
        MyFriendButton.GetComponent<UISprite>().depth = 4;
        FriendMessageButton.GetComponent<UISprite>().depth = 4;
        MyFriendPanel.GetComponent<UIPanel>().alpha = 0;
        FriendAddPanel.GetComponent<UIWidget>().alpha = 1;
        FriendMessagePanel.GetComponent<UIPanel>().alpha = 0;
    }
    //朋友
    void MyFriendClick(GameObject go)
    {
        HaveFriendButtonSprite.SetActive(false);
        FriendAddButtonSprite.SetActive(true);
        FriendMessageButtonSprite.SetActive(true);
        FriendAddButton.GetComponent<UISprite>().depth = 4;
        MyFriendButton.GetComponent<UISprite>().depth = 10;
        FriendMessageButton.GetComponent<UISprite>().depth = 4;
        MyFriendPanel.GetComponent<UIPanel>().alpha = 1;
        FriendAddPanel.GetComponent<UIWidget>().alpha = 0;
        FriendMessagePanel.GetComponent<UIPanel>().alpha = 0;
    }

    //消息展示
    void FriendMessageWidget(object value)
    {
        // Count 1 disables the UIWidget on the request rows' parent, and any other count enables
        // it.
        short count = Convert.ToInt16(value);
        if (count == 1)
        {
            FriendAddObject.transform.parent.gameObject.GetComponent<UIWidget>().enabled = false;
        }
        else
        {
            FriendAddObject.transform.parent.gameObject.GetComponent<UIWidget>().enabled = true;
        }
    }

    /// <summary>
    /// 设置界面
    /// </summary>
    void SetView()
    {
        // Full rebuild: destroys the earlier clones, clears the three lists, refreshes the count
        // label and the empty tips, then clones one row per model entry. It is called after the
        // delayed start and on the FriendInst and FriendAdd events.
        HaveFriendObject.SetActive(true);
        for (int i = 0; i < HaveFriend.Count; i++) //清空之前的东西
        {
            Destroy(HaveFriend[i].gameObject);
        }
        for (int i = 0; i < FriendAdd.Count; i++)
        {
            Destroy(FriendAdd[i].gameObject);
        }
        for (int i = 0; i < FriendMessage.Count; i++)
        {
            Destroy(FriendMessage[i].gameObject);
        }
        HaveFriend.Clear();
        FriendAdd.Clear();
        FriendMessage.Clear();
        // Both numbers are padded to four digits by GetString, for example 7 friends shows as
        // 0007.
        ID.text = "当前好友: " + GetString(FriendModel.mInst.HaveFriendData.Count) + "个  好友上限: " + GetString(Message.Client.Instance().SelfInfo.FriendSum);

        if (FriendModel.mInst.HaveFriendData.Count == 0)
        {
            IsHaveFriend.SetActive(true);
        }
        else
        {
            IsHaveFriend.SetActive(false);
        }

        if (FriendModel.mInst.FriendMessageData.Count == 0)
        {
            IsFriendMessage.SetActive(true);
        }
        else
        {
            IsFriendMessage.SetActive(false);
        }
        for (int i = 0; i < FriendModel.mInst.HaveFriendData.Count; i++)
        {
            GameObject g = Instantiate(HaveFriendObject) as GameObject;
            g.SetActive(true);
            g.transform.parent = HaveFriendObject.transform.parent.gameObject.transform;
            g.transform.localScale = new Vector3(1, 1, 1);
            // Rows are spaced by template height plus 7. For height 80, row i sits at templateY -
            // 87 * i.
            float height = HaveFriendObject.GetComponent<UIWidget>().height + 7;
            float y = HaveFriendObject.transform.localPosition.y - height * i;
            g.transform.localPosition = new Vector3(HaveFriendObject.transform.localPosition.x, y, HaveFriendObject.transform.localPosition.z);
            g.GetComponent<FriendCom>().SetInfo(FriendModel.mInst.HaveFriendData[i], (byte)i);
            HaveFriend.Add(g.GetComponent<FriendCom>());
        }
        HaveFriendObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        HaveFriendObject.SetActive(false);
        /**********************************************************************************/
        FriendAddObject.SetActive(true);
        for (int i = 0; i < FriendModel.mInst.FriendAddData.Count; i++)
        {
            GameObject g = Instantiate(FriendAddObject) as GameObject;
            g.SetActive(true);
            g.transform.parent = FriendAddObject.transform.parent.gameObject.transform;
            g.transform.localScale = new Vector3(1, 1, 1);
            float height = FriendAddObject.GetComponent<UIWidget>().height + 7;
            // Request rows are shifted by half a step, so row 0 sits 43.5 below the template for
            // height 80.
            float y = FriendAddObject.transform.localPosition.y - height * (i + 0.5f);
            g.transform.localPosition = new Vector3(FriendAddObject.transform.localPosition.x, y, FriendAddObject.transform.localPosition.z);
            g.GetComponent<FriendCom>().SetInfo(FriendModel.mInst.FriendAddData[i], (byte)i);
            FriendAdd.Add(g.GetComponent<FriendCom>());
        }
        FriendAddObject.SetActive(false);
        // The scroll view here is on the grandparent, because the request rows sit under an extra
        // "pos" object.
        FriendAddObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();

        /**********************************************************************************/
        for (int i = 0; i < FriendModel.mInst.FriendMessageData.Count; i++)
        {
            GameObject g = Instantiate(FriendMessageObject) as GameObject;
            g.SetActive(true);
            g.transform.parent = FriendMessageObject.transform.parent.gameObject.transform;
            g.transform.localScale = new Vector3(1, 1, 1);
            float height = FriendMessageObject.GetComponent<UIWidget>().height + 7;
            float y = FriendMessageObject.transform.localPosition.y - height * i;
            g.transform.localPosition = new Vector3(FriendMessageObject.transform.localPosition.x, y, FriendMessageObject.transform.localPosition.z);
            g.GetComponent<FriendCom>().SetInfo(FriendModel.mInst.FriendMessageData[i], (byte)i);
            FriendMessage.Add(g.GetComponent<FriendCom>());
        }
        // Unlike the two loops above, this template is not turned on before cloning; each clone is
        // turned on directly.
        FriendMessageObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        FriendMessageObject.SetActive(false);
    }

    //删除一项
    void OnFriendDelete(object[] obj)
    {
        // obj[0] selects the list and obj[1] the index of the row to remove.
        byte temp = Convert.ToByte(obj[0]);//转成byte
        int num = Convert.ToByte(obj[1]);//转成int
        switch (temp)
        {
            case (byte)FriendDeleteType.Friend:
                // Every later row moves up by one step and its idel drops by one, so its stored
                // index matches its new list position. The step is the y gap between the removed
                // row and the next one, for example 87. That row only exists when the loop runs at
                // all.
                for (int i = num + 1; i < HaveFriend.Count; i++)                                 //下一个向上走
                {
                    float diff = HaveFriend[num].gameObject.transform.localPosition.y - HaveFriend[num + 1].gameObject.transform.localPosition.y;
                    float value = HaveFriend[i].gameObject.transform.localPosition.y + diff;
                    HaveFriend[i].idel--;
                    iTween.MoveTo(HaveFriend[i].gameObject, iTween.Hash("y", value, "time", 0.5f, "islocal", true));
                }
                // The row is destroyed and removed only after the others have started moving,
                // because the step is read from its position.
                Destroy(HaveFriend[num].gameObject);
                HaveFriend.RemoveAt(num);
                break;
            // Case 1 removes a request row from the view only.
            case 1:
                for (int i = num + 1; i < FriendAdd.Count; i++)                                 //下一个向上走
                {
                    float diff = FriendAdd[num].gameObject.transform.localPosition.y - FriendAdd[num + 1].gameObject.transform.localPosition.y;
                    float value = FriendAdd[i].gameObject.transform.localPosition.y + diff;
                    FriendAdd[i].idel--;
                    iTween.MoveTo(FriendAdd[i].gameObject, iTween.Hash("y", value, "time", 0.5f, "islocal", true));
                }
                Destroy(FriendAdd[num].gameObject);
                FriendAdd.RemoveAt(num);
                break;
            // Case 2 turns a request into a friend. The row's data takes the next free friend
            // index, then the row is removed from both the view and FriendModel.FriendAddData.
            case 2://动画前移
                /////////////////////////////转换
                FriendModel.FriendData newData = FriendAdd[num].info;
                // HaveFriend.Count is the index the new friend would have at the end of the friend
                // list.
                newData.idel = (byte)HaveFriend.Count;
                for (int i = num + 1; i < FriendAdd.Count; i++)                                 //下一个向上走
                {
                    float diff = FriendAdd[num].gameObject.transform.localPosition.y - FriendAdd[num + 1].gameObject.transform.localPosition.y;
                    float value = FriendAdd[i].gameObject.transform.localPosition.y + diff;
                    FriendAdd[i].idel--;
                    iTween.MoveTo(FriendAdd[i].gameObject, iTween.Hash("y", value, "time", 0.5f, "islocal", true));
                }
                Destroy(FriendAdd[num].gameObject);
                FriendAdd.RemoveAt(num);
                FriendModel.mInst.FriendAddData.RemoveAt(num);
                break;
            case (byte)FriendDeleteType.Message:
                for (int i = num + 1; i < FriendMessage.Count; i++)                                 //下一个向上走
                {
                    float diff = FriendMessage[num].gameObject.transform.localPosition.y - FriendMessage[num + 1].gameObject.transform.localPosition.y;
                    float value = FriendMessage[i].gameObject.transform.localPosition.y + diff;
                    FriendMessage[i].idel--;
                    iTween.MoveTo(FriendMessage[i].gameObject, iTween.Hash("y", value, "time", 0.5f, "islocal", true));
                }
                Destroy(FriendMessage[num].gameObject);
                FriendMessage.RemoveAt(num);
                break;
        }

        // The empty tips and the count label are refreshed from the model's counts, not from the
        // view lists.
        if (FriendModel.mInst.HaveFriendData.Count == 0)
        {
            IsHaveFriend.SetActive(true);
        }
        else
        {
            IsHaveFriend.SetActive(false);
        }

        if (FriendModel.mInst.FriendMessageData.Count == 0)
        {
            IsFriendMessage.SetActive(true);
        }
        else
        {
            IsFriendMessage.SetActive(false);
        }

        ID.text = "当前好友: " + GetString(FriendModel.mInst.HaveFriendData.Count) + "个  好友上限: " + GetString(Message.Client.Instance().SelfInfo.FriendSum);
    }
    //实例
    void OnFriendInst(object[] value)
    {
        // Any FriendInst event rebuilds all three lists.
        SetView();
    }
    //增加
    void OnFriendAdd(object[] value)
    {
        Byte temp = Convert.ToByte(value[0]);           //转成byte
        FriendModel.FriendData data = value[1] as FriendModel.FriendData;
        // Rebuilds all three lists without using the two arguments.
        SetView();
    }

    //更新信息
    void OnFriendComUpdate(object[] value)
    {
        FriendModel.FriendData data = value[0] as FriendModel.FriendData;
        // Looks for the first friend row with the same temp_id and then for the first request row.
        // Only the first match is updated, and message rows are not searched.
        for (int i = 0; i < HaveFriend.Count; i++)
        {
            if (HaveFriend[i].info.temp_id == data.temp_id)
            {
                HaveFriend[i].SetInfo(data, (byte)i);
                return;
            }
        }
        for (int i = 0; i < FriendAdd.Count; i++)
        {
            if (FriendAdd[i].info.temp_id == data.temp_id)
            {
                FriendAdd[i].SetInfo(data, (byte)i);
                return;
            }
        }
    }

    //静态打开页面
    public static void OpenFriend()
    {
        GameObject uicamera = GameObject.Find("Camera");                                //找Camera
        GameObject parent = GameObject.Find("RootofALLUI");		                        //找父对象
        // Works as a toggle: if an object named Friend exists, it is destroyed and nothing new is
        // opened.
        GameObject tem = GameObject.Find("Friend");                                  //判断界面是否已被打开
        if (tem != null)                                                                //如果打开则关闭
        {
            Destroy(tem);
            return;
        }
        // Without a "Camera" object nothing is created.
        if (!uicamera)                                                                  //如果没有找到Camera则返回
        {
            return;
        }
        GameObject hb = STTTools.NewResObj("UI/", "FriendView");                  //载入UI/相应名字的好友界面
        // The name is set so that the next call finds this instance and closes it.
        hb.name = "Friend";
        hb.transform.parent = uicamera.transform;
        hb.transform.localScale = Vector3.one;
        hb.transform.localPosition = Vector3.zero;
    }

    string GetString(int _value)
    {
        // Writes the digits right-aligned into four zero-filled characters, for example 42 becomes
        // 0042 and 1234 stays 1234.
        string strID = _value.ToString();
        char[] myidentify = { '0', '0', '0', '0' };
        int n = 0;
        for (int i = 4 - strID.Length; i < 4; i++)
        {
            myidentify[i] = strID[n];
            n++;
        }
        return new string(myidentify);
    }
}
