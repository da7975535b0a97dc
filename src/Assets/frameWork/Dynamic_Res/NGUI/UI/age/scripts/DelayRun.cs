/*
 * Four DelayRun subclasses, each storing a callback and one argument of its own type. Each
 * constructor is private, so the static Create is the only way in. It registers the instance in
 * DelayRuns together with mObj and a due time of realtime plus delayTime, then fills in the
 * callback and the argument. RunFun passes the stored argument to the callback.
 */
using UnityEngine;

class Vector3DelayRun : DelayRun
{
    Vector3DelayRun(GameObject obj,float delayTime)
    {
        // The instance is registered before mFun and mData are set, and Create assigns both within
        // the same call.
        DelayRuns.Add(this);
        mObj = obj;
        // realtimeSinceStartup is not scaled by Time.timeScale, so the delay runs even while the
        // game is paused.
        mRunTIme = Time.realtimeSinceStartup + delayTime;
    }

    public Vector3 mData;

    public Vector3Run mFun;

    protected override void RunFun()
    {
      mFun(mData);
    }

    /// <summary>
    /// exObj becomes the value passed to fun when the run fires.
    /// </summary>
    public static void Create(GameObject obj, float delayTime, Vector3Run fun, Vector3 exObj)
    {
        Vector3DelayRun rac = new Vector3DelayRun(obj, delayTime);
        rac.mFun = fun;
        rac.mData = exObj;
    }
}

class GameObjectRun : DelayRun
{
    GameObjectRun(GameObject obj, float delayTime)
    {
        DelayRuns.Add(this);
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
    }

    public GameObject mData;

    public GameObjectFun mFun;

    protected override void RunFun()
    {
        mFun(mData);
    }

    /// <summary>
    /// exObj is the GameObject handed to fun, which is separate from the obj that is registered.
    /// </summary>
    public static void Create(GameObject obj, float delayTime, GameObjectFun fun, GameObject exObj)
    {
        GameObjectRun rac = new GameObjectRun(obj, delayTime);
        rac.mFun = fun;
        rac.mData = exObj;
    }
}

class IntDelayRun : DelayRun
{
    IntDelayRun(GameObject obj , float delayTime)
    {
        DelayRuns.Add(this);
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
    }

    public int mData;

    public IntFun mFun;

    protected override void RunFun()
    {
        mFun(mData);
    }

    /// <summary>
    /// Despite its name, strData is the int passed to fun.
    /// </summary>
    public static void Create(GameObject obj, float delayTime, IntFun fun, int strData)
    {
        IntDelayRun rac = new IntDelayRun(obj, delayTime);
        rac.mFun = fun;
        rac.mData = strData;
    }
}

class AddComDelayRun : DelayRun
{
    AddComDelayRun(GameObject obj, float delayTime)
    {
        DelayRuns.Add(this);
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
    }

    public string mString;

    public AddComFun mFun;

    protected override void RunFun()
    {
        mFun(mString);
    }

    /// <summary>
    /// strData is the string passed to fun.
    /// </summary>
    public static void Create(GameObject obj, float delayTime, AddComFun fun, string strData)
    {
        AddComDelayRun rac = new AddComDelayRun(obj, delayTime);
        rac.mFun = fun;
        rac.mString = strData;
    }
}
