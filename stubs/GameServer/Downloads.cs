// The resource download list and the resources (DownLoadGameResSystem.DownloadList reads
// http://downloads.example/tst/DownlaodList.txt: lines "name,version,url" separated by "\r\n").
// Resources come from the seed; each is served at its own path (default /tst/res/<name>),
// e.g. the room-count config that ConfigToString reads from the downloaded files.
using System.Collections.Generic;

namespace GameServer
{
    static class Downloads
    {
        public static void Register()
        {
            Http.Route("/tst/DownlaodList.txt", req =>
            {
                List<string> lines = new List<string>();
                foreach (Resource r in State.Seed.Resources) { lines.Add(r.Name + "," + r.Version + "," + r.Url); }
                return HttpResponse.Text(string.Join("\r\n", lines));
            });
            Http.Route("/tst/res/*", req => Serve(req.Path));
            foreach (Resource r in State.Seed.Resources)
            {
                if (!r.UrlPath.StartsWith("/tst/res/")) { Http.Route(r.UrlPath, req => Serve(req.Path)); }
            }
        }

        static HttpResponse Serve(string path)
        {
            Resource r = State.Seed.Resources.Find(x => string.Equals(x.UrlPath, path, System.StringComparison.OrdinalIgnoreCase));
            if (r == null) { return HttpResponse.Text("not found", 404); }
            return HttpResponse.Bytes(r.Bytes(), r.Content != null ? "text/plain; charset=utf-8" : "application/octet-stream");
        }
    }
}
