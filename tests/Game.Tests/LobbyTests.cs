using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests;

// Lobby jobs from the player against the server stand-in: the carousel, wealth, world broadcast,
// announcements, settings, help and tips, and chat (at the table, where ChatView lives).
[Collection("server")]
public class LobbyTests(ServerFixture server)
{
    /// <summary>
    /// Every session starts with this wait, because the commands that follow act on the login
    /// screen's fields.
    /// </summary>
    const string Boot = "wait 6; ";
    const string Cast = "MainManueUI/Broadcast/";
    const string Chat = "GamePlayMgr/ChatView/";

    /// <summary>
    /// All accounts share one password. The closing wait 2 lets the main menu come up before the
    /// caller's commands.
    /// </summary>
    static string LogIn(string acc) =>
        $"type LogIn/InputAcc {acc}; type LogIn/InputPassWorld 123456; click LogIn/LoginButton; wait 2; ";

    /// <summary>
    /// A fresh directory per call. Passing it to two Play calls lets the second session see what
    /// the first one saved.
    /// </summary>
    static string NewDir() => Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    // The zones and the rooms of the chosen zone as the server sent them, wealth in 万, and the
    // carousel's arrows: left shows the next zone's rooms, right comes back.
    [Fact]
    public void TheCarouselShowsTheZonesRoomsAndWealthAndTurnsBothWays()
    {
        string shown = server.Play(Boot + LogIn("13812000002") + "show MainManueUI/Money; show MainManueUI/Area; show MainManueUI/Rooms; "
            + "click MainManueUI/Area/Left; wait 1; show MainManueUI/Rooms; click MainManueUI/Area/Right; wait 1; show MainManueUI/Rooms");
        // Element 0 holds the output before the first rooms show (wealth, zones). Elements 1 to 3
        // are the three rooms shows in order.
        string[] rooms = shown.Split("> show MainManueUI/Rooms");
        // 123456 is 12.3456万, which is rounded to two decimals as 12.35万.
        Assert.Contains("JB [UILabel \"12.35万\"]", shown);
        Assert.Contains("ZS [UILabel \"15\"]", shown);
        Assert.Contains("Label [UILabel \"乐山\"]", shown);
        Assert.Contains("Label [UILabel \"楠溪江\"]", shown);
        // The first and third shows are the same zone, because Right undoes Left.
        foreach (string r in new[] { rooms[1], rooms[3] })
        {
            Assert.Contains("name [UILabel \"新手场\"]", r);
            Assert.Contains("downGrade [UILabel \"1000-5万金币\"]", r);
            Assert.Contains("name [UILabel \"高级场\"]", r);
            Assert.Contains("downGrade [UILabel \"10万金币以上\"]", r);
            // The online counts vary, so only their shape is matched, once for each of the three
            // rooms.
            Assert.Equal(3, Regex.Matches(r, "playerSum \\[UILabel \"\\d+人在线\"\\]").Count);
        }
        Assert.Contains("name [UILabel \"钻石场\"]", rooms[2]);
        Assert.Contains("downGrade [UILabel \"10钻石以上\"]", rooms[2]);
        Assert.DoesNotContain("新手场", rooms[2]);
    }

    // One player sends a world broadcast (an empty one is not sent): it costs the 200 gold the login
    // announced, the keyword filter stars its words, and the other player's lobby shows it too.
    [Fact]
    public async Task ABroadcastCostsItsPriceAndReachesTheOtherPlayerFiltered()
    {
        // The listener waits 3 s more than the sender's 1 s, so its lobby is up when the broadcast
        // goes out.
        var listener = Task.Run(() => server.Play(Boot + LogIn("13812000002") + $"wait 3; show {Cast}Bar; click {Cast}Bar; show {Cast}SendView"));
        // The first Send has an empty input. The wealth shown right after it proves nothing was
        // charged.
        string shown = server.Play(Boot + LogIn("13812000001") + $"wait 1; click {Cast}Bar; click {Cast}SendView/Send; wait 0.5; show MainManueUI/Money/JB; "
            + $"type {Cast}SendView/Input 不要赌博，来玩贰柒拾; click {Cast}SendView/Send; wait 1; show {Cast}; show MainManueUI/Money/JB");
        string heard = await listener;
        // The "【玩家】" prefix and the sender's nickname come first. 赌博 becomes two stars and the
        // rest passes unchanged.
        const string line = "【玩家】广播员：不要**，来玩贰柒拾";
        Assert.Contains("Tip [UILabel \"温馨提示：发送世界广播需消耗200金币，发送成功后所有在线玩家均可收到\"]", shown);
        // Everything before the first typing: still 5000 after the empty send.
        Assert.Contains("JB [UILabel \"5000\"]", shown.Split($"> type {Cast}")[0]);
        Assert.Contains($"Bar [UILabel \"{line}\", UIEventListener]", shown);
        Assert.Contains($"Content0 [UILabel \"{line}\"]", shown);
        // 5000 less the 200 price is 4800.
        Assert.Contains("JB [UILabel \"4800\"]", shown);
        Assert.Contains($"Bar [UILabel \"{line}\", UIEventListener]", heard);
        Assert.Contains($"Content0 [UILabel \"{line}\"]", heard);
    }

