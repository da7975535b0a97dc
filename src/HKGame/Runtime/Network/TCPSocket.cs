/*
 * Client TCP connection that receives on a background thread. connect starts a thread that
 * connects, raises ConnectEvent, then reads into a buffer, cuts it into packets with
 * Packet.readLength and queues them, and the main thread takes them out with getUnProcessPkt; send
 * writes on the caller's thread. Each receive thread checks that its TcpClient is still mClient,
 * so after close or a reconnect an old thread ends without touching the new connection. All events
 * from the receive path are raised on that background thread.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace HKGame.Runtime.Network
{
    // TCP 连接: 后台线程收包, 主线程用 getUnProcessPkt 逐个取出
    public class TCPSocket
    {
        public enum SocketState
        {
            Closed,
            Connecting,
            Connected,
        }

        public delegate void ConnectedEventHandler(object sender, bool success);
        public delegate void ErrorEventHandler(object sender, string msg);
        public delegate void CloseEventHandler(object sender);
        public delegate void SendAfterEventHandler(object sender, int len);
        public delegate void BeforeSendEventHandler(object sender, ref byte[] buff, ref int offset, ref int count);
        public delegate void RecvEventHandler(object sender, ref byte[] buff);
        public delegate void WholeRecvEventHandler(object sender, ref byte[] buff);

        public event ConnectedEventHandler ConnectEvent;
        public event ErrorEventHandler ErrorEvent;
        public event CloseEventHandler CloseEvent;
        public event SendAfterEventHandler SendAfterEvent;
        public event BeforeSendEventHandler BeforeSendEvent;
        public event RecvEventHandler RecvEvent;
        public event WholeRecvEventHandler WholeRecvEvent;

        private static TCPSocket Self;

        public static TCPSocket Inst
        {
            get
            {
                if (Self == null) { Self = new TCPSocket(); }
                return Self;
            }
        }

        private TcpClient mClient;
        private NetworkStream mStream;
        private Queue<Packet> mRecvQueue = new Queue<Packet>();
        /// <summary>
        /// volatile so the state written by the receive thread is seen by other threads.
        /// </summary>
        private volatile SocketState mState = SocketState.Closed;

        public SocketState State { get { return mState; } }

        public bool CSocketState()
        {
            return mState == SocketState.Connected;
        }

        // 已有连接时先静默关闭再重连
        public void connect(string ip, int port)
        {
            // Closing with false replaces an old connection without raising CloseEvent for it.
            close(false);
            mState = SocketState.Connecting;
            TcpClient client = new TcpClient();
            mClient = client;
            new Thread(() => Run(client, ip, port)) { IsBackground = true }.Start();
        }

        private void Run(TcpClient client, string ip, int port)
        {
            try
            {
                client.Connect(ip, port);
                mStream = client.GetStream();
                mState = SocketState.Connected;
            }
            catch (Exception e)
            {
                // A failure on a connection that has already been replaced is ignored.
                if (client != mClient) { return; }
                mState = SocketState.Closed;
                if (ConnectEvent != null) { ConnectEvent(this, false); }
                if (ErrorEvent != null) { ErrorEvent(this, e.Message); }
                return;
            }
            if (ConnectEvent != null) { ConnectEvent(this, true); }

            // Twice the maximum packet size leaves room for a partial packet kept from the last
            // read plus the next read.
            byte[] buff = new byte[Packet.MaxSize * 2];
            int len = 0;
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    // Reads into the free space after the bytes kept; 0 means the peer closed the
                    // connection.
                    int n = stream.Read(buff, len, buff.Length - len);
                    if (n <= 0) { break; }
                    if (RecvEvent != null)
                    {
                        // RecvEvent gets a copy of this read's raw bytes before framing.
                        byte[] part = new byte[n];
                        Buffer.BlockCopy(buff, len, part, 0, n);
                        RecvEvent(this, ref part);
                    }
                    len += n;
                    int pos = 0;
                    int size;
                    // Takes packets while the header gives a size of at least HeadSize and that
                    // many bytes are buffered; with 30 bytes and a first packet of 20, one packet
                    // is taken and the 10 left wait for more data.
                    while ((size = Packet.readLength(buff, pos, len - pos)) >= Packet.HeadSize && size <= len - pos)
                    {
                        if (WholeRecvEvent != null)
                        {
                            byte[] whole = new byte[size];
                            Buffer.BlockCopy(buff, pos, whole, 0, size);
                            WholeRecvEvent(this, ref whole);
                        }
                        Packet pkt = Packet.create(buff, pos, size);
                        lock (mRecvQueue) { mRecvQueue.Enqueue(pkt); }
                        pos += size;
                    }
                    // Moves the leftover bytes to the front: pos 20 and len 30 leave 10 bytes at
                    // the start and len 10.
                    Buffer.BlockCopy(buff, pos, buff, 0, len - pos);
                    len -= pos;
                }
            }
            catch (Exception e)
            {
                if (client == mClient && ErrorEvent != null) { ErrorEvent(this, e.Message); }
            }
            // Only the current connection shuts down and raises CloseEvent.
            if (client != mClient) { return; }
            Shut();
            if (CloseEvent != null) { CloseEvent(this); }
        }

        public Packet getUnProcessPkt()
        {
            lock (mRecvQueue)
            {
                // Returns null when the queue is empty; the lock is needed because the receive
                // thread enqueues.
                return mRecvQueue.Count > 0 ? mRecvQueue.Dequeue() : null;
            }
        }

        public void send(Packet pkt)
        {
            byte[] data = pkt.toBytes();
            // The packet is recycled right after serializing, before the connection check, so the
            // caller must not use it after send.
            pkt.recycle();
            int offset = 0;
            int count = data.Length;
            // Handlers may replace the buffer, offset and count that get written.
            if (BeforeSendEvent != null) { BeforeSendEvent(this, ref data, ref offset, ref count); }
            // When not connected the data is dropped with no event.
            if (mState != SocketState.Connected) { return; }
            try
            {
                lock (this) { mStream.Write(data, offset, count); }
                if (SendAfterEvent != null) { SendAfterEvent(this, count); }
            }
            catch (Exception e)
            {
                if (ErrorEvent != null) { ErrorEvent(this, e.Message); }
            }
        }

        private void Shut()
        {
            mState = SocketState.Closed;
            // Clearing mClient makes the receive thread see that its client is no longer current;
            // the queue is emptied so packets from the closed connection are not handled.
            TcpClient client = mClient;
            mClient = null;
            mStream = null;
            if (client != null) { client.Close(); }
            lock (mRecvQueue) { mRecvQueue.Clear(); }
        }

        // 主动关闭: bNotify 为 true 时通知关闭事件
        public void close(bool bNotify)
        {
            // Does nothing when there is no client.
            if (mClient == null) { return; }
            Shut();
            if (bNotify && CloseEvent != null) { CloseEvent(this); }
        }

        public void disconnect()
        {
            close(true);
        }
    }
}
