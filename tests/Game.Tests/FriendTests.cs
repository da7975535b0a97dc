using Xunit;

namespace Game.Tests;

// Friends, mail, my messages, invite and feedback from the player against the server stand-in.
// Each test has its own seed accounts (13811000001..13). A faded widget prints "alpha 0.5": an offline friend.
[Collection("server")]
public class FriendTests(ServerFixture server)
{
    const string F = "Friend/friends_background/";
    const string Requests = F + "FriendADD/FriendAddPanel/MessagePanel/pos/";
    const string Messages = F + "FriendMessagePanel/";
    const string Open = "click FriendButton; wait 1; ";

    /// <summary>
    /// Every seed account here has the password 123456.
    /// </summary>
    static string LogIn(string acc) =>
        $"wait 6; type LogIn/InputAcc {acc}; type LogIn/InputPassWorld 123456; click LogIn/LoginButton; wait 2; ";

    /// <summary>
    /// This looks from the last echo of the command. A command never echoed gives LastIndexOf -1,
    /// and Substring then throws.
    /// </summary>
    static string After(string shown, string command) => shown.Substring(shown.LastIndexOf("> " + command));

    // Two players at once: 冯远 finds 陈晨 by account and asks; the request reaches 陈晨 at once, who
    // accepts; both lists then show the other, online.
    [Fact]
    public void OnePlayerFindsAndAsksTheOtherAcceptsAndBothListsShowIt()
    {
        // The waits are matched across the two players. 冯远 waits 7 s after asking, long enough for
        // 陈晨's 5 s plus the accept. 陈晨 waits 3 s at the end so as to stay online while 冯远's list
        // is shown.
        string[] shown = server.PlayTogether(
            LogIn("13811000001") + Open + $"click {F}button/FriendAdd; type {F}FriendADD/Sprite/Input 13811000002; click {F}FriendADD/Sprite/Sprite; wait 1; "
                + $"show {F}FriendADD/FriendAddPanel/FriendAdd; click {F}FriendADD/FriendAddPanel/FriendAdd/Add; wait 7; click {F}button/MyFriend; show {F}HaveFriendPanel",
            LogIn("13811000002") + Open + $"click {F}button/FriendAdd; wait 5; show {Requests}; click {Requests}FriendCom(Clone)/sure; wait 1; "
                + $"click {F}button/MyFriend; show {F}HaveFriendPanel; wait 3");
        Assert.Contains("nickname [UILabel \"陈晨\"]", shown[0]);
        Assert.Contains("Label [UILabel \"添加好友\"]", shown[0]);
        Assert.Contains("nickname [UILabel \"陈晨\"]", After(shown[0], $"show {F}HaveFriendPanel"));
        Assert.Contains("nickname [UILabel \"冯远\"]", After(shown[1], $"show {Requests}"));
        Assert.Contains("sure [UILabel \"同意\"", shown[1]);
        Assert.Contains("nickname [UILabel \"冯远\"]", After(shown[1], $"show {F}HaveFriendPanel"));
    }

    // A request made while away waits at login (the friends button is marked); the asker's details
    // show the game zones; refused, it is gone, also when the friends page is opened again.
    [Fact]
    public void ARequestWaitingAtLoginIsRefusedAfterSeeingTheAskersZones()
    {
        // 13811000004 starts with a request from 褚明 that is already waiting.
        string shown = server.Play(LogIn("13811000004") + "show FriendButton; " + Open + $"click {F}button/FriendAdd; "
            + $"click {Requests}FriendCom(Clone)/avatar; wait 1; show Friend/Info; click {Requests}FriendCom(Clone)/delete; wait 1; "
            + $"click {F}button/Quit; wait 0.5; " + Open + $"show {Requests}; show {F}button/FriendAdd");
        Assert.Contains("HaveNewGonggao [UISprite:Common_New]", After(shown, "show FriendButton"));
        Assert.Contains("name [UILabel \"褚明\"]", shown);
        Assert.Contains("Label [UILabel \"乐山胜率\"]", shown);
        Assert.Contains("Label [UILabel \"4胜/5败/1黄\"]", shown);
        // 4 wins in 4+5+1 = 10 games gives 40%.
        Assert.Contains("Label [UILabel \"40%\"]", shown);
        Assert.Contains("Label [UILabel \"楠溪江胜率\"]", shown);
        // Both checks come after the page is opened again, so a refused request must not come back
        // from the server.
        Assert.DoesNotContain("褚明", After(shown, $"show {Requests}"));
        Assert.DoesNotContain("HaveNewGonggao", After(shown, $"show {F}button/FriendAdd"));
    }

