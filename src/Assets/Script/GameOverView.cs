/*
 * Fills the end-of-round result panel from a GameOverData. SetInfo and SetInfo_Match both call
 * Show for the title, the hu, fan and he figures and each seat's name, score, sorted hand and
 * winner mark, then differ in the buttons: the normal path enables Continue from Client.IsCanGoon
 * and offers Share when the own score is positive, while the match path shows match points and
 * asks Net to start the next round after MatchNextTime seconds. Seat index i comes from
 * Client.mpositionID and maps to the child "Player_" plus i+1.
 */
using UnityEngine;
using Message;

// 结算界面 (AccountUIRoot): 输赢, 胡数番数, 各家得分和手牌, 继续 / 返回大厅
public class GameOverView : MonoBehaviour
{
    public const string PlayerName = "Player_";
    /// <summary>
    /// Seconds handed to Net.DealyReActMath before the next match round starts.
    /// </summary>
    public const float MatchNextTime = 3f;

    private const string SmallNumber = "一二三四五六七八九十";

    /// <summary>
    /// Set by SetInfo and read by OnShareClick, so the shared amount is the score from the latest
    /// SetInfo.
    /// </summary>
    private int WinGrade;

    void Start()
    {
        UIEventListener.Get(transform.FindChild("Share").gameObject).onClick = OnShareClick;
    }

    public void SetInfo(GameOverData Data)
    {
        Show(Data);
        SetVisible("Continue", true);
        SetVisible("Back", true);
        SetVisible("MatchTips", false);
        //钱不够了不能继续
        Transform Continue = transform.FindChild("Continue");
        if (Continue != null && Continue.GetComponent<UIButton>() != null)
        {
            // The button stays visible but is disabled when the client says the player cannot go
            // on.
            Continue.GetComponent<UIButton>().isEnabled = Client.Instance().IsCanGoon;
        }
        //赢了可以炫耀
        WinGrade = GetGrade(Data, Client.Instance().SelfInfo.gameID);
        // Only a positive score shows Share; zero or a loss hides it.
        SetVisible("Share", WinGrade > 0);
    }

    //炫耀战绩: 分享赢得的钱
    void OnShareClick(GameObject go)
    {
        // For example a WinGrade of 25000 gives "2.5万" followed by the name of the room's money
        // type.
        ShareView.contentMoney = STTTools.GetMoneyStr(WinGrade) + STTTools.GetMoneyType(Client.Instance().RoomCastType);
        ShareView.OpenShare();
    }

    //比赛: 显示赛券分, 稍后自动进下一局
    public void SetInfo_Match(GameOverData Data)
    {
        Show(Data);
        SetVisible("Continue", false);
        SetVisible("Back", false);
        SetVisible("MatchTips", true);
        // Show has just hidden every MoIcon, so this loop turns them back on for seats that have
        // one.
        for (int i = 0; i < HandMgr.Maxplayer; i++)
        {
            Transform Player = transform.FindChild(PlayerName + (i + 1));
            if (Player == null || Player.FindChild("MoIcon") == null)
            {
                continue;
            }
            STTTools.SetIsVisible(Player.FindChild("MoIcon").gameObject, true);
            MatchPoint.SetPlayerEndPoint(Player.FindChild("MoIcon").GetComponent<UISprite>(), Player.FindChild("score").GetComponent<UILabel>(), GetGrade(Data, Client.Instance().mpositionID[i]));
        }
        GameObject NetObj = GameObject.Find("NetObject");
        if (NetObj)
        {
            NetObj.GetComponent<Net>().DealyReActMath(MatchNextTime);
        }
    }

