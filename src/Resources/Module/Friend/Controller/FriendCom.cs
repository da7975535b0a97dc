/*
 * Drives one row of the friend UI in one of four modes chosen by Type: an existing friend, an
 * incoming request, a search result to add, or a gift or mail message. Type, particularCom and
 * sendMailView are public and must be set before the row is used. SetInfo and Start each look up
 * the child widgets for the current mode. SetInfo paints them from the data, and Start wires only
 * that mode's click handlers. Clicks send requests through Message.SeverSend and report list
 * changes through EventGame events that carry idel.
 */
using HKGame.Runtime.Network;
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class FriendCom : MonoBehaviour {

    GameObject InfoButton;
    //好友界面炒作
    GameObject Delete;
    GameObject Sure;
    //赠送接受
    GameObject zhengsong;
    GameObject SendMail;
    UILabel zengsongLabel;
    GameObject jieshou;
    //信息
    GameObject Mail;
    //好友介绍
    UILabel ContentLabel;
    //添加好友
    GameObject Add;
    /// <summary>
    /// 好友名称
    /// </summary>
    UILabel Name;

    /// <summary>
    /// 好友原来的位置
    /// </summary>
    float FriendAddStartPos;

    /// <summary>
    /// The mode decides which child names the InstParameters methods look for and which handlers
    /// Start wires. The row prefab must have the children its mode needs, or FindChild returns null
    /// and the lookup throws.
    /// </summary>
    public enum FriendType
    {
        Have,
        Add,
        AddFriend,
        Message
    }
    //1是在线
    GameObject avatar;
    public FriendModel.FriendData info;
    /// <summary>
    /// This is the index given to SetInfo. It is sent as the second item of FriendDelete events and
    /// is cast to int for particularCom.SetInfo.
    /// </summary>
    public byte idel;
    public FriendType Type;
    public FriendParticularCom particularCom;
    public SendMailView sendMailView;
    /// <summary>
    /// For AddFriend rows this is true once the id is already in HaveFriendData or a request has
    /// been sent. Because of this, AddClick sends at most one request for each SetInfo.
    /// </summary>
    bool isHave;

    void Start () {
        // Every row registers its own listener. A single FriendDataUpdate therefore reaches each
        // live row, and each one refills and opens particularCom. OnDestroy removes the listener
        // by the same type and method.
        EventGame.Inst.AddEvent(EventName.FriendDataUpdate,OnFriendDataUpdate);
        switch (Type)
        {
            case FriendType.Have:
                InstParametersHave();
                UIEventListener.Get(zhengsong).onClick = zhengsongClick;
                UIEventListener.Get(SendMail).onClick = SendMailClick;
                UIEventListener.Get(InfoButton).onClick = InfoButtonClick;
                break;

            case FriendType.Add:
                InstParametersAdd();
                UIEventListener.Get(Delete).onClick = MessageDeleteClick;
                UIEventListener.Get(Sure).onClick = MessageSureClick;
                UIEventListener.Get(InfoButton).onClick = InfoButtonClick;
                break;
            case FriendType.AddFriend:
                InstParametersAddFriend();
                // AddClick slides the row back to the y recorded here.
                FriendAddStartPos = gameObject.transform.localPosition.y;
                UIEventListener.Get(Add).onClick = AddClick;
                UIEventListener.Get(InfoButton).onClick = InfoButtonClick;
                break;
            case FriendType.Message:
                InstParametersMessage();
                UIEventListener.Get(jieshou).onClick = jieshouClick;
                UIEventListener.Get(Mail).onClick = MailClicl;
                // A click anywhere on a Message row acts like its jieshou button or its Mail
                // button, depending on IsMail.
                UIEventListener.Get(gameObject).onClick = MyClick;
                break;
        }

    }
    void InstParametersHave()
    {
        Name = transform.FindChild("nickname").gameObject.GetComponent<UILabel>();
        InfoButton = transform.FindChild("avatar").gameObject;
        zhengsong = transform.FindChild("button_help_coin").gameObject;
        SendMail = transform.FindChild("mail").gameObject;
        zengsongLabel = zhengsong.transform.FindChild("Label_help").gameObject.GetComponent<UILabel>();
        avatar = InfoButton.transform.FindChild("Sprite").gameObject;
    }

    void InstParametersAdd()
    {
        Name = transform.FindChild("nickname").gameObject.GetComponent<UILabel>();
        InfoButton = transform.FindChild("avatar").gameObject;
        Delete = transform.FindChild("delete").gameObject;
        Sure = transform.FindChild("sure").gameObject;
        // In this mode Add and Sure point to the same child.
        Add = transform.FindChild("sure").gameObject;
        avatar = InfoButton.transform.FindChild("Sprite").gameObject;
    }

    void InstParametersAddFriend()
    {
        Name = transform.FindChild("nickname").gameObject.GetComponent<UILabel>();
        InfoButton = transform.FindChild("avatar").gameObject;
        avatar = InfoButton.transform.FindChild("Sprite").gameObject;
        Add = transform.FindChild("Add").gameObject;
    }

    void InstParametersMessage()
    {
        Name = transform.FindChild("nickname").gameObject.GetComponent<UILabel>();
        InfoButton = transform.FindChild("avatar").gameObject;
        jieshou = transform.FindChild("button_help_coin").gameObject;
        Mail = transform.FindChild("mail").gameObject;
        avatar = InfoButton.transform.FindChild("Sprite").gameObject;
        ContentLabel = transform.FindChild("Content").gameObject.GetComponent<UILabel>();
    }

    /// <summary>
    /// Endtime, nowTime and isDown make a one-second lock shared by SendMailClick and MailClicl.
    /// Each accepted click clears isDown, and Update sets it back once nowTime reaches Endtime.
    /// </summary>
    float Endtime = 1.0f;
    float nowTime;
    bool isDown = true;
    /// <summary>
    /// isInfoDown guards InfoButtonClick on its own. The SetInfoDown coroutine resets it after 0.5
    /// seconds.
    /// </summary>
    bool isInfoDown = true;
    void Update () {
        if (!isDown)
        {
            nowTime += Time.deltaTime;
            // At 60 frames per second deltaTime is about 0.0167, so about 60 frames pass before
            // the lock opens. nowTime then goes back to 0 and does not keep the overshoot.
            if (nowTime >= Endtime)
            {
                isDown = true;
                nowTime = 0;
            }
        }
    }

    void OnDestroy()
    {
        EventGame.Inst.RemoveEvent(EventName.FriendDataUpdate, OnFriendDataUpdate);
    }

    //我的点击事件
    void MyClick(GameObject go)
    {
        if (!info.IsMail)
        {
            
            jieshouClick(null);
        }
        else
        {
            
            MailClicl(null);
        }
    }

    void zhengsongClick(GameObject go)
    {
        // iszhengsong is cleared locally as soon as the request is sent. A second click on the
        // same row then only shows the tip, and the faded look set here matches what SetInfo
        // paints for the same state.
        if (info.iszhengsong)
        {
            Message.SeverSend.Send_CP_FRIEND_WEALTH_DONATE(info.temp_id);
            zengsongLabel.text = "已赠";
            zhengsong.transform.FindChild("coin").GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6666667f);
            zengsongLabel.color = new Color(0.91764706f, 0.7882353f, 0.5686275f, 0.6666667f);
            zengsongLabel.effectColor = new Color(0.3019608f, 0.16470589f, 0.019607844f, 0.5882353f);
            info.iszhengsong = false;
        }
        else
        {
            TipsModel.Inst.TipAdd("赠送过，或者达到上限");
        }
    }
    //发送按钮
    void SendMailClick(GameObject go)
    {
        if (isDown)
        {
            // The detail panel is closed before the mail view opens with this friend's name and
            // id.
            particularCom.Off();

            sendMailView.Open();
            sendMailView.SetInfo(info.temp_Name,info.temp_id);
            isDown = false;
            
        }      
    }
    //接收按钮
    void jieshouClick(GameObject go)
    {

        // A confirm is sent on every click, and the row's look does not change here.
        Message.SeverSend.Send_CP_WEALTH_DONATE_CONFIRM(info.temp_id);

    }
    //邮箱按钮
    void MailClicl(GameObject go)
    {
        if (isDown)
        {

            // The mail is marked read locally right after the request is sent, so the label
            // changes before any reply.
            Message.SeverSend.Send_CP_REQ_FRIEND_MSG(info.MailID);
            info.IsRead = true;
            Mail.GetComponentInChildren<UILabel>().text = "已读";
            isDown = false;

        }
    }
    //昵称和头像按钮
    void InfoButtonClick(GameObject go)
    {
        if (isInfoDown)
        {
            // Sends the details request and at once passes the local data, the index and the mode
            // to particularCom.
            Message.SeverSend.Send_CP_REQ_FRIEND_INFO(info.temp_id);
            particularCom.SetInfo(info, (int)idel, Type);
            isInfoDown = false;

            StartCoroutine(SetInfoDown());

        }
    }
    IEnumerator SetInfoDown()
    {
        yield return new WaitForSeconds(0.5f);
        isInfoDown = true;
    }
    void OnFriendDataUpdate(object[] obj)
    {
        // obj[0] is cast with as, so a payload of any other type hands null to
        // particularCom.SetInfo.
        FriendModel.FriendData value = obj[0] as FriendModel.FriendData;
        particularCom.SetInfo(value);
        particularCom.Open();
    }
    //添加好友
    void AddClick(GameObject go)
    {
        // Compares the current friend count with the player's FriendSum cap. With 20 friends and a
        // cap of 20 the check fails and the buy dialog opens instead.
        if (FriendModel.mInst.HaveFriendData.Count < Message.Client.Instance().SelfInfo.FriendSum)
        {
            // The row slides back to its recorded y over one second on every click under the cap,
            // even when a request was already sent.
            iTween.MoveTo(gameObject, iTween.Hash("y", FriendAddStartPos, "time", 1f, "islocal", true));
            if (!isHave)
            {
                Message.SeverSend.Send_CP_ADD_USR_FRIEND(info.temp_id);
                isHave = true;
                // Once a request is sent, listeners receive the row's original y.
                EventGame.Inst.DispatchEvent(EventName.FriendMessageStartPos, new object[] { FriendAddStartPos });
            }
        }
        else
        {
            TipsModel.Inst.ButtonBoxAdd(TipString.GetString(TipStringEnum.haoyoushangxian), "购买", "取消", BuyFriend, BuyFriendEnd, true);
        }
    }

    void BuyFriend()
    {
        // This is the confirm action of the full-friend-list dialog. It jumps to the shop page
        // with the ItemID and ItemType set here.
        Jump.JumpToPage(new JumpEvent
        {
            PageEnum =  PageEnum.PAGE_SHOP,
            ItemID = 10000,
            ItemType = 2
        });
    }

    /// <summary>
    /// This is the cancel action of the same dialog, and it does nothing.
    /// </summary>
    void BuyFriendEnd()
    {
        
    }

    //消息界面的接收按钮,增加好友
    void MessageSureClick(GameObject go)
    {
        // The cap is checked first. If the requester is already in HaveFriendData, the request is
        // still confirmed with 0 and the row is dropped through FriendDelete, but the list is left
        // unchanged and no FriendAdd is raised.
        if (FriendModel.mInst.HaveFriendData.Count < Message.Client.Instance().SelfInfo.FriendSum)
        {
            for (int i = 0; i < FriendModel.mInst.HaveFriendData.Count; i++)
            {
                if (info.temp_id == FriendModel.mInst.HaveFriendData[i].temp_id)
                {
                    Message.SeverSend.Send_CP_FRIEND_CONFIRM(info.temp_id, 0);
                    EventGame.Inst.DispatchEvent(EventName.FriendDelete, new object[] { 2, idel });
                    return;
                }
            }
            // Otherwise the friend is added and the list sorted locally before the confirm is
            // sent. FriendAdd then carries 1 and the data, and FriendDelete carries 2 and idel.
            // FriendAddData is not changed on this path.
            FriendModel.mInst.HaveFriendData.Add(info);
            FriendModel.mInst.HaveFriendSort();
            Message.SeverSend.Send_CP_FRIEND_CONFIRM(info.temp_id, 0);
            EventGame.Inst.DispatchEvent(EventName.FriendAdd, new object[] {1, info });
            EventGame.Inst.DispatchEvent(EventName.FriendDelete, new object[] { 2, idel });
        }
        else
        {
            TipsModel.Inst.ButtonBoxAdd(TipString.GetString(TipStringEnum.haoyoushangxian), "购买", "取消", BuyFriend, BuyFriendEnd, true);
        }

    }
    //消息界面的删除按钮
    void MessageDeleteClick(GameObject go)
    {
        // Rejecting removes the request from FriendAddData, confirms with 1 and raises
        // FriendDelete with 1 and idel. Accepting uses 2 instead.
        FriendModel.mInst.FriendAddData.Remove(info);
        Message.SeverSend.Send_CP_FRIEND_CONFIRM(info.temp_id, 1);
        EventGame.Inst.DispatchEvent(EventName.FriendDelete,new object[] {1, idel });

    }


    /// <summary>
    ///  分流点
    /// </summary>
    /// <param name="Temp_info"></param>
    /// <param name="i"></param>
    public void SetInfo(FriendModel.FriendData Temp_info, byte i)
    {
        // Because the widgets are looked up again here, SetInfo works whether or not Start has
        // already run.
        info = Temp_info;
        idel = i;
        switch(Type)
        {
            case FriendType.Add:
                InstParametersAdd();
                break;
            case FriendType.AddFriend:
                InstParametersAddFriend();
                break;
            case FriendType.Have:
                InstParametersHave();
                break;
            case FriendType.Message:
                InstParametersMessage();
                break;
        }

        Name.text = info.temp_Name;
        // isHave is reset for each new data, so a reused row does not carry over a sent request.
        isHave = false;
        if (Type == FriendType.AddFriend)
        {
            // The loop scans the whole list without stopping at a match. Any equal temp_id marks
            // the row as already added.
            for (int j = 0; j < FriendModel.mInst.HaveFriendData.Count; j++)
            {
                if (FriendModel.mInst.HaveFriendData[j].temp_id == info.temp_id)
                {
                    isHave = true;
                }
            }
            if (isHave)
            {
                Add.GetComponentInChildren<UILabel>().text = "已添加";
            }
            else
            {
                Add.GetComponentInChildren<UILabel>().text = "添加好友";
            }

        }
        if (Type == FriendType.Have)
        {
            if (info.iszhengsong)
            {
                zengsongLabel.text = "赠送";
                zhengsong.transform.FindChild("coin").GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                zengsongLabel.color = new Color(0.8117647f, 0.6627451f, 0.40784314f, 1.0f);
                zengsongLabel.effectColor = new Color(0.3019608f, 0.16470589f, 0.019607844f, 1.0f);
            }
            else
            {
                zengsongLabel.text = "已赠";
                zhengsong.transform.FindChild("coin").GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6666667f);
                zengsongLabel.color = new Color(0.91764706f, 0.7882353f, 0.5686275f, 0.6666667f);
                zengsongLabel.effectColor = new Color(0.3019608f, 0.16470589f, 0.019607844f, 0.5882353f);
            }
            // When temp_Type is 1 the avatar frame and the name are drawn fully opaque. Any other
            // value draws them at half alpha.
            if (info.temp_Type == 1)
            {
                avatar.transform.parent.gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                Name.color = new Color(Name.color.r, Name.color.g, Name.color.b, 1.0f);
            }
            else
            {
                avatar.transform.parent.gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                Name.color = new Color(Name.color.r, Name.color.g, Name.color.b, 0.5f);
            }
        }

        if (Type == FriendType.Message)
        {
            // This gift text stays only when IsMail is false. For mail the headline below replaces
            // it.
            ContentLabel.text = "赠送给你" + STTTools.GetMoneyStr(info.GiftMoney) + STTTools.GetMoneyType(info.GiftMoneyType);
            if (info.IsMail)
            {
                if (info.MailType == FriendModel.MailType.PLAYER)
                {
                    Name.color = new Color(0.5019608f, 0.34901962f, 0.1764706f);
                    Name.effectStyle = UILabel.Effect.None;
                    Name.applyGradient = false;
                }
                if (info.MailType == FriendModel.MailType.SYSTEM)
                {
                    Name.color = new Color(0.972549f, 0.70980394f, 0.31764707f);
                    Name.effectStyle = UILabel.Effect.Outline;
                    Name.effectColor = new Color(0.41568628f, 0.22352941f, 0.023529412f);
                    Name.applyGradient = false;
                }
                    Mail.SetActive(true);
                string s = null;
                // Headlines longer than 8 characters are cut to their first 8 characters plus
                // "...". For example, 10 characters become 8 followed by the dots, and 8 or fewer
                // are shown whole. s starts as null, and appending a char to null gives that
                // char's text.
                if (info.headline.Length > 8)
                {
                    for (int i2 = 0; i2 < 8; i2++)
                    {
                        s += info.headline[i2];
                    }
                    s += "...";
                }
                    else
                    {
                        s = info.headline;
                    }

                ContentLabel.text = s;

                // Mail rows hide the jieshou button and show Mail. Rows that are not mail hide
                // Mail.
                jieshou.SetActive(false);
                if(info.IsRead)
                {
                    Mail.GetComponentInChildren<UILabel>().text = "已读";
                    Mail.transform.FindChild("coin").GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6666667f);
                    Mail.GetComponentInChildren<UILabel>().color = new Color(0.91764706f, 0.7882353f, 0.5686275f, 0.6666667f);
                    Mail.GetComponentInChildren<UILabel>().effectColor = new Color(0.3019608f, 0.16470589f, 0.019607844f, 0.5882353f);
                }
                else
                {
                    Mail.GetComponentInChildren<UILabel>().text = "未读";
                    Mail.transform.FindChild("coin").GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    Mail.GetComponentInChildren<UILabel>().color = new Color(0.8117647f, 0.6627451f, 0.40784314f, 1.0f);
                    Mail.GetComponentInChildren<UILabel>().effectColor = new Color(0.3019608f, 0.16470589f, 0.019607844f, 1.0f);
                }
            }
            else
            {
                Mail.SetActive(false);
            }
        }
        // This runs for every mode, after the painting for that mode.
        Avatar.SetAvatar(avatar, info.mAvatar);
       
    }
}
