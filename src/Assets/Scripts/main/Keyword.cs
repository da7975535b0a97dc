/*
 * Masks or detects banned words from a list loaded from the Keyword text resource; both checks
 * load the list on first use.
 */
using System.Collections.Generic;
using UnityEngine;

// 敏感词过滤, 词表在 Resources/Keyword.txt, 一行一个
public class Keyword
{
    private static List<string> Words = null;

    public static void InitKeyWordSystem()
    {
        if (Words != null)
        {
            // Words becomes non-null before the asset is read, so a missing resource leaves an
            // empty list that is never retried.
            return;
        }
        Words = new List<string>();
        TextAsset Asset = Resources.Load("Keyword") as TextAsset;
        if (Asset == null)
        {
            return;
        }
        foreach (string Line in Asset.text.Split('\n'))
        {
            string Word = Line.Trim();
            if (Word != string.Empty)
            {
                Words.Add(Word);
            }
        }
    }

    // 把敏感词替换成 *
    public static string CheckKeyword(string Str)
    {
        InitKeyWordSystem();
        foreach (string Word in Words)
        {
            // Words are replaced in list order, so with "ab" listed before "abc" the text "abc"
            // becomes "**c" and "abc" no longer matches.
            Str = Str.Replace(Word, new string('*', Word.Length));
        }
        return Str;
    }

    // 含有敏感词返回 true
    public static bool CheckKeyword_Bool(string Str)
    {
        InitKeyWordSystem();
        foreach (string Word in Words)
        {
            if (Str.Contains(Word))
            {
                return true;
            }
        }
        return false;
    }
}
