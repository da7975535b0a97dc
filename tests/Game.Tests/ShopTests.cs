using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests;

// Ranking, shop, daily check-in, subsidy and profile, each from the player against the server
// stand-in (accounts 13800000005-09 of the seed are theirs), and TopModel's help text and seasons.
[Collection("server")]
public class ShopTests(ServerFixture server)
{
    /// <summary>
    /// Waits 6 s for the boot to reach the login screen and 2 s after the click for the main menu.
    /// The default password is the one the seed accounts share.
    /// </summary>
    static string LogIn(string acc, string pwd = "123456") =>
        $"wait 6; type LogIn/InputAcc {acc}; type LogIn/InputPassWorld {pwd}; click LogIn/LoginButton; wait 2; ";

    /// <summary>
    /// Only the login button is clicked again, so this relies on the login inputs still holding the
    /// account and password typed before logging out.
    /// </summary>
    const string Relogin = "click MainManueUI/SettingButton; wait 0.3; click SetUI/QuitAccount; wait 1; click LogIn/LoginButton; wait 2; ";

    /// <summary>
    /// Starts at the first echo of the command, so a repeated command needs a Split or an offset.
    /// If the command is missing, IndexOf gives -1 and Substring throws, which fails the test at
    /// that point.
    /// </summary>
    static string After(string shown, string command) => shown.Substring(shown.IndexOf("> " + command));

    // The season board first (SeasonDataSort puts the all-time one last), computed from the stats since
    // the season began; the help's text and picture; → the all-time board with the player's own row.
    [Fact]
    public void RankingShowsTheSeasonAndAllTimeBoardsAndTheHelp()
    {
        string shown = server.Play(LogIn("13800000008") + "click TopViewButton; wait 1.5; show TopView; "
            + "click TopView/Right; wait 1; show TopView/data; show TopView/MyInfo");
        // The season board is the text between the first "show TopView" and the click on Right.
        // The all-time board is everything from its own show on.
        string season = After(shown, "show TopView").Split("> click TopView/Right")[0], all = After(shown, "show TopView/data");
        Assert.Contains("fenlei1 [UILabel \"本赛季\"]", season);
        Assert.Matches("Name \\[UILabel \"138\\*\\*\\*\\*0007\"\\][^>]*Content \\[UILabel \"3胜/0黄/1败\"\\]\\s+Point \\[UILabel \"75%\"\\]", season);
        Assert.Matches("Name \\[UILabel \"138\\*\\*\\*\\*0006\"\\][^>]*Content \\[UILabel \"5胜/2黄/5败\"\\]", season);
        // Account 0008 has no games this season, so it is off the board with 0 wins. Its all-time
        // row further down still shows a place.
        Assert.Contains("Place [UILabel \"未上榜\"]", season);
        Assert.Contains("win [UILabel \"0胜\"]", season);
        Assert.Contains("Name [UILabel \"\\n排行榜说明\"]", season);
        Assert.Contains("content(Clone) [UILabel \"胜率榜按胜率排名，财富榜按金币和钻石排名。\"]", season);
        Assert.Contains("texture(Clone) [UITexture:help_1.png]", season);
        Assert.Matches("Name \\[UILabel \"138\\*\\*\\*\\*0008\"\\][^>]*Content \\[UILabel \"1胜/1黄/3败\"\\]\\s+Point \\[UILabel \"20%\"\\]", all);
        Assert.Matches("Place \\[UILabel \"第\\d+位\"\\]", all);
        Assert.Contains("Point [UILabel \"20%胜率\"]", all);
    }

