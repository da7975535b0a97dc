// The client's composite fields on top of Packet: a byte string is an int length followed by
// the bytes (SeverSend writes chars as (byte) or UTF-8; ClientHandle decodes them as UTF-8).
using System;
using System.Text;
using HKGame.Runtime.Network;

namespace GameServer
{
    static class Wire
    {
        public static byte[] rBytes(this Packet p)
        {
            int n = p.rInt32();
            if (n < 0 || n > p.Remain) { throw new FormatException("bad byte string length " + n); }
            byte[] b = new byte[n];
            for (int i = 0; i < n; i++) { b[i] = p.rUInt8(); }
            return b;
        }

        public static string rStr(this Packet p) { return Encoding.UTF8.GetString(p.rBytes()); }

        public static void wBytes(this Packet p, byte[] b)
        {
            b = b ?? new byte[0];
            p.w(b.Length);
            p.w(b);
        }

        public static void wStr(this Packet p, string s) { p.wBytes(Encoding.UTF8.GetBytes(s ?? "")); }
    }
}
