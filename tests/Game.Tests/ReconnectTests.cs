using System.Text;
using System.Text.RegularExpressions;
using HKGame.Runtime.Network;
using Message;
using UnityEngine;
using Xunit;

namespace Game.Tests;

// Drop and reconnect: the heartbeat keeps the link at the table and a silent or closed link is seen, the
// relink box logs in again; another player drops and comes back, or does not and the game is interrupted
// for the others; the player drops in a running hand and comes back to the same table. The server runs with
// GAME_DROP_WAIT=20: the others wait 20 s for a dropped player. Then the reconnect data as Client.ReStartGame reads it.
[Collection("server")]
public class ReconnectTests(ServerFixture server)
{
    const string Room = "GamePlayMgr/";
    const string Op = Room + "operate/button_";

    static string LogIn(string acc) => $"wait 6; type LogIn/InputAcc {acc}; type LogIn/InputPassWorld 123456; click LogIn/LoginButton; wait 2; ";

    static string After(string shown, string command) => shown.Substring(shown.IndexOf("> " + command));

    // what one command printed
    static string Shown(string shown, string command) { string s = After(shown, command); int end = s.IndexOf("\n> "); return end < 0 ? s : s.Substring(0, end); }

    // the part of a tree from one object's line to the next one's
    static string Part(string tree, string from, string to) { string s = tree.Substring(tree.IndexOf(from)); return s.Substring(0, s.IndexOf(to)); }

    // the cards laid out at a PlayerActPoint, panel by panel: "9 9 9 9 | 1 1 1"
    static string Laid(string part) => string.Join(" | ", part.Split(" Panel ").Skip(1)
        .Select(p => string.Join(" ", Regex.Matches(p, "^ +(\\d+) \\[UISprite:Game_Room_Card_Small_BG", RegexOptions.Multiline).Select(m => m.Groups[1].Value))).Where(p => p != ""));

    // the cards nobody took at a PlayerPlayedPoint, the cards in the hand (by id)
    static string Played(string part) => string.Join(" ", Regex.Matches(part, "ReactionCard_(\\d+) \\[").Select(m => m.Groups[1].Value));

    /// <summary>
    /// Sorted numerically, so the on-screen order of the hand does not matter.
    /// </summary>
    static string Hand(string part) => string.Join(" ", Regex.Matches(part, "^ +Card_(\\d+) \\[Card", RegexOptions.Multiline)
        .Select(m => int.Parse(m.Groups[1].Value)).OrderBy(c => c));

    // what a table shows of each seat: name (and banker mark) at the three points, laid out cards, cards nobody took
    static string[] Seats(string tree) => new[] { 1, 2, 3 }.SelectMany(i => new[]
    {
        Regex.Match(Part(tree, "PLayerHandPoint_" + i, "EffectPoint"), "nickname \\[UILabel \"(.*)\"\\](\\n +zhuang)?").Value,
        Laid(Part(tree, "PlayerActPoint_" + i, i < 3 ? "PlayerActPoint_" + (i + 1) : "PlayerPlayedPoint_1")),
        Played(Part(tree, "PlayerPlayedPoint_" + i, i < 3 ? "PlayerPlayedPoint_" + (i + 1) : "other")),
    }).ToArray();

    // ------------------------------------------------------------------ the link

    // At the table, not ready: the client's heartbeat keeps the link past the server's 10 s for a silent one.
    // Then the phone hangs 13 s: the server closes the silent link; back, the client sees it closed (OnOutLine),
    // offers 重新连接, and that logs in again with the remembered account.
    [Fact]
    public void HeartbeatKeepsTheLinkAtTheTableASilentOneIsClosedAndRelinkLogsInAgain()
    {
        // wait 12 runs past the server's 10 s limit for a silent link. {freeze 13} holds the
        // client, so no heartbeat goes out and the server closes the link.
        string shown = server.Play(LogIn("13866000009") + "click areaRoom(Clone); wait 12; show " + Room + "PLayerHandPoint_3; show TipsView; wait 0.1; "
            + "{freeze 13}; wait 3; show TipsView; click TipsView/ButtonBox2/Sure; wait 3; show MainManueUI/Money; show TipsView");

        Assert.Contains("nickname [UILabel \"牌友壬\"]", Shown(shown, "show " + Room + "PLayerHandPoint_3"));
        Assert.Contains("error: no active object at TipsView", Shown(shown, "show TipsView"));
        // The first "wait 3" in the script is the one after the freeze.
        string box = Shown(After(shown, "wait 3"), "show TipsView");
        Assert.Contains("Content0 [UILabel \"链接丢失或服务器重启\"]", box);
        Assert.Contains("Sure [UIEventListener]\n      Label [UILabel \"重新连接\"]", box);
        // 20000 shows as 2万.
        Assert.Contains("JB [UILabel \"2万\"]", Shown(shown, "show MainManueUI/Money"));
        Assert.Contains("error: no active object", Shown(After(shown, "show MainManueUI/Money"), "show TipsView"));
    }

