/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the 16-byte digest as 32 lowercase hex
 * characters, two per byte.
 */
using System.Security.Cryptography;
using System.Text;

// 密码 MD5, 小写十六进制
public class MD5Mod
{
    public static string ChangeToMD5(string Str)
    {
        byte[] Hash = MD5.HashData(Encoding.UTF8.GetBytes(Str));
        StringBuilder Sb = new StringBuilder();
        for (int i = 0; i < Hash.Length; i++)
        {
            Sb.Append(Hash[i].ToString("x2"));
        }
        return Sb.ToString();
    }
}
