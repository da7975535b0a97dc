/*
 * Probes a server over UDP and shows its reply as a tip. Update sends up to MaxTime requests, one
 * every MaxSetTime seconds. Each OnSend opens a new UdpClient, sends the ASCII text in Code to a
 * fixed endpoint and starts an asynchronous receive. The receive callback stores the reply in
 * Retrun. Update then shows it once through TipsModel, as soon as the client reports that the
 * server state has been checked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
public class UDPclients : MonoBehaviour
{
    public  string IP = string.Empty;
    public  int Port = 5858;  
    public Socket _socket;                //客户端Socket
    public bool Opened;
    public int Time_ = 0;
    public float SetTime;
        public string Retrun = string.Empty;


        public const string Code = "tstMsg";  
        public int MaxTime = 3;
        public float MaxSetTime = 1;
        private UdpClient udpServer;          //udp服务器Socket
        private IPEndPoint TmpEP;
        private int m_port = 8885;

        void Start()
       {
           Opened = false;
        }

        void OnSend()
        {
                // Clearing the reply first means only an answer to this send, or a later one, can
                // trigger the tip.
                Retrun = string.Empty;
            IP = "203.0.113.10";
            Port = 5858;
          // The local port is increased before it is used, so the sends bind 8886, 8887 and 8888
          // in turn.
          udpServer = new UdpClient(m_port +=1);//创建UDP服务器
            TmpEP = new IPEndPoint(IPAddress.Parse(IP), Port);//创建终结点
           udpServer.Client.Blocking = false;
           // The callback runs when a datagram arrives and does not run on Unity's main thread; it
           // only sets Retrun, which Update reads.
           udpServer.BeginReceive(RecvData, null);

            byte[] byteTosend = System.Text.Encoding.ASCII.GetBytes(Code);
            for (int i = 0; i < byteTosend.Length; i++)
            {
                Debug.Log(byteTosend[i]);
            }
            udpServer.Send(byteTosend, byteTosend.Length, TmpEP);
            //发送信息(发送给TmpEP方法)
            Time_ += 1;
        }
       
    private void RecvData(IAsyncResult ar)
    {
      IPEndPoint ep = new IPEndPoint(IPAddress.Parse("0.0.0.0"),0);

      byte[] bData = udpServer.EndReceive(ar, ref ep);

         // The reply bytes are decoded as UTF-16 (Encoding.Unicode), even though the request was
         // sent as ASCII.
         Retrun = System.Text.Encoding.Unicode.GetString(bData);
    }

    IEnumerator RecvData()
    {
        //同样是创建终结点
        IPEndPoint NewTmpEP = new IPEndPoint(IPAddress.Parse("0.0.0.0"), 0);
        //收到信息没有
        yield return udpServer.Receive(ref NewTmpEP);
        int buffSizeCurrent = udpServer.Client.Available;
        //收取数据
        byte[] data = udpServer.Receive(ref TmpEP);
        //返回数据
        Debug.Log(data.Length);
    }


        void Update()
    {
        float time_ = Time.realtimeSinceStartup;
        // With the default values, the first send happens once a second has passed, and Time_
        // stops further sends after three.
        if (Time.realtimeSinceStartup - SetTime > MaxSetTime&& Time_ < MaxTime)
        {
            SetTime = Time.realtimeSinceStartup;
            OnSend();
        }
        if (Time.realtimeSinceStartup - SetTime > MaxSetTime)
        {
               SetTime = Time.realtimeSinceStartup;
        }
        
        // Opened is set once the reply is shown, so the tip appears at most once.
        if (Retrun != string.Empty && Opened == false )
        {
           if(Message.Client.Instance().CheckSeverState == true)
            {
                    Opened = true;
                TipsModel.Inst.BoxAdd(Retrun);
                GameObject LoginObj = GameObject.Find("LogIn");
                if (LoginObj != null)
                {
                    
                }

            }
        }
    }
}
