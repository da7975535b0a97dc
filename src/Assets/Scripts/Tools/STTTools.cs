/*
 * Stateless static helpers for UI code: loading objects through HK_ResManager or Resources,
 * toggling active state, and turning money, prices, countdowns, times, room limits and shown
 * player counts into display strings.
 */
using System;
using UnityEngine;

// 通用工具
public class STTTools
{
    // 从资源池创建界面对象
    public static GameObject NewResObj(string Path, string Name)
    {
        // Returns null when the resource manager returns nothing.
        Transform Res = HK_ResManager.LoadRes(Path, Name);
        if (Res == null)
        {
            return null;
        }
        return Res.gameObject;
    }

    public static void SetIsVisible(GameObject Obj, bool IsVisible)
    {
        if (Obj != null)
        {
            Obj.SetActive(IsVisible);
        }
    }

    public static UnityEngine.Object Load(string Path)
    {
        return Resources.Load(Path);
    }

    // 货币名称: 1 元, 2 金币, 3 钻石, 4 积分
    public static string GetMoneyType(int Type)
    {
        // Type is 1-based into ShopData.Ch_LableText; out-of-range types give an empty string.
        if (Type < 1 || Type > ShopData.Ch_LableText.Length)
        {
            return string.Empty;
        }
        return ShopData.Ch_LableText[Type - 1];
    }

    // 数额显示: 万 亿
    public static string GetMoneyStr(int Number)
    {
        // Widening to long keeps Math.Abs from overflowing on int.MinValue; 123456789 gives
        // "1.23亿", 25000 gives "2.5万" and 9999 stays "9999".
        if (Math.Abs((long)Number) >= 100000000)
        {
            return (Number / 100000000.0).ToString("0.##") + "亿";
        }
        if (Math.Abs(Number) >= 10000)
        {
            return (Number / 10000.0).ToString("0.##") + "万";
        }
        return Number.ToString();
    }

    // 价格显示, 去掉多余的小数
    public static string GetPriceString(float Number)
    {
        // "0.##" drops trailing zeros: 6.00 gives "6" and 6.5 gives "6.5".
        return Number.ToString("0.##");
    }

    public static ContdownTime GetCountDownTime(uint Seconds)
    {
        ContdownTime Time = new ContdownTime();
        // For example 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second.
        Time.mDay = (int)(Seconds / 86400);
        Time.mHours = (int)(Seconds % 86400 / 3600);
        Time.mMinutes = (int)(Seconds % 3600 / 60);
        Time.mSeconds = (int)(Seconds % 60);
        return Time;
    }

    // 服务器时间(秒)转本地时间字符串
    public static string TimeToString(uint Time, string Format)
    {
        // Time is Unix seconds, shown in the device's local time zone.
        return DateTimeOffset.FromUnixTimeSeconds(Time).LocalDateTime.ToString(Format);
    }

    public static string TimeToString(uint Time)
    {
        return TimeToString(Time, "yyyy-MM-dd HH:mm");
    }

    // 每隔多少秒一场
    public static string ToMinString(int Seconds)
    {
        // Integer division drops leftover seconds, so 150 gives "每2分钟".
        return "每" + (Seconds / 60) + "分钟";
    }

    public static string GetPlayerString(int PlayerSum, int PlayerAllSum)
    {
        return PlayerSum + "/" + PlayerAllSum;
    }

    // 房间准入: 下限-上限, 上限为 0 时不限
    public static string GetRoomMoney(int Min, int Max, byte MoneyType)
    {
        // A Max of 0 means no upper limit and gives "min以上".
        if (Max == 0)
        {
            return GetMoneyStr(Min) + GetMoneyType(MoneyType) + "以上";
        }
        return GetMoneyStr(Min) + "-" + GetMoneyStr(Max) + GetMoneyType(MoneyType);
    }

    // 在线人数显示: 配置的人数 (rand.txt: 每区一行, 每房间一个数) 加上 [Min, Max) 里随区域和房间固定的数
    public static int GetRandPlayerSum(int Min, int Max, int Zone, int Room)
    {
        int Add = 0;
        // Zones or rooms missing from the config add 0.
        if (Zone < ConfigToString.RoomPlayerSum.Count && Room < ConfigToString.RoomPlayerSum[Zone].Length)
        {
            Add = ConfigToString.RoomPlayerSum[Zone][Room];
        }
        if (Max <= Min)
        {
            return Add + Min;
        }
        // Seeding with Zone*1000+Room gives the same number for a zone and room on every call; the
        // upper bound Max is exclusive, and Max at or below Min returns Min.
        return Add + new System.Random(Zone * 1000 + Room).Next(Min, Max);
    }

    public static string GetStringCopy(string Str)
    {
        return string.Copy(Str);
    }
}
