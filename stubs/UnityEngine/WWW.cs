// Stand-in for Unity's WWW and WWWForm: the request runs on HttpClient in the background and the
// coroutine that yields the WWW resumes once isDone. HTTP goes through the proxy named by the
// standard environment variables (http_proxy/HTTP_PROXY, https_proxy/HTTPS_PROXY, no_proxy),
// which is how the game's web hosts are pointed at a local stand-in. file:// URLs read files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        volatile bool done;
        byte[] body;
        string err;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData, headers));
        }

        public string url { get; }
        public bool isDone => done;
        /// <summary>
        /// Progress here is only 0 until the request finishes and 1 after, unlike Unity's WWW,
        /// which reports a fraction of the download as it arrives.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public string error => done ? err : null;
        public byte[] bytes => done ? body ?? Array.Empty<byte>() : Array.Empty<byte>();
        public int bytesDownloaded => bytes.Length;
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        /// <summary>A placeholder texture named after the URL's file; the image is not decoded.</summary>
        public Texture2D texture
        {
            get
            {
                string name = url;
                try { name = Path.GetFileName(new Uri(url).AbsolutePath); } catch (UriFormatException) { }
                var t = new Texture2D(name);
                t.LoadImage(bytes);
                return t;
            }
        }

        /// <summary>
        /// Disposing does nothing in this stub: the background request keeps running, unlike
        /// Unity's WWW, where Dispose aborts a request that is still in flight.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");

        async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    body = File.ReadAllBytes(new Uri(address).LocalPath);
                    return;
                }
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
                string contentType = null;
                if (headers != null)
                    foreach (var kv in headers)
                    {
                        if (kv.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = kv.Value;
                        else req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                }
                using (var resp = await Http.Client.SendAsync(req).ConfigureAwait(false))
                {
                    body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    lock (responseHeaders)
                    {
                        responseHeaders["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        foreach (var h in resp.Headers.Concat(resp.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    }
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                err = e is HttpRequestException || e is TaskCanceledException || e is IOException ? e.Message : e.GetType().Name + ": " + e.Message;
            }
            finally { done = true; }
        }
    }

    /// <summary>One HttpClient, rebuilt when the proxy environment variables change.</summary>
    static class Http
    {
        static HttpClient client;
        static string key;

        internal static HttpClient Client
        {
            get
            {
                string E(string n) => Environment.GetEnvironmentVariable(n);
                var k = string.Join("|", E("http_proxy"), E("HTTP_PROXY"), E("https_proxy"), E("HTTPS_PROXY"), E("no_proxy"), E("NO_PROXY"));
                lock (typeof(Http))
                {
                    if (client == null || k != key)
                    {
                        key = k;
                        var handler = new HttpClientHandler { Proxy = new EnvProxy(), UseProxy = true };
                        // Requests here fail once 30 seconds pass, and the message becomes the WWW
                        // error; Unity's WWW has no timeout of its own.
                        client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
                    }
                    return client;
                }
            }
        }

        sealed class EnvProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }
            static string E(string n) => Environment.GetEnvironmentVariable(n);
            public Uri GetProxy(Uri dest)
            {
                var p = dest.Scheme == "https" ? E("https_proxy") ?? E("HTTPS_PROXY") : E("http_proxy") ?? E("HTTP_PROXY");
                if (string.IsNullOrWhiteSpace(p)) return dest;
                if (!p.Contains("://")) p = "http://" + p;
                return new Uri(p);
            }
            public bool IsBypassed(Uri host)
            {
                var p = host.Scheme == "https" ? E("https_proxy") ?? E("HTTPS_PROXY") : E("http_proxy") ?? E("HTTP_PROXY");
                if (string.IsNullOrWhiteSpace(p)) return true;
                var no = E("no_proxy") ?? E("NO_PROXY") ?? "";
                foreach (var raw in no.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    if (raw == "*") return true;
                    var d = raw.TrimStart('.').Split(':')[0];
                    if (host.Host.Equals(d, StringComparison.OrdinalIgnoreCase) || host.Host.EndsWith("." + d, StringComparison.OrdinalIgnoreCase)) return true;
                }
                return false;
            }
        }
    }

    public class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----UnityStandIn" + Guid.NewGuid().ToString("N");
        bool multipart;

        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            multipart = true;
            fields.Add((fieldName, contents ?? Array.Empty<byte>(), fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded"
        };

        public byte[] data
        {
            get
            {
                if (!multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f =>
                        Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)))));
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                foreach (var f in fields)
                {
                    W("--" + boundary + "\r\n");
                    if (f.file == null) W("Content-Disposition: form-data; name=\"" + f.name + "\"\r\n\r\n");
                    else W("Content-Disposition: form-data; name=\"" + f.name + "\"; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    W("\r\n");
                }
                W("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}
