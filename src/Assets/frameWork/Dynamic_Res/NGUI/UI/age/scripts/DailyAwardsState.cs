/// <summary>
/// 每日签到 单日状态 (DayUnit.ChangeStateTo)
/// </summary>
public enum DailyAwardsState
{
    UnChick,    //!< 未签到
    ChickIn,    //!< 今天签到 (播放领取效果)
    Chicked,    //!< 已签到
}
