using System.Text.RegularExpressions;
using Message;
using UnityEngine;
using Xunit;

namespace Game.Tests;

// The card table: a player joins a room, two bots sit down, hands are dealt and played against the
// server stand-in. The server runs with GAME_TABLE_SEED=1, so each of the 1386600000N players gets
// the same deal every run (their hands are in the comments). Then the rules the client computes.
[Collection("server")]
public class TableTests(ServerFixture server)
{
    const string Room = "GamePlayMgr/";
    const string Op = Room + "operate/button_";

    /// <summary>
    /// After logging in, clicks the first room in the lobby.
    /// </summary>
    static string Sit(string acc) =>
        $"wait 6; type LogIn/InputAcc {acc}; type LogIn/InputPassWorld 123456; click LogIn/LoginButton; wait 2; click areaRoom(Clone); ";

    static string After(string shown, string command) => shown.Substring(shown.IndexOf("> " + command));

    /// <summary>
    /// Multiline lets ^ match each line, so the pattern's indent picks out nodes at one depth of
    /// the dump.
    /// </summary>
    static int Count(string text, string pattern) => Regex.Matches(text, pattern, RegexOptions.Multiline).Count;

    // the cards laid out in a PlayerActPoint's panels: "13 13 13 | 3 4 5"
    static string Laid(string shown) => string.Join(" | ", shown.Split("  Panel ").Skip(1)
        .Select(p => string.Join(" ", Regex.Matches(p, "^      (\\d+) \\[", RegexOptions.Multiline).Select(m => m.Groups[1].Value))));

    // 牌友甲 (stp 0, banker: 1 2 3 4 5 7 7 8 9 壹 贰 叁 叁 肆 伍 伍 陆 捌 拾 拾 拾) sits with 赵六 (next seat)
    // and 钱七, readies, puts 一, pairs 叁 when offered, puts 二, then chis the 五 it flips with 三 四
    // and, still holding a 五, lays it out with 伍 伍; a word in the table chat shows over its seat.
    [Fact]
    public void SitsDownWithTwoBotsAndPlaysPutPairChiAndChat()
    {
        string shown = server.Play(Sit("13866000001") + "wait 0.1; show " + Room + "NoPlayerNotes; wait 1; "
            + $"show {Room}PLayerHandPoint_1; show {Room}PLayerHandPoint_2; show {Room}NoPlayerNotes; "
            + $"click {Room}ReadyButton; wait 2; show {Room}PLayerHandPoint_3; show {Room}other; show {Room}CardSystem; "
            + $"click CardSystem/Card_1; wait 1.5; show {Room}operate; click {Op}2/pass_button; wait 0.5; "
            + $"click CardSystem/Card_2; wait 2.5; show {Room}operate; click {Op}2/pass_button; wait 0.3; "
            + "show ChiPaiSystem; click ChiPaiSystem/ChiList/Item_1; wait 0.3; show ChiPaiSystem; click ChiPaiSystem/BaiList/Item_1; wait 1; "
            + $"show {Room}PlayerActPoint_3; show {Room}CardSystem; "
            + $"type {Room}ChatView/Input1 大家好; click {Room}ChatView/Send; wait 1; show {Room}ChatCom_3");

        Assert.Contains("NoPlayerNotes [UILabel \"正在等待其他玩家加入...\"]", shown);
        // Two dump lines sit between the seat node and its nickname. The ready sprite means the
        // bot has readied.
        Assert.Matches("PLayerHandPoint_1\\n.*\\n.*\\n  nickname \\[UILabel \"钱七\"\\]\\n  ready \\[UISprite", shown);
        Assert.Matches("PLayerHandPoint_2\\n.*\\n.*\\n  nickname \\[UILabel \"赵六\"\\]\\n  ready \\[UISprite", shown);
        Assert.Contains("NoPlayerNotes (inactive)", shown);

        string dealt = After(shown, "show " + Room + "PLayerHandPoint_3");
        Assert.Matches("nickname \\[UILabel \"牌友甲\"\\]\\n  zhuang", dealt);
        Assert.Contains("notes_Dizhu [UILabel \"底注 10\"]", dealt);
        Assert.Contains("notes_Shengyupai [UILabel \"剩余 19 牌\", CardNumber]", dealt);
        // The banker holds 21 cards before its first put, counted as Card nodes at two-space
        // indent.
        Assert.Equal(21, Count(dealt.Substring(0, dealt.IndexOf("> click CardSystem/Card_1")), "^  Card_\\d+ \\[Card"));

        string pair = After(shown, "show " + Room + "operate");
        Assert.Contains("pass_lable [UISprite:Game_Room_Lable_Operation_Dui]", pair.Substring(0, pair.IndexOf("> click")));
        // Skipping 10 characters passes the first operate dump's echo, so After finds the second
        // one.
        string chi = After(pair.Substring(10), "show " + Room + "operate");
        Assert.Contains("pass_lable [UISprite:Game_Room_Lable_Operation_Eat]", chi.Substring(0, chi.IndexOf("> click")));
        Assert.Matches("ChiList\\n    Item_1 \\[BoxCollider, BaseButtonMessager\\]\\n      1 \\[UISprite:C_B_3\\]\\n      2 \\[UISprite:C_B_4\\]\\n      3 \\[UISprite:C_B_5\\]", chi);
        // C_R is the big suit and C_B the small one: 伍 伍 五 reads C_R_5, C_R_5, C_B_5.
        Assert.Matches("BaiList\\n    Item_1 \\[BoxCollider, BaseButtonMessager\\]\\n      1 \\[UISprite:C_R_5\\]\\n      2 \\[UISprite:C_R_5\\]\\n      3 \\[UISprite:C_B_5\\]", chi);

        string laid = After(shown, "show " + Room + "PlayerActPoint_3");
        // Cut at Panel 4 so only the three groups laid out so far are read.
        Assert.Equal("13 13 13 | 3 4 5 | 5 15 15", Laid(laid.Substring(0, laid.IndexOf("  Panel 4"))));
        Assert.Contains("Hushu [UILabel \"9 胡\"]", laid);      // 叁 x3 laid out 3, 拾 x3 in the hand 6
        // 21 - 1 (一) - 2 (叁 叁 paired) - 1 (二) - 2 (三 四) - 3 (五 伍 伍) = 12.
        Assert.Equal(12, Count(laid.Substring(0, laid.IndexOf("> type")), "^  Card_\\d+ \\[Card"));
        Assert.Matches("ChatCom_3 \\[ChatCom\\]\\n  Label \\[UILabel \"大家好\"\\]", shown);
    }

