extern alias server;
using System.Text.RegularExpressions;
using server::GameServer;
using Xunit;

namespace Game.Tests;

// Matches from the player against the server stand-in (zone 3 比赛场 of seed.json: 三人快赛 starts when full, two bots
// signed up; 半点循环赛 every 30 min; 周末大奖赛 once, for diamonds). The server runs with GAME_TABLE_SEED=1 and a
// 3 s countdown, so 赛手丙's match is dealt the same each run. Then the ranking rule the prizes rest on.
[Collection("server")]
public class MatchTests(ServerFixture server)
{
    /// <summary>
    /// With #2 or #3 appended it names the second or third room: the cycle match and the diamond
    /// match.
    /// </summary>
    const string Rooms = "Rooms/New Game Object/matchRoom(Clone)";

    /// <summary>
    /// One press of the right arrow reaches the match zone.
    /// </summary>
    static string Zone(string acc) =>
        $"wait 6; type LogIn/InputAcc {acc}; type LogIn/InputPassWorld 123456; click LogIn/LoginButton; wait 2; click MainManueUI/Area/Right; wait 1; ";

    /// <summary>
    /// ButtonBox1/Return confirms the fee box; the sign-up test shows the fee taken after it.
    /// </summary>
    static string SignUp(string room) => $"click {room}; wait 1; click matchUI/Button1; show TipsView; click TipsView/ButtonBox1/Return; wait 1; ";

    /// <summary>
    /// From the first run of the command to the end of the output.
    /// </summary>
    static string After(string shown, string command) => shown.Substring(shown.IndexOf("> " + command));

    static string Before(string shown, string command) => shown.Substring(0, shown.IndexOf("> " + command));

    // The match zone lists each room with how it starts (full / every 30 min / a day and time) and who signed up;
    // the match screen shows the fee, the players wanted and signed up, the prizes, the texts and 报名.
    [Fact]
    public void TheMatchZoneListsItsRoomsAndTheMatchScreenShowsFeePlayersAndPrizes()
    {
        string shown = server.Play(Zone("13813000001") + "show MainManueUI/Rooms; click matchRoom(Clone); wait 1; show matchUI; "
            + $"click matchUI/Close; click {Rooms}#2; wait 1; show matchUI/neirong2");
        // The zone list, printed before the first room is opened.
        string rooms = Before(shown, "click matchRoom");
        // One line, the room's icon, sits between name and downGrade and is skipped.
        Assert.Matches("name \\[UILabel \"三人快赛\"\\]\\n.*\\n +downGrade \\[UILabel \"满3人开赛\"\\]\\n +playerSum \\[UILabel \"已报名2/3人\"\\]", rooms);
        Assert.Matches("name \\[UILabel \"半点循环赛\"\\]\\n.*\\n +downGrade \\[UILabel \"每30分钟开赛一场\"\\]\\n +playerSum \\[UILabel \"已报名0/30人\"\\]\\n +astrict \\[UILabel \"\\d\\d : \\d\\d\"\\]", rooms);
        Assert.Matches("name \\[UILabel \"周末大奖赛\"\\]\\n.*\\n +downGrade \\[UILabel \"\\d\\d月\\d\\d日 \\d\\d:\\d\\d开赛\"\\]", rooms);

        string match = After(shown, "show matchUI");
        Assert.Contains("fenlei_1 [UILabel \"三人快赛\"]", match);
        Assert.Contains("jiangpingming1 [UILabel \"50元话费\"]\n      jiangpingming2 [UILabel \"2000金币\"]", match);
        Assert.Contains("neirong_2 [UILabel \"报名满3人即开赛，每人1000赛券，打2局，按赛券排名\"]", match);
        // 2 of 3 signed up gives a progress of 0.67, rounded to two places.
        Assert.Contains("wenzi1 [UILabel \"报名满3人即可开赛\"]\n    wenzi2 [UILabel \"500金币\"]\n    wenzi3 [UILabel \"2/3\"]\n  ProGress [UIProgressBar 0.67]\n  Button1", match);
        // Not signed up yet, so there is no 取消报名 button. Button2 appears only once the player has
        // signed up.
        Assert.DoesNotContain("Button2", Before(match, "click matchUI/Close"));

        string cycle = After(shown, "show matchUI/neirong2");
        // The start time in the list, "HH : MM", must match the time on the match screen, "HH:MM".
        string at = Regex.Match(rooms, "astrict \\[UILabel \"(\\d\\d) : (\\d\\d)\"\\]").Result("$1:$2");
        Assert.Matches($"wenzi1 \\[UILabel \"20\\d\\d\\.\\d\\d\\.\\d\\d    {at}\"\\]\\n +wenzi2 \\[UILabel \"1000金币\"\\]\\n +wenzi3 \\[UILabel \"0\"\\]\\n +wenzi4 \\[UILabel \"0小时-[23]\\d分-\\d+秒\"\\]", cycle);
    }