    // The diamond page's items are paid with money: the order is recorded and stays unpaid. Gold page:
    // the items with their downloaded pictures; 10 diamonds buy 10000 gold; 50 are more than is left.
    [Fact]
    public void ShopBuysWithWealthRefusesTooLittleAndLeavesMoneyOrdersUnpaid()
    {
        string shown = server.Play(LogIn("13800000006") + "click MallButton; wait 1; show Mall; click Grid_Line_1/Child1; wait 0.5; click Mall/TK/Buy; wait 1; show TipsView; "
            + "click TipsView/Box2; click Mall/Container/Button_0; wait 1; show Mall/ScrollMainPage; "
            + "click Grid_Line_1/Child1; wait 0.5; show Mall/TK; click Mall/TK/Buy; wait 1; show TipsView; show MainManueUI/Money; click TipsView/Box1; "
            + "click Grid_Line_2/Child2; wait 0.5; click Mall/TK/Buy; wait 1; show TipsView; show MainManueUI/Money");
        // tips[0] is the mall before the first buy. Each later piece starts with a TipsView dump
        // and runs on to the next one, so tips[1] also holds the gold page and its item view.
        string[] tips = shown.Split("> show TipsView");
        Assert.Contains("Tex [UITexture:diamond_1.png]", tips[0]);
        Assert.Contains("Cast [UILabel \"6 元\"]", tips[0]);
        Assert.Contains("Content0 [UILabel \"订单未支付\"]", tips[1]);
        Assert.Contains("Tex [UITexture:gold_1.png]", tips[1]);
        Assert.Contains("sendEffect [UILabel \"送 5000 金币\"]", tips[1]);
        Assert.Contains("Label [UILabel \"热 卖\"]", tips[1]);
        Assert.Contains("BuyIcon [UITexture:gold_1.png]", tips[1]);
        Assert.Contains("Content [UILabel \"购买成功\"]", tips[2]);
        // After the gold buy the diamonds read 20. The 50-diamond item is more than that, so it is
        // refused and the count stays 20 in tips[3].
        Assert.Contains("JB [UILabel \"3万\"]", tips[2]);
        Assert.Contains("ZS [UILabel \"20\"]", tips[2]);
        Assert.Contains("Label(Clone) [UILabel \"金钱不足\", TipsLabel]", tips[3]);
        Assert.Contains("ZS [UILabel \"20\"]", tips[3]);
    }

    // The first login of the day offers the check-in: day 1 is taken (its prize added), the next
    // login of the day does not offer it again.
    [Fact]
    public void ChecksInOnceADay()
    {
        string shown = server.Play(LogIn("13800000009") + "show Sign; click Sign/Popup_Background/Sign_Button_Sign; wait 0.5; show Sign; show MainManueUI/Money; "
            + "wait 2; " + Relogin + "show Camera");
        // sign[1] is the view as offered on login, before the click. sign[2] is the view after
        // taking day 1, followed by the money.
        string[] sign = shown.Split("> show Sign");
        string offered = sign[1], taken = sign[2];
        Assert.Contains("DayName [UILabel \"第 1 天\"]", offered);
        Assert.Contains("DayNumber [UILabel \"100\"]", offered);
        Assert.Contains("Label_Day [UILabel \"1\"]", taken);
        Assert.Matches("Day_1 \\[DayUnit\\][^>]*BlackBG", taken);
        // Cut at the money dump so that only the Sign view is checked for the button.
        Assert.DoesNotContain("Sign_Button_Sign", taken.Split("> show MainManueUI")[0]);
        Assert.Contains("JB [UILabel \"4100\"]", taken);
        // After the relogin, no Sign node on a line of its own means the view was not offered
        // again.
        Assert.DoesNotMatch("\\n\\s+Sign\\n", After(shown, "show Camera"));
    }

