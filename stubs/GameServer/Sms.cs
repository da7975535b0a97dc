// The SMS code service (Net.SendAskPhoneText / Net.SendRPhoneText in src/Message/Net.cs).
// The stand-in is also the phone: each code it "sends" is printed as
//   [SMS] 13800000000 -> 123456
// and can be read back with GET /sms/last?mobile=... (for tests and the console player only).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GameServer
{
    static class Sms
    {
        class Code { public string Value, Type; public DateTime Sent; public DateTime Passed; }

        static readonly Dictionary<string, Code> codes = new Dictionary<string, Code>();
        static readonly Random rnd = new Random();
        static readonly Regex mobile = new Regex(@"^1[3-9]\d{9}$");

        public static void Register()
        {
            // ?mobile=..&type=register|changepassword -> "true", or a text the client shows as a tip
            Http.Route("/sms/sendIdentify", req =>
            {
                string m = req.Arg("mobile").Trim(), type = req.Arg("type");
                if (!mobile.IsMatch(m)) { return HttpResponse.Text("手机号码格式不正确"); }
                if (type != "register" && type != "changepassword") { return HttpResponse.Text("验证类型不正确"); }
                bool taken = State.ByName(m) != null;
                if (type == "register" && taken) { return HttpResponse.Text("该手机号已注册"); }
                if (type == "changepassword" && !taken) { return HttpResponse.Text("该手机号未注册"); }
                Code c = new Code { Value = rnd.Next(0, 1000000).ToString("D6"), Type = type, Sent = DateTime.Now };
                codes[m] = c;
                Console.WriteLine("[SMS] " + m + " -> " + c.Value);
                return HttpResponse.Text("true");
            });

            // ?mobile=..&identify=.. -> "true" when it is the number's last code, still valid
            Http.Route("/sms/checkIdentify", req =>
            {
                Code c = Valid(req.Arg("mobile").Trim());
                bool ok = c != null && c.Value == req.Arg("identify").Trim();
                if (ok) { c.Passed = DateTime.Now; }
                return HttpResponse.Text(ok ? "true" : "false");
            });

            Http.Route("/sms/last", req =>
            {
                Code c = Valid(req.Arg("mobile").Trim());
                return c == null ? HttpResponse.Text("", 404) : HttpResponse.Text(c.Value);
            });
        }

        static Code Valid(string m)
        {
            Code c;
            if (!codes.TryGetValue(m, out c)) { return null; }
            return DateTime.Now - c.Sent <= TimeSpan.FromMinutes(State.Config.SmsCodeMinutes) ? c : null;
        }

        // true (once) if the number passed a check of a code of that type within the valid time
        public static bool TakePassed(string m, string type)
        {
            Code c = string.IsNullOrEmpty(m) ? null : Valid(m);
            if (c == null || c.Type != type || c.Passed == default(DateTime)) { return false; }
            codes.Remove(m);
            return true;
        }
    }
}
