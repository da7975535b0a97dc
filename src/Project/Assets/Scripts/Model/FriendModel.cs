/*
 * Keeps the client's friend state in one lazily created shared instance: the friend list, pending
 * confirmations, a combined message and mail list, and the last looked-up player. Network reply
 * handlers decode UTF-8 names into FriendData records, then add, replace or remove them in those
 * lists. They notify views through EventGame.Inst.DispatchEvent, usually with a kind number plus
 * the record or an index. Info-update handlers search every list by id and rebuild matching
 * records, keeping local flags through SetDataTemp. The EX handlers differ by aligning per-zone
 * match statistics to the home areas via SetGameWinSum. Deletions rely on indexes queued in
 * DeleteIdel before the reply, and message content copies its headline and sender from a summary
 * with the same MailID, so that summary needs to be listed first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Message;

public class FriendModel
{

    private static FriendModel inst;
    /// <summary>
    /// Created on the first read and then returned each time, so every caller works on the same
    /// lists.
    /// </summary>
    public static FriendModel mInst
    {
        get
        {
            if (inst == null)
            {
                inst = new FriendModel();
            }
            return inst;
        }
    }

    /// <summary>
    /// Cleared by the find handlers only after a successful reply; an error reply leaves it as it
    /// was.
    /// </summary>
    public bool isFindFriend = false;  //是否再查找朋友
   
    
    public List<FriendData> HaveFriendData;//我的好友
    public List<FriendData> FriendAddData;//确认好友
    public List<FriendData> FriendMessageData;//好友留言
    /// <summary>
    /// Replaced on each successful lookup and kept current by the friend-info handlers when the ids
    /// match.
    /// </summary>
    public FriendData FindFriend;//查找的朋友

    static Comparison<FriendData> cp;

    public int zengsongSumDown = 1;

    public FriendModel()
    {
        // All three lists start empty and are never reassigned in this class, so views may keep
        // references to them.
        HaveFriendData = new List<FriendData>();      
        FriendAddData = new List<FriendData>();    
        FriendMessageData = new List<FriendData>(); 
    }

/// <summary>
/// 好友初始化信息
/// </summary>
    internal void Handle_SP_USR_DATA(int ID, byte[] user, byte[] name, byte sex, byte[] avatar, byte[] number,byte zhengsong)
    {
        // Builds a friend record from the initial list without match statistics, so its stat
        // arrays stay null and zoonID keeps its default of { -1 }.
        FriendData temp = new FriendData();
        temp.temp_id = ID;
        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name); ;
        temp.temp_sex = sex;
        temp.mAvatar = avatar;
        // The gift flag is true only for a byte of exactly 1; a byte of 0 also bumps
        // zengsongHaveSum, and any other value leaves the flag false without counting.
        temp.iszhengsong = zhengsong == 1;
        if (zhengsong == 0)
        {
            zengsongHaveSum++;
        }
        this.HaveFriendData.Add(temp);
        // One FriendInst event per record, with no payload.
        EventGame.Inst.DispatchEvent(EventName.FriendInst, null);
    }

    //没比赛场报
    private int[][] SetGameWinSum(int[] GameWinZoonID, int[] gameSum, int[] winSum, int[] loseSum, int[] tieSum)
    { 
        
        // Aligns the server's per-zone counters to the home areas. Example: home areas [10, 20,
        // 30], server zones [20, 30] with games [5, 7] give zone row [10, 20, 30] and games row
        // [0, 5, 7].
        int[][] temp = new int[5][];
        // Output arrays are sized to the home areas, not to the server's zone list, so server
        // zones that are not home areas are dropped.
        int zoonlength = HomeModel.Inst.HomeArea.Count;
        int[] a = new int[zoonlength];
        int[] b = new int[zoonlength];
        int[] c = new int[zoonlength];
        int[] d = new int[zoonlength];
        int[] AreaZoonID = new int[zoonlength];
        for (int i = 0; i < HomeModel.Inst.HomeArea.Count; i++)
        {
            AreaZoonID[i] = HomeModel.Inst.HomeArea[i].id;
        }
        // For each home area, search the server entries for the same zone id; areas without a
        // match keep 0 in all four counters, and if an id repeats in the server list the last
        // match wins.
        for (int i = 0; i < AreaZoonID.Length; i++)
        {
            for (int j = 0; j < GameWinZoonID.Length; j++)
			{
                if (AreaZoonID[i] == GameWinZoonID[j])
			    {
                    AreaZoonID[i] = GameWinZoonID[j];
                    a[i] = gameSum[j];
                    b[i] = winSum[j];
                    c[i] = loseSum[j];
                    d[i] = tieSum[j];
			    }
			}
        }

        // Row order is fixed: 0 zone ids, 1 games, 2 wins, 3 losses, 4 ties; callers read the rows
        // by these indexes.
        temp[0] = AreaZoonID;
        temp[1] = a;
        temp[2] = b;
        temp[3] = c;
        temp[4] = d;

        return temp;

    }


    /// <summary>
    /// 添加好友
    /// </summary>
    internal void Handle_SP_ADD_USR_FRIEND(int error, byte result,
        int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell,
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum)
    {
        // A nonzero error logs and stops; a nonzero result without an error is ignored silently,
        // and only result 0 adds the friend.
        if (error != 0)
        {
            Debug.LogError("出错");
            return;
        }
        if (result == 0)
        {
            FriendData temp = new FriendData();
            temp.temp_id = id;
            temp.temp_Name = System.Text.Encoding.UTF8.GetString(name); ;
            temp.temp_sex = sex;
            // Statistics arrays are stored as received, with no zone alignment.
            temp.game_Sum = gameSum;
            temp.temp_Win = winSum;
            temp.lose_sum = loseSum;
            temp.tie_sum = tieSum;
            temp.iszhengsong = true;
            temp.mAvatar = Avatar;
            HaveFriendData.Add(temp);
            // Kind 1 tells listeners the record joined the friend list.
            EventGame.Inst.DispatchEvent(EventName.FriendAdd,1,temp);  
        }
    }
    //添加好友ex
    internal void Handle_SP_ADD_USR_FRIEND_EX(int error, byte result,
        int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell,
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum,
        int[] zoonID)
    {
        // Unlike the non-EX handler, an error returns without logging.
        if (error != 0)
        {            
            return;
        }
        if (result == 0)
        {
            FriendData temp = new FriendData();
            temp.temp_id = id;
            temp.temp_Name = System.Text.Encoding.UTF8.GetString(name); ;
            temp.temp_sex = sex;
            temp.iszhengsong = true;
            temp.mAvatar = Avatar;
            // The handler's parameters list tieSum before loseSum, but SetGameWinSum takes losses
            // first, so row 3 is losses and row 4 ties.
            int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);
            temp.zoonID = tempSum[0];
            temp.game_Sum = tempSum[1];
            temp.temp_Win = tempSum[2];
            temp.lose_sum = tempSum[3];
            temp.tie_sum = tempSum[4];
            HaveFriendData.Add(temp);
            EventGame.Inst.DispatchEvent(EventName.FriendAdd, 1, temp);
        }
    }


    public int zengsongHaveSum = 0;
    public List<int> DeleteIdel = new List<int>();
    /// <summary>
    /// 删除好友
    /// </summary>
    internal void Handle_SP_DEL_USR_FRIEND(int error)
    {
        // The head of DeleteIdel is both the index removed here and the FriendDelete payload, so
        // it must still point at the intended friend when the reply arrives; an empty queue makes
        // the indexing throw.
        if (error == 0)
        {
            HaveFriendData.RemoveAt(DeleteIdel[0]);
            EventGame.Inst.DispatchEvent(EventName.FriendDelete, (int)FriendDeleteType.Friend, DeleteIdel[0]);
        }
        // The head is dequeued whether or not the delete succeeded, keeping later replies paired
        // with later requests.
        DeleteIdel.RemoveAt(0);
    }


    /// <summary>
    /// 确认好友
    /// （此时取消通知）
    /// </summary>
    internal void Handle_SP_FRIEND_CONFIRM(int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell,
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum)
    {
        // A pending request with the same id is ignored, so repeated notifications add only one
        // entry.
        for (int i = 0; i < FriendAddData.Count; i++)
        {
            if (id == FriendAddData[i].temp_id)
            {
                return;
            }
        }
       
        FriendData temp = new FriendData();
       
        temp.temp_id = id;
        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name); ;
        temp.temp_sex = sex;
        temp.game_Sum = gameSum;
        temp.temp_Win = winSum;
        temp.lose_sum = loseSum;
        temp.tie_sum = tieSum;
        temp.mAvatar = Avatar;
        temp.iszhengsong = true;
        FriendAddData.Add(temp);

        // IsFriendUpdate raises the new-item indicator; FriendAdd with kind 2 tells listeners the
        // record joined the pending confirmation list.
        EventGame.Inst.DispatchEvent(EventName.IsFriendUpdate, 1);
        EventGame.Inst.DispatchEvent(EventName.FriendAdd,2, temp);
               
    }
    //确认好友ex
    internal void Handle_SP_FRIEND_CONFIRM_EX(int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell,
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum,
        int[] zoonID)
    {
        for (int i = 0; i < FriendAddData.Count; i++)
        {
            if (id == FriendAddData[i].temp_id)
            {
                return;
            }
        }
        FriendData temp = new FriendData();
        temp.temp_id = id;
        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name); ;
        temp.temp_sex = sex;
        temp.mAvatar = Avatar;
        temp.iszhengsong = true;
        // Zone-aligned stats with the same row layout as in Handle_SP_ADD_USR_FRIEND_EX.
        int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);
        temp.zoonID = tempSum[0];
        temp.game_Sum = tempSum[1];
        temp.temp_Win = tempSum[2];
        temp.lose_sum = tempSum[3];
        temp.tie_sum = tempSum[4];
        FriendAddData.Add(temp);

        EventGame.Inst.DispatchEvent(EventName.IsFriendUpdate, 1);
        EventGame.Inst.DispatchEvent(EventName.FriendAdd, 2, temp);

    }
    //查找好友
    internal void Handle_SP_USR_INFO(int error, int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell,
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum)
    {
        // On success the record becomes FindFriend and a FriendFind event goes out; on error the
        // method returns before touching isFindFriend.
        if (error == 0)
        {
            FriendData friend = new FriendData();
            friend.temp_id = id;
            friend.temp_Name = System.Text.Encoding.UTF8.GetString(name);
            friend.temp_sex = sex;
            friend.game_Sum = gameSum;
            friend.temp_Win = winSum;
            friend.lose_sum = loseSum;
            friend.tie_sum = tieSum;
            friend.mAvatar = Avatar;
            friend.iszhengsong = true;
            FindFriend = friend;
            EventGame.Inst.DispatchEvent(EventName.FriendFind, friend);
            // When a game room exists under the Camera object, the seat panel of the found player
            // is refreshed as well.
            GameObject gc = GameObject.Find("Camera");
            GameObject gr = GameObject.Find("RootofALLUI");
            Transform gp = gc.transform.FindChild("GamePlayMgr");
            if (gp != null)
            {
                GameObject gR = gp.gameObject;
                GameObject pm = gR.transform.FindChild("PlayerInfo").gameObject;
                // Seat panels are numbered from 1: a player at mpositionID index 2 goes to the
                // child "Player3". Only the first matching seat is updated.
                for (int i = 0; i < Client.Instance().mpositionID.Length; i++)
                {
                    if (id == Client.Instance().mpositionID[i])
                    {
                        GameObject playerInfo = pm.transform.FindChild("Player" + (i + 1)).gameObject;
                        playerInfo.GetComponent<GameRoomPlayerInfo>().SetInfo(friend);
                        break;
                    }
                }
            }
        }
        else
        { 
            return;
        }
        isFindFriend = false;
    }

    //查找好友EX
    internal void Handle_SP_USR_INFO_EX(int error, int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell,
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum,
        int[] zoonID)
    {
        if (error == 0)
        {
            FriendData friend = new FriendData();
            friend.temp_id = id;
            friend.temp_Name = System.Text.Encoding.UTF8.GetString(name);
            friend.temp_sex = sex;
            friend.mAvatar = Avatar;
            friend.iszhengsong = true;
            // Same flow as Handle_SP_USR_INFO, but the stats are zone-aligned before the record is
            // stored and shown.
            int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);            
            friend.zoonID = tempSum[0];
            friend.game_Sum = tempSum[1];
            friend.temp_Win = tempSum[2];
            friend.lose_sum = tempSum[3];
            friend.tie_sum = tempSum[4];
            FindFriend = friend;
            EventGame.Inst.DispatchEvent(EventName.FriendFind, friend);
            GameObject gc = GameObject.Find("Camera");
            GameObject gr = GameObject.Find("RootofALLUI");
            Transform gp = gc.transform.FindChild("GamePlayMgr");
            if (gp != null)
            {
                GameObject gR = gp.gameObject;
                GameObject pm = gR.transform.FindChild("PlayerInfo").gameObject;
                for (int i = 0; i < Client.Instance().mpositionID.Length; i++)
                {
                    if (id == Client.Instance().mpositionID[i])
                    {
                        GameObject playerInfo = pm.transform.FindChild("Player" + (i + 1)).gameObject;
                        playerInfo.GetComponent<GameRoomPlayerInfo>().SetInfo(friend);
                        break;
                    }
                }
            }
        }
        else
        {
            return;
        }
        isFindFriend = false;
    }


    /// <summary>
    /// 好友信息改变
    /// </summary>
    /// <param name="id"></param>
    /// <param name="acc"></param>
    /// <param name="name"></param>
    /// <param name="sex"></param>
    /// <param name="tell"></param>
    /// <param name="gameSum"></param>
    /// <param name="winSum"></param>
    /// <param name="gem"></param>
    /// <param name="money"></param>
    public void Handle_SP_FRIEND_INFO(int error, int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell, 
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum,
        int gem, int money)
    {        
        // A nonzero error changes nothing. Otherwise every place holding this id is refreshed: the
        // first match in the friend list and in the pending list, every match in the message list,
        // and FindFriend.
        if (error == 0)
        {            
            //通知界面更新
            for (int i = 0; i < HaveFriendData.Count; i++)
            {
                if (id == HaveFriendData[i].temp_id)
                {
                    // The fresh record is built first; SetDataTemp must run before the list slot
                    // is replaced, because it reads the old entry and copies its local flags into
                    // the fresh record.
                    FriendData temp = new FriendData();
                    temp.temp_id = id;
                    temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                    temp.temp_sex = sex;
                    temp.game_Sum = gameSum;
                    temp.temp_Win = winSum;
                    temp.lose_sum = loseSum;
                    temp.tie_sum = tieSum;
                    temp.mAvatar = Avatar;
                    temp.temp_Money = money;
                    temp.temp_Gem = gem;
                    temp.iszhengsong = true;
                    // The event payload is SetDataTemp's result, pairing the old name and avatar
                    // with the new stats and wealth, while the list slot gets the fresh record
                    // with the new name and avatar.
                    FriendData friend = SetDataTemp(temp, HaveFriendData[i]);
                    HaveFriendData[i] = temp;
                    EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);  
                    break;
                }
            }

            //通知界面更新
            for (int j = 0; j < FriendAddData.Count; j++)
            {
                if (id == FriendAddData[j].temp_id)
                {
                    FriendData tempa = new FriendData();
                    tempa.temp_id = id;
                    tempa.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                    tempa.temp_sex = sex;
                    tempa.game_Sum = gameSum;
                    tempa.temp_Win = winSum;
                    tempa.lose_sum = loseSum;
                    tempa.tie_sum = tieSum;
                    tempa.mAvatar = Avatar;
                    tempa.temp_Money = money;
                    tempa.temp_Gem = gem;
                    tempa.iszhengsong = true;
                    FriendData friend = SetDataTemp(tempa, FriendAddData[j]);
                    FriendAddData[j] = tempa;
                    EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);
                    break;
                }
            }
            //通知界面更新
            for (int i = 0; i < FriendMessageData.Count; i++)
            {
                if (id == FriendMessageData[i].temp_id)
                {                   
                    // A null name marks a placeholder from Handle_SP_ALL_WEALTH_DONATE holding
                    // only the id and gift; it is filled in without an event, and since
                    // SetDataTemp is not called here, only the gift fields carry over.
                    if (FriendMessageData[i].temp_Name == null)
                    {
                        
                        FriendData temp = new FriendData();
                        temp.temp_id = id;
                        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                        temp.temp_sex = sex;
                        temp.game_Sum = gameSum;
                        temp.temp_Win = winSum;
                        temp.lose_sum = loseSum;
                        temp.tie_sum = tieSum;
                        temp.mAvatar = Avatar;
                        temp.temp_Money = money;
                        temp.temp_Gem = gem;
                        temp.iszhengsong = true;
                        temp.GiftMoneyType = FriendMessageData[i].GiftMoneyType;
                        temp.GiftMoney = FriendMessageData[i].GiftMoney;
                        FriendMessageData[i] = temp;
                    }
                    else
                    { 
                        FriendData temp = new FriendData();
                        temp.temp_id = id;
                        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                        temp.temp_sex = sex;
                        temp.game_Sum = gameSum;
                        temp.temp_Win = winSum;
                        temp.lose_sum = loseSum;
                        temp.tie_sum = tieSum;
                        temp.mAvatar = Avatar;
                        temp.temp_Money = money;
                        temp.temp_Gem = gem;
                        temp.iszhengsong = true;

                        // Besides the flags copied by SetDataTemp, the gift type and amount are
                        // carried over so the pending gift stays with the message.
                        FriendData friend = SetDataTemp(temp, FriendMessageData[i]);

                        temp.GiftMoneyType = FriendMessageData[i].GiftMoneyType;
                        temp.GiftMoney = FriendMessageData[i].GiftMoney;
                        FriendMessageData[i] = temp;
                        EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);
                    }
                }
            }

            //查找好友
            if (FindFriend != null && id == FindFriend.temp_id)
            {
                FriendData temp = new FriendData();
                temp.temp_id = id;
                temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                temp.temp_sex = sex;
                temp.game_Sum = gameSum;
                temp.temp_Win = winSum;
                temp.lose_sum = loseSum;
                temp.tie_sum = tieSum;
                temp.mAvatar = Avatar;
                temp.temp_Money = money;
                temp.temp_Gem = gem;
                temp.iszhengsong = true;
                FriendData friend = SetDataTemp(temp, FindFriend);
                FindFriend = temp;
                EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);
            }            
        }
    }

    /// <summary>
    /// 好友信息改变EX
    /// </summary>
    /// <param name="id"></param>
    /// <param name="acc"></param>
    /// <param name="name"></param>
    /// <param name="sex"></param>
    /// <param name="tell"></param>
    /// <param name="gameSum"></param>
    /// <param name="winSum"></param>
    /// <param name="gem"></param>
    /// <param name="money"></param>
    public void Handle_SP_FRIEND_INFO_EX(int error, int id, byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell,
        int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum,
        int[] zoonID,
        int gem, int money)
    {
        // Mirrors Handle_SP_FRIEND_INFO with zone-aligned stats; in the friend and pending lists a
        // FriendComUpdate event carrying the fresh record is also sent, before FriendDataUpdate.
        if (error == 0)
        {
            //通知界面更新
            for (int i = 0; i < HaveFriendData.Count; i++)
            {
                if (id == HaveFriendData[i].temp_id)
                {
                    FriendData temp = new FriendData();
                    temp.temp_id = id;
                    temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                    temp.temp_sex = sex;
                    temp.mAvatar = Avatar;
                    temp.temp_Money = money;
                    temp.temp_Gem = gem;
                    temp.iszhengsong = true;
                    // SetGameWinSum runs once per matching entry and each call allocates new
                    // arrays, so refreshed records do not share stat arrays.
                    int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);
                    temp.zoonID = tempSum[0];
                    temp.game_Sum = tempSum[1];
                    temp.temp_Win = tempSum[2];
                    temp.lose_sum = tempSum[3];
                    temp.tie_sum = tempSum[4];
                    FriendData friend = SetDataTemp(temp, HaveFriendData[i]);
                    HaveFriendData[i] = temp;
                    EventGame.Inst.DispatchEvent(EventName.FriendComUpdate, temp);
                    EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);
                    break;
                }
            }

            //通知界面更新
            for (int j = 0; j < FriendAddData.Count; j++)
            {
                if (id == FriendAddData[j].temp_id)
                {
                    FriendData tempa = new FriendData();
                    tempa.temp_id = id;
                    tempa.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                    tempa.temp_sex = sex;
                    tempa.mAvatar = Avatar;
                    tempa.temp_Money = money;
                    tempa.temp_Gem = gem;
                    tempa.iszhengsong = true;
                    int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);
                    tempa.zoonID = tempSum[0];
                    tempa.game_Sum = tempSum[1];
                    tempa.temp_Win = tempSum[2];
                    tempa.lose_sum = tempSum[3];
                    tempa.tie_sum = tempSum[4];
                    FriendData friend = SetDataTemp(tempa, FriendAddData[j]);
                    FriendAddData[j] = tempa;
                    EventGame.Inst.DispatchEvent(EventName.FriendComUpdate, tempa);
                    EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);
                    break;
                }
            }

            //通知界面更新
            for (int i = 0; i < FriendMessageData.Count; i++)
            {
                if (id == FriendMessageData[i].temp_id)
                {
                    
                    // Placeholder entries are filled silently, as in the non-EX handler.
                    if (FriendMessageData[i].temp_Name == null)
                    {                        
                        FriendData temp = new FriendData();
                        temp.temp_id = id;
                        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                        temp.temp_sex = sex;
                        temp.mAvatar = Avatar;
                        temp.temp_Money = money;
                        temp.temp_Gem = gem;
                        temp.iszhengsong = true;                      
                        int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);
                        temp.zoonID = tempSum[0];
                        temp.game_Sum = tempSum[1];
                        temp.temp_Win = tempSum[2];
                        temp.lose_sum = tempSum[3];
                        temp.tie_sum = tempSum[4];
                        temp.GiftMoneyType = FriendMessageData[i].GiftMoneyType;
                        temp.GiftMoney = FriendMessageData[i].GiftMoney;
                        FriendMessageData[i] = temp;
                    }
                    else
                    { 
                        FriendData temp = new FriendData();
                        temp.temp_id = id;
                        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                        temp.temp_sex = sex;
                        temp.mAvatar = Avatar;
                        temp.temp_Money = money;
                        temp.temp_Gem = gem;
                        temp.iszhengsong = true;                       
                        int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);
                        temp.zoonID = tempSum[0];
                        temp.game_Sum = tempSum[1];
                        temp.temp_Win = tempSum[2];
                        temp.lose_sum = tempSum[3];
                        temp.tie_sum = tempSum[4];
                        FriendData friend = SetDataTemp(temp, FriendMessageData[i]);

                        temp.GiftMoneyType = FriendMessageData[i].GiftMoneyType;
                        temp.GiftMoney = FriendMessageData[i].GiftMoney;
                        FriendMessageData[i] = temp;
                        EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);
                    }
                }
            }

            //查找好友
            if (FindFriend != null && id == FindFriend.temp_id)
            {
                FriendData temp = new FriendData();
                temp.temp_id = id;
                temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
                temp.temp_sex = sex;
                temp.mAvatar = Avatar;
                temp.temp_Money = money;
                temp.temp_Gem = gem;
                temp.iszhengsong = true; 
                int[][] tempSum = SetGameWinSum(zoonID, gameSum, winSum, loseSum, tieSum);
                temp.zoonID = tempSum[0];
                temp.game_Sum = tempSum[1];
                temp.temp_Win = tempSum[2];
                temp.lose_sum = tempSum[3];
                temp.tie_sum = tempSum[4];
                FriendData friend = SetDataTemp(temp, FindFriend);
                FindFriend = temp;
                EventGame.Inst.DispatchEvent(EventName.FriendDataUpdate, friend);
            }
        }
    }

    /// <summary>
    /// Works in both directions: returns a new record t with id, sex, zones, stats, money and gem
    /// from temp but name and avatar from the old entry data, and writes data's gift flag, online
    /// status and mail fields into temp. Callers store temp and dispatch t. Example: an old entry
    /// named A with IsRead true and a reply naming B give t named A, and a stored temp named B with
    /// IsRead true.
    /// </summary>
    private FriendData SetDataTemp(FriendData temp, FriendData  data)
    { 
        FriendData t = new FriendData();
        t.temp_id = temp.temp_id;
        t.temp_Name = data.temp_Name;
        t.mAvatar = data.mAvatar;
        t.zoonID = temp.zoonID;
        t.temp_sex = temp.temp_sex;
        t.game_Sum = temp.game_Sum;
        t.temp_Win = temp.temp_Win;
        t.lose_sum = temp.lose_sum;
        t.tie_sum = temp.tie_sum;
        t.temp_Money = temp.temp_Money; ;
        t.temp_Gem = temp.temp_Gem;
        temp.iszhengsong = data.iszhengsong;
        temp.temp_Type = data.temp_Type;
        temp.IsMail = data.IsMail;
        temp.IsRead = data.IsRead;
        temp.MailID = data.MailID ;
        temp.MailTypeValue = data.MailTypeValue;
        temp.MailType = data.MailType;
        temp.headline = data.headline;


        return t;
    }


    /// <summary>
    /// Uses string equality on names, so the match is exact and case-sensitive; the first hit
    /// returns.
    /// </summary>
    public bool IsHaveFriend(string name) 
    {
        for (int i = 0; i < HaveFriendData.Count; i++)
        {
            if (HaveFriendData[i].temp_Name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 添加好友
    /// </summary>
    /// <param name="id">被添加账号</param>
    public void AddFriend(int id)
    {
        // The request is sent only while the friend list is below the cap in SelfInfo.FriendSum;
        // at or above it nothing happens and no event is raised.
        if (HaveFriendData.Count < Client.Instance().SelfInfo.FriendSum)
        {
            SeverSend.Send_CP_ADD_USR_FRIEND(id);  
        }
    }


    //收的数据
    /// <summary>
    /// 赠送钱  检测是否是好友
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="moneyType"></param>
    /// <param name="money"></param>
    internal void Handle_SP_ALL_WEALTH_DONATE(int ID, byte moneyType, int money)
    {
        // The placeholder holds only the id and gift, with a null name.
        FriendData temp = new FriendData();
        temp.temp_id = ID;
        temp.GiftMoneyType = moneyType;
        temp.GiftMoney = money;
        // It is listed only when the donor is already a friend; the info request lets
        // Handle_SP_FRIEND_INFO fill the null-name entry with the sender's details.
        for (int i=0;i < HaveFriendData.Count;i++)
        {
            if (HaveFriendData[i].temp_id == ID)
            {
                FriendMessageData.Add(temp);
                SeverSend.Send_CP_REQ_FRIEND_INFO(ID);
                break;
            }
        }
    }




    /// <summary>
    /// 赠送金币后回包的领取
    /// </summary>
    /// <param name="ID"></param>
    internal void Handle_SP_WEALTH_DONATE_CONFIRM(int ID)
    {
        // Removes the first non-mail message from this sender, leaving mail entries from the same
        // id in place; the FriendDelete payload is the removed index, as it was before removal.
        for (int i=0;i<FriendMessageData.Count;i++)
        {
            if (ID == FriendMessageData[i].temp_id && FriendMessageData[i].IsMail == false)
            {
                FriendMessageData.RemoveAt(i);
                EventGame.Inst.DispatchEvent(EventName.FriendDelete, (int)FriendDeleteType.Message, i);
                break;
            }
        }
    }

    /// <summary>
    /// 添加好友赠送
    /// </summary>
    internal void AddFriendMessage(int id, byte moneyType, int money,
        byte[] acc, byte[] name, byte sex,
        byte[] Avatar, byte[] tell)
    {
        // Unlike a donation placeholder, this record already has a name, so friend-info refreshes
        // treat it as a full entry and send events for it.
        FriendData temp = new FriendData();
        temp.temp_id = id;
        temp.GiftMoneyType = moneyType;
        temp.GiftMoney = money;
        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name);
        temp.temp_sex = sex;
        temp.mAvatar = Avatar;
        temp.iszhengsong = true;
        // Only gifts from friends are listed; for anyone else the record is discarded without an
        // event.
        for (int i = 0; i < HaveFriendData.Count; i++)
        {
            if (HaveFriendData[i].temp_id == id)
            {
                FriendMessageData.Add(temp);
                EventGame.Inst.DispatchEvent(EventName.FriendAdd, (int)FriendAddType.Message, temp);
                EventGame.Inst.DispatchEvent(EventName.IsFriendUpdate, 1);
                break;
            }
        }           
    }


    public void AddMessageMail(int error, int id, byte[] acc, byte[] name, byte sex, byte[] Avatar, byte[] tell, int[] gameSum, int[] winSum, int[] tieSum, int[] loseSum, int gem, int money, byte isMail, byte isRead)
    {
        // Appends a full record with no duplicate check and no event.
        FriendData temp = new FriendData();
        temp.temp_id = id;
        temp.temp_Name = System.Text.Encoding.UTF8.GetString(name); 
        temp.temp_sex = sex;
        temp.game_Sum = gameSum; ;
        temp.temp_Win = winSum;
        temp.lose_sum = loseSum;
        temp.tie_sum = tieSum;
        temp.mAvatar = Avatar; 
        temp.temp_Money = money;
        temp.temp_Gem = gem;
        temp.iszhengsong = true;

        FriendMessageData.Add(temp);
    }
    internal void Handle_SP_ALL_FRIEND_STATUS(int id, byte type)
    {
        // Every entry with this id gets the status; the list is then regrouped so status-0 entries
        // go last.
        for (int i = 0; i < HaveFriendData.Count; i++)
        {
            if (id == HaveFriendData[i].temp_id)
            {
                HaveFriendData[i].temp_Type = type;
            }
        }
        HaveFriendSort();
    }

    internal void Handle_SP_FRIEND_MSG_SUMMARY(int ID, int playerID, byte[] Name, byte[] avatar, byte[] Head, byte type)
    {
        FriendData temp = new FriendData();
        temp.temp_id = playerID;
        // Sender id 0 marks a system message, shown with a fixed sender name and a built-in avatar
        // instead of the received ones.
        if (playerID == 0)
        {
            temp.MailType = MailType.SYSTEM;
            temp.temp_Name = "贰柒拾官方";
            temp.mAvatar = Avatar.GetAvaterByte("Avatar_Female_2");
        }
        else
        {
            temp.MailType = MailType.PLAYER;
            temp.temp_Name = System.Text.Encoding.UTF8.GetString(Name);
            temp.mAvatar = avatar;
        }
        temp.headline = System.Text.Encoding.UTF8.GetString(Head);
        temp.MailID = ID;
        temp.MailTypeValue = type;
        temp.IsMail = true;

        // Bit 0 of type is the read flag: 4 (binary 100) is unread and raises the indicator, 5 is
        // read. Bit 1 is read later by Handle_SP_FRIEND_MSG_CONTENT.
        if ((type & 1) == 0)
        {
            temp.IsRead = false;
            EventGame.Inst.DispatchEvent(EventName.IsFriendUpdate, 1);
        }
        else
        {
            temp.IsRead = true;            
        }
        bool IsListed = false;

        // Summaries are deduplicated by MailID; a repeat is dropped without updating, sorting or
        // events, even if its read flag changed.
        for (int i = 0; i < FriendMessageData.Count; i++)
        {
            if (FriendMessageData[i].MailID == ID)
            {
                IsListed = true;
                break;
            }
        }
        if (!IsListed)
        {
            FriendMessageData.Add(temp);
            FriendMessageSort();
            
            EventGame.Inst.DispatchEvent(EventName.FriendAdd, (int)FriendAddType.Message, temp);
        }
    }

    public void FriendMessageSort()
    {
        // Step one orders entries by ascending MailID.
        FriendMessageData.Sort(delegate(FriendData lift, FriendData right)
        {
            if (lift.MailID < right.MailID)
                return -1;
            else if (lift.MailID == right.MailID)
                return 0;
            else
                return 1;
        });

        // Step two moves read entries to the end in their MailID order; the decrement keeps the
        // index on the element that slid into the removed slot. Example: ids 1 read, 2 and 3
        // unread become 2, 3, 1.
        List<FriendData> temp = new List<FriendData>();
        for (int i = 0; i < FriendMessageData.Count; i++)
        {            
            if (FriendMessageData[i].IsRead == true)
            {
                temp.Add(FriendMessageData[i]);
                FriendMessageData.RemoveAt(i);
                --i;
            }
        }
        for (int i = 0; i < temp.Count; i++)
        {
            FriendMessageData.Add(temp[i]);
        }
    }
    public void HaveFriendSort()
    {
        // Moves every status-0 entry to the end, keeping the relative order inside both groups;
        // nothing else is sorted.
        List<FriendData> temp = new List<FriendData>();
        for (int i = 0; i < HaveFriendData.Count; i++)
        {
            if (HaveFriendData[i].temp_Type == 0)
            {
                temp.Add(HaveFriendData[i]);
                HaveFriendData.RemoveAt(i);
                --i;
            }
        }
        for (int i = 0; i < temp.Count; i++)
        {
            HaveFriendData.Add(temp[i]);
        }
    }

    /// <summary>
    /// The last mail content received; Handle_SP_RECV_FM_WEALTH_RESULT writes to it, so a content
    /// reply must have arrived first or it is null there.
    /// </summary>
    public FriendMail FriendMailData;
    /// <summary>
    /// 拿消息信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="Content"></param>
    /// <param name="skip"></param>
    /// <param name="moneyType"></param>
    /// <param name="money"></param>
    /// <param name="time"></param>
    internal void Handle_SP_FRIEND_MSG_CONTENT(int id, byte[] Content, byte[] skip, byte[] moneyType, int[] money, uint time)
    {
        // Builds the opened mail from the reply and copies headline, sender and flags from the
        // listed summary with the same MailID; without one those stay at their defaults.
        FriendMail temp = new FriendMail();
        temp.MailID = id;
        temp.content = System.Text.Encoding.UTF8.GetString(Content);
        temp.jump = new JumpEvent();
        // A non-empty jump target is a comma list of at least six integers: page, sub page, zone,
        // room, item type, item id. Fewer fields throw IndexOutOfRangeException and non-numeric
        // fields throw FormatException.
        if (skip.Length > 0)
        {
            string skipEntent = System.Text.Encoding.UTF8.GetString(skip);
            string[] enArry = skipEntent.Split(new char[] { ',' });
            temp.jump.PageEnum = (PageEnum)int.Parse(enArry[0]);
            temp.jump.subPageID = int.Parse(enArry[1]);
            temp.jump.ZoonID = int.Parse(enArry[2]);
            temp.jump.RoomID = int.Parse(enArry[3]);
            temp.jump.ItemType = int.Parse(enArry[4]);
            temp.jump.ItemID = int.Parse(enArry[5]);
        }
        // Each byte is cast straight to GoldeType; the money array is stored as received.
        temp.moneyType = new GoldeType[moneyType.Length];
        for (int i = 0; i < moneyType.Length; i++)
        {
            temp.moneyType[i] = (GoldeType)moneyType[i];
        }
        temp.money = money;
        temp.time = STTTools.TimeToString(time);
        for (int i = 0; i < FriendMessageData.Count; i++)
        {
            if (FriendMessageData[i].MailID == id)
            {
                temp.headline = FriendMessageData[i].headline;
                // Bit 1 of the summary type sets isUser; after Handle_SP_RECV_FM_WEALTH_RESULT
                // writes 3, both bits are set, so reopening the mail shows it read with isUser
                // true.
                if ((FriendMessageData[i].MailTypeValue & 2) == 0)
                {                    
                    temp.isUser = false;                    
                }
                else
                {                    
                    temp.isUser = true;
                }
                temp.type = FriendMessageData[i].MailType;
                temp.Name = FriendMessageData[i].temp_Name;
                temp.FriendID = FriendMessageData[i].temp_id;
            }
        }
        // isMoney only records whether any money entry came with the mail.
        if (money.Length == 0)
        {
            temp.isMoney = false;
        }
        else
        {
            temp.isMoney = true;
        }
        FriendMailData = temp;

        EventGame.Inst.DispatchEvent(EventName.FriendMailInfo, temp);
    }
    /// <summary>
    /// 领取消息赠送
    /// </summary>
    /// <param name="mailID"></param>
    internal void Handle_SP_RECV_FM_WEALTH_RESULT(int mailID)
    {
        
        // Marks the open mail with isUser and sets the summary type to 3 (read bit plus bit 1), so
        // later content loads agree with it.
        FriendMailData.isUser = true;
        for (int i = 0; i < FriendMessageData.Count; i++)
        {
            if (FriendMessageData[i].MailID == mailID)
            {
                FriendMessageData[i].MailTypeValue = 3;
            }
        }
        EventGame.Inst.DispatchEvent(EventName.MailUpdateInfo, FriendMailData);
    }

    internal void Handle_SP_SEND_FRIEND_MSG_RESULT(int mailID)
    {        
        // Removes the first message with this MailID and reports its former index; an unknown
        // MailID changes nothing.
        for (int i = 0; i < FriendMessageData.Count; i++)
        {
            if (FriendMessageData[i].MailID == mailID)
            {
                FriendMessageData.RemoveAt(i);
                EventGame.Inst.DispatchEvent(EventName.FriendDelete,(int)FriendDeleteType.Message ,i);
                break;
            }
        }
    }

    public bool GetIsMail()
    {
        // True if any plain gift entry still has iszhengsong set, or any mail is unread; an empty
        // list gives false.
        for (int i = 0; i < FriendMessageData.Count; i++)
        {
            if ((!FriendMessageData[i].IsMail && FriendMessageData[i].iszhengsong))
            {
                return true;
            }
            if (FriendMessageData[i].IsMail && !FriendMessageData[i].IsRead)
            {
                return true;
            }
        }
        return false;
    }

    public bool GetIsAdd()
    {
        if (FriendAddData.Count != 0)
            return true;
        return false;
    }

    public void GetShowNewInst()
    {
        // Both checks run before the single dispatch; this method only raises the indicator and
        // never clears it.
        bool a = GetIsMail();
        bool b = GetIsAdd();
        if (a || b)
        {
            EventGame.Inst.DispatchEvent(EventName.IsFriendUpdate, 1);

        }
    }

    //好友信息的模板
    public class FriendData
    {
        public byte idel;         //删除的处理方式    
        public byte[] mAvatar;   //头像名
       
        


        private int mId;       //id      
        /// <summary>
        /// Mail fields keep their defaults on gift and friend entries; IsMail tells the two kinds
        /// apart in the message list.
        /// </summary>
        public int MailID = 0;//id     
        /// <summary>
        /// Bit field: bit 0 is the read flag and bit 1 feeds isUser, as set by
        /// Handle_SP_FRIEND_MSG_SUMMARY and Handle_SP_RECV_FM_WEALTH_RESULT.
        /// </summary>
        public int MailTypeValue = 0;//类型
        public MailType MailType = MailType.SYSTEM;//类型

        private string mName;   //名字
        private byte mSex;       //性别       
        /// <summary>
        /// Either raw server arrays or zone-aligned rows from SetGameWinSum, in which case element
        /// i belongs to zoonID[i].
        /// </summary>
        public int[] game_Sum = null;  //场次总数
        public int[] lose_sum = null;  //输局数
        public int[] tie_sum = null;  //和局数
        public int[] temp_Win = null; //胜局数

        private byte mType;            //在线状态
        private int mMoney;            //金币
        private int mGem;              //钻石

        /// <summary>
        /// Set only for gift messages; friend-info refreshes copy these by hand because SetDataTemp
        /// does not.
        /// </summary>
        public byte GiftMoneyType;    //赠送金币
        public int GiftMoney;

        /// <summary>
        /// Most handlers set it true; Handle_SP_USR_DATA stores false for gift bytes other than 1,
        /// and SetDataTemp carries the old value into refreshed records.
        /// </summary>
        public bool iszhengsong = true;
        public bool IsMail = false;
        public bool IsRead = false;
        public string headline;
        /// <summary>
        /// Stays { -1 } unless zone-aligned stats are stored; records with raw server stats keep
        /// it.
        /// </summary>
        public int[] zoonID = new int[] { -1 };


        /// <summary>
        /// The temp_ properties are plain wrappers over private fields with no checks.
        /// </summary>
        public int temp_id
        {
            set
            {
                mId = value;
            }
            get
            {
                return mId;
            }
        }

        public string temp_Name
        {
            set
            {
                mName = value;
            }
            get
            {
                return mName;
            }
        }

        public byte temp_sex
        {
            set
            {
                mSex = value;
            }
            get
            {
                return mSex;
            }
        }


        public byte temp_Type
        {
            set
            {
                mType = value;
            }
            get
            {
                return mType;
            }
        }


        public int temp_Money
        {
            set
            {
                mMoney = value;
            }
            get
            {
                return mMoney;
            }
        }

        public int temp_Gem
        {
            set
            {
                mGem = value;
            }
            get
            {
                return mGem;
            }
        }
    }

    public class FriendMail
    {
        /// <summary>
        /// Filled only by Handle_SP_FRIEND_MSG_CONTENT from the content reply plus the matching
        /// summary.
        /// </summary>
        public int MailID = 0;
        public MailType type;
        public int FriendID = 0;
        public string headline = null;
        public string content = null;
        public string Name = null;
        public GoldeType[] moneyType = null;
        public int[] money = null;
        public bool isMoney = false;
        /// <summary>
        /// Mirrors bit 1 of the summary type and is forced true after a gift is collected.
        /// </summary>
        public bool isUser = false;
        public JumpEvent jump;
        /// <summary>
        /// Already formatted text from STTTools.TimeToString.
        /// </summary>
        public string time = null;
    }
    /// <summary>
    /// SYSTEM is used for messages whose sender id is 0 and is also the default on non-mail
    /// entries; PLAYER for all other senders.
    /// </summary>
    public enum MailType
    {
        SYSTEM = 0,
        PLAYER
    }
}
