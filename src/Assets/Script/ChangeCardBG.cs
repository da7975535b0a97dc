/*
 * Picks the sprite-name prefixes for card faces: when the saved CardBG setting is 1 the big-label
 * prefixes are used, and any other value falls back to Card's default prefixes.
 */
using UnityEngine;

// 牌面样式: 0 默认牌面, 1 大字牌面 (设置里保存)
public class ChangeCardBG
{
    public const string CardBGKey = "CardBG";

    public const string RcardName_Big = "Game_Room_Card_Lable_Red_";
    public const string BcardName_Big = "Game_Room_Card_Lable_Black_";

    public static int GetCardBG()
    {
        return PlayerPrefs.GetInt(CardBGKey, 0);
    }

    //大牌(11-20)图名前缀, 后接 1-10
    public static string GetRCardString()
    {
        return GetCardBG() == 1 ? RcardName_Big : Card.RcardName;
    }

    //小牌(1-10)图名前缀, 后接 1-10
    public static string GetBCardString()
    {
        return GetCardBG() == 1 ? BcardName_Big : Card.BcardName;
    }
}
