using UnityEngine;

/// <summary>
/// 延迟工作的回调 (GameObjectRun, IntDelayRun, AddComDelayRun)
/// </summary>
public delegate void GameObjectFun(GameObject obj);
public delegate void IntFun(int data);
public delegate void AddComFun(string str);
