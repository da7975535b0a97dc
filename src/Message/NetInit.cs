/*
 * Boots the game from one MonoBehaviour. Awake sets the singleton and adds one server entry per
 * IPType, all with the address from GAME_SERVER_IP and GAME_SERVER_PORT or local defaults; Start
 * sets up resources, the client and audio, creates NetObject with a Net component and points it at
 * the chosen line. Update runs DelayRun and, whenever preLoadStep changes, switches the client to
 * the splash, resource-check or login state; step 0 moves to 1 by itself after SlashTime, while
 * later steps are advanced from outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message;

// 线路类型
public enum IPType
{
    dianxing,
    liantong,
    yidong,
    ceshi,
}

// 挂在 GameBase 上, 启动整个游戏: 资源, UI 根, 网络, 然后 闪屏 -> 资源检查 -> 登录
public class NetInit : MonoBehaviour
{
    public IPType mChooseIPtype = IPType.dianxing;

    public string Version = "1.0.25";

    // 启动步骤: 0 闪屏, 1 资源检查, 2 登录 (OnGameOpen 推进)
    public int preLoadStep = 0;

    public bool IsSelfCloseLink = false;

    // 闪屏停留时间
    public float SlashTime = 2F;

    // 服务器列表, 地址由设置 GAME_SERVER_IP / GAME_SERVER_PORT 给出
    public List<Ipaddress> mIPList = new List<Ipaddress>();

    private static NetInit Self;

    /// <summary>
    /// Starting at -1 makes the first Update enter the splash state.
    /// </summary>
    private int mLastStep = -1;

    private float mStartTime = 0;

    public static NetInit Inst()
    {
        return Self;
    }

    /// <summary>
    /// Display names for each line type; any other value gives an empty string.
    /// </summary>
    public static string FindNetChooseName(IPType type)
    {
        switch (type)
        {
            case IPType.dianxing: return "电信";
            case IPType.liantong: return "联通";
            case IPType.yidong: return "移动";
            case IPType.ceshi: return "测试";
        }
        return string.Empty;
    }

    void Awake()
    {
        Self = this;
        // The ?? fallbacks apply when the environment variable is not set.
        string ip = Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "127.0.0.1";
        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8889";
        foreach (IPType type in Enum.GetValues(typeof(IPType)))
        {
            mIPList.Add(new Ipaddress(type, ip, port));
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        HK_ResManager.Instance().Init();
        Client.Instance().Init();
        AudioManager.InitData();

        GameObject NetObj = new GameObject("NetObject");
        Net pNet = NetObj.AddComponent<Net>();
        SetNetAddress(pNet);
        pNet.Netinit();

        mStartTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        DelayRun.Update();

        // Checking mLastStep == 0 makes sure the splash state was entered before its timer can
        // advance the step.
        if (preLoadStep == 0 && Time.realtimeSinceStartup - mStartTime > SlashTime && mLastStep == 0)
        {
            preLoadStep++;
        }
        // Each step value changes the client state only once.
        if (mLastStep == preLoadStep)
        {
            return;
        }
        mLastStep = preLoadStep;
        switch (preLoadStep)
        {
            case 0: Client.changeState(ClientState.OnSlash);
                break;
            case 1: Client.changeState(ClientState.OnDownlaodRes);
                break;
            case 2: Client.changeState(ClientState.OnLogin);
                break;
        }
    }

    void SetNetAddress(Net pNet)
    {
        Ipaddress Address = mIPList.Find(a => a.mType == mChooseIPtype);
        pNet.ServerIP = Address.mIP;
        // A port string that is not a number makes int.Parse throw a FormatException.
        pNet.Port = int.Parse(Address.mPort);
    }

    // 切换线路: 断开当前连接, 连到选中的线路
    public void ChangeIPAdd()
    {
        GameObject NetObj = GameObject.Find("NetObject");
        Net pNet = NetObj.GetComponent<Net>();
        // The flag is set before close(true) raises CloseEvent, so close handlers can tell this
        // close was requested by the client.
        IsSelfCloseLink = true;
        HKGame.Runtime.Network.TCPSocket.Inst.close(true);
        SetNetAddress(pNet);
        pNet.ReLink();
    }
}
