/// <summary>
/// EventName.FriendDelete 的第一个参数: 删除哪个列表的一项 (FriendView.OnFriendDelete)
/// 1 请求列表删除, 2 请求转为好友 (FriendCom 以整数传入)
/// </summary>
public enum FriendDeleteType
{
    Friend = 0,     //!< 好友列表
    Message = 3,    //!< 消息列表
}

/// <summary>
/// EventName.FriendAdd 的第一个参数: 增加到哪个列表 (1 好友, 2 请求, 以整数传入)
/// </summary>
public enum FriendAddType
{
    Message = 3,    //!< 消息列表
}
