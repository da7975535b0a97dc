/*
 * Fills and shows the player panel that pops up at the table: SetInfo writes name, ID, sex, win
 * record and avatar into child labels, sets up the add-friend button and activates the panel, and
 * the Close child only hides it again.
 */
using UnityEngine;
using Message;

// 牌桌上点头像弹出的玩家信息 (GamePlayMgr/PlayerInfo/Player1-3)
public class GameRoomPlayerInfo : MonoBehaviour
{
    public const string AddFriendName = "AddFriendBut";

    public FriendModel.FriendData Info;

    void Start()
    {
        Transform Close = transform.FindChild("Close");
        if (Close != null)
        {
            UIEventListener.Get(Close.gameObject).onClick = CloseClick;
        }
    }

    void CloseClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    public void SetInfo(FriendModel.FriendData info)
    {
        Info = info;
        // Both totals add up per-entry arrays, and a null array counts as 0.
        int Game = Sum(info.game_Sum);
        int Win = Sum(info.temp_Win);
        SetLabel("name", info.temp_Name);
        SetLabel("ID", "ID: " + info.temp_id);
        SetLabel("sex", info.temp_sex == 0 ? "女" : "男");
        // Win rate is an integer percent, so 7 wins of 9 games shows 77%; with no games it shows 0
        // instead of dividing by zero.
        SetLabel("win", "胜局 " + Win + "/" + Game + "  胜率 " + (Game > 0 ? Win * 100 / Game : 0) + "%");
        Transform Icon = transform.FindChild("Icon");
        if (Icon != null && info.mAvatar != null)
        {
            Avatar.SetAvatar(Icon.gameObject, info.mAvatar);
        }

        //加好友按钮: 自己和已是好友的不显示, 点了发给 ButtonAnswer.AddFriend(ID)
        Transform Add = transform.FindChild(AddFriendName);
        // An earlier call renamed the button with the player's ID appended, so when the plain name
        // isn't found the first child whose name starts with it is taken.
        for (int i = 0; i < transform.childCount && Add == null; i++)
        {
            if (transform.GetChild(i).name.StartsWith(AddFriendName))
            {
                Add = transform.GetChild(i);
            }
        }
        if (Add != null)
        {
            bool IsFriend = FriendModel.mInst.HaveFriendData.Exists(f => f.temp_id == info.temp_id);
            bool IsSelf = info.temp_id == Client.Instance().SelfInfo.accId;
            Add.name = AddFriendName + info.temp_id;
            // Hidden for the local player and for anyone already in the friend list; the name and
            // interVaule still get this player's ID.
            STTTools.SetIsVisible(Add.gameObject, !IsFriend && !IsSelf);
            BaseButtonMessager Button = Add.GetComponent<BaseButtonMessager>();
            if (Button == null)
            {
                Button = Add.gameObject.AddComponent<BaseButtonMessager>();
            }
            Button.SendFunName = "AddFriend";
            Button.interVaule = info.temp_id;
        }
        gameObject.SetActive(true);
    }

    int Sum(int[] Values)
    {
        int Total = 0;
        for (int i = 0; Values != null && i < Values.Length; i++)
        {
            Total += Values[i];
        }
        return Total;
    }

    void SetLabel(string Name, string Text)
    {
        Transform Child = transform.FindChild(Name);
        if (Child != null && Child.GetComponent<UILabel>() != null)
        {
            Child.GetComponent<UILabel>().text = Text;
        }
    }
}