    void Show(GameOverData Data)
    {
        int SelfID = Client.Instance().SelfInfo.gameID;
        // A null Data or a winner ID of 0 is shown as a drawn round (荒庄), and the three figure
        // labels are blanked, so Data is only read when it is not null.
        int WinnerID = Data != null ? Data.id : 0;
        SetLabel("Title", WinnerID == 0 ? "荒庄" : (WinnerID == SelfID ? "胜利" : "失败"));
        SetLabel("Hu", WinnerID == 0 ? string.Empty : "胡数 " + Data.Hu);
        SetLabel("Fan", WinnerID == 0 ? string.Empty : "番数 " + Data.Fan);
        SetLabel("He", WinnerID == 0 ? string.Empty : "合 " + Data.He);

        for (int i = 0; i < HandMgr.Maxplayer; i++)
        {
            Transform Player = transform.FindChild(PlayerName + (i + 1));
            if (Player == null)
            {
                continue;
            }
            int ID = Client.Instance().mpositionID[i];
            // Empty seats (ID 0) are hidden and skipped.
            STTTools.SetIsVisible(Player.gameObject, ID != 0);
            if (ID == 0)
            {
                continue;
            }
            int Grade = GetGrade(Data, ID);
            SetLabel(Player, "name", Client.Instance().mPlayerName[i]);
            // Only positive scores get a plus sign; zero shows "0" and negatives keep their minus.
            SetLabel(Player, "score", Grade > 0 ? "+" + Grade : string.Empty + Grade);
            SetLabel(Player, "cards", CardsString(Client.Instance().GetPlayerCardsByStp(i)));
            Transform Win = Player.FindChild("win");
            if (Win != null)
            {
                STTTools.SetIsVisible(Win.gameObject, ID == WinnerID);
            }
            Transform MoIcon = Player.FindChild("MoIcon");
            if (MoIcon != null)
            {
                STTTools.SetIsVisible(MoIcon.gameObject, false);
            }
            Transform Icon = Player.FindChild("Icon");
            // The avatar is only set when an icon string exists; otherwise the image already on
            // the Icon stays.
            if (Icon != null && Client.Instance().HandIcon[i] != string.Empty)
            {
                Avatar.SetAvatar(Icon.gameObject, Client.Instance().HandIcon[i]);
            }
        }
    }

    //这人的得分
    public static int GetGrade(GameOverData Data, int PlayerID)
    {
        // Returns 0 for missing data, missing arrays or an unlisted player; the scan stops at the
        // shorter of the two arrays, so unequal lengths do not throw.
        if (Data == null || Data.ID == null || Data.grade == null)
        {
            return 0;
        }
        for (int i = 0; i < Data.ID.Length && i < Data.grade.Length; i++)
        {
            if (Data.ID[i] == PlayerID)
            {
                return Data.grade[i];
            }
        }
        return 0;
    }

    //牌名: 小写 一 到 十, 大写 壹 到 拾
    public static string CardName(int CardID)
    {
        // IDs 11 to 20 go through Fstring.GetfantiByInt with (CardID-10)%10, so 11 gives 1, 19
        // gives 9 and 20 gives 0; IDs 1 to 10 take one character of SmallNumber; anything else is
        // empty.
        if (CardID > 10 && CardID <= 20)
        {
            return Fstring.GetfantiByInt((CardID - 10) % 10);
        }
        if (CardID >= 1 && CardID <= 10)
        {
            return SmallNumber.Substring(CardID - 1, 1);
        }
        return string.Empty;
    }

    public static string CardsString(int[] Cards)
    {
        if (Cards == null)
        {
            return string.Empty;
        }
        // Sorting a clone leaves the caller's array in its order; ascending order puts small cards
        // 1-10 before big cards 11-20.
        int[] Sorted = (int[])Cards.Clone();
        System.Array.Sort(Sorted);
        string Text = string.Empty;
        for (int i = 0; i < Sorted.Length; i++)
        {
            // For example {12, 3, 1} sorts to 1, 3, 12 and gives "一 三 " followed by the name of
            // big 2, separated by single spaces.
            Text += (i > 0 ? " " : string.Empty) + CardName(Sorted[i]);
        }
        return Text;
    }

    void SetVisible(string Name, bool IsOn)
    {
        Transform Child = transform.FindChild(Name);
        if (Child != null)
        {
            STTTools.SetIsVisible(Child.gameObject, IsOn);
        }
    }

    void SetLabel(string Name, string Text)
    {
        SetLabel(transform, Name, Text);
    }

    /// <summary>
    /// Does nothing when the child or its UILabel is missing.
    /// </summary>
    static void SetLabel(Transform Parent, string Name, string Text)
    {
        Transform Child = Parent.FindChild(Name);
        if (Child != null && Child.GetComponent<UILabel>() != null)
        {
            Child.GetComponent<UILabel>().text = Text;
        }
    }
}