    // 牌友乙 (banker: 1 1 1 2 2 4 5 6 7 7 7 7 8 9 贰 捌 捌 拾 拾 拾 拾) puts 二; a 四 clicked before its turn
    // stays in the hand. It passes a pair (捌) and a chi, then hus with the 贰 赵六 puts: 24 hu by the
    // client's count too, 24 x 底注 10 from each other seat. Back in the lobby its gold shows the win.
    [Fact]
    public void RefusesAPutOutOfTurnPassesAndHusToGameOverWithScores()
    {
        string shown = server.Play(Sit("13866000002") + $"wait 1.5; click {Room}ReadyButton; wait 2; "
            + $"click CardSystem/Card_2; click CardSystem/Card_4; show {Room}CardSystem; wait 1.5; "
            + $"show {Room}operate; click {Op}1/pass_button; wait 2.5; show {Room}operate; click {Op}1/pass_button; wait 2.5; "
            + $"show {Room}operate; click {Op}3/pass_button; wait 3.5; show jiesuanbeijing; show {Room}PlayerActPoint_3/Hushu; "
            + "click jiesuanbeijing/Back; wait 2; show MainManueUI/Money/JB");

        string hand = After(shown, "show " + Room + "CardSystem");
        hand = hand.Substring(0, hand.IndexOf("> wait"));
        // The 二 clicked on turn shows as OutCard_3's WhenCard_2. The 四 clicked at once after it is
        // not put.
        Assert.Matches("OutCard_3 \\[UIWidget\\]\\n    WhenCard_2 ", hand);
        // 21 - 1 put = 20, and Card_4 is still among them.
        Assert.Equal(20, Count(hand, "^  Card_\\d+ \\[Card"));
        Assert.Equal(1, Count(hand, "^  Card_4 \\[Card"));

        // Each offer is cut at its own click, so offers[i] holds only the buttons shown for that
        // decision.
        string[] offers = Regex.Split(shown, "> show " + Room + "operate").Skip(1).Select(s => s.Substring(0, s.IndexOf("> click"))).ToArray();
        Assert.Contains("Operation_Dui", offers[0]);
        Assert.Contains("Operation_Eat", offers[1]);
        Assert.Contains("button_3\n    pass_button [BoxCollider, BaseButtonMessager]\n      pass_lable [UISprite:Game_Room_Lable_Operation_Hu]", offers[2]);

        string over = After(shown, "show jiesuanbeijing");
        Assert.Contains("Title [UILabel \"胜利\"]", over);
        Assert.Contains("Hu [UILabel \"胡数 24\"]", over);
        // 24 hu × 底注 10 = 240 from each other seat, and 2 × 240 = +480 for the winner.
        Assert.Matches("Player_1\\n    name \\[UILabel \"赵六\"\\]\\n    score \\[UILabel \"-240\"\\]", over);
        Assert.Matches("Player_2\\n    name \\[UILabel \"孙八\"\\]\\n    score \\[UILabel \"-240\"\\]", over);
        Assert.Matches("Player_3\\n    name \\[UILabel \"牌友乙\"\\]\\n    score \\[UILabel \"\\+480\"\\]\\n.*\\n.*\\n    win ", over);
        Assert.Contains("Hushu [UILabel \"24 胡\"]", over);
        Assert.Contains("JB [UILabel \"2.05万\"]", over);
    }