    // The server stops: the lost link shows the box, and the client keeps reconnecting; once the server is back,
    // 重新连接 logs in again (a server of its own, stopped and started on the same ports).
    [Fact]
    public void StoppingTheServerShowsTheLostLinkAndRelinkLogsInWhenItIsBack()
    {
        // A server of its own, so {stop} leaves the shared one running for the other tests.
        using var own = new ServerFixture();
        string shown = own.Play(LogIn("13800000001") + "show MainManueUI/Money/JB; wait 0.1; {stop}; wait 3; show TipsView; {start}; wait 3; "
            + "click TipsView/ButtonBox2/Sure; wait 3; show MainManueUI/Money/JB; show TipsView");

        Assert.Contains("Content0 [UILabel \"链接丢失或服务器重启\"]\n    Content1 [UILabel \"请尝试重启游戏\"]", Shown(shown, "show TipsView"));
        Assert.Contains("Return [UIEventListener]\n      Label [UILabel \"退出游戏\"]", Shown(shown, "show TipsView"));
        // After the relink click, the wealth is back and the box is gone.
        Assert.Contains("JB [UILabel \"5000\"]", Shown(After(shown, "click TipsView"), "show MainManueUI/Money/JB"));
        Assert.Contains("error: no active object", Shown(After(shown, "click TipsView"), "show TipsView"));
    }

    // A drop notice with neither a table nor the UI root makes no window of its own; a button box of three
    // lines shows (the first line, then the rest) and its button answers.
    [Fact]
    public void ADropNoticeWithoutAScreenMakesNoWindowAndAThreeLineBoxShows()
    {
        Engine.Reset();
        new GameObject("HK_ResManager").AddComponent<HK_ResLoader>().Res = Resources.LoadAll<GameObject>("UI").Select(p => p.transform).ToArray();
        HK_ResManager.Instance().Init();
        // With no table and no UI root, the notice must create nothing.
        DXView.show(502, 20);
        Assert.DoesNotContain(Engine.SceneRoots, g => g.name.StartsWith("DXView"));

        // An object with this name gives TipsModel a root for its box.
        new GameObject(Client.MainAnchor);
        int sure = 0;
        // Only the first callback, bound to the relink button, counts.
        TipsModel.Inst.ButtonBoxAdd("链接丢失\n或服务器重启\n请尝试重启游戏", "重新连接", "退出游戏", () => sure++, () => { }, false);
        var text = new StringWriter();
        Engine.Dump(GameObject.Find("TipsView"), text);
        // The first line goes to Content0, and the remaining lines start Content1.
        Assert.Contains("Content0 [UILabel \"链接丢失\"]\n    Content1 [UILabel \"或服务器重启", text.ToString());
        Engine.Click(GameObject.Find("TipsView").transform.FindChild("ButtonBox2").FindChild("Sure").gameObject);
        Assert.Equal(1, sure);
    }

    // ------------------------------------------------------------------ another player

