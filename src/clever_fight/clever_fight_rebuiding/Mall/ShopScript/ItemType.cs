/// <summary>
/// 商城物品类型 (商城页: Button_0 .. Button_2)
/// </summary>
public enum ItemType
{
	gold = 0,	//!< 金币
	gem = 1,	//!< 钻石
	// 2: 道具 (好友上限), 跳转时以整数 2 传入
}