    // 牌友丙 switches trusteeship on (the 取消托管 mark, its cards dark and still) and off again, then on:
    // the server plays its hand to the end. 继续 deals the next hand; leaving during it asks first.
    [Fact]
    public void TrusteeshipPlaysForThePlayerThenPlaysAgainAndLeaves()
    {
        string shown = server.Play(Sit("13866000003") + $"wait 1.5; click {Room}ReadyButton; wait 2; "
            + $"click {Room}TuoguanButton; wait 0.3; show {Room}cancle_hosting; show {Room}CardSystem; "
            + $"click {Room}cancle_hosting; wait 0.3; show {Room}cancle_hosting; show {Room}CardSystem; "
            + $"click {Room}TuoguanButton; wait 10; show jiesuanbeijing; click jiesuanbeijing/Continue; wait 2.5; show {Room}other; "
            + $"click {Room}BackButton; wait 0.5; show TipsView; click TipsView/ButtonBox2/Return; wait 2; show MainManueUI/Rooms");

        string on = After(shown, "show " + Room + "cancle_hosting");
        string off = After(on.Substring(10), "show " + Room + "cancle_hosting");
        on = on.Substring(0, on.IndexOf("> click"));
        Assert.Contains("cancle_hosting [BoxCollider, BaseButtonMessager, UILabel \"取消托管\"]", on);
        // While hosted, each card is switched off and carries a Card_Black child, and no card is
        // left active.
        int dark = Count(on, "^  Card_\\d+ \\[Card\\(off\\)");
        Assert.True(dark > 0);
        Assert.Equal(dark, Count(on, "^    Card_Black"));
        Assert.DoesNotContain("[Card,", on);
        off = off.Substring(0, off.IndexOf("> click"));
        Assert.Contains("cancle_hosting (inactive)", off);
        Assert.DoesNotContain("Card(off)", off);

        string over = After(shown, "show jiesuanbeijing");
        Assert.Matches("Title \\[UILabel \"(胜利|失败|荒庄)\"\\]", over);
        Assert.Matches("Player_3\\n    name \\[UILabel \"牌友丙\"\\]\\n    score \\[UILabel \"[+-]?\\d+\"\\]", over);
        // 继续 dealt a new hand: 19 cards are left again, as after the first deal.
        Assert.Contains("notes_Shengyupai [UILabel \"剩余 19 牌\", CardNumber]", After(shown, "show " + Room + "other"));
        // over runs to the end of the output, so it also holds the prompt shown on leaving.
        Assert.Contains("Content1 [UILabel \"强行退出将被扣除一定数量的资金\"]", over);
        Assert.Contains("areaRoom(Clone)", After(shown, "show MainManueUI/Rooms"));
    }

