// Feedback (FeedbackView -> Net.PostFeedBack in src/Message/Net.cs):
//   GET /suggestion/insertSuggestion?uid=<id>&content=<UTF-8 bytes as decimals, each followed by ",">
// answers "true" when the text is kept, "false" when it is refused (no text, an unknown player, or
// longer than MaxLength characters); the client shows 反馈已成功提交 / 反馈提交失败 for them.
// GET /suggestion/list?uid=<id> gives what was kept for the player, one a line (tests only).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    static class Feedback
    {
        public const int MaxLength = 200;

        static readonly List<KeyValuePair<int, string>> kept = new List<KeyValuePair<int, string>>();

        public static void Register()
        {
            Http.Route("/suggestion/insertSuggestion", req =>
            {
                int uid;
                string text = Decode(req.Arg("content"));
                bool ok = int.TryParse(req.Arg("uid"), out uid) && State.ById(uid) != null
                    && !string.IsNullOrWhiteSpace(text) && text.Length <= MaxLength;
                Console.WriteLine("[FEEDBACK] uid " + req.Arg("uid") + " (" + (text ?? "?").Length + " characters): " + (ok ? "kept: " + text : "refused"));
                if (ok) { kept.Add(new KeyValuePair<int, string>(uid, text)); }
                return HttpResponse.Text(ok ? "true" : "false");
            });
            Http.Route("/suggestion/list", req =>
            {
                StringBuilder sb = new StringBuilder();
                foreach (var k in kept) { if (k.Key.ToString() == req.Arg("uid")) { sb.Append(k.Value).Append('\n'); } }
                return HttpResponse.Text(sb.ToString());
            });
        }

        // "230,136,145," -> the UTF-8 text; null when it is not such a list
        static string Decode(string content)
        {
            List<byte> bytes = new List<byte>();
            foreach (string part in content.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                byte b;
                if (!byte.TryParse(part.Trim(), out b)) { return null; }
                bytes.Add(b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
