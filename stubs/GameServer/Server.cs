// TCP side of the stand-in: one session per connection (a thread each), the opcode -> handler
// table, sending to one session or to all. Every handler runs under Server.Lock, so the areas
// can share the in-memory state without locks of their own.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using HKGame.Runtime.Network;

namespace GameServer
{
    class Session
    {
        public int Id;
        public Account Account;          // logged-in account, or null
        public int LastHeartBeat = -1;
        public DateTime LastSeen = DateTime.Now;   // when it last sent anything (Tables: a silent player's link is closed)

        TcpClient tcp;
        NetworkStream stream;
        readonly object sendLock = new object();

        public Session(int id, TcpClient client) { Id = id; tcp = client; tcp.SendTimeout = 5000; stream = client.GetStream(); }

        public string Tag { get { return "[TCP " + Id + (Account != null ? " " + Account.Name : "") + "]"; } }

        // sends and recycles the packet
        public void Send(Packet p)
        {
            byte[] data = p.toBytes();
            ushort op = p.OPCode;
            p.recycle();
            SendBytes(op, data);
        }

        public void SendBytes(ushort op, byte[] data)
        {
            Console.WriteLine(Tag + " -> " + op + " " + Names.Sent(op) + " (" + data.Length + " bytes)");
            try { lock (sendLock) { stream.Write(data, 0, data.Length); } }
            catch (Exception e) { Console.WriteLine(Tag + " send failed: " + e.Message); Close(); }
        }

        public void Close() { try { tcp.Close(); } catch { } }

        internal void Run()
        {
            byte[] head = new byte[Packet.HeadSize];
            try
            {
                while (true)
                {
                    if (!ReadExact(head, 0, head.Length)) { break; }
                    int len = Packet.readLength(head, 0, head.Length);
                    if (len < Packet.HeadSize) { Console.WriteLine(Tag + " bad packet length " + len); break; }
                    byte[] buf = new byte[len];
                    Buffer.BlockCopy(head, 0, buf, 0, head.Length);
                    if (!ReadExact(buf, head.Length, len - head.Length)) { break; }
                    Server.Dispatch(this, Packet.create(buf, 0, len));
                }
            }
            catch (Exception e) { Console.WriteLine(Tag + " receive: " + e.Message); }
            Server.Closed(this);
        }

        bool ReadExact(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n;
                try { n = stream.Read(buf, offset, count); } catch { return false; }
                if (n <= 0) { return false; }
                offset += n; count -= n;
            }
            return true;
        }
    }

    static class Server
    {
        public static readonly object Lock = new object();
        public static readonly List<Session> Sessions = new List<Session>();
        public static event Action<Session> SessionClosed;   // areas clean up here (logout, leave table, ...)

        static readonly Dictionary<ushort, Action<Session, Packet>> handlers = new Dictionary<ushort, Action<Session, Packet>>();
        static int nextId = 1;

        public static void On(ushort opcode, Action<Session, Packet> handler) { handlers[opcode] = handler; }

        public static void SendAll(Packet p)
        {
            byte[] data = p.toBytes();
            ushort op = p.OPCode;
            p.recycle();
            lock (Lock) { foreach (Session s in Sessions.ToArray()) { s.SendBytes(op, data); } }
        }

        public static Session Find(Predicate<Session> match)
        {
            lock (Lock) { return Sessions.Find(match); }
        }

        public static void Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    Session s;
                    lock (Lock) { s = new Session(nextId++, client); Sessions.Add(s); }
                    Console.WriteLine(s.Tag + " connected from " + client.Client.RemoteEndPoint);
                    new Thread(s.Run) { IsBackground = true }.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        internal static void Dispatch(Session s, Packet p)
        {
            ushort op = p.OPCode;
            s.LastSeen = DateTime.Now;
            lock (Lock)
            {
                Action<Session, Packet> h;
                bool known = handlers.TryGetValue(op, out h);
                Console.WriteLine(s.Tag + " <- " + op + " " + Names.Received(op) + " (" + p.Length + " bytes)" + (known ? "" : " unhandled"));
                if (known)
                {
                    try { h(s, p); }
                    catch (Exception e) { Console.WriteLine(s.Tag + " handler " + op + " failed: " + e.Message); }
                }
            }
            p.recycle();
        }

        internal static void Closed(Session s)
        {
            lock (Lock)
            {
                Sessions.Remove(s);
                Console.WriteLine(s.Tag + " closed");
                if (SessionClosed != null) { SessionClosed(s); }
            }
            s.Close();
        }
    }

    // Opcode names for the log: every `const ushort CP_...` (client -> server) and `SP_...`
    // (server -> client) declared in the areas' classes.
    static class Names
    {
        static Dictionary<ushort, string> cp, sp;

        public static string Received(ushort op) { Init(); string n; return cp.TryGetValue(op, out n) ? n : "?"; }
        public static string Sent(ushort op) { Init(); string n; return sp.TryGetValue(op, out n) ? n : "?"; }

        static void Init()
        {
            if (cp != null) { return; }
            Dictionary<ushort, string> c = new Dictionary<ushort, string>(), s = new Dictionary<ushort, string>();
            foreach (Type t in typeof(Names).Assembly.GetTypes())
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                {
                    if (!f.IsLiteral || f.FieldType != typeof(ushort)) { continue; }
                    ushort v = (ushort)f.GetRawConstantValue();
                    Dictionary<ushort, string> d = f.Name.StartsWith("CP_") ? c : f.Name.StartsWith("SP_") ? s : null;
                    if (d == null) { continue; }
                    d[v] = d.ContainsKey(v) ? d[v] + "/" + f.Name : f.Name;
                }
            }
            sp = s; cp = c;
        }
    }
}
