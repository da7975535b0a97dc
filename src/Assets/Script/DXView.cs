/*
 * Shows a disconnect notice listing each dropped player with the seconds left before their
 * reconnect deadline. show finds or builds the single UI object named by UIName, stores a deadline
 * per player in mEndTime and refreshes the label; Update then rebuilds the text every frame from
 * those deadlines. RemPlayer drops one player and destroys the whole object once nobody is left.
 * Deadlines use Time.realtimeSinceStartup, so the countdown is not affected by Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;

// 掉线提示: 哪位玩家掉线, 还等几秒
public class DXView : MonoBehaviour
{
    public const string UIName = "DXView";
    public const string LabelName = "Label";

    /// <summary>
    /// Values are absolute deadlines, not remaining seconds; a second show for the same player
    /// overwrites its deadline instead of adding another line.
    /// </summary>
    private Dictionary<int, float> mEndTime = new Dictionary<int, float>();   //玩家ID -> 等到的时间
    private UILabel mLabel;

    /// <summary>
    /// With Creat false this only looks the view up; with true it loads it from "UI/" under
    /// GamePlayMgr, or Client.MainAnchor as a fallback, and returns null if neither parent exists
    /// or loading fails.
    /// </summary>
    static DXView GetView(bool Creat)
    {
        GameObject Obj = GameObject.Find(UIName);
        if (!Obj && Creat)
        {
            GameObject Parent = GameObject.Find("GamePlayMgr");
            if (!Parent)
            {
                Parent = GameObject.Find(Client.MainAnchor);
            }
            Obj = Parent ? STTTools.NewResObj("UI/", UIName) : null;
            if (Obj == null || !Parent)
            {
                return null;
            }
            // The rename is what lets later GameObject.Find calls in GetView and Delete find this
            // same instance.
            Obj.name = UIName;
            Obj.transform.parent = Parent.transform;
            Obj.transform.localScale = Vector3.one;
            Obj.transform.localPosition = Vector3.zero;
        }
        return Obj ? Obj.GetComponent<DXView>() : null;
    }

    //有人掉线, 等 WaitTime 秒
    public static void show(int PlayerID, int WaitTime)
    {
        DXView View = GetView(true);
        if (View != null)
        {
            // For example, at realtime 100.4 with WaitTime 30 the deadline is 130.4.
            View.mEndTime[PlayerID] = Time.realtimeSinceStartup + WaitTime;
            View.UpdateLabel();
        }
    }

    //这人不等了
    public static void RemPlayer(int PlayerID)
    {
        // Passing false means removing a player never creates the view.
        DXView View = GetView(false);
        if (View != null)
        {
            View.mEndTime.Remove(PlayerID);
            if (View.mEndTime.Count == 0)
            {
                Delete();
            }
        }
    }

    public static void Delete()
    {
        GameObject Obj = GameObject.Find(UIName);
        if (Obj)
        {
            STTTools.SetIsVisible(Obj, false);
            // Hiding first takes it off screen at once, because Destroy only takes effect at the
            // end of the frame.
            Destroy(Obj);
        }
    }

    void Update()
    {
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (mLabel == null)
        {
            // The label is found lazily and cached; if it is missing, nothing is drawn and the
            // lookup is tried again on the next call.
            Transform LabelT = transform.FindChild(LabelName);
            mLabel = LabelT != null ? LabelT.GetComponent<UILabel>() : null;
        }
        if (mLabel == null)
        {
            return;
        }
        string Text = string.Empty;
        foreach (KeyValuePair<int, float> Pair in mEndTime)
        {
            // The cast truncates, so a deadline of 130.4 at time 100.9 shows 29; a passed deadline
            // shows 0 and the entry stays until RemPlayer.
            int Left = Mathf.Max(0, (int)(Pair.Value - Time.realtimeSinceStartup));
            Text += (Text.Length > 0 ? "\n" : string.Empty) + "玩家 " + GetName(Pair.Key) + " 掉线, 等待重连 " + Left + " 秒";
        }
        // Assigning only on change avoids resetting the label's text every frame.
        if (mLabel.text != Text)
        {
            mLabel.text = Text;
        }
    }

    /// <summary>
    /// Returns the player ID as text when no seat holds this ID or that seat's name is empty.
    /// </summary>
    static string GetName(int PlayerID)
    {
        for (int i = 0; i < Client.Instance().mpositionID.Length; i++)
        {
            if (Client.Instance().mpositionID[i] == PlayerID && Client.Instance().mPlayerName[i] != string.Empty)
            {
                return Client.Instance().mPlayerName[i];
            }
        }
        return string.Empty + PlayerID;
    }
}
