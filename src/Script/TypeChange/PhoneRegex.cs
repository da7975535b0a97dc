using System.Text.RegularExpressions;

namespace CommonSupport
{
    public class PhoneRegex
    {
        // 大陆手机号: 1 开头, 第二位 3-9, 共 11 位
        public static bool IsMobilePhone(string Str)
        {
            // A null string gives false before Regex.IsMatch is reached.
            return Str != null && Regex.IsMatch(Str, "^1[3-9][0-9]{9}$");
        }
    }
}
