/// <summary>
/// 跳转页面 (JumpEvent.PageEnum, 系统邮件的跳转数据第一项)
/// </summary>
public enum PageEnum
{
	/// <summary>
	/// These values arrive as numbers in mail jump data, so existing ones must keep their numbers.
	/// </summary>
	PAGE_NONE = 0,		//!< 不跳转
	PAGE_MAIN = 1,		//!< 主界面
	PAGE_FRIEND = 2,	//!< 我的好友
	PAGE_SETTING = 3,	//!< 个人设置
	PAGE_PORFILE = 4,	//!< 个人信息
	PAGE_GAMEROOM = 5,	//!< 棋牌社区 (区域 房间)
	PAGE_SHOP = 6,		//!< 商城 (ItemType ItemID)
}