    // 牌友戊 sits down, 牌友己 takes the seat of a bot at the same table; the hand is dealt, 牌友戊 lets the server
    // play. 牌友己's program stops: 牌友戊 sees it waited for (DXView); it starts again, logs in, is back at its
    // seat, and the notice is gone.
    [Fact]
    public void AnotherPlayerDropsAndComesBackToTheTable()
    {
        // 牌友己's two sessions share this directory. The second only clicks LoginButton and relies
        // on the remembered account.
        string phone = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
        // The first DXView show falls while 牌友己 is away. The one 11.5 s later falls after it has
        // logged in again.
        var a = Task.Run(() => server.Play(LogIn("13866000005") + $"click areaRoom(Clone); wait 4; show {Room}PLayerHandPoint_2; click {Room}ReadyButton; "
            + $"wait 2.5; click {Room}TuoguanButton; wait 3; show DXView; wait 11.5; show DXView; show {Room}PLayerHandPoint_2"));
        // When the first Play ends, the program has stopped. The second Play is the restart.
        var b = Task.Run(() => server.Play(LogIn("13866000006") + $"wait 2; click areaRoom(Clone); wait 1; click {Room}ReadyButton; wait 3", phone)
            + server.Play($"wait 6; click LogIn/LoginButton; wait 3; show {Room}PLayerHandPoint_3; show DXView; click {Room}TuoguanButton; wait 9", phone));
        string shown = a.Result, back = b.Result;

        Assert.Contains("nickname [UILabel \"牌友己\"]\n  ready [UISprite:Game_Room_Ready]", Shown(shown, "show " + Room + "PLayerHandPoint_2"));
        // The 20 s wait has between 10 and 19 s left when shown.
        Assert.Matches("DXView \\[DXView\\]\\n  Label \\[UILabel \"玩家 牌友己 掉线, 等待重连 1\\d 秒\"\\]", Shown(shown, "show DXView"));
        Assert.Contains("error: no active object at DXView", Shown(After(shown, "wait 11.5"), "show DXView"));
        Assert.Contains("nickname [UILabel \"牌友己\"]", Shown(After(shown, "wait 11.5"), "show " + Room + "PLayerHandPoint_2"));
        // At its own table 牌友己 sits at point 3; seen from 牌友戊's table it is at point 2.
        Assert.Contains("nickname [UILabel \"牌友己\"]", Shown(back, "show " + Room + "PLayerHandPoint_3"));
        Assert.Contains("error: no active object at DXView", Shown(back, "show DXView"));
    }

    // 牌友辛 drops and does not come back: after the 20 s 牌友庚 is told the game is interrupted (the notice goes),
    // the server plays 牌友辛's seat to the end of the hand, and for the next hand a bot takes the seat.
    [Fact]
    public void AnotherPlayerWhoDoesNotComeBackInterruptsTheGameAndABotTakesTheSeat()
    {
        // wait 20 runs past the server's 20 s drop wait.
        var a = Task.Run(() => server.Play(LogIn("13866000007") + $"click areaRoom(Clone); wait 4; click {Room}ReadyButton; wait 2.5; click {Room}TuoguanButton; "
            + $"wait 3; show DXView; wait 20; show DXView; wait 10; show jiesuanbeijing; click jiesuanbeijing/Continue; wait 2.5; show {Room}PLayerHandPoint_2"));
        // A single session with no directory, so 牌友辛 never comes back.
        server.Play(LogIn("13866000008") + $"wait 2; click areaRoom(Clone); wait 1; click {Room}ReadyButton; wait 3");
        string shown = a.Result;

        Assert.Matches("Label \\[UILabel \"玩家 牌友辛 掉线, 等待重连 1\\d 秒\"\\]", Shown(shown, "show DXView"));
        Assert.Contains("error: no active object at DXView", Shown(After(shown, "wait 20"), "show DXView"));
        // The server played the dropped seat to the end of the hand: +200.
        Assert.Matches("Player_2\\n    name \\[UILabel \"牌友辛\"\\]\\n    score \\[UILabel \"\\+200\"\\]", Shown(shown, "show jiesuanbeijing"));
        // A bot's nickname now holds seat 2.
        Assert.Contains("nickname [UILabel \"周九\"]", Shown(shown, "show " + Room + "PLayerHandPoint_2"));
    }

    // ------------------------------------------------------------------ the player