    // HushuSystem.CountHu, a group laid out: three alike 1 small / 3 big, 2-7-10 3 / 6, four alike 6 / 9, runs 0.
    // CountHandCardHu, the hand: a kan 3 / 6, four alike 9 / 12, then each 2-7-10 set of what is left 3 / 6.
    [Fact]
    public void HushuSystemCountsHuOfLaidOutGroupsAndOfTheHand()
    {
        Engine.Reset();
        HushuSystem hu = new GameObject("PlayerActPoint_3").AddComponent<HushuSystem>();
        Assert.Equal(new[] { 1, 3, 3, 6, 6, 9, 0, 0 }, new[]
        {
            new[] { 3, 3, 3 }, new[] { 13, 13, 13 }, new[] { 2, 7, 10 }, new[] { 12, 17, 20 },
            new[] { 5, 5, 5, 5 }, new[] { 15, 15, 15, 15 }, new[] { 3, 4, 5 }, new[] { 5, 5, 15 },
        }.Select(hu.CountHu));
        // Kan 4 4 4 small = 3, four 14 big = 12, two small 2-7-10 sets = 3 × 2, big 12 17 20 = 6,
        // and the lone 9 gives 0: 27 in all.
        Assert.Equal(3 + 12 + 3 * 2 + 6, hu.CountHandCardHu(new[] { 4, 4, 4, 14, 14, 14, 14, 2, 7, 10, 10, 7, 2, 12, 17, 20, 9 }));
        Assert.Equal(3, hu.CountHandCardHu(new[] { 2, 2, 2, 7, 10 }));     // the 二 kan first: no 2-7-10 left
    }

    // Seats on the screen: the player at PLayerHandPoint_3 whatever its server seat, the next seat at _2, the one after at _1.
    [Fact]
    public void HandMgrShowsThePlayerAtPoint3AndTheNextSeatsAtPoints2And1()
    {
        Engine.Reset();
        // The player's id is 100 in each of the three seats tried below.
        Client.Instance().SelfInfo.gameID = 100;
        for (int self = 0; self < 3; self++)
        {
            HandMgr seats = new GameObject("GamePlayMgr").AddComponent<HandMgr>();
            Assert.Equal(2, seats.GetPlayerRoomStepByIDandStp(100, self));
            Assert.Equal(1, seats.GetPlayerRoomStepByIDandStp(101, (self + 1) % 3));
            Assert.Equal(0, seats.GetPlayerRoomStepByIDandStp(102, (self + 2) % 3));
            // The screen index maps back to ids: 0 → two seats on (102), 1 → the next seat (101),
            // 2 → the player (100).
            Assert.Equal(new[] { 102, 101, 100 }, new[] { 0, 1, 2 }.Select(seats.FindPlayerIDBYSpace));
        }
    }

    // The game-over view: lost or won from the player's seat, hu / fan / he, each seat's name, signed score,
    // its hand in card names (small 一.., big 壹..), the winner's mark; 继续 is off when the player can't go on.
    [Fact]
    public void GameOverViewShowsScoresHandsAndTheWinner()
    {
        Engine.Reset();
        Client c = Client.Instance();
        c.SelfInfo.gameID = 7;
        c.mpositionID = new[] { 5, 6, 7 };
        c.mPlayerName = new[] { "周九", "孙八", "牌友乙" };
        c.HandIcon = new[] { "", "", "" };
        c.Stp_1Cards = new[] { 12, 2, 7 };
        c.Stp_2Cards = new int[0];
        c.IsCanGoon = false;
        GameObject root = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/AccountUIRoot"));
        // grade follows ID: the player (7) has -240, so the title is 失败. id 5 is the winner at
        // +480.
        root.GetComponent<GameOverView>().SetInfo(new GameOverData { id = 5, Hu = 12, Fan = 2, He = 24, ID = new[] { 7, 5, 6 }, grade = new[] { -240, 480, -240 } });

        var text = new StringWriter();
        Engine.Dump(root, text);
        string shown = text.ToString();
        Assert.Contains("Title [UILabel \"失败\"]", shown);
        Assert.Contains("Hu [UILabel \"胡数 12\"]\n  Fan [UILabel \"番数 2\"]\n  He [UILabel \"合 24\"]", shown);
        // Stp_1Cards 12, 2, 7 show sorted as 二 七 贰: 2, 7, then 12 as the big 贰.
        Assert.Matches("Player_1\\n    name \\[UILabel \"周九\"\\]\\n    score \\[UILabel \"\\+480\"\\]\\n    cards \\[UILabel \"二 七 贰\"\\]\\n.*\\n    win ", shown);
        Assert.Matches("Player_3\\n    name \\[UILabel \"牌友乙\"\\]\\n    score \\[UILabel \"-240\"\\]", shown);
        // Only the winner's row has a win mark.
        Assert.Equal(1, Count(shown, "^    win "));
        Assert.Matches("Continue \\[.*UIButton\\(disabled\\)", shown);
        Assert.DoesNotContain("Share", shown);
    }

