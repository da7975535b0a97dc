/*
 * Static helpers that decode values from a received byte buffer at a caller-supplied cursor. Each
 * reader takes the cursor by ref and advances it past what it consumed, so consecutive calls walk
 * through a packet field by field. Numbers use BitConverter in the machine's byte order. Floats
 * and doubles travel as Int32 hundredths, and strings carry an Int16 byte-length prefix, matching
 * BaseServer's writers.
 */
using System;
using System.Text;

namespace Message
{
    class BaseHandle
    {
        #region Read's Pkt
        static public Byte Read_Byte(byte[] buffer, ref int pos)
        {
            byte byte_value = buffer[pos];
            pos += sizeof(Byte);
            return byte_value;
        }
		
		/// <summary>
		/// Any nonzero byte reads as true, so 1 and 255 both give true. The cursor still moves by
		/// one byte either way.
		/// </summary>
		static public bool Read_Boolean(byte[] buffer, ref int pos)
		{
			byte byte_value = buffer[pos];
            pos += sizeof(Byte);
			if (byte_value > 0)
			{
				 return true;
			}
			return false;
		}

        static public Int16 Read_Int16(byte[] buffer, ref int pos)
        {
            Int16 int16_value = BitConverter.ToInt16(buffer, pos);
            pos += sizeof(Int16);
            return int16_value;
        }

        static public Int32 Read_Int32(byte[] buffer, ref int pos)
        {
            Int32 int32_value = BitConverter.ToInt32(buffer, pos);
            pos += sizeof(Int32);
            return int32_value;
        }

        static public Int64 Read_Int64(byte[] buffer, ref int pos)
        {
            Int64 int64_value = BitConverter.ToInt64(buffer, pos);
            pos += sizeof(Int64);
            return int64_value;
        }

        /// <summary>
        /// Decodes a fixed-point value sent as an Int32 count of hundredths. For example, 1234 is
        /// read as 12.34f, and -5 is read as -0.05f. Only two decimal places survive the round
        /// trip.
        /// </summary>
        static public float Read_Single(byte[] buffer, ref int pos)
        {
            Int32 Int32_value = Read_Int32(buffer, ref pos);
            float Float_Value = (float)Int32_value;
            Float_Value = Float_Value / 100;

            return Float_Value;
        }

        /// <summary>
        /// Uses the same hundredths encoding as Read_Single, but divides in double precision.
        /// </summary>
        static public double Read_Double(byte[] buffer, ref int pos)
        {
            Int32 Int32_value = Read_Int32(buffer, ref pos);
            double Float_Value = (double)Int32_value;
            Float_Value = Float_Value / 100.0;

            return Float_Value;
        }

        static public String Read_String(byte[] buffer, ref int pos)
        {
            //成功读取完毕的标准 是以一个字符串长度定的
            //先把字符串的长度读取
            //再把字符串内容读取
            System.Int16 ilen = Read_Int16(buffer, ref pos);
            // The Int16 prefix counts UTF-8 bytes, not characters. A two-character CJK string
            // therefore has a prefix of 6, and the cursor moves 2 + 6 bytes in total.
            String strValue = Encoding.UTF8.GetString(buffer, pos, ilen);
            pos += ilen;
            return strValue;
        }

        #endregion
    }
}