    // 赛手乙 (1200 gold, no diamonds) signs up for the cycle match after confirming its price: the fee is taken and
    // 取消报名 replaces 报名; the diamond match refuses it (报名费用不足); cancelling gives the fee back.
    [Fact]
    public void SignUpTakesTheFeeTooLittleWealthIsRefusedAndCancellingGivesTheFeeBack()
    {
        // 赛手乙 has 1200 gold. The 1000 fee leaves 200, and the diamond match's 2 diamonds cannot be
        // paid.
        string shown = server.Play(Zone("13813000002") + SignUp($"{Rooms}#2") + "show matchUI; show MainManueUI/Money; click matchUI/Close; "
            + SignUp($"{Rooms}#3") + "show TipsView; click TipsView/Box1; click matchUI/Close; "
            + $"click {Rooms}#2; wait 1; click matchUI/Button2; click TipsView/ButtonBox1/Return; wait 1; show matchUI; show MainManueUI/Money/JB");
        Assert.Contains("Content [UILabel \"是否花费1000金币报名该场比赛\"]", shown);
        string signed = After(shown, "show matchUI");
        // Cut before the money show, so only the match screen is searched.
        Assert.Contains("wenzi3 [UILabel \"1\"]", Before(signed, "show MainManueUI"));
        Assert.Contains("Button2 [BoxCollider, BaseButtonMessager, UILabel \"取消报名\"]", Before(signed, "show MainManueUI"));
        Assert.Contains("JB [UILabel \"200\"]", signed);
        Assert.Contains("Content [UILabel \"是否花费2钻石报名该场比赛\"]", signed);
        Assert.Contains("Box1 [UIEventListener]\n    Content [UILabel \"报名费用不足\"]", signed);
        string cancelled = After(shown, "click matchUI/Button2");
        Assert.Contains("wenzi3 [UILabel \"0\"]", cancelled);
        Assert.Contains("Button1 [BoxCollider, BaseButtonMessager, UILabel \"报名\"]", cancelled);
        // 200 plus the 1000 fee returned is 1200.
        Assert.Contains("JB [UILabel \"1200\"]", cancelled);
    }