    // Gold under the line: the server offers the subsidy, taking it adds the gold; its rule allows
    // once a day, so the next login shows the wait until tomorrow.
    [Fact]
    public void SubsidyIsGivenUnderTheLineOnceADay()
    {
        string shown = server.Play(LogIn("13800000005") + "show SubsidyView; click SubsidyView/subsidy; wait 1; show TipsView; show MainManueUI/Money; "
            + Relogin + "show SubsidyView");
        // 500 offered and 700 afterwards: the account held 200.
        Assert.Contains("subsidyTime [UILabel \"可领取破产补助 500 金币\"]", shown);
        Assert.Contains("Label(Clone) [UILabel \"领取成功\", TipsLabel]", shown);
        Assert.Contains("JB [UILabel \"700\"]", shown);
        // Piece [2] is the view after the relogin, which now shows an hh:mm:ss wait instead of the
        // offer.
        Assert.Matches("subsidyTime \\[UILabel \"\\d\\d:\\d\\d:\\d\\d 后可领取破产补助\"\\]", shown.Split("> show SubsidyView")[2]);
    }

    // My info; a photo from the album uploaded as the avatar; the password changed in the settings;
    // then a friend's client shows the uploaded picture (downloaded) on the ranking.
    [Fact]
    public void ProfileUploadsAnAvatarAFriendSeesAndChangesThePassword()
    {
        string shown = server.Play(LogIn("13800000007") + "click MainManueUI/MyInfoButton; wait 0.5; show MyMessage; "
            + "click MyMessage/backGround/PlayerInfo/TouxiangBox; wait 0.3; click AcatarView/XianCe; wait 0.3; show AcatarView/acatar; click AcatarView/Sure; wait 1.5; "
            + "show MainManueUI/MyInfoButton; click MainManueUI/SettingButton; wait 0.3; click SetUI/SetAss; "
            + "type SetAssView/new_password 778899; type SetAssView/confirm_new_password 778899; click SetAssView/sure; click TipsView/ButtonBox1/Sure; wait 1; show TipsView; "
            + "click SetUI/QuitAccount; wait 1; type LogIn/InputPassWorld 778899; click LogIn/LoginButton; wait 2; show MainManueUI/PlayerName");
        Assert.Contains("ID [UILabel \"ID:1007\"]", shown);
        Assert.Contains("Label [UILabel \"6胜/2败/0黄\"]", shown);
        // Choosing the album is seen only as this TakePhoto call in the output.
        Assert.Contains("TakePhoto(\"takeSave\")", shown);
        // Before the upload the preview has no texture; the avatar after it (next assert) carries
        // the uploaded file's name.
        Assert.Contains("acatar [UISprite(off):Avatar_Male_5, UITexture:]", shown);
        Assert.Matches("Avatar \\[UISprite\\(off\\):Avatar_Male_5, UITexture:\\d+_photo_\\d+\\.png\\]", shown);
        Assert.Contains("Label(Clone) [UILabel \"密码修改成功\", TipsLabel]", shown);
        Assert.Contains("PlayerName [UILabel \"周八\"]", shown);

        // A second session with another account. It can only show the picture if the upload
        // reached the server.
        string friend = server.Play(LogIn("13800000008") + "click TopViewButton; wait 1.5; show TopView/data");
        Assert.Matches("Name \\[UILabel \"138\\*\\*\\*\\*0007\"\\]\\s+avatar\\s+Sprite \\[UISprite\\(off\\):, UITexture:\\d+_photo_\\d+\\.png\\]", friend);
    }

    // The upload runs beside the game: BegineSend returns at once, not done while the server has not answered.
    [Fact]
    public void AvatarUploadDoesNotHoldTheGame()
    {
        // Port 0 takes any free port. Nothing is ever accepted or answered, so the upload cannot
        // finish while the test runs.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string photo = Path.GetTempFileName();
        File.WriteAllText(photo, "png");
        var upload = new ImageUpLode();
        var clock = Stopwatch.StartNew();
        upload.BegineSend("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/servlet/UploadFile", File.OpenRead(photo), "photo.png");
        // The 5 s bound shows the call did not wait for a reply that never comes.
        Assert.True(clock.ElapsedMilliseconds < 5000, "BegineSend took " + clock.ElapsedMilliseconds + " ms");
        Assert.False(upload.IsDone());
        server.Stop();
    }

