// UIEffect 的特效类型
public enum EffectType
{
    PopUP,          //弹出
    slipping,       //滑入
    poker,          //按行发牌
}

// 特效阶段 (ItweenHashBase.x)
public enum ActionWay
{
    start,
    end,
    action,
}

// itween 回调时机 (ItweenHashBase.y)
public enum CallFWay
{
    begine,
    end,
    upDate,
}
