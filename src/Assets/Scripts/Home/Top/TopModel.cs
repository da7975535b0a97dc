/*
 * Keeps the data for a ranking screen in a singleton that is created on first use. The data covers
 * the category tree on the left, the ranking tabs along the top, the ranked rows, the player's own
 * totals and a help page. The Handle_ methods append rows to TopData and tabs to SeasonData, and
 * views read these lists back. GetPlayerPlace and GetMyData find the player's own row by matching
 * a masked phone number against row names. GetHelpData splits help text into text and image
 * pieces, and the two self-info handlers store values and then raise events so listeners can
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;

class TopModel
{
    /// <summary>
    /// Left-hand categories. Each TopMain owns a Data list of sub-zones, and SetTopZone rebuilds
    /// those lists.
    /// </summary>
    public List<TopMain> TopZoneData = new List<TopMain>();
    /// <summary>
    /// Rows in the order the handlers receive them. Each row's Place is the zero-based index i plus
    /// one.
    /// </summary>
    public List<Top> TopData = new List<Top>();
    public List<Season> SeasonData = new List<Season>();

    /// <summary>
    /// Handle_SP_SELP_WIN_RATE_INFO writes only indexes 0 to 2 (win, tie, lose). The fourth slot is
    /// not written in this class.
    /// </summary>
    public int[] PlayerPointSum = new int[4];
    public int moneyPlayer = 0;
    public byte moneyPlayertype = 0;

    /// <summary>
    /// Holds the type of the most recent row handled, for any overload.
    /// </summary>
    public int TopDataType = 0;
    /// <summary>
    /// Only the Point overload of Handle_SP_RANKING_LIST updates this.
    /// </summary>
    public int TopZoneID = 0;

    public string playerRechargeContent;


    //我的充值或兑换数量
    public int MyMoney = 0;

    //我的充值或兑换类型
    public int MymoneyType = 0;

    public string TopHelpTitle= string.Empty ;
    public List<TopHelp> TopHelpData = new List<TopHelp>();

    /// <summary>
    /// SeasonDataSort sets this back to 0.
    /// </summary>
    public int NowType = 0;//现在选中的
    public TopModel()
    {
        #region 左的分类
        TopZoneData = new List<TopMain>();
        TopData = new List<Top>();
        TopMain win = new TopMain();
        win.Name = "Ranking_Win";
        win.Type = (byte)TopType.Point;
        win.Data = new List<TopZone>();
        TopZoneData.Add(win);
        TopMain money = new TopMain();
        money.Name = "Ranking_Wealth";
        money.Type = (byte)TopType.Money;
        money.Data = new List<TopZone>();
        TopZoneData.Add(money);
        TopMain recharge = new TopMain();
        recharge.Name = "Ranking_Recharge";
        recharge.Type = (byte)TopType.Recharge;
        recharge.Data = new List<TopZone>();
        TopZoneData.Add(recharge);
        // SetTopZone must run after the three categories are added, because it iterates
        // TopZoneData. It reads HomeModel.Inst.HomeArea as that list stands when the singleton is
        // first built.
        SetTopZone();
        #endregion
        #region 上的区域
        SeasonData = new List<Season>();
        // Starts with one type 0 tab. SeasonDataSort later moves the type 0 entry to the end.
        Season spring = new Season("排行榜",0);
        SeasonData.Add(spring);
        #endregion
    }
    //设置左边列表每一个类型
    public void SetTopZone()
    {
        for (int i = 0; i < TopZoneData.Count; i++)
        {
            // Each category's Data list is replaced before it is filled, so calling SetTopZone
            // again rebuilds the zones instead of duplicating them.
            TopZoneData[i].Data = new List<TopZone>();
            switch ((TopType)TopZoneData[i].Type)
            {
                case TopType.Point:
                    // Adds one zone per home area in HomeArea order, then a total entry with id 0.
                    // For example, two areas give three zones.
                    for (int j = 0; j < HomeModel.Inst.HomeArea.Count; j++)
                    {
                        TopZone zone = new TopZone();
                        zone.type = TopZoneData[i].Type;
                        zone.name = STTTools.GetStringCopy(HomeModel.Inst.HomeArea[j].name);
                        zone.id = HomeModel.Inst.HomeArea[j].id;
                        TopZoneData[i].Data.Add(zone);
                    }
                    TopZone total = new TopZone();
                    total.type = TopZoneData[i].Type;
                    total.name = "总计";
                    total.id = 0;
                    TopZoneData[i].Data.Add(total);
                    break;
                // Money and Recharge each get the same pair, gold then diamond, with ids taken
                // from GoldeType.
                case TopType.Money:
                    TopZone moneyGold = new TopZone();
                    moneyGold.type = TopZoneData[i].Type;
                    moneyGold.name = "金币";
                    moneyGold.id = (int)GoldeType.Golde;
                    TopZoneData[i].Data.Add(moneyGold);
                    TopZone moneyDiamond = new TopZone();
                    moneyDiamond.type = TopZoneData[i].Type;
                    moneyDiamond.name = "钻石";
                    moneyDiamond.id = (int)GoldeType.Gem;
                    TopZoneData[i].Data.Add(moneyDiamond);
                    break;
                case TopType.Recharge:
                    TopZone rechargeGold = new TopZone();
                    rechargeGold.type = TopZoneData[i].Type;
                    rechargeGold.name = "金币";
                    rechargeGold.id = (int)GoldeType.Golde;
                    TopZoneData[i].Data.Add(rechargeGold);
                    TopZone rechargeDiamond = new TopZone();
                    rechargeDiamond.type = TopZoneData[i].Type;
                    rechargeDiamond.name = "钻石";
                    rechargeDiamond.id = (int)GoldeType.Gem;
                    TopZoneData[i].Data.Add(rechargeDiamond);
                    break;
            }
        }
    }

    static TopModel inst;
    public static TopModel Inst
    {
        get
        {
            // The first access builds the instance, which also runs SetTopZone.
            if (inst == null)
            {
                inst = new TopModel();
            }
            return inst;
        }
    }

    internal void Handle_SP_RANKING_LIST(int i, byte type, byte moneyType, byte[] name, byte[] avatar, int money)
    {
        Top temp = new Top();
        TopDataType = type;
        temp.Name = System.Text.Encoding.UTF8.GetString(name);
        temp.Place = i + 1;
        temp.mAvatar = avatar;
        temp.Type = type;
        temp.moneyType = moneyType;
        // Content is set only for Money rows, as the bare number. Rows of any other type keep
        // Content null.
        if (type == (byte)TopType.Money)
        temp.Content = money.ToString();
        TopData.Add(temp);
    }

    internal void Handle_SP_RANKING_LIST(int i, byte type, int zoneID, byte[] name, byte[] avatar, int win, int tie, int lose, int flee)
    {
        Top temp = new Top();
        TopDataType = type;
        TopZoneID = zoneID;
        temp.Name = System.Text.Encoding.UTF8.GetString(name);
        temp.zoneID = zoneID;
        temp.Place = i + 1;
        temp.mAvatar = avatar;
        temp.Type = type;
        // For example, win 5, tie 2 and lose 1 give "5胜/2黄/1败". PointInfo keeps the same three
        // counts so GetMyData can return them.
        temp.Content = win + "胜/" + tie + "黄/" + lose + "败";
        temp.PointInfo = new int[] { win, tie, lose };
        TopData.Add(temp);
    }

    internal void Handle_SP_RANKING_LIST(int i,int PlayerMoney, byte type, byte moneyType, byte[] name, byte[] avatar, int money)
    {
        Top temp = new Top();
        TopDataType = type;
        temp.Name = System.Text.Encoding.UTF8.GetString(name);
        temp.Place = i + 1;
        temp.mAvatar = avatar;
        temp.Type = type;
        temp.moneyType = moneyType;
        // A Money row shows the amount followed by the currency name from STTTools.GetMoneyType. A
        // Recharge row words its text by currency, and any other currency leaves Content null.
        if (type == (byte)TopType.Money)
        {
            temp.Content = money + STTTools.GetMoneyType(moneyType);
        }
        if (type == (byte)TopType.Recharge)
        {
            if (moneyType == (byte)GoldeType.Gem)
                temp.Content = "共充值" + STTTools.GetMoneyType(moneyType) + money;
            if(moneyType == (byte)GoldeType.Golde)
                temp.Content = "共兑换 " + STTTools.GetMoneyType(moneyType) + money;
        }

        TopData.Add(temp);
    }

    public string GetPlayerPlace()
    {
        string str = "未上榜";
        string tmpPhone = string.Empty;

        for (int i = 0; i < Message.Client.Instance().SelfInfo.phoneNumber.Length; i++)
        {
            // Replaces indexes 3 to 6 with '*' so the result matches the masked names in TopData.
            // For example, "12345678901" becomes "123****8901".
            if (i >= 3 && i <= 6)
            {
                tmpPhone += '*';
                continue;
            }
            tmpPhone += Message.Client.Instance().SelfInfo.phoneNumber[i];
        }
        // The loop does not stop at a match, so when several rows share the name, the last one
        // wins. With no match the text stays 未上榜.
        for (int i = 0; i < TopData.Count; i++)
        {
            if (TopData[i].Name == tmpPhone)
                str = "第" + TopData[i].Place + "位";
        }
        return str;
    }

    /* 0---胜 1---平 2---输；{胜平输}*/
    internal int[] GetMyData()
    {
        // With no match the result is three zeros. With a match it is the row's own PointInfo
        // array reference, which is null for rows built by the money overloads.
        int[] wdl = new int[3];
        string tmpPhone = string.Empty;

        for (int i = 0; i < Message.Client.Instance().SelfInfo.phoneNumber.Length; i++)
        {
            if (i >= 3 && i <= 6)
            {
                tmpPhone += '*';
                continue;
            }
            tmpPhone += Message.Client.Instance().SelfInfo.phoneNumber[i];
        }
        for (int i = 0; i < TopData.Count; i++ )
        {
            if (TopData[i].Name == tmpPhone)
                wdl = TopData[i].PointInfo;
        }
        return wdl;
    }

    internal void Handle_SP_ALL_RANKING_TYPE(byte type, byte[] Content)
    {
        String content = System.Text.Encoding.UTF8.GetString(Content);
        // Appends the tab without checking for an existing Type.
        SeasonData.Add(new Season(content, type));
    }

    internal void SeasonDataSort()
    {
        // Swaps the first type 0 entry into the last slot.
        for (int i = 0; i < SeasonData.Count; i++)
        {
            if (SeasonData[i].Type == 0)
            {
                Season moren;
                moren = SeasonData[i];
                SeasonData[i] = SeasonData[SeasonData.Count-1];
                SeasonData[SeasonData.Count-1] = moren;
                break;
            }
        }
        // The inner loop stops before the last index, so the type 0 entry moved there stays at the
        // end while the rest are ordered by ascending Type. For example, types [0,3,1,2] become
        // [2,3,1,0] after the swap and [1,2,3,0] after sorting.
        for (int i = 0; i < SeasonData.Count-1; i++ )
        {
            for (int j = i; j < SeasonData.Count - 1;j++ )
            {
                if (SeasonData[i].Type > SeasonData[j].Type)
                {
                    Season moren;
                    moren = SeasonData[i];
                    SeasonData[i] = SeasonData[j];
                    SeasonData[j] = moren;
                }
            }
        }
        NowType = 0;
    }

    public class Season
    {
        public String Name;
        public int Type;
        public Season(String name, int type)
        {
            this.Name = name;
            this.Type = type;
        }
    }

    public class TopZone
    {
        public string name;
        public byte type;
        public int id;

        public TopZone()
        {
        }
    }
    //显示左边的分类
    public class TopMain
    {
        public String Name;
        public byte Type;
        public List<TopModel.TopZone> Data;

        public TopMain()
        {
        }
    }
    //所有对象
   public class Top
    {
        public String Name;
        public int Place;
        public int zoneID;
        public byte Type;
        public string Content;
        public int[] PointInfo;
        public byte[] mAvatar;
        public int moneyType;
        public Top()
        {
        }
    }

    public class TopHelp
    {
        public TopHelpType type;
        public string content;
        public TopHelp(TopHelpType _type, string _content)
        {
            type = _type;
            content = _content;
        }

        public enum TopHelpType
        {
            TEXT = 0,
            TRXTURE = 1
        }
    }

    /// <summary>
    /// Text outside brackets becomes TEXT pieces and text inside brackets becomes TRXTURE pieces,
    /// appended to data in order. For example, "intro[a.png]tail" gives TEXT "intro", TRXTURE
    /// "a.png", TEXT "tail".
    /// </summary>
    public static void GetHelpData(string content, ref List<TopHelp> data)
    {
        string tempStr = string.Empty;
        // Turns each two-character backslash-n sequence into a real newline before parsing.
        content = content.Replace("\\n", "\n");
        for (int i = 0; i < content.Length; i++)
        {
            if (content[i] == '[')
            {
                if (tempStr.Length != 0)
                {
                    data.Add(new TopHelp(TopHelp.TopHelpType.TEXT, tempStr));
                }
                tempStr = string.Empty;
            }
            else if (content[i] == ']')
            {
                if (tempStr.Length != 0)
                {
                    data.Add(new TopHelp(TopHelp.TopHelpType.TRXTURE, tempStr));
                }
                tempStr = string.Empty;
            }
            else
            {
                tempStr += content[i];
                // Flushes trailing text at the last character. An unclosed bracket is therefore
                // emitted as TEXT, so "a[b" gives TEXT "a" and TEXT "b".
                if (i == content.Length - 1)
                {
                    if (tempStr.Length != 0)
                    {
                        data.Add(new TopHelp(TopHelp.TopHelpType.TEXT, tempStr));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces the title but appends to TopHelpData without clearing it, so repeated calls add
    /// more pieces.
    /// </summary>
    internal void SetHelpData(byte[] Title, byte[] HelpContent)
    {
        TopHelpTitle = System.Text.Encoding.UTF8.GetString(Title);
        String content = System.Text.Encoding.UTF8.GetString(HelpContent);
        GetHelpData(content, ref TopHelpData);
    }

    public enum TopType
    {
        Money = 1,
        Point = 2,
        Recharge = 3
    }

    /// <summary>
    /// The run count is not stored. The event carries no payload, so listeners read PlayerPointSum.
    /// </summary>
    internal void Handle_SP_SELP_WIN_RATE_INFO(int win, int tie, int lose, int run)
    {
        PlayerPointSum[0] = win;
        PlayerPointSum[1] = tie;
        PlayerPointSum[2] = lose;
        EventGame.Inst.DispatchEvent(EventName.TopPlayerPointUpdata, null);
    }
    /// <summary>
    /// Listeners receive the currency type and amount as an object array {type, money}.
    /// </summary>
    internal void Handle_SP_SELF_WEALTE_INFO(byte type, int money)
    {
        moneyPlayertype = 0;
        moneyPlayer = 0;
        moneyPlayertype = type;
        moneyPlayer = money;
        EventGame.Inst.DispatchEvent(EventName.TopPlayerMoneyUpdata, new object[]{type,money});
    }
}
