/*
 * Runs callbacks after a delay measured on the real-time clock, and skips any callback whose
 * GameObject has become null by the time it is due. Each subclass's private constructor adds
 * itself to the static list shared by all of them, and its static Create fills in the callback and
 * arguments afterwards. That order works because nothing runs until the static Update polls the
 * list. Update must be called regularly, such as once per frame, to fire due entries, while Clear
 * drops every pending entry without running it.
 */
using System ;
using System . Collections;
using System . Collections . Generic;
using System . Reflection;
using System . IO;
using System . Threading;

using UnityEngine;
/// <summary>
/// 延迟工作
/// </summary>
internal class StringFloatDelayRun : DelayRun
{
    public string mString;
    public float mData;
    public StringFloatFun mFun;

    //未延时工作模式
    private StringFloatDelayRun ( GameObject obj, float delayTime )
    {
        DelayRuns . Add ( this );
        mObj = obj;
        // The due time is absolute, not a countdown. A delayTime of 2 at realtimeSinceStartup 10.5
        // stores 12.5, and Update fires the entry once the clock is strictly past that.
        // Time.timeScale has no effect on this clock.
        mRunTIme = Time . realtimeSinceStartup + delayTime;
    }
    //指定函数工作
    protected override void RunFun ( )
    {
        mFun ( mString,mData );
    }
    //创建一个延时对象
    public static void Create ( GameObject obj, float delayTime, StringFloatFun fun ,string strData,float data )
    {
        // Registration happens inside the constructor, so the callback and data are assigned on an
        // entry that is already queued. They are in place before the next Update reads them.
        StringFloatDelayRun tmp = new StringFloatDelayRun ( obj, delayTime );
        tmp . mFun = fun;
        tmp . mData = data;
        tmp.mString = strData;
    }
}
/// <summary>
/// 延迟工作
/// </summary>
internal class FloatDelayRun : DelayRun
{
    public float mData;
    public FloatFun mFun;

    //未延时工作模式
    private FloatDelayRun ( GameObject obj, float delayTime )
    {
        DelayRuns . Add ( this );
        mObj = obj;
        mRunTIme = Time . realtimeSinceStartup + delayTime;
    }
    //指定函数工作
    protected override void RunFun ( )
    {
        mFun ( mData );
    }
    //创建一个延时对象
    public static void Create ( GameObject obj, float delayTime, FloatFun fun, float data )
    {
        FloatDelayRun tmp = new FloatDelayRun ( obj, delayTime );
        tmp . mFun = fun;
        tmp . mData = data;
    }
}
/// <summary>
/// 延迟工作
/// </summary>
internal class StringDelayRun : DelayRun
{
    public string mData;
    public StringFun mFun;

    //未延时工作模式
    private StringDelayRun ( GameObject obj, float delayTime )
    {
        DelayRuns . Add ( this );
        mObj = obj;
        mRunTIme = Time . realtimeSinceStartup + delayTime;
    }
    //指定函数工作
    protected override void RunFun ( )
    {
        mFun ( mData );
    }
    //创建一个延时对象
    public static void Create ( GameObject obj, float delayTime, StringFun fun, string data )
    {
        StringDelayRun tmp = new StringDelayRun ( obj, delayTime );
        tmp . mFun = fun;
        tmp . mData = data;
    }
}
/// <summary>
/// 延迟工作
/// </summary>
internal class BaseDelayRun : DelayRun
{
    public Fun mFun;
    //未延时工作模式
    private BaseDelayRun ( GameObject obj, float delayTime )
    {
        DelayRuns . Add ( this );
        mObj = obj;
        mRunTIme = Time . realtimeSinceStartup + delayTime;
    }
    //指定函数工作
    protected override void RunFun ( )
    {
        mFun ( );
    }
    //创建一个延时对象
    public static void Create ( GameObject obj, float delayTime, Fun fun )
    {
        BaseDelayRun tmp = new BaseDelayRun ( obj, delayTime );
        tmp . mFun = fun;
    }
}

/// <summary>
/// Holds the target object and due time for every delayed call. The static list is shared by every
/// subclass, so one Update call drives all of them.
/// </summary>
public class DelayRun
{
    //被延时执行的GameObject
    protected GameObject mObj;
    //运行的时间
    protected float mRunTIme;

    //DelayRun管理器
    protected static List<DelayRun> DelayRuns = new List<DelayRun> ( );

    //指定函数工作
    protected virtual void RunFun ( )
    {

    }

    public static void Clear()
    {
        DelayRuns.Clear();
    }


    //轮询守护
    public static void Update ( )
    {
        //轮询递减
        int i = 0; float time = Time . realtimeSinceStartup;
        // The index advances only when an entry stays. RemoveAt shifts the next entry down into
        // slot i, so no entry is skipped. An entry added by a callback during this pass gets a due
        // time no earlier than the captured time (for a non-negative delay), so it waits for a
        // later Update.
        while ( i < DelayRuns . Count )
        {
            DelayRun del = ( DelayRuns [ i ] as DelayRun );
            // A due entry is removed whether or not its callback runs. The callback is skipped
            // when mObj compares equal to null, which for Unity objects includes destroyed ones.
            // If RunFun throws, RemoveAt is not reached, so the entry stays queued and is tried
            // again on the next Update.
            if ( del . mRunTIme < time )
            {
                //执行状态处理
                if ( ( del . mObj ) != null )
                {
                    del . RunFun ( );
                }

                //删除自己
                DelayRuns . RemoveAt ( i );
            }
            else
            {
               i ++;
            }
        }
    }
}
