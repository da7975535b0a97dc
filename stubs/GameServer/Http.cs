// HTTP side of the stand-in: a small HTTP/1.1 server on a TcpListener (HttpListener does not
// take proxy-style absolute request targets). It answers both `GET /path?q HTTP/1.1` and, as
// the client's HTTP_PROXY, `GET http://any.host/path?q HTTP/1.1`: routing is by path only.
// One request per connection (Connection: close). Routes are registered by the areas:
//   now:   /tst/DownlaodList.txt, /tst/res/*, resource paths (Downloads.cs; the emoticon config and
//          its frames are resources of the list); /sms/* (Sms.cs); /notice/* (Notices.cs)
//   later: /suggestion/insertSuggestion (feedback), /servlet/UploadFile (avatar upload),
//          shop pictures, order record.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    class HttpRequest
    {
        public string Method, Target, Path, Query;
        public Dictionary<string, string> Args = new Dictionary<string, string>();      // query, and a url-encoded form body
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public string Arg(string name) { string v; return Args.TryGetValue(name, out v) ? v : ""; }
    }

    class HttpResponse
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        public static HttpResponse Text(string s, int status = 200) { return new HttpResponse { Status = status, Body = Encoding.UTF8.GetBytes(s) }; }
        public static HttpResponse Bytes(byte[] b, string type = "application/octet-stream") { return new HttpResponse { Body = b, ContentType = type }; }
    }

    static class Http
    {
        static readonly Dictionary<string, Func<HttpRequest, HttpResponse>> routes = new Dictionary<string, Func<HttpRequest, HttpResponse>>(StringComparer.OrdinalIgnoreCase);

        // path: exact, or a prefix ending in "/*"
        public static void Route(string path, Func<HttpRequest, HttpResponse> handler) { routes[path] = handler; }

        public static void Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        static Func<HttpRequest, HttpResponse> Find(string path)
        {
            Func<HttpRequest, HttpResponse> h;
            if (routes.TryGetValue(path, out h)) { return h; }
            string best = null;
            foreach (string k in routes.Keys)
            {
                if (k.EndsWith("/*") && path.StartsWith(k.Substring(0, k.Length - 1), StringComparison.OrdinalIgnoreCase)
                    && (best == null || k.Length > best.Length)) { best = k; }
            }
            return best == null ? null : routes[best];
        }

        static void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    c.ReceiveTimeout = 10000;
                    NetworkStream ns = c.GetStream();
                    HttpRequest req = Read(ns);
                    if (req == null) { return; }
                    HttpResponse res;
                    Func<HttpRequest, HttpResponse> h = req.Method == "CONNECT" ? null : Find(req.Path);
                    if (h == null) { res = HttpResponse.Text("not found", 404); }
                    else
                    {
                        try { lock (Server.Lock) { res = h(req); } }
                        catch (Exception e) { res = HttpResponse.Text("error: " + e.Message, 500); }
                    }
                    Console.WriteLine("[HTTP] " + req.Method + " " + req.Target + " -> " + res.Status + " (" + res.Body.Length + " bytes)");
                    string head = "HTTP/1.1 " + res.Status + " " + Reason(res.Status) + "\r\n"
                        + "Content-Type: " + res.ContentType + "\r\n"
                        + "Content-Length: " + res.Body.Length + "\r\n"
                        + "Connection: close\r\n\r\n";
                    byte[] hb = Encoding.ASCII.GetBytes(head);
                    ns.Write(hb, 0, hb.Length);
                    if (req.Method != "HEAD") { ns.Write(res.Body, 0, res.Body.Length); }
                    ns.Flush();
                }
                catch (Exception e) { Console.WriteLine("[HTTP] " + e.Message); }
            }
        }

        static string Reason(int status)
        {
            switch (status) { case 200: return "OK"; case 400: return "Bad Request"; case 404: return "Not Found"; default: return "Error"; }
        }

        static HttpRequest Read(Stream s)
        {
            // head: up to the empty line
            List<byte> head = new List<byte>();
            while (true)
            {
                int b = s.ReadByte();
                if (b < 0) { return null; }
                head.Add((byte)b);
                int n = head.Count;
                if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n') { break; }
                if (n > 65536) { return null; }
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
            string[] first = lines[0].Split(' ');
            if (first.Length < 2) { return null; }

            HttpRequest req = new HttpRequest { Method = first[0].ToUpperInvariant(), Target = first[1] };
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0) { req.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim(); }
            }

            // absolute form (proxy): drop scheme and host
            string target = req.Target;
            int scheme = target.IndexOf("://");
            if (scheme > 0)
            {
                int slash = target.IndexOf('/', scheme + 3);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            int q = target.IndexOf('?');
            req.Path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
            req.Query = q < 0 ? "" : target.Substring(q + 1);
            ParseArgs(req.Query, req.Args);

            string cl;
            int len;
            if (req.Headers.TryGetValue("Content-Length", out cl) && int.TryParse(cl, out len) && len > 0)
            {
                req.Body = new byte[len];
                int got = 0;
                while (got < len)
                {
                    int n = s.Read(req.Body, got, len - got);
                    if (n <= 0) { break; }
                    got += n;
                }
                string ct;
                if (req.Headers.TryGetValue("Content-Type", out ct) && ct.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                {
                    ParseArgs(Encoding.UTF8.GetString(req.Body, 0, got), req.Args);
                }
            }
            return req;
        }

        static void ParseArgs(string s, Dictionary<string, string> args)
        {
            foreach (string part in s.Split('&'))
            {
                if (part.Length == 0) { continue; }
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq);
                string v = eq < 0 ? "" : part.Substring(eq + 1);
                args[Unescape(k)] = Unescape(v);
            }
        }

        static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
    }
}