    // Pictures (shop items, HK_U3D_DownLoadMannger.DownloadRes): a failed download is not kept, the next
    // request downloads the picture again; two items asking for it at once both show it.
    [Fact]
    public void PicturesAfterAFailedDownloadOrAskedTwiceAtOnceAreShown()
    {
        Engine.Reset();
        new GameObject(HK_U3D_DownLoadMannger.U3D_OBJECT_ROOT_Name);
        HK_U3D_DownLoadMannger.Instance().Init();
        // A fresh file name per run, so no picture cached by an earlier run can satisfy the test.
        string file = Path.Combine(Path.GetTempPath(), "pic-" + Guid.NewGuid() + ".png"), url = "file://" + file;
        UITexture Item() => new GameObject("Tex").AddComponent<UITexture>();
        // The check relies on the texture encoding back to exactly the bytes that were downloaded.
        string Shown(UITexture t) => t.mainTexture == null ? null : Encoding.UTF8.GetString(((Texture2D)t.mainTexture).EncodeToPNG());
        // At most 300 steps of 0.03 s with 10 ms sleeps, giving the background load time. If
        // done() never holds, the asserts after it fail.
        void Frames(Func<bool> done) { for (int i = 0; i < 300 && !done(); i++) { Engine.Step(0.03f); Thread.Sleep(10); } }
        HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI, Item().gameObject, url);   // not there yet
        // A null entry makes the condition true, as does a ready one. The wait ends once the
        // failed download has either been dropped or finished.
        Frames(() => HK_U3D_DownLoadMannger.FindHashDataByUrl(url)?.CanWarehousing() != false);     // the download has ended
        File.WriteAllText(file, "pic");
        UITexture again = Item(), twice = Item();
        HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI, again.gameObject, url);
        HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDPIC_NGUI, twice.gameObject, url);
        Frames(() => Shown(again) != null && Shown(twice) != null);
        Assert.Equal("pic", Shown(again));
        Assert.Equal("pic", Shown(twice));
        // The cached entry is removed so later tests do not get this picture from memory.
        HK_U3D_DownLoadMannger.HashRemoveData(url);
        File.Delete(file);
    }

    // The help text: [..] is a picture (its url), the rest text; "\n" written out becomes a new line.
    [Fact]
    public void TopModelSplitsTheHelpIntoTextsAndPictures()
    {
        var help = new List<TopModel.TopHelp>();
        // "\\n" puts a backslash and an n in the string, which GetHelpData turns into a real line
        // break. TRXTURE is the type's name as the model spells it.
        TopModel.GetHelpData("规则\\n第二行[http://gm.game.example/top/1.png][http://gm.game.example/top/2.png]完", ref help);
        Assert.Equal(new[] { "TEXT 规则\n第二行", "TRXTURE http://gm.game.example/top/1.png", "TRXTURE http://gm.game.example/top/2.png", "TEXT 完" },
            help.Select(h => h.type + " " + h.content));
    }

    // Seasons as the server lists them: the all-time one (type 0) goes last, the others by type.
    [Fact]
    public void TopModelSortsTheSeasonsWithAllTimeLast()
    {
        var model = new TopModel();
        // Emptied first so that only the four seasons below are sorted.
        model.SeasonData.Clear();
        foreach (var (type, name) in new[] { (0, "总排行"), (3, "月赛"), (1, "周赛"), (2, "双周赛") })
            model.Handle_SP_ALL_RANKING_TYPE((byte)type, Encoding.UTF8.GetBytes(name));
        // Set to a non-zero value to show that sorting puts NowType back to 0.
        model.NowType = 2;
        model.SeasonDataSort();
        Assert.Equal(new[] { "周赛", "双周赛", "月赛", "总排行" }, model.SeasonData.Select(s => s.Name));
        Assert.Equal(0, model.NowType);
    }
}
