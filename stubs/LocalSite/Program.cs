// Stand-in for the video sites: a small local video site, so that no run of the program calls a
// real site. It serves made-up videos and playlists from the plain data in data/ (copied beside
// the program) and real media files that ffmpeg makes at start.
//
// Start:  dotnet build stubs/LocalSite/LocalSite.csproj
//         LOCALSITE_PORT=8765 mono stubs/LocalSite/bin/Debug/net48/LocalSite.exe
// Setting: the environment variable LOCALSITE_PORT (default 8765). The site listens on
// http://127.0.0.1:PORT/ only. The native downloader stand-in (stubs/DVDVideoSoft.Utils/dlhpr.cs)
// reads the same variable. Generated files go to <temp>/localsite-PORT/ (made again when missing).
//
// URLs (GET):
//   /watch?v=ID               video page; holds <script type="application/json" id="media-info">
//   /playlist?list=PLID       playlist page; holds <script type="application/json" id="playlist-info">
//   /page?id=ID               a page with embedded players (<iframe src="/embed/ID">, which the
//                             downloader stand-in reads as the video ID)
//   /thumb/ID.jpg             thumbnail (one JPEG made at start)
//   /media/ID/FORMAT.EXT      media file; "Range: bytes=FROM-" is answered with 206 (resume)
//   /timedtext?v=ID&lang=LL&name=NAME   subtitles as <transcript><text start=".." dur="..">..</text></transcript>
//   /update/NAME              the file data/update/NAME, for the update server stand-in
//                             (stubs/DVDVideoSoft.AppFx/UpdateServer.cs)
// A video whose data has an error answers that HTTP status with the message as the body.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace LocalSite
{
    class Video
    {
        public string Id, Title, Error;
        public int Seconds;
        public bool MediaError;
    }

    class Playlist
    {
        public string Title, Author;
        public List<string> VideoIds;
    }

    class Format
    {
        public int Id;
        public string Kind, Container, Ext, File, FfmpegArgs;
        public Format(int id, string kind, string container, string ext, string file, string ffmpegArgs)
        {
            Id = id; Kind = kind; Container = container; Ext = ext; File = file; FfmpegArgs = ffmpegArgs;
        }
    }

    static class Program
    {
        const double MediaSeconds = 2;

        // Every video offers the same three files: video with audio, video only, audio only.
        static readonly Format[] Formats =
        {
            new Format(1, "video+audio", "mp4", "mp4", "av.mp4",
                "-f lavfi -i testsrc=d=2:s=640x360:r=25 -f lavfi -i sine=d=2:f=440 -c:v libx264 -pix_fmt yuv420p -c:a aac -shortest"),
            new Format(2, "video", "mp4", "mp4", "video.mp4",
                "-f lavfi -i testsrc=d=2:s=1280x720:r=25 -c:v libx264 -pix_fmt yuv420p -an"),
            new Format(3, "audio", "m4a", "m4a", "audio.m4a",
                "-f lavfi -i sine=d=2:f=660 -c:a aac -vn"),
        };

        static string baseUrl, cacheDir, dataDir;
        static Dictionary<string, Video> videos = new Dictionary<string, Video>();
        static Dictionary<string, Playlist> playlists = new Dictionary<string, Playlist>();
        static Dictionary<string, Playlist> pages = new Dictionary<string, Playlist>();
        static List<string[]> cues = new List<string[]>();

        static int Main(string[] args)
        {
            string portText = Environment.GetEnvironmentVariable("LOCALSITE_PORT");
            int port = string.IsNullOrEmpty(portText) ? 8765 : int.Parse(portText, CultureInfo.InvariantCulture);
            baseUrl = "http://127.0.0.1:" + port;
            cacheDir = Path.Combine(Path.GetTempPath(), "localsite-" + port);
            Directory.CreateDirectory(cacheDir);

            dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            foreach (string[] f in ReadData(Path.Combine(dataDir, "videos.txt"), 4))
            {
                var v = new Video { Id = f[0], Title = f[1], Seconds = int.Parse(f[2], CultureInfo.InvariantCulture), Error = f[3] };
                if (v.Error.StartsWith("media "))
                {
                    v.MediaError = true;
                    v.Error = v.Error.Substring(6);
                }
                videos[v.Id] = v;
            }
            foreach (string[] f in ReadData(Path.Combine(dataDir, "playlists.txt"), 4))
                playlists[f[0]] = new Playlist { Title = f[1], Author = f[2], VideoIds = Ids(f[3]) };
            foreach (string[] f in ReadData(Path.Combine(dataDir, "pages.txt"), 2))
                pages[f[0]] = new Playlist { VideoIds = Ids(f[1]) };
            cues = ReadData(Path.Combine(dataDir, "subtitles.txt"), 6);

            foreach (Format fmt in Formats)
                MakeFile(fmt.File, fmt.FfmpegArgs);
            MakeFile("thumb.jpg", "-f lavfi -i testsrc=s=320x180 -frames:v 1");

            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            Console.WriteLine("Local video site on " + baseUrl + "/ (data " + dataDir + ", files " + cacheDir + ")");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static List<string[]> ReadData(string path, int fields)
        {
            var rows = new List<string[]>();
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] parts = line.Split(new[] { " | " }, fields, StringSplitOptions.None);
                string[] row = new string[fields];
                for (int i = 0; i < fields; i++)
                    row[i] = i < parts.Length ? parts[i].Trim(' ', '|') : "";
                rows.Add(row);
            }
            return rows;
        }

        static List<string> Ids(string text)
        {
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        static void MakeFile(string name, string ffmpegArgs)
        {
            string path = Path.Combine(cacheDir, name);
            if (File.Exists(path))
                return;
            string temp = Path.Combine(cacheDir, "part-" + name);
            var psi = new ProcessStartInfo("ffmpeg", "-y -v error " + ffmpegArgs + " \"" + temp + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            using (Process p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new Exception("ffmpeg failed for " + name + ": " + err);
            }
            File.Move(temp, path);
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            HttpListenerResponse resp = ctx.Response;
            try
            {
                string path = req.Url.AbsolutePath;
                string[] seg = path.Trim('/').Split('/');
                Video v;
                if (path == "/watch" && Find(req.QueryString["v"], out v))
                    SendPage(resp, v, WatchPage(v));
                else if (path == "/playlist" && playlists.ContainsKey(req.QueryString["list"] ?? ""))
                    Send(resp, 200, "text/html; charset=utf-8", PlaylistPage(playlists[req.QueryString["list"]]));
                else if (path == "/page" && pages.ContainsKey(req.QueryString["id"] ?? ""))
                    Send(resp, 200, "text/html; charset=utf-8", EmbedsPage(pages[req.QueryString["id"]]));
                else if (seg.Length == 2 && seg[0] == "thumb" && seg[1].EndsWith(".jpg") && Find(seg[1].Substring(0, seg[1].Length - 4), out v))
                    SendFile(req, resp, Path.Combine(cacheDir, "thumb.jpg"), "image/jpeg");
                else if (seg.Length == 3 && seg[0] == "media" && Find(seg[1], out v))
                {
                    Format fmt = Formats.FirstOrDefault(f => seg[2] == f.Id + "." + f.Ext);
                    if (fmt == null)
                        Send(resp, 404, "text/plain; charset=utf-8", "No such format.");
                    else if (v.MediaError)
                        SendError(resp, v.Error);
                    else
                        SendFile(req, resp, Path.Combine(cacheDir, fmt.File), fmt.Kind == "audio" ? "audio/mp4" : "video/mp4");
                }
                else if (seg.Length == 2 && seg[0] == "update" && Path.GetFileName(seg[1]) == seg[1] && File.Exists(Path.Combine(dataDir, "update", seg[1])))
                    SendFile(req, resp, Path.Combine(dataDir, "update", seg[1]), seg[1].EndsWith(".txt") || seg[1].EndsWith(".agnew") ? "text/plain" : "application/octet-stream");
                else if (path == "/timedtext" && Find(req.QueryString["v"], out v))
                {
                    var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?><transcript>");
                    foreach (string[] c in cues.Where(c => c[0] == v.Id && c[1] == req.QueryString["lang"]))
                        sb.Append("<text start=\"" + c[3] + "\" dur=\"" + c[4] + "\">" + Html(c[5]) + "</text>");
                    sb.Append("</transcript>");
                    Send(resp, 200, "text/xml; charset=utf-8", sb.ToString());
                }
                else
                    Send(resp, 404, "text/plain; charset=utf-8", "Not found.");
                Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + resp.StatusCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " !! " + ex.Message);
            }
            finally
            {
                try { resp.Close(); } catch (Exception) { }
            }
        }

        static bool Find(string id, out Video v)
        {
            return videos.TryGetValue(id ?? "", out v);
        }

        static string MediaUrl(Video v, Format f)
        {
            return baseUrl + "/media/" + v.Id + "/" + f.Id + "." + f.Ext;
        }

        static string ThumbUrl(string id)
        {
            return baseUrl + "/thumb/" + id + ".jpg";
        }

        static string WatchPage(Video v)
        {
            var fmts = new List<string>();
            foreach (Format f in Formats)
            {
                long size = new FileInfo(Path.Combine(cacheDir, f.File)).Length;
                fmts.Add("{\"id\":" + f.Id + ",\"kind\":" + Json(f.Kind) + ",\"container\":" + Json(f.Container)
                    + ",\"bitrate\":" + (long)(size * 8 / MediaSeconds) + ",\"size\":" + size + ",\"url\":" + Json(MediaUrl(v, f)) + "}");
            }
            var subs = new List<string>();
            foreach (var c in cues.Where(c => c[0] == v.Id).GroupBy(c => c[1]))
                subs.Add("{\"url\":" + Json(baseUrl + "/timedtext?v=" + v.Id + "&lang=" + c.Key + "&name=" + Uri.EscapeDataString(c.First()[2])) + "}");
            string info = "{\"title\":" + Json(v.Title) + ",\"formats\":[" + string.Join(",", fmts) + "],\"subtitles\":[" + string.Join(",", subs) + "]}";
            return "<html><head><script type=\"application/json\" id=\"media-info\">" + info.Replace("</", "<\\/") + "</script></head><body></body></html>";
        }

        static string PlaylistPage(Playlist pl)
        {
            var entries = new List<string>();
            foreach (string id in pl.VideoIds.Where(videos.ContainsKey))
                entries.Add("{\"id\":" + Json(id) + ",\"title\":" + Json(videos[id].Title) + ",\"duration\":" + videos[id].Seconds + ",\"thumbnail\":" + Json(ThumbUrl(id)) + "}");
            string info = "{\"title\":" + Json(pl.Title) + ",\"author\":" + Json(pl.Author)
                + ",\"thumbnail\":" + Json(pl.VideoIds.Count > 0 ? ThumbUrl(pl.VideoIds[0]) : "") + ",\"videos\":[" + string.Join(",", entries) + "]}";
            return "<html><head><script type=\"application/json\" id=\"playlist-info\">" + info.Replace("</", "<\\/") + "</script></head><body></body></html>";
        }

        static string EmbedsPage(Playlist page)
        {
            return "<html><body>" + string.Concat(page.VideoIds.Select(id => "<iframe src=\"/embed/" + id + "\"></iframe>")) + "</body></html>";
        }

        static void SendPage(HttpListenerResponse resp, Video v, string html)
        {
            if (!string.IsNullOrEmpty(v.Error) && !v.MediaError)
                SendError(resp, v.Error);
            else
                Send(resp, 200, "text/html; charset=utf-8", html);
        }

        // The error field is "STATUS message".
        static void SendError(HttpListenerResponse resp, string error)
        {
            int space = error.IndexOf(' ');
            Send(resp, int.Parse(space < 0 ? error : error.Substring(0, space), CultureInfo.InvariantCulture), "text/plain; charset=utf-8",
                space < 0 ? "" : error.Substring(space + 1));
        }

        static void Send(HttpListenerResponse resp, int status, string type, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            resp.StatusCode = status;
            resp.ContentType = type;
            resp.ContentLength64 = bytes.Length;
            resp.OutputStream.Write(bytes, 0, bytes.Length);
        }

        // Answers "Range: bytes=FROM-" (the downloader's resume) with 206 and Content-Range.
        static void SendFile(HttpListenerRequest req, HttpListenerResponse resp, string path, string type)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                long total = fs.Length, from = 0, to = total - 1;
                string range = req.Headers["Range"];
                resp.ContentType = type;
                resp.AddHeader("Accept-Ranges", "bytes");
                if (range != null && range.StartsWith("bytes=") && range.EndsWith("-") && long.TryParse(range.Substring(6, range.Length - 7), out from))
                {
                    if (from >= total)
                    {
                        resp.StatusCode = 416;
                        resp.AddHeader("Content-Range", "bytes */" + total);
                        resp.ContentLength64 = 0;
                        return;
                    }
                    resp.StatusCode = 206;
                    resp.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + total);
                }
                else
                    resp.StatusCode = 200;
                resp.ContentLength64 = to - from + 1;
                fs.Position = from;
                byte[] buf = new byte[65536];
                long left = to - from + 1;
                while (left > 0)
                {
                    int n = fs.Read(buf, 0, (int)Math.Min(buf.Length, left));
                    if (n <= 0)
                        break;
                    resp.OutputStream.Write(buf, 0, n);
                    left -= n;
                }
            }
        }

        static string Json(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ' || c > '~') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        static string Html(string s)
        {
            return WebUtility.HtmlEncode(s);
        }
    }
}