    // An offline friend is faded; from the friend's details (wealth, delete button) the friend is deleted.
    [Fact]
    public void AFriendIsDeletedFromTheFriendsDetails()
    {
        string shown = server.Play(LogIn("13811000005") + Open + $"show {F}HaveFriendPanel; click {F}HaveFriendPanel/FriendCom(Clone)/avatar; wait 1; "
            + $"show Friend/Info; click Friend/Info/backGround/delete; wait 1; show {F}HaveFriendPanel");
        Assert.Contains("nickname [UILabel \"沈月\" alpha 0.5]", shown);
        // 万 is ten thousand, so 1.2万 is about 12,000.
        Assert.Contains("jb [UILabel \"金币：1.2万\"]", shown);
        Assert.Contains("delete [UILabel \"删除好友\"", shown);
        string after = After(shown, $"show {F}HaveFriendPanel");
        Assert.DoesNotContain("沈月", after);
        Assert.Contains("tip [UILabel \"您还没有好友，快去添加吧\"]", after);
    }

    // 韩雪 gives 杨帆 the daily gift while 杨帆 is away; 杨帆 finds it in the messages at login and takes it.
    [Fact]
    public void ADailyGiftIsTakenFromTheMessages()
    {
        // The two Plays run one after the other, so 杨帆 is away while 韩雪 gives the gift.
        string given = server.Play(LogIn("13811000007") + Open + $"click {F}HaveFriendPanel/FriendCom(Clone)/button_help_coin; wait 0.5; show {F}HaveFriendPanel");
        string shown = server.Play(LogIn("13811000008") + "show MainManueUI/Money/JB; " + Open + $"click {F}button/FriendMessage; show {Messages}; "
            + $"click {Messages}FriendCom(Clone)/button_help_coin; wait 1; show {Messages}; show MainManueUI/Money/JB");
        Assert.Contains("Label_help [UILabel \"已赠\"", given);
        Assert.Contains("JB [UILabel \"3000\"]", shown);
        Assert.Contains("Content [UILabel \"赠送给你200金币\"]", shown);
        Assert.Contains("tip [UILabel \"暂无消息\"]", After(shown, $"show {Messages}"));
        // 3000 before taking the gift plus 200 from it gives 3200.
        Assert.Contains("JB [UILabel \"3200\"]", After(shown, "show MainManueUI/Money/JB"));
    }

    // With as many friends as the limit, adding one more offers the box to buy more room.
    [Fact]
    public void AFullFriendListOffersTheBoxToBuyMore()
    {
        string shown = server.Play(LogIn("13811000009") + Open + $"click {F}button/FriendAdd; type {F}FriendADD/Sprite/Input 13811000004; "
            + $"click {F}FriendADD/Sprite/Sprite; wait 1; click {F}FriendADD/FriendAddPanel/FriendAdd/Add; wait 0.5; show {F}FriendADD/Sprite/ID; show TipsView");
        // The counts are padded to four digits. One friend against a limit of one is already full.
        Assert.Contains("ID [UILabel \"当前好友: 0001个  好友上限: 0001\"]", shown);
        Assert.Contains("Content0 [UILabel \"好友达到上限\"]", shown);
        Assert.Contains("Label [UILabel \"购买\"]", shown);
    }

