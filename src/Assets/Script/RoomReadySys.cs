/*
 * Tracks who is ready in the current room and mirrors it on the GamePlayMgr scene object: the
 * ReadyButton and a "ready" mark under each seat's HandMgr.HDPoint child. The static mIsReady and
 * mSelfReady outlive the scene objects, so InitReadySys clears them before a new room, GetInRoom
 * redraws from them, the ready handlers set them and Close clears the own flag when the round
 * starts. Every UI change does nothing when GamePlayMgr is not in the scene.
 */
using UnityEngine;
using Message;

// 房间里的准备: 自己的准备按钮, 各座位的准备标记 (座位 0 1 别人, 2 自己)
public class RoomReadySys
{
    public const string ReadyButtonName = "ReadyButton";
    public const string ReadyMarkName = "ready";

    /// <summary>
    /// Indexed by seat with a fixed length of 3; OtherReady ignores seats past the end.
    /// </summary>
    public static bool[] mIsReady = new bool[3];    //各座位是否已准备
    /// <summary>
    /// The own status is kept apart from mIsReady, and GetInRoom uses it for whichever seat holds
    /// the own ID.
    /// </summary>
    private static bool mSelfReady = false;

    static GameObject GetGameRoom()
    {
        return GameObject.Find("GamePlayMgr");
    }

    static void SetMark(int Seat, bool IsOn)
    {
        GameObject Room = GetGameRoom();
        // The range check makes a failed seat lookup of -1 a no-op.
        if (!Room || Seat < 0 || Seat >= HandMgr.Maxplayer)
        {
            return;
        }
        // For example seat 0 looks up HDPoint + "1/ready".
        Transform Mark = Room.transform.FindChild(HandMgr.HDPoint + (Seat + 1) + "/" + ReadyMarkName);
        if (Mark != null)
        {
            STTTools.SetIsVisible(Mark.gameObject, IsOn);
        }
    }

    static void SetReadyButton(bool IsOn)
    {
        GameObject Room = GetGameRoom();
        Transform Button = Room ? Room.transform.FindChild(ReadyButtonName) : null;
        if (Button != null)
        {
            STTTools.SetIsVisible(Button.gameObject, IsOn);
        }
    }

    //进新房间前清掉
    public static void InitReadySys()
    {
        mIsReady = new bool[3];
        mSelfReady = false;
        for (int i = 0; i < HandMgr.Maxplayer; i++)
        {
            SetMark(i, false);
        }
    }

    //在房间里等开局: 没准备就显示准备按钮, 标记按各座位状态
    public static void GetInRoom()
    {
        SetReadyButton(!mSelfReady);
        for (int i = 0; i < HandMgr.Maxplayer; i++)
        {
            int ID = Client.Instance().mpositionID[i];
            bool IsSelf = ID != 0 && ID == Client.Instance().SelfInfo.gameID;
            // Empty seats (ID 0) never get a mark, even if their flag is still set.
            SetMark(i, IsSelf ? mSelfReady : (ID != 0 && mIsReady != null && mIsReady[i]));
        }
    }

    //自己点了准备
    public static void SelfInReady()
    {
        mSelfReady = true;
        SetReadyButton(false);
        GameObject Room = GetGameRoom();
        // The seat is -1 when there is no room or the ID is not seated, and then seat 2, the own
        // seat in this layout, is marked.
        int Seat = Room ? Room.GetComponent<HandMgr>().FindPlayerSpaceByID(Client.Instance().SelfInfo.gameID) : -1;
        SetMark(Seat < 0 ? 2 : Seat, true);
    }

    //有人准备了
    public static void OtherReady(int Seat, int PlayerID)
    {
        if (Seat < 0 || Seat >= HandMgr.Maxplayer)
        {
            return;
        }
        if (mIsReady != null && Seat < mIsReady.Length)
        {
            mIsReady[Seat] = true;
        }
        // A ready message about oneself also hides the button, matching SelfInReady.
        if (PlayerID == Client.Instance().SelfInfo.gameID)
        {
            mSelfReady = true;
            SetReadyButton(false);
        }
        SetMark(Seat, true);
    }

    //这人的准备标记去掉 (亮牌时)
    public static void OtherReadyOff(int PlayerID)
    {
        GameObject Room = GetGameRoom();
        if (!Room || PlayerID == 0)
        {
            return;
        }
        // A player who is not seated gives a negative seat and is ignored.
        int Seat = Room.GetComponent<HandMgr>().FindPlayerSpaceByID(PlayerID);
        if (Seat >= 0)
        {
            if (mIsReady != null && Seat < mIsReady.Length)
            {
                mIsReady[Seat] = false;
            }
            SetMark(Seat, false);
        }
    }

    //开局: 准备按钮和标记都收起来
    public static void Close()
    {
        // Only the own flag is cleared here; mIsReady entries stay until InitReadySys or
        // OtherReadyOff.
        mSelfReady = false;
        SetReadyButton(false);
        for (int i = 0; i < HandMgr.Maxplayer; i++)
        {
            SetMark(i, false);
        }
    }
}