    // 牌友丁 (deal: 1 1 2 5 6 7 8 9 9 9 10 10 11 12 12 13 17 18 18 20) kais 九, puts 五, pairs 一, puts 六, chis 八
    // with 八 捌 and puts 叁; asked about the 十 周九 puts, its program stops. Started again it logs in and is back
    // at the same table: seats, banker, groups laid out, cards nobody took, hand, cards left and the offer; it
    // passes, lets the server play on, wins the hand and plays the next one.
    [Fact]
    public void ThePlayerDropsInAHandAndComesBackToTheSameTableAndPlaysOn()
    {
        string phone = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
        string before = server.Play(LogIn("13866000004") + $"click areaRoom(Clone); wait 1.5; click {Room}ReadyButton; wait 3; click CardSystem/Card_5; wait 3; "
            + $"click {Op}2/pass_button; wait 1; click CardSystem/Card_6; wait 3; click {Op}2/pass_button; wait 0.3; click ChiPaiSystem/ChiList/Item_1; wait 1; "
            + $"click CardSystem/Card_13; wait 3; show GamePlayMgr", phone);
        // Login without typing, with the remembered account from the shared directory.
        string after = server.Play($"wait 6; click LogIn/LoginButton; wait 3; show GamePlayMgr; click {Op}1/pass_button; wait 1; click {Room}TuoguanButton; wait 12; "
            + $"show jiesuanbeijing; click jiesuanbeijing/Continue; wait 2.5; show {Room}other", phone);
        string was = Shown(before, "show GamePlayMgr"), now = Shown(after, "show GamePlayMgr");

        Assert.Equal(new[]
        {
            "nickname [UILabel \"周九\"]\n    zhuang", "6 6 6 | 2 3 4 | 4 14 14", "",
            "nickname [UILabel \"钱七\"]", "5 5 5 | 3 13 13", "8",
            "nickname [UILabel \"牌友丁\"]", "9 9 9 9 | 1 1 1 | 8 8 18", "",
        }, Seats(was));
        // The seats, groups and untaken cards must be the same after the reconnect as before the
        // drop.
        Assert.Equal(Seats(was), Seats(now));
        Assert.Equal("2 7 10 10 11 12 12 17 18 20", Hand(Part(now, "CardSystem", "TuoguanButton")));
        Assert.Equal(Hand(Part(was, "CardSystem", "TuoguanButton")), Hand(Part(now, "CardSystem", "TuoguanButton")));
        Assert.Contains("notes_Dizhu [UILabel \"底注 10\"]\n    notes_Shengyupai [UILabel \"剩余 18 牌\", CardNumber]", now);
        Assert.Matches("OutCard_3 \\[UIWidget\\]\\n      WhenCard_10 ", now);            // the card on the table, at the player's place
        // The 吃 and 对 offers for the table card are restored.
        Assert.Contains("pass_lable [UISprite:Game_Room_Lable_Operation_Eat]", Part(now, "operate", "CardSystem"));
        Assert.Contains("pass_lable [UISprite:Game_Room_Lable_Operation_Dui]", Part(now, "operate", "CardSystem"));

        string over = Shown(after, "show jiesuanbeijing");
        Assert.Contains("Title [UILabel \"胜利\"]", over);
        Assert.Matches("Player_3\\n    name \\[UILabel \"牌友丁\"\\]\\n    score \\[UILabel \"\\+640\"\\]", over);
        Assert.Contains("notes_Shengyupai [UILabel \"剩余 19 牌\", CardNumber]", Shown(after, "show " + Room + "other"));
    }

    // ------------------------------------------------------------------ the reconnect data

    // One seat of SP_RECONNECT_DATA: stp, id, name, sex, avatar, cards put that nobody took, groups laid out
    // (kind, hu, three cards; AAA and AAAA as A 0 0), seconds it is still waited for.
    static void WriteSeat(Packet p, byte stp, int id, string name, int[] played, int[][] groups, short waited)
    {
        // The name goes as its UTF-8 byte count (赵六 is 6 bytes), then the bytes. Then come sex 1
        // and avatar 0.
        byte[] n = Encoding.UTF8.GetBytes(name);
        p.w(stp); p.w(id); p.w(n.Length); p.w(n); p.w((byte)1); p.w(0);
        // Counts are single bytes, so at most 255 cards or groups.
        p.w((byte)played.Length);
        foreach (int c in played) p.w((byte)c);
        p.w((byte)groups.Length);
        // The ushort written as 0 is the group's hu. g[1] to g[3] are the three cards, and AAAA
        // and AAA send the card then 0 0.
        foreach (int[] g in groups) { p.w((byte)g[0]); p.w((ushort)0); p.w((byte)g[1]); p.w((byte)g[2]); p.w((byte)g[3]); }
        p.w(waited);
    }

    // 赵六 (stp 1, banker) and 孙八 (stp 2), then the player 牌友甲 (stp 0, id 501); then its hand, seats, seconds to
    // act, money type, 底注 10, fee, zone, room, banker, the card on the table, whose turn, rounds, 12 cards left.
    static Packet Reconnect(int card, int[][] ownGroups, short waited)
    {
        Packet p = Packet.create(ClientHandle.SP_RECONNECT_DATA);
        WriteSeat(p, 1, 30001, "赵六", new[] { 8, 17 }, new[] { new[] { 2, 19, 0, 0 }, new[] { 4, 2, 7, 10 } }, 0);
        WriteSeat(p, 2, 502, "孙八", new int[0], new[] { new[] { 5, 3, 4, 5 }, new[] { 6, 5, 15, 15 } }, waited);
        WriteSeat(p, 0, 501, "牌友甲", new[] { 11 }, ownGroups, 0);
        int[] hand = { 12, 12, 3, 20, 20, 20, 6 };
        p.w((byte)hand.Length);
        foreach (int c in hand) p.w((byte)c);
        // Seat count 3, 20 s to act, money type 2, 底注 10, fee 0, zone 1, room 1, banker 30001.
        p.w((byte)3); p.w((byte)20); p.w((byte)2); p.w(10); p.w(0); p.w(1); p.w(1); p.w(30001);
        // The card on the table, then whose turn it is (the player 501), rounds 0, and 12 cards
        // left.
        p.w((byte)card); p.w(501); p.w((byte)0); p.w((byte)12);
        // Rebuilt from its bytes, so it is read from the start as a received packet is.
        return Packet.create(p.toBytes(), 0, p.Length);
    }

