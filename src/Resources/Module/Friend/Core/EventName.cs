/// <summary>
/// 普通事件枚举 (EventGame.AddEvent / DispatchEvent)
/// </summary>
public enum EventName
{
    // 大厅
    HomeAreaUpdate,         //!< 区域列表更新
    HomeAreaRoomUpdate,     //!< 区域的房间列表更新 参数: 区域
    HomeRoomLeftDown,       //!< 房间轮播 向左
    HomeRoomRightDown,      //!< 房间轮播 向右
    MoveMomeZone,           //!< 跳到指定区域 参数: 区域ID
    MyInfoUpdate,           //!< 自己的信息(名字 头像 财富)更新
    MyNameError,            //!< 改名失败
    PlayerAcatarDown,       //!< 选中头像 参数: 头像名
    TextUpdateEvent,        //!< 短信验证码 参数: 验证码
    TipsDelete,             //!< 提示标签结束 参数: 标签
    // 广播 聊天
    BroadcastData,          //!< 广播数据更新
    ChatUpdate,             //!< 聊天内容 参数: 玩家ID 内容
    ChatButtonTypeUpdate,   //!< 聊天按钮/房间信息更新
    // 好友 邮件
    FriendInst,             //!< 好友界面重建
    FriendAdd,              //!< 增加一项 参数: 类型 数据
    FriendDelete,           //!< 删除一项 参数: FriendDeleteType 序号
    FriendComUpdate,        //!< 更新一项 参数: 数据
    FriendDataUpdate,       //!< 好友数据更新 参数: 数据
    FriendAllUpdate,        //!< 全部更新 参数: 1 好友消息 2 好友
    FriendFind,             //!< 查找用户结果 参数: 数据
    FriendMessageStartPos,  //!< 请求列表初始位置 参数: 位置
    FriendMailInfo,         //!< 邮件内容 参数: 邮件
    IsFriendUpdate,         //!< 好友新消息标记 参数: 1 有新消息 2 已读
    MailUpdateInfo,         //!< 邮件信息更新 参数: 邮件
    // 排行
    TopUpdata,              //!< 排行榜更新
    TopPlayerPointUpdata,   //!< 自己的积分排行更新
    TopPlayerMoneyUpdata,   //!< 自己的财富排行更新 参数: 类型 数额
}