    // A new announcement opens the list by itself with the new-flag on; a title opens its page;
    // back, close; the flag clears. At the next start nothing opens and the flag stays off.
    [Fact]
    public void ANewAnnouncementOpensItsFlagClearsAndTheNextStartStaysQuiet()
    {
        // Both sessions share this directory, so the second start knows the announcement was seen.
        string dir = NewDir();
        string shown = server.Play(Boot + LogIn("13812000002") + "show MainManueUI/GonggaoButton; show Gonggao_Plan; click Child; wait 0.5; show Gonggao_Plan; "
            + "click Gonggao_Plan/Gonggao_Main/popup_background/Back; click Gonggao_Plan/Gonggao_Main/popup_background/Close; wait 3; show Camera", dir);
        // Part 1 is the button, 2 the list, 3 the opened page, and 4 the scene after closing.
        string[] parts = shown.Split("> show ");
        Assert.Contains("HaveNewGonggao [UISprite:Common_New]", parts[1]);
        Assert.Matches("Label \\[UILabel \"新手场开放\"\\]\\s+picture_frame \\[UISprite:Common_New\\][\\s\\S]*Texture \\[UITexture:1_s.png\\]\\s+Title \\[UILabel \"\"\\]\\s+Label \\[UILabel \"欢迎\"\\]", parts[2]);
        Assert.DoesNotContain("Scroll View_Info", parts[2]);
        Assert.DoesNotMatch("Label \\[UILabel \"欢迎\"\\]\\s+picture_frame", parts[2]);
        Assert.Contains("Title [UILabel \"新手场开放\"]", parts[3]);
        Assert.Contains("Info [UILabel \"新手场每天开放，底注10金币\"]", parts[3]);
        Assert.Contains("Texture_New [UITexture:2.png]", parts[3]);
        Assert.DoesNotContain("Gonggao_Plan", parts[4]);
        Assert.DoesNotContain("HaveNewGonggao", parts[4]);

        // Same directory as the first session.
        shown = server.Play(Boot + LogIn("13812000002") + "wait 1; show Camera", dir);
        Assert.Contains("GonggaoButton", shown);
        Assert.DoesNotContain("Gonggao_Plan", shown);
        Assert.DoesNotContain("HaveNewGonggao", shown);
    }

    // Settings: the music switch stops the lobby music and is saved; the next start plays none.
    [Fact]
    public void TheMusicSwitchStopsTheMusicAndSurvivesARestart()
    {
        string dir = NewDir();
        string shown = server.Play(Boot + LogIn("13812000002") + "show ObjMusicSound/Music; click MainManueUI/SettingButton; wait 0.3; show SetUI/Music; "
            + "click SetUI/Music; show SetUI/Music; show ObjMusicSound/Music; click SetUI/Close; wait 0.2; show Camera", dir);
        // Part 1 is the music before, 2 and 3 the switch before and after the click, 4 the music
        // after, and 5 the scene once closed.
        string[] parts = shown.Split("> show ");
        Assert.Contains("Music [AudioSource:bgm_main playing]", parts[1]);
        Assert.Contains("Music [UISprite:Game_Room_Button_Sound_Open, GameRoomMuteButton]", parts[2]);
        Assert.Contains("Music [UISprite:Game_Room_Button_Sound_Closed, GameRoomMuteButton]", parts[3]);
        // No "playing" here: the clip is kept but stopped.
        Assert.Contains("Music [AudioSource:bgm_main]", parts[4]);
        Assert.DoesNotContain("SetUI", parts[5]);

        // Music is shown before login, so the saved switch already applies at start-up. There is
        // no clip and nothing playing.
        shown = server.Play(Boot + "show ObjMusicSound/Music; " + LogIn("13812000002") + "click MainManueUI/SettingButton; wait 0.3; show SetUI/Music", dir);
        Assert.Contains("Music [AudioSource]", shown);
        Assert.Contains("Music [UISprite:Game_Room_Button_Sound_Closed, GameRoomMuteButton]", shown);
    }

