// 操作按钮, 值为 Client.ActButtonState 的下标
public enum ActButtonState
{
    Chi = 0,    //吃
    dui = 1,    //对
    hu = 2,     //胡
    /// <summary>
    /// Pass is set by default in ReSetActButton and always shown as button_1.
    /// </summary>
    guo = 3,    //过
}
