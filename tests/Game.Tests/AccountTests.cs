using Xunit;

namespace Game.Tests;

// Account jobs on the login screen: log in, register with an SMS code, forget and change the
// password, choose the server line, log out. Each test starts the player (boot to the login screen).
[Collection("server")]
public class AccountTests(ServerFixture server)
{
    /// <summary>
    /// Six seconds lets the player get from start to the login screen before the first command.
    /// </summary>
    const string Boot = "wait 6; ";
    const string Reg = "registerUI/pattern/register_2/";
    const string Forget = "ForGet_/forget_password/forget_password_frame/";

    /// <summary>
    /// Play splits commands at "; ", so a helper ends with "; " to join onto the next command.
    /// </summary>
    static string LogIn(string acc, string pwd) =>
        $"type LogIn/InputAcc {acc}; type LogIn/InputPassWorld {pwd}; click LogIn/LoginButton; wait 2; ";

    // Log in, then at the next start the account and password are filled in from PlayerPrefs: the
    // password as the MD5 the client sends (PlayerPrefs never holds it in plain text), and it logs in.
    [Fact]
    public void LogsInAndTheNextStartFillsInTheAccount()
    {
        // The test picks the data dir itself, so the second Play starts with the PlayerPrefs the
        // first one wrote.
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
        string shown = server.Play(Boot + LogIn("13800000001", "123456") + "show MainManueUI/PlayerName", dir);
        Assert.Contains("PlayerName [UILabel \"张三\"]", shown);
        // PlayerPrefs must never hold the typed password.
        Assert.DoesNotContain("123456", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json")));

        // Nothing is typed this time: the fields shown and the login come only from the
        // PlayerPrefs of the first start.
        shown = server.Play(Boot + "show LogIn; click LogIn/LoginButton; wait 2; show MainManueUI/PlayerName", dir);
        Assert.Contains("InputAcc [UIInput \"13800000001\"]", shown);
        Assert.Contains("InputPassWorld [UIInput \"e10adc3949ba59abbe56e057f20f883e\"]", shown);
        Assert.Contains("PlayerName [UILabel \"张三\"]", shown);
    }

    // The server's error codes become Error_H's texts: a box for a wrong password, a tip for an unknown account.
    [Fact]
    public void AWrongPasswordAndAnUnknownAccountShowTheirErrorTexts()
    {
        // Box1 closes the error box so the second login can be typed.
        string shown = server.Play(Boot + LogIn("13800000001", "000000") + "show TipsView; click TipsView/Box1; "
            + LogIn("13899999999", "123456") + "show TipsView; show Camera");
        Assert.Contains("Content [UILabel \"帐号密码错误\"]", shown);
        Assert.Contains("Label(Clone) [UILabel \"玩家不存在\", TipsLabel]", shown);
        // Neither login may reach the main menu.
        Assert.DoesNotContain("MainManueUI", shown);
    }

    // Phone number, SMS code (the button counts down), nickname and password: the account is made,
    // 注册成功 is shown over the login screen, and the new account logs in (a wrong password is refused).
    [Fact]
    public void RegistersANewPhoneNumberThenLogsInWithIt()
    {
        const string phone = "13911110001";
        // In the interpolated string, {{sms {phone}}} gives "{sms 13911110001}", which Play swaps
        // for the code the phone got.
        string shown = server.Play(Boot + "click LogIn/RegisterButton; wait 0.5; "
            + $"type {Reg}InputAcc {phone}; click {Reg}GetCode; wait 1.5; show {Reg}Resend; "
            + $"type {Reg}inputbox_Text {{sms {phone}}}; wait 1; type {Reg}InputName 新玩家; "
            + $"type {Reg}InputPassWorld abc123; type {Reg}inputbox_confirm_password abc123; click {Reg}RegisterButton; wait 2; "
            + "show Camera; click TipsView/Box1; "
            + LogIn(phone, "abc124") + "show TipsView; click TipsView/Box1; "
            + LogIn(phone, "abc123") + "show MainManueUI/PlayerName; show MainManueUI/Money/JB");
        // 1.5 s after GetCode the countdown label must read between 110 and 119 seconds.
        Assert.Matches("Resend \\[BaseButtonMessager, UILabel \"11\\d秒重发\"\\]", shown);
        Assert.Contains("Content [UILabel \"注册成功\"]", shown);
        // From the "show Camera" echo on, the register screen must be gone.
        Assert.DoesNotContain("registerUI", shown.Substring(shown.IndexOf("> show Camera")));
        Assert.Contains("Content [UILabel \"帐号密码错误\"]", shown);
        Assert.Contains("PlayerName [UILabel \"新玩家\"]", shown);
        // A new account starts with 2000 gold.
        Assert.Contains("JB [UILabel \"2000\"]", shown);
    }

    // An inviter code that is no number is sent as none (0): the account is still made.
    [Fact]
    public void RegistersWithAnInviterCodeThatIsNoNumber()
    {
        const string phone = "13911110003";
        string shown = server.Play(Boot + "click LogIn/RegisterButton; wait 0.5; "
            + $"type {Reg}InputAcc {phone}; click {Reg}GetCode; wait 1.5; type {Reg}inputbox_Text {{sms {phone}}}; wait 1; type {Reg}InputName 新玩家三; "
            + $"type {Reg}InputPassWorld abc123; type {Reg}inputbox_confirm_password abc123; type {Reg}inputbox_Tuiguang abc; click {Reg}RegisterButton; wait 2; show Camera");
        Assert.Contains("Content [UILabel \"注册成功\"]", shown);
    }

    // What the register screen refuses before sending CP_REGIST: a number PhoneRegex rejects
    // (no SMS, no countdown), a code the SMS service does not confirm, two different passwords.
    [Fact]
    public void RegisterRefusesABadNumberAWrongCodeAndMismatchedPasswords()
    {
        const string phone = "13911110002";
        // 1391111000 has ten digits, one short, so PhoneRegex refuses it.
        string shown = server.Play(Boot + "click LogIn/RegisterButton; wait 0.5; "
            + $"type {Reg}InputAcc 1391111000; click {Reg}GetCode; wait 1; show TipsView; show {Reg}GetCode; "
            + $"type {Reg}InputAcc {phone}; click {Reg}GetCode; wait 1.5; type {Reg}inputbox_Text 000000; wait 1; "
            + $"type {Reg}InputName 新玩家二; type {Reg}InputPassWorld abc123; type {Reg}inputbox_confirm_password abc124; "
            + $"click {Reg}RegisterButton; show TipsView; "
            + $"type {Reg}inputbox_Text {{sms {phone}}}; wait 1; click {Reg}RegisterButton; show TipsView; wait 1; show Camera");
        // tips[0] is what came before the first "show TipsView"; tips[1] to tips[3] follow each of
        // the three shows in turn.
        string[] tips = shown.Split("> show TipsView");
        Assert.Contains("Content0 [UILabel \"请输入一个合法手机号\"]", tips[1]);
        Assert.Contains("GetCode [BaseButtonMessager, UILabel \"获取验证码\"]", tips[1]);
        Assert.Contains("Content0 [UILabel \"验证码为空或校验失败\"]", tips[2]);
        Assert.Contains("Content0 [UILabel \"两次密码不同\"]", tips[3]);
        // Passwords that differ leave the register screen open.
        Assert.Contains("registerUI", tips[3]);
        Assert.DoesNotContain("注册成功", shown);
    }

    // Phone + SMS code + new password: back on the login screen with 密码修改成功; the old password
    // is refused, the new one logs in.
    [Fact]
    public void ForgetPasswordChangesIt()
    {
        const string phone = "13800000003";
        string shown = server.Play(Boot + "click LogIn/ForgetButton; wait 0.5; "
            + $"type {Forget}User_Name {phone}; click {Forget}GetCode; wait 1.5; type {Forget}Text {{sms {phone}}}; wait 1; "
            + $"type {Forget}new_password 654321; type {Forget}confirm_new_password 654321; click {Forget}OkButton; wait 1; show Camera; "
            + LogIn(phone, "123456") + "show TipsView; click TipsView/Box1; "
            + LogIn(phone, "654321") + "show MainManueUI/PlayerName");
        // [1] covers everything after the change, the later logins included.
        string changed = shown.Split("> show Camera")[1];
        Assert.Contains("Label(Clone) [UILabel \"密码修改成功\", TipsLabel]", changed);
        Assert.Contains("LoginButton", changed);
        Assert.DoesNotContain("ForGet_", changed);
        // The old password 123456 is now refused.
        Assert.Contains("Content [UILabel \"帐号密码错误\"]", shown);
        Assert.Contains("PlayerName [UILabel \"王五\"]", shown);
    }

    // IPchoose lists the other lines; choosing one shows its name and reconnects to it.
    [Fact]
    public void SwitchesTheServerLine()
    {
        string shown = server.Play(Boot + "click LogIn/IPchoose; wait 0.2; show IPchoose/OtherChoose; click IPchoose/OtherChoose/Name1; wait 1; show LogIn/IPchoose; "
            + LogIn("test", "test123") + "show MainManueUI/PlayerName");
        Assert.Contains("Name0 [UILabel \"联通\", BaseButtonMessager]", shown);
        Assert.Contains("Name1 [UILabel \"移动\", BaseButtonMessager]", shown);
        Assert.Contains("Name2 [UILabel \"测试\", BaseButtonMessager]", shown);
        Assert.Contains("  Name [UILabel \"移动\"]", shown.Split("> show LogIn/IPchoose")[1]);
        Assert.Contains("PlayerName [UILabel \"测试员\"]", shown);
    }

    // The line list opened again after a choice lists the other lines, each with one messager.
    [Fact]
    public void TheServerLineListOpensAgainAfterAChoice()
    {
        string shown = server.Play(Boot + "click LogIn/IPchoose; wait 0.2; click IPchoose/OtherChoose/Name1; wait 1; "
            + "click LogIn/IPchoose; wait 0.2; show IPchoose/OtherChoose");
        // The "\n" ends the line, so a second messager on an entry would fail the match. The
        // choice made in the list (Name1) leaves out the line now in use.
        Assert.Contains("Name0 [UILabel \"电信\", BaseButtonMessager]\n", shown);
        Assert.Contains("Name1 [UILabel \"联通\", BaseButtonMessager]\n", shown);
    }

    // Settings -> 切换账号 (QuitAccountClick): back on the login screen with the account filled in,
    // on a new connection, and logging in again works.
    [Fact]
    public void LogsOutAndLogsInAgain()
    {
        string shown = server.Play(Boot + LogIn("test", "test123") + "click MainManueUI/SettingButton; wait 0.3; click SetUI/QuitAccount; wait 1; show Camera; "
            + "click LogIn/LoginButton; wait 2; show MainManueUI/PlayerName");
        string loggedOut = shown.Split("> show Camera")[1];
        Assert.Contains("InputAcc [UIInput \"test\"]", loggedOut);
        // Up to the next click, the login one, the output must not show the main menu.
        Assert.DoesNotContain("MainManueUI", loggedOut.Split("> click")[0]);
        Assert.Contains("PlayerName [UILabel \"测试员\"]", shown);
    }
}
