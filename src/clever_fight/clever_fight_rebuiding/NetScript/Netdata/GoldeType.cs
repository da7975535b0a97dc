/// <summary>
/// 财富类型 (STTTools.GetMoneyType: ShopData.Ch_LableText[Type - 1])
/// </summary>
public enum GoldeType
{
	Rmb = 1,		//!< 元
	Golde = 2,		//!< 金币
	Gem = 3,		//!< 钻石
	// 4: 积分
	PlayerSum = 5,	//!< 好友上限 (不是货币, 不在 Ch_LableText 里)
}