    // 尤佳 sends 许诺 a mail with 100 gold (her gold goes down); 许诺 reads it, cannot delete it before
    // taking the gold, takes it (his gold goes up) and deletes it.
    [Fact]
    public void AMailWithGoldIsSentReadTakenAndDeleted()
    {
        string sent = server.Play(LogIn("13811000011") + Open + $"click {F}HaveFriendPanel/FriendCom(Clone)/mail; wait 0.5; "
            + "type Friend/SX/Headline 生日快乐; type Friend/SX/Content 送你一点金币; type Friend/SX/MoneySum 100; click Friend/SX/Send; wait 1; "
            + "show MainManueUI/Money/JB");
        string shown = server.Play(LogIn("13811000012") + Open + $"click {F}button/FriendMessage; show {Messages}; "
            + $"click {Messages}FriendCom(Clone)/mail; wait 1; show Friend/SXS; click Friend/SXS/Delete; wait 0.5; show TipsView; "
            + $"click Friend/SXS/User; wait 1; show Friend/SXS/neirong; show MainManueUI/Money/JB; click Friend/SXS/Delete; wait 1; show {Messages}");
        // 100 sent: 2900. Below, 3100 after taking 100. Each is 100 away from 3000.
        Assert.Contains("JB [UILabel \"2900\"]", sent);
        Assert.Contains("Content [UILabel \"生日快乐\"]", shown);
        Assert.Contains("Label [UILabel \"未读\"]", shown);
        Assert.Contains("Content [UILabel \"送你一点金币\"]", shown);
        Assert.Contains("Money [UILabel \"100\"]", shown);
        // Deleting is refused while the mail's gold has not been taken.
        Assert.Contains("Content0 [UILabel \"私信中资金未收取\"]", shown);
        Assert.Contains("Money [UILabel \"已收取\"]", shown);
        Assert.Contains("JB [UILabel \"3100\"]", shown);
        Assert.Contains("tip [UILabel \"暂无消息\"]", After(shown, $"show {Messages}"));
    }

    // My messages: a nickname with a filtered word is refused (名字非法), another one is taken by the server.
    [Fact]
    public void ANicknameWithAFilteredWordIsRefusedAndAnotherIsTaken()
    {
        string shown = server.Play(LogIn("13811000013") + "click MyInfoButton; wait 1; "
            + "click MyMessage/Info/amend; type MyMessage/Info/Name 赌博王; click MyMessage/Info/ok; wait 0.5; show MyMessage/Info/Name; show TipsView; "
            + "click MyMessage/Info/amend; type MyMessage/Info/Name 何小平; click MyMessage/Info/ok; wait 1; show MainManueUI/PlayerName");
        // After the refusal the field goes back to the old nickname.
        Assert.Contains("Name [UIInput \"何平\"", After(shown, "show MyMessage/Info/Name"));
        Assert.Contains("[UILabel \"名字非法\"", shown);
        Assert.Contains("PlayerName [UILabel \"何小平\"]", shown);
    }

    // Inviting from the friends page hands the text to the phone: QQ, WeChat, and an SMS to a contact of the phone's.
    [Fact]
    public void InvitingFriendsHandsTheTextToThePhone()
    {
        // The phone's contacts file lives in the data dir given to Play. Data/1 is the second
        // contact, 赵敏 (13900000002).
        string phone = Directory.CreateTempSubdirectory("game-test-").FullName;
        File.WriteAllText(Path.Combine(phone, "contacts.txt"), "王五,13900000001\n赵敏,13900000002\n");
        string shown = server.Play(LogIn("13811000013") + Open + $"click {F}button/FriendAdd; click {F}FriendADD/InviteFriend; wait 0.5; "
            + "click InviteFriendView/QQ; wait 2.2; click InviteFriendView/WeiXin; click InviteFriendView/SMS; wait 0.3; click InviteFriendView/SMSView/Data/1/Invite", phone);
        Assert.Contains("currentActivity.Call ShareTextToQQ(\"贰柒拾，好玩、刺激，乐山人永恒的经典，快来一起玩吧！http://game.example/android/game.apk\")", shown);
        Assert.Contains("currentActivity.Call ShareTextToWX(\"贰柒拾，好玩、刺激，乐山人永恒的经典，快来一起玩吧！http://gm.example/download/index.html\", 2)", shown);
        Assert.Contains("currentActivity.Call SendSMSWithBody(\"13900000002\", \"我正在玩乐山贰柒拾，", shown);
    }

