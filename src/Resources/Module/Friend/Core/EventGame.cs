using HKGame.Runtime.Network;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 事件触发类
/// </summary>
public class EventGame
{
    /// <summary>
    /// 单例
    /// </summary>
    private static EventGame inst;

    /// <summary>
    /// Created on first access and shared by all callers afterwards.
    /// </summary>
    public static EventGame Inst
    {
        get
        {
            if(inst == null)
            {
                inst = new EventGame();
            }
            return inst;
        }
    }

    /// <summary>
    /// 普通事件回调
    /// </summary>
    /// <param name="value">传递参数</param>
    public delegate void OnEventMethod(object[] value);

    /// <summary>
    /// 服务器事件回调
    /// </summary>
    /// <param name="packet">数据包</param>
    public delegate void OnServerEvent(Packet packet);

    /// <summary>
    /// 普通事件列表
    /// </summary>
    List<Event> eventList = new List<Event>();

    /// <summary>
    /// 服务器事件列表
    /// </summary>
    List<ServerEvent> serverList = new List<ServerEvent>();

    /// <summary>
    /// 添加普通事件方法
    /// </summary>
    /// <param name="type">事件类型枚举</param>
    /// <param name="method">回调</param>
    public void AddEvent(EventName type, OnEventMethod method)
    {
        // Duplicates are not filtered, so a method registered twice is called twice per dispatch.
        Event e = new Event();
        e.type = type;
        e.eventMethod = method;
        eventList.Add(e);
    }

    /// <summary>
    /// 添加服务器事件方法
    /// </summary>
    /// <param name="code">协议号</param>
    /// <param name="serverEvent">回调</param>
    public void AddServerEvent(ushort code, OnServerEvent serverEvent)
    {
        ServerEvent e = new ServerEvent();
        e.code = code;
        e.serverEvent = serverEvent;
        serverList.Add(e);
    }

    /// <summary>
    /// 通过协议触发服务器事件
    /// </summary>
    /// <param name="code"></param>
    /// <param name="packet"></param>
    public void DispatchServerEvent(ushort code, HKGame.Runtime.Network.Packet packet)
    {
        int i = 0;
        // Only the first handler registered for a code runs. Later registrations for the same code
        // are never reached because of the break.
        for(int j = 0; j < serverList.Count; j ++)
        {
            if(serverList[j].code == code)
            {
                serverList[j].serverEvent(packet);
                i++;
                break;
            }
        }
        if(i == 0)
        {
            // The log prints the packet's own OPCode, not the code argument used for the lookup.
            UnityEngine.Debug.Log("未找到" + packet.OPCode);
        }
    }


    /// <summary>
    ///  移除事件方法
    /// </summary>
    /// <param name="type">事件类型枚举</param>
    /// <param name="method">回调方法</param>
    public void RemoveEvent(EventName type, OnEventMethod method)
    {
        for (int i = 0; i < eventList.Count; i++)
        {
            // A null method removes every handler of that type. The i-- keeps the index on the
            // element that shifted into the removed slot.
            bool FuncFlag = method == null ? true : eventList[i].eventMethod == method;
            if (eventList[i].type == type && FuncFlag)
            {
                eventList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 触发事件枚举
    /// </summary>
    /// <param name="type">事件类型枚举</param>
    /// <param name="value">传递参数</param>
    public void DispatchEvent(EventName type, params object[] value)
    {
        Name name = new Name();
        name.type = type;
        name.value = value;

        // Count is re-read on each pass, so handlers added during dispatch are also called in this
        // same loop.
        for (int i = 0; i < eventList.Count; i++)
        {
            if (eventList[i].type == name.type)
            {
                eventList[i].eventMethod(name.value);
            }
        }
    }

    /// <summary>
    /// 事件枚举类型
    /// </summary>
    struct Event
    {
        public EventName type;
        public OnEventMethod eventMethod;
    }

    /// <summary>
    /// 服务器事件枚举类型
    /// </summary>
    struct ServerEvent
    {
        public ushort code;
        public OnServerEvent serverEvent;
    }


    /// <summary>
    /// 事件枚举名
    /// 包含类型
    /// 包含参数
    /// </summary>
    struct Name
    {
        public EventName type;
        public object[] value;
    }

    /// <summary>
    /// 服务器事件枚举名
    /// 包含类型
    /// 包含参数
    /// </summary>
    struct ServerEventName
    {
        public ushort code;
        public Packet packet;
    }


    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