    // UIEffect's poker mode deals each line of cards in from 200 to the left, in the effect's time (1 s).
    [Fact]
    public void PokerEffectDealsTheCardsWithinItsTime()
    {
        Engine.Reset();
        UIEffect effect = new GameObject("Effect").AddComponent<UIEffect>();
        GameObject card = new GameObject("Card_1");
        // The poker effect starts the card 200 to the left. The 12 steps of 0.1 s outlast the 1 s
        // effect, and the card must end where it was placed.
        card.transform.localPosition = new Vector3(50, 10, 0);
        effect.m_Type = EffectType.poker;
        effect.AddLineLists(new List<List<GameObject>> { new List<GameObject> { card } });
        effect.InitUIPage();
        effect.SendMessage("OnUIstart");
        for (int i = 0; i < 12; i++) Engine.Step(0.1f);
        Assert.Equal(new Vector3(50, 10, 0), card.transform.localPosition);
    }

    // After a won hand 炫耀 opens the share view; 微信朋友圈 hands the phone the money won, in the room's money.
    // QQ空间 moves the view off the screen for the screenshot, then back.
    [Fact]
    public void AWonHandIsSharedWithTheMoneyWon()
    {
        Engine.Reset();
        // The loader holds every UI prefab before Init so that NewResObj can find AccountUIRoot.
        new GameObject("HK_ResManager").AddComponent<HK_ResLoader>().Res = Resources.LoadAll<GameObject>("UI").Select(p => p.transform).ToArray();
        HK_ResManager.Instance().Init();
        new GameObject("Camera");
        Client.Instance().SelfInfo.gameID = 7;
        Client.Instance().RoomCastType = 2;
        GameObject root = STTTools.NewResObj("UI/", "AccountUIRoot");
        // 24000 won is written as 2.4万 in the share text.
        root.GetComponent<GameOverView>().SetInfo(new GameOverData { id = 7, ID = new[] { 7, 5, 6 }, grade = new[] { 24000, -12000, -12000 } });
        Engine.Step(0.1f);
        var phone = new StringWriter();
        TextWriter console = Console.Out;
        // Calls to the phone show up as console lines, so the console is captured and restored in
        // finally.
        Console.SetOut(phone);
        try
        {
            Engine.Click(root.transform.FindChild("Share").gameObject);
            Engine.Step(0.1f);
            Engine.Click(GameObject.Find("ShareView").transform.FindChild("WeiXin").gameObject);
            // 52 × 0.1 s = 5.2 s, past the 5 s that must pass before the next share.
            for (int i = 0; i < 52; i++) Engine.Step(0.1f);     // 5 s: the next share may go
            Engine.Click(GameObject.Find("ShareView").transform.FindChild("QQ").gameObject);
            for (int i = 0; i < 12; i++) Engine.Step(0.1f);
        }
        finally { Console.SetOut(console); }
        Assert.Contains("currentActivity.Call ShareTextToWX(\"我正在进行贰柒拾游戏，赢得了2.4万金币，", phone.ToString());
        Assert.Contains("currentActivity.Call ShareImgToQQ(", phone.ToString());
        // After the QQ share's 1.2 s the view must have moved back to the origin.
        Assert.Equal(Vector3.zero, GameObject.Find("ShareView").transform.localPosition);    // back on the screen after the screenshot
    }
}
