/*
 * Closes the exit-confirmation panel by destroying the scene object named EscUI, if one is found.
 */
using UnityEngine;

// 返回键退出确认框
public class EscSystem
{
    public const string EscUIName = "EscUI";

    public static void CloseEscUI()
    {
        GameObject EscUI = GameObject.Find(EscUIName);
        if (EscUI)
        {
            Object.Destroy(EscUI);
        }
    }
}
