/// <summary>
/// 比赛房间类型 (SP_COMPETITION_ROOM_INFO), 与房间列表的类型一致: 2 满人开赛, 3 循环赛, 4 定时赛
/// </summary>
public enum MatchRoomType
{
	/// <summary>
	/// Only 2 has a member. Values 3 and 4 from the summary have no member here.
	/// </summary>
	MathRoom_People = 2,	//!< 按人数开赛; 其余按时间开赛
}

/// <summary>
/// 比赛房间状态 (SP_COMPETITION_ROOM_INFO)
/// </summary>
public enum RoomState
{
	MRS_INVALID = 0,		//!< 未开放
	MRS_SIGNUPING = 1,		//!< 报名中
	MRS_STOP_SIGNUP = 2,	//!< 报名截止
	MRS_MATCHING = 3,		//!< 比赛中
	MRS_STOPED = 4,			//!< 已结束
}