    // 赛手丙 fills 三人快赛: the countdown runs, 进入比赛 waits with the other two; two rounds with the bots in
    // trusteeship, each ending on the match game over (points, no 继续); between them the rank; then the prize of
    // rank 1 asks for a phone number (a wrong one is refused) and the details are sent.
    [Fact]
    public void AFullMatchCountsDownPlaysTwoRoundsRanksThePlayerAndSendsThePrizeContact()
    {
        // Each pass prints every screen that may be up, so the asserts search the whole output.
        // Twenty-eight passes of about a second cover the countdown and both rounds.
        const string Poll = "wait 1; show GamePlayMgr/PLayerHandPoint_3/MatchPoint_Number; show jiesuanbeijing; show BSTK4; show BSTK1; click GamePlayMgr/TuoguanButton; ";
        string shown = server.Play(Zone("13813000003") + SignUp("matchRoom(Clone)") + "show MatchCountDown; click MatchCountDown/Label_In; wait 0.5; show BSTK4; "
            + string.Concat(Enumerable.Repeat(Poll, 28)) + "type BSTK1/PrizeLable/Input3 12345; click BSTK1/Sure; wait 0.5; show BSTK1/PrizeLable/Tips; "
            + "type BSTK1/PrizeLable/Input3 13912345678; click BSTK1/Sure; wait 1; show TipsView; show MainManueUI/Money/JB");
        // The 3 s countdown has 1 or 2 s left when shown.
        Assert.Matches("tishi1 \\[UILabel \"您报名参赛的比赛即将开始\"\\]\\n  tishi2 \\[UILabel \"[12]\"\\]", shown);
        Assert.Contains("BSTK4 [MatchWait]\n  People [UILabel \"当前等待人数3人\"]\n> ", shown);
        Assert.Contains("MatchPoint_Number [UILabel \"1000\"]", shown);
        // 1000 less the 260 lost in round 1 is 740.
        Assert.Contains("MatchPoint_Number [UILabel \"740\"]", shown);     // round 2: the points after round 1

        // The show line followed directly by its object is the first poll where the game-over was
        // really up. Substring(1) drops its '>', so ^[^>]* stays inside that command's output.
        string lost = After(shown, "show jiesuanbeijing\njiesuanbeijing");
        Assert.Matches("^[^>]*Title \\[UILabel \"失败\"\\]", lost.Substring(1));
        Assert.Matches("Player_3\\n    name \\[UILabel \"赛手丙\"\\]\\n    score \\[UILabel \"-260\"\\]\\n.*\\n.*\\n    MoIcon \\[UISprite:Common_Match_Ticket\\]\\n  MatchTips \\[UILabel \"下一局即将开始\"\\]\\n>", lost);
        Assert.DoesNotContain("Continue", lost.Substring(0, lost.IndexOf("\n>")));
        Assert.Contains("Number [UILabel \"你的当前名次：3名\"]\n  People [UILabel \"当前等待人数3人\"]", shown);
        // 胡 15 times 番 3 is 合 45.
        Assert.Matches("Title \\[UILabel \"胜利\"\\]\\n  Hu \\[UILabel \"胡数 15\"\\]\\n  Fan \\[UILabel \"番数 3\"\\]\\n  He \\[UILabel \"合 45\"\\]", shown);
        Assert.Contains("name [UILabel \"赛手丙\"]\n    score [UILabel \"900\"]", shown);

        Assert.Contains("wenziPrize_1 [UILabel \"冠军\"]\n    wenziPrize_2 [UILabel \"冠军\"]\n    tishi1 [UILabel \"恭喜你获得 ：50元话费\"]", shown);
        // 12345 is refused, and the tip is wrapped in a colour tag.
        Assert.Contains("Tips [UILabel \"[e51717]请输入一个合法的手机号[-]\"]", After(shown, "show BSTK1/PrizeLable/Tips"));
        Assert.Contains("Content [UILabel \"您的获奖信息已成功发送\"]", After(shown, "show TipsView"));
        // 19500 shows as 1.95万.
        Assert.Contains("JB [UILabel \"1.95万\"]", After(shown, "show MainManueUI"));   // 20000 less the fee: the prize goes by post
    }

    // Ranked by points, equal points by who signed up first; the first prizes go to the first ranks, the rest get none.
    [Fact]
    public void EntrantsAreRankedByPointsThenSignUpAndPrizesGoByRank()
    {
        // Reversed so the input order is not already the answer. 甲 and 丙 tie at 900, and 甲 signed
        // up first (Order 0).
        var e = new[] { ("甲", 900, 0), ("乙", 1500, 1), ("丙", 900, 2), ("丁", 1200, 3) }
            .Select(x => new Entrant { Nick = x.Item1, Points = x.Item2, Order = x.Item3 }).Reverse();
        Assert.Equal(new[] { "乙", "丁", "甲", "丙" }, Matches.Ranking(e).Select(x => x.Nick));

        var rule = new MatchRule { Prizes = { new Prize { Name = "50元话费", Phone = true }, new Prize { Name = "2000金币", MoneyType = 2, Amount = 2000 } } };
        // Only two prizes exist, so rank 3 gets null.
        Assert.Equal(new[] { "50元话费", "2000金币", null }, new[] { 1, 2, 3 }.Select(rank => Matches.PrizeOf(rule, rank)?.Name));
    }
}