    // Help slides out of its button and opens; 返回 closes it.
    [Fact]
    public void HelpOpensFromTheMainMenuAndCloses()
    {
        string shown = server.Play(Boot + LogIn("13812000002") + "click MainManueUI/GameHelpButton; wait 1; show GameHelpTip; click GameHelpTip/beijing/fanhui; wait 0.2; show Camera");
        string[] parts = shown.Split("> show ");
        Assert.Contains("Title [UILabel \"游戏帮助\"]", parts[1]);
        Assert.Contains("MainManueUI", parts[2]);
        Assert.DoesNotContain("GameHelpTip", parts[2]);
    }

    // Chat at the table: an empty line is not sent, a typed one comes back from the server with its
    // keywords starred over the player's own seat, the next within 5 s gets the wait tip, and that
    // tip stays when the player goes back to the rebuilt main menu.
    [Fact]
    public void AChatLineShowsOverTheSendersSeatAndTheWaitTipOutlivesTheTable()
    {
        // The second line follows the first by about 0.3 s. That leaves 4.x s of the 5 s wait,
        // shown as 4.
        string shown = server.Play(Boot + LogIn("13812000003") + "click areaRoom(Clone); wait 1; click GamePlayMgr/ChatButton; "
            + $"click {Chat}Send; type {Chat}Input1 开外挂的走开; click {Chat}Send; wait 0.3; type {Chat}Input1 再来; click {Chat}Send; wait 0.3; "
            + "show GamePlayMgr/ChatCom_3; show TipsView; click GamePlayMgr/BackButton; wait 1; show Camera/TipsView; show MainManueUI/PlayerName");
        // ChatCom_3 is the player's own seat. Part 3 is the tip found under Camera after going
        // back to the menu.
        string[] parts = shown.Split("> show ");
        Assert.Contains("Label [UILabel \"开**的走开\"]", parts[1]);
        Assert.Contains("Label(Clone) [UILabel \"请等待4秒后发送\", TipsLabel]", parts[2]);
        Assert.Contains("Label(Clone) [UILabel \"请等待4秒后发送\", TipsLabel]", parts[3]);
        Assert.Contains("PlayerName [UILabel \"话痨\"]", parts[4]);
    }

    // The table takes the place of all the main menu's windows (the check-in too); typed chat with the marks of a
    // phrase's sound (&) or of an emoticon (^) shows as typed.
    [Fact]
    public void TheTableClearsTheMenuAndChatWithMarksShowsAsTyped()
    {
        // wait 5 puts the second line past the 5 s wait, so it is not refused.
        string shown = server.Play(Boot + LogIn("13812000003") + "show Sign/tips; click areaRoom(Clone); wait 1; show Sign; click GamePlayMgr/ChatButton; "
            + $"type {Chat}Input1 a&b; click {Chat}Send; wait 0.5; show GamePlayMgr/ChatCom_3; wait 5; type {Chat}Input1 ^1; click {Chat}Send; wait 0.5; show GamePlayMgr/ChatCom_3");
        string[] parts = shown.Split("> show ");
        Assert.Contains("tips [UILabel", parts[1]);
        Assert.Contains("error: no active object", parts[2]);
        // & and ^ come back as full-width ＆ and ＾, so typed text is never read as a sound or
        // emoticon mark.
        Assert.Contains("Label [UILabel \"a＆b\"]", parts[3]);
        Assert.Contains("Label [UILabel \"＾1\"]", parts[4]);
    }
}