    // Feedback from the settings: an empty text is refused on the phone, a text is kept by the web
    // service (sent tip), one longer than it takes gets the failed tip.
    [Fact]
    public void FeedbackIsSentAndAnEmptyOrTooLongOneIsNot()
    {
        string shown = server.Play(LogIn("13811000013") + "click MainManueUI/SettingButton; wait 0.5; click SetUI/Feedback; "
            + "click SetUI/FeedbackView/Send; wait 0.5; show TipsView; "
            + "type SetUI/FeedbackView/Input 出牌按钮太小了; click SetUI/FeedbackView/Send; wait 1; show TipsView/Box2; click TipsView/Box2; "
            + $"click SetUI/Feedback; type SetUI/FeedbackView/Input {new string('太', 201)}; click SetUI/FeedbackView/Send; wait 1; show TipsView/Box1");
        Assert.Contains("[UILabel \"请输入内容\"", shown);
        Assert.Contains("Content0 [UILabel \"反馈已成功提交\"]", shown);
        Assert.Contains("Content [UILabel \"反馈提交失败 请重试\"]", shown);
        using var http = new HttpClient();
        // Only the short text is kept: the empty one never left the phone and the long one failed.
        Assert.Equal("出牌按钮太小了\n", http.GetStringAsync($"http://127.0.0.1:{server.HttpPort}/suggestion/list?uid=1113").Result);
    }
}

// FriendModel on its own: the sorting of the lists and the updates from the server's answers.
public class FriendModelTests
{
    /// <summary>
    /// temp_Type 1 is online, 0 offline.
    /// </summary>
    static FriendModel.FriendData Friend(int id, byte online) => new() { temp_id = id, temp_Type = online };

    // Online friends first, in their order; messages by mail id, the read ones last.
    [Fact]
    public void ListsSortOnlineFriendsAndUnreadMailFirst()
    {
        var m = new FriendModel();
        m.HaveFriendData.AddRange([Friend(1, 0), Friend(2, 1), Friend(3, 0), Friend(4, 1)]);
        // Friend 3 goes online. Online friends keep their list order (2, 3, 4), and the offline
        // one (1) comes after.
        m.Handle_SP_ALL_FRIEND_STATUS(3, 1);
        Assert.Equal(new[] { 2, 3, 4, 1 }, m.HaveFriendData.Select(f => f.temp_id));

        m.FriendMessageData.AddRange([new() { MailID = 7 }, new() { MailID = 5, IsRead = true }, new() { MailID = 6 }, new() { MailID = 4, IsRead = true }]);
        m.FriendMessageSort();
        // Unread before read, each part by ascending mail id.
        Assert.Equal(new[] { 6, 7, 4, 5 }, m.FriendMessageData.Select(f => f.MailID));
    }

    // A summary adds a mail once (read from its state bit); the details of a player asking to be a
    // friend replace the request's entry, keep its state and tell the view (FriendComUpdate).
    [Fact]
    public void SummariesAddOnceAndDetailsReplaceTheEntryAndTellTheView()
    {
        var m = new FriendModel();
        byte[] name = System.Text.Encoding.UTF8.GetBytes("褚明"), avatar = [1, (byte)'A'];
        m.Handle_SP_FRIEND_MSG_SUMMARY(9, 1103, name, avatar, System.Text.Encoding.UTF8.GetBytes("你好"), 1);
        // The same mail id twice must still give one entry. The last argument 1 sets the read bit.
        m.Handle_SP_FRIEND_MSG_SUMMARY(9, 1103, name, avatar, System.Text.Encoding.UTF8.GetBytes("你好"), 1);
        Assert.Single(m.FriendMessageData);
        Assert.True(m.FriendMessageData[0].IsRead);

        var asking = Friend(1103, 1);
        m.FriendAddData.Add(asking);
        object told = null;
        EventGame.OnEventMethod seen = v => told = v[0];
        EventGame.Inst.AddEvent(EventName.FriendComUpdate, seen);
        try { m.Handle_SP_FRIEND_INFO_EX(0, 1103, [], name, 1, avatar, [], [], [], [], [], [], 8, 7000); }
        finally { EventGame.Inst.RemoveEvent(EventName.FriendComUpdate, seen); }
        // The entry is a new object, not the request's object changed in place.
        Assert.NotSame(asking, m.FriendAddData[0]);
        Assert.Same(m.FriendAddData[0], told);
        Assert.Equal(7000, m.FriendAddData[0].temp_Money);
        Assert.Equal(1, m.FriendAddData[0].temp_Type);
    }
}
