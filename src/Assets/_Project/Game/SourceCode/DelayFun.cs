/// <summary>
/// 延迟工作的回调 (BaseDelayRun, FloatDelayRun)
/// </summary>
public delegate void Fun();
public delegate void FloatFun(float data);
