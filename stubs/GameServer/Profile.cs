// Profile: nickname, sex and avatar changes (SeverSend.ChangeAccount, CP 2307 -> SP_CHG_ACCOUNT),
// and the avatar picture service: ImageUpLode posts the picture (multipart, field "file") to
// /servlet/UploadFile and takes the answer's first line, a path, as the picture's address on
// http://upload.example; the pictures are served back from there (/avatar/...), for the player
// and for anyone whose client shows that avatar (friends, rankings).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using HKGame.Runtime.Network;

namespace GameServer
{
    static class Profile
    {
        public const ushort CP_CHG_ACCOUNT = 2307;
        public const ushort SP_CHG_ACCOUNT = 0x902;

        static readonly Dictionary<string, byte[]> pictures = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public static void Register()
        {
            Server.On(CP_CHG_ACCOUNT, OnChange);
            Http.Route("/servlet/UploadFile", Upload);
            Http.Route("/avatar/*", req =>
            {
                byte[] b;
                return pictures.TryGetValue(req.Path, out b) ? HttpResponse.Bytes(b, "image/png") : HttpResponse.Text("not found", 404);
            });
        }

        // id, account, nickname, sex, avatar (1 + name, or 1 + picture address), phone
        static void OnChange(Session s, Packet p)
        {
            int id = p.rInt32();
            p.rStr();
            string nick = p.rStr().Trim();
            byte sex = p.rUInt8();
            byte[] avatar = p.rBytes();
            p.rStr();
            Account a = s.Account;
            int err = a == null || a.Id != id ? Err.USER_NEXIST
                : nick.Length == 0 || State.Accounts.Exists(x => x != a && x.Nick == nick) ? Err.NICK_EXIST
                : Err.OK;
            if (err == Err.OK)
            {
                a.Nick = nick;
                a.Sex = sex;
                if (avatar.Length > 1)
                {
                    a.AvatarRaw = avatar;
                    a.Avatar = Encoding.UTF8.GetString(avatar, 1, avatar.Length - 1);
                }
            }
            Console.WriteLine("[PROFILE] " + (a != null ? a.Name : "id " + id) + " -> " + nick + ", sex " + sex + ", avatar "
                + (avatar.Length > 1 ? Encoding.UTF8.GetString(avatar, 1, avatar.Length - 1) : "") + ": " + (err == 0 ? "ok" : "error 0x" + err.ToString("x")));
            Packet r = Packet.create(SP_CHG_ACCOUNT);
            r.w(err);
            s.Send(r);
        }

        // multipart/form-data with one file; answers "/avatar/<n>_<file name>"
        static HttpResponse Upload(HttpRequest req)
        {
            string type;
            req.Headers.TryGetValue("Content-Type", out type);
            Match m = Regex.Match(type ?? "", "boundary=\"?([^\";]+)\"?");
            if (!m.Success) { return HttpResponse.Text("no file", 400); }
            byte[] body = req.Body;
            byte[] start = Encoding.ASCII.GetBytes("--" + m.Groups[1].Value);
            byte[] end = Encoding.ASCII.GetBytes("\r\n--" + m.Groups[1].Value);
            int head = Find(body, start, 0);
            int data = head < 0 ? -1 : Find(body, Encoding.ASCII.GetBytes("\r\n\r\n"), head);
            int stop = data < 0 ? -1 : Find(body, end, data + 4);
            if (stop < 0) { return HttpResponse.Text("no file", 400); }
            string part = Encoding.UTF8.GetString(body, head, data - head);
            Match f = Regex.Match(part, "filename=\"([^\"]*)\"");
            string name = Regex.Replace(f.Success ? f.Groups[1].Value : "", "[^A-Za-z0-9._-]", "");
            string path = "/avatar/" + (pictures.Count + 1) + "_" + (name.Length > 0 ? name : "picture.png");
            byte[] file = new byte[stop - data - 4];
            Buffer.BlockCopy(body, data + 4, file, 0, file.Length);
            pictures[path] = file;
            Console.WriteLine("[UPLOAD] " + req.Arg("uploaddir") + ": " + file.Length + " bytes -> " + path);
            return HttpResponse.Text(path);
        }

        static int Find(byte[] b, byte[] what, int from)
        {
            for (int i = Math.Max(0, from); i <= b.Length - what.Length; i++)
            {
                int j = 0;
                while (j < what.Length && b[i + j] == what[j]) { j++; }
                if (j == what.Length) { return i; }
            }
            return -1;
        }
    }
}