    // The packet as it arrives after a login (Handle_SP_RECONNECT_DATA -> Client.ReStartGame), in the scene
    // NetInit builds (without its link), then a few frames.
    static string Rebuild(Packet data)
    {
        Engine.Reset();
        new GameObject("HK_ResManager").AddComponent<HK_ResLoader>().Res = Resources.LoadAll<GameObject>("UI").Select(p => p.transform).ToArray();
        HK_ResManager.Instance().Init();
        string emoticons = Path.GetTempFileName();      // the table reads the downloaded emoticon config
        File.WriteAllText(emoticons, "1,Smile,2,0.2,0.2,2#");
        HK_U3D_DownLoadMannger.HashData(new HK_GameData { mDataLocalPath = emoticons }, ExpressionConfig.DataPath);
        Client.Instance().Init();
        AudioManager.InitData();
        new GameObject("NetObject").AddComponent<Net>();
        ClientHandle.Handle_SP_RECONNECT_DATA(data);
        // Five frames of 0.1 s let the table lay itself out.
        for (int i = 0; i < 5; i++) Engine.Step(0.1f);
        var text = new StringWriter();
        Engine.Dump(GameObject.Find("Camera"), text);
        return text.ToString();
    }

    // The player's seat comes last and shows at point 3, the next seat (stp 1) at 2, the other at 1; each seat's
    // groups of every kind (AAAA, AAA, 2-7-10, ABC, Aaa), its cards nobody took, the hand, the banker, 底注, cards
    // left, the card on the table (at the player's place); a seat still waited for shows in DXView with its seconds.
    [Fact]
    public void ReStartGameRebuildsTheTableFromTheReconnectData()
    {
        // The player's groups: kind 1 with 9 is 9 9 9 9, and kind 2 with 1 is 1 1 1. The other
        // seats use kind 4 (2-7-10), 5 (ABC) and 6 (Aaa).
        string shown = Rebuild(Reconnect(7, new[] { new[] { 1, 9, 0, 0 }, new[] { 2, 1, 0, 0 } }, 14));

        // 孙八 (stp 2) is at point 1 and 赵六 (stp 1, banker) at point 2. The player, sent last, is at
        // point 3.
        Assert.Equal(new[]
        {
            "nickname [UILabel \"孙八\"]", "3 4 5 | 5 15 15", "",
            "nickname [UILabel \"赵六\"]\n      zhuang", "19 19 19 | 2 7 10", "8 17",
            "nickname [UILabel \"牌友甲\"]", "9 9 9 9 | 1 1 1", "11",
        }, Seats(shown));
        Assert.Contains("Hushu [UILabel \"13 胡\"]", Part(shown, "PlayerActPoint_3", "PlayerPlayedPoint_1"));   // 6 + 1 laid out, the 拾 kan 6
        Assert.Equal("3 6 12 12 20 20 20", Hand(Part(shown, "CardSystem", "TuoguanButton")));
        Assert.Contains("notes_Dizhu [UILabel \"底注 10\"]\n      notes_Shengyupai [UILabel \"剩余 12 牌\", CardNumber]", shown);
        Assert.Matches("OutCard_3 \\[UIWidget\\]\\n        WhenCard_7 ", shown);
        // 14 s were sent, so 13 or 14 show depending on the time the frames took.
        Assert.Matches("DXView \\[DXView\\]\\n +Label \\[UILabel \"玩家 孙八 掉线, 等待重连 1[34] 秒\"\\]", shown);
    }

    // The card on the table is one the player has laid out already: it is not shown again; nobody is waited for.
    [Fact]
    public void ReStartGameLeavesOutATableCardThePlayerHasLaidOut()
    {
        // The table card 9 is already in the player's 9 9 9 9 group.
        string shown = Rebuild(Reconnect(9, new[] { new[] { 1, 9, 0, 0 } }, 0));

        Assert.Equal("9 9 9 9", Laid(Part(shown, "PlayerActPoint_3", "PlayerPlayedPoint_1")));
        Assert.DoesNotContain("WhenCard_", shown);
        Assert.DoesNotContain("DXView", shown);
    }
}
