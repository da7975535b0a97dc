/*
 * Builds and parses framed messages whose 4-byte header holds a ushort total length and a ushort
 * opcode, followed by the payload. Outgoing packets come from create(opcode), get fields appended
 * with the w overloads, and are framed by toBytes, which writes the header into a copy. Incoming
 * frames are sized with readLength, copied in by create(data, offset, count), then read in order
 * by the r methods, which advance a cursor. Instances are pooled in a shared, locked stack:
 * recycle returns one, and create resets its length and cursor but keeps its buffer.
 */
using System;
using System.Collections.Generic;

namespace HKGame.Runtime.Network
{
    // 封包: 包头 4 字节 = ushort 整包长度(含包头) + ushort 操作码, 之后是数据, 全部小端
    public class Packet
    {
        public const int HeadSize = 4;
        public const int MaxSize = 65535;

        /// <summary>
        /// Shared by all instances and touched only under lock; recycle caps it at 64 spare
        /// packets.
        /// </summary>
        private static Stack<Packet> Pool = new Stack<Packet>();

        public ushort OPCode;

        private byte[] mBuff = new byte[256];
        /// <summary>
        /// mLen marks the end of written data and mPos is the read cursor; both start past the
        /// header, whose four bytes are left for toBytes to fill.
        /// </summary>
        private int mLen = HeadSize;
        private int mPos = HeadSize;

        public static Packet create(ushort opcode)
        {
            Packet pkt = null;
            lock (Pool)
            {
                if (Pool.Count > 0) { pkt = Pool.Pop(); }
            }
            if (pkt == null) { pkt = new Packet(); }
            pkt.OPCode = opcode;
            pkt.mLen = HeadSize;
            pkt.mPos = HeadSize;
            return pkt;
        }

        // 从收到的整包创建 (data 从包头开始)
        public static Packet create(byte[] data, int offset, int count)
        {
            // The opcode comes from header bytes 2 and 3; the length in bytes 0 and 1 is not read
            // here, and count sets mLen instead.
            Packet pkt = create(BitConverter.ToUInt16(data, offset + 2));
            pkt.Reserve(count);
            Buffer.BlockCopy(data, offset, pkt.mBuff, 0, count);
            pkt.mLen = count;
            return pkt;
        }

        // 读出包头里的整包长度, 不足包头时返回 0
        public static int readLength(byte[] data, int offset, int count)
        {
            return count < HeadSize ? 0 : BitConverter.ToUInt16(data, offset);
        }

        public void recycle()
        {
            lock (Pool)
            {
                // With 64 packets already pooled, this instance is not kept and is left to the
                // garbage collector.
                if (Pool.Count < 64) { Pool.Push(this); }
            }
        }

        public int Length { get { return mLen; } }

        // 剩余未读字节数
        public int Remain { get { return mLen - mPos; } }

        public byte[] toBytes()
        {
            byte[] data = new byte[mLen];
            Buffer.BlockCopy(mBuff, 0, data, 0, mLen);
            // The header goes into the copy, so mBuff's first four bytes stay unused; a 10-byte
            // payload gives a length field of 14.
            Array.Copy(BitConverter.GetBytes((ushort)mLen), 0, data, 0, 2);
            Array.Copy(BitConverter.GetBytes(OPCode), 0, data, 2, 2);
            return data;
        }

        private void Reserve(int size)
        {
            if (size > MaxSize) { throw new InvalidOperationException("packet too long"); }
            // The 65535 cap is the largest value the ushort length field holds. Growth at least
            // doubles: a 256-byte buffer asked for 300 bytes becomes 512, and asked for 600
            // becomes 600.
            if (size > mBuff.Length) { Array.Resize(ref mBuff, Math.Max(size, mBuff.Length * 2)); }
        }

        private void Put(byte[] data)
        {
            Reserve(mLen + data.Length);
            Buffer.BlockCopy(data, 0, mBuff, mLen, data.Length);
            mLen += data.Length;
        }

        #region 写
        public void w(byte value) { Reserve(mLen + 1); mBuff[mLen++] = value; }
        public void w(sbyte value) { w((byte)value); }
        public void w(bool value) { w((byte)(value ? 1 : 0)); }
        public void w(short value) { Put(BitConverter.GetBytes(value)); }
        public void w(ushort value) { Put(BitConverter.GetBytes(value)); }
        public void w(int value) { Put(BitConverter.GetBytes(value)); }
        public void w(uint value) { Put(BitConverter.GetBytes(value)); }
        public void w(long value) { Put(BitConverter.GetBytes(value)); }
        public void w(byte[] value) { Put(value); }
        #endregion

        #region 读
        private void Need(int size)
        {
            if (mPos + size > mLen) { throw new IndexOutOfRangeException("packet " + OPCode + " read past end"); }
        }
        public byte rUInt8() { Need(1); return mBuff[mPos++]; }
        public sbyte rInt8() { return (sbyte)rUInt8(); }
        public short rInt16() { Need(2); short v = BitConverter.ToInt16(mBuff, mPos); mPos += 2; return v; }
        public ushort rUInt16() { Need(2); ushort v = BitConverter.ToUInt16(mBuff, mPos); mPos += 2; return v; }
        public int rInt32() { Need(4); int v = BitConverter.ToInt32(mBuff, mPos); mPos += 4; return v; }
        public uint rUInt32() { Need(4); uint v = BitConverter.ToUInt32(mBuff, mPos); mPos += 4; return v; }
        public long rInt64() { Need(8); long v = BitConverter.ToInt64(mBuff, mPos); mPos += 8; return v; }
        #endregion
    }
}
