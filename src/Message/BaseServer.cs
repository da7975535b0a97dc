/*
 * Serializes values into one shared static MemoryStream, as the mirror image of BaseHandle's
 * readers. Each call appends at the stream's current position, so the order of Write_ calls
 * defines the packet layout. Floats and doubles become Int32 hundredths, and strings get an Int16
 * UTF-8 byte-length prefix.
 */
using System;
using System.Text;
using System.IO;


namespace Message
{
    class BaseServer
    {
        /// <summary>
        /// Shared by every writer and every caller. Bytes from separate messages accumulate here
        /// until someone else reads or resets the stream.
        /// </summary>
        public static MemoryStream gStream = new MemoryStream(4096);

        #region Write's Pkt

        static public void Write_Byte(Byte value)
        {
            gStream.WriteByte(value);
        }

        static public void Write_Boolean(bool value)
        {
            if (value)
            {
                Write_Byte(1);
            }
            else
            {
                Write_Byte(0);
            }
        }


        static public void Write_Int16(Int16 value)
        {
            Byte[] Data = BitConverter.GetBytes(value);
            gStream.Write(Data, 0, Data.Length);//全部按照byte计算
        }

        static public void Write_Int32(Int32 value)
        {
            Byte[] Data = BitConverter.GetBytes(value);
            gStream.Write(Data, 0, Data.Length);
        }

        static public void Write_Int64(Int64 value)
        {
            Byte[] Data = BitConverter.GetBytes(value);
            gStream.Write(Data, 0, Data.Length);
        }

        static public void Write_Single(float value)
        {
            // Scales to hundredths before rounding. Math.Round uses round-half-to-even by default,
            // so 0.125f becomes 12.5 and is written as 12.
            value = value * 100;
            Int32 value_Int32 = (Int32)Math.Round(value);
            Write_Int32(value_Int32);
        }

        static public void Write_Double(double value)
        {
            double value_d = value * 100;
            Int32 value_Int32 = (Int32)Math.Round(value_d);
            Write_Int32(value_Int32);
        }

        static public void Write_String(String value)//字符串
        {
            Byte[] tempBytes = Encoding.UTF8.GetBytes(value);
            // The prefix is the UTF-8 byte count. On a little-endian machine, "ab" is written as
            // 02 00 61 62.
            Write_Int16((Int16)tempBytes.Length);// 先写入长度

            gStream.Write(tempBytes, 0, tempBytes.Length);
        }
        #endregion
    }

}