// The rules the lobby's screens rest on.
public class LobbyRuleTests
{
    // Wealth and room labels: 万/亿 with two decimals at most, the wealth type's name, a range or "以上".
    [Fact]
    public void MoneyStringsUseWanAndYiAndNameTheWealthType()
    {
        // Below 10000 the plain number is kept.
        Assert.Equal("5000", STTTools.GetMoneyStr(5000));
        Assert.Equal("12.35万", STTTools.GetMoneyStr(123456));
        // 250000000 is 2.50亿, and the trailing zero is dropped.
        Assert.Equal("2.5亿", STTTools.GetMoneyStr(250000000));
        Assert.Equal("金币", STTTools.GetMoneyType(2));
        Assert.Equal("钻石", STTTools.GetMoneyType(3));
        // The upper bound goes through the same 万 formatting: 50000 becomes 5万.
        Assert.Equal("1000-5万金币", STTTools.GetRoomMoney(1000, 50000, 2));
        // An upper bound of 0 means no limit and gives "以上".
        Assert.Equal("10钻石以上", STTTools.GetRoomMoney(10, 0, 3));
    }

    // rand.txt after its header: rows split by '#', numbers by tabs; the text after the last '#' is dropped.
    [Fact]
    public void ConfigToStringSplitsRowsOnHashAndNumbersOnTabs()
    {
        // The closing '#' ends the last row, so two rows come out, not three.
        var rows = ConfigToString.GetStringArray("30\t12\t5#18\t7\t2#");
        Assert.Equal(2, rows.Count);
        Assert.Equal(new[] { 30, 12, 5 }, rows[0]);
        Assert.Equal(new[] { 18, 7, 2 }, rows[1]);
    }

    // The downloaded emoticon config (its lines run together when read): one emoticon per '#',
    // "id,name,frames,seconds per frame...,still frame"; the frames' URLs are numbered from _01.
    [Fact]
    public void ExpressionConfigReadsEveryEmoticonWithItsFramesAndTimes()
    {
        string file = Path.GetTempFileName();
        // Each '#' is followed by a newline, which must not break the next record. Smile has 2
        // frames with 2 times and still frame 2; Cry has 3 frames with 3 times and still frame 1.
        File.WriteAllText(file, "1,Smile,2,0.2,0.25,2#\n2,Cry,3,0.1,0.1,0.3,1#\n");
        // Registering a local file under the config's URL makes InitExpressinConfig read it
        // instead of downloading. It is removed in finally so later tests start without it.
        var data = new HK_GameData { mDataUrl = ExpressionConfig.DataPath, mDataLocalPath = file };
        HK_U3D_DownLoadMannger.HashData(data, ExpressionConfig.DataPath);
        try { ExpressionConfig.InitExpressinConfig(); }
        finally { HK_U3D_DownLoadMannger.HashRemoveData(ExpressionConfig.DataPath); File.Delete(file); }

        var config = ExpressionConfig.Instance();
        Assert.Equal(2, config.MaxExpressNumber);
        var smile = config.FindData(1);
        // Two frames give names numbered _01 and _02.
        Assert.Equal(new[] { "http://game.example/tst/Http_expression/Smile_01.png", "http://game.example/tst/Http_expression/Smile_02.png" }, smile.FileUrl);
        Assert.Equal(new[] { 0.2f, 0.25f }, smile.PlayTime);
        Assert.Equal(2, smile.ShowPic);
        var cry = config.FindData(2);
        Assert.Equal("Cry", cry.Name);
        Assert.Equal(3, cry.FileUrl.Count);
        Assert.Equal(1, cry.ShowPic);
    }

    // The emoticon config's file gone: the table opens without emoticons and does not wait for it forever.
    [Fact]
    public void ExpressionConfigWithoutItsFileLoadsNoEmoticons()
    {
        // A path that is never created.
        string gone = Path.Combine(Path.GetTempPath(), "gone-" + Guid.NewGuid());
        HK_U3D_DownLoadMannger.HashData(new HK_GameData { mDataUrl = ExpressionConfig.DataPath, mDataLocalPath = gone }, ExpressionConfig.DataPath);
        // Running on a task with a 5 s limit makes a hang fail the test instead of blocking the
        // run.
        try { Assert.True(Task.Run(ExpressionConfig.InitExpressinConfig).Wait(5000), "InitExpressinConfig did not return"); }
        finally { HK_U3D_DownLoadMannger.HashRemoveData(ExpressionConfig.DataPath); }
        Assert.Equal(0, ExpressionConfig.Instance().MaxExpressNumber);
    }
}
