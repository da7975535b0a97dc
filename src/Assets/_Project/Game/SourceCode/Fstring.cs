/*
 * Maps a single digit to a formal Chinese numeral character. Index 0 maps to the character for
 * ten, and any value outside 0 to 9 gives an empty string.
 */
using UnityEngine;

public class Fstring
{

    /// <summary>
    /// GetfantiByInt
    /// </summary>
    public static string GetfantiByInt(int index)
    {
        if (index == 1)
            return "壹";
        if (index == 2)
            return "贰";
        if (index == 3)
            return "叁";
        if (index == 4)
            return "肆";
        if (index == 5)
            return "伍";
        if (index == 6)
            return "陆";
        if (index == 7)
            return "柒";
        if (index == 8)
            return "捌";
        if (index == 9)
            return "玖";
        // Examples: 3 returns 叁, 0 returns 拾, and 10 or -1 returns string.Empty.
        if (index == 0)
            return "拾";
        return string.Empty;
    }
}
