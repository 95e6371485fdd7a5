// Stand-in for the native downloader library (dlhpr): it finds links in text, classifies URLs,
// reads media and playlist info and transfers files. It knows only the local video site
// (stubs/LocalSite): http://127.0.0.1:PORT/ with PORT from the environment variable LOCALSITE_PORT
// (default 8765), the same setting the site reads. Every other URL is refused as unsupported, so no
// run touches the network beyond that site (and a proxy given to init).
//   /watch?v=ID, /embed/ID         a video (type 7000)
//   /watch?v=ID&list=PLID          a video inside a playlist: k_YT_SIDELIST_PLIST, subtype 1
//   /playlist?list=PLID            a playlist: k_YT_STACK_PLIST
//   /page?id=ID                    a page with embedded players: 0x2000
// Media info comes from the JSON block that the site's watch page holds; it is handed on in the
// shape VideoInfoDeserializer reads (the fields it parses, no others): {"title","formats":[{"url",
// "formatType","formatId","contentLength","bitrate","averageBitrate"}]}, with non-ASCII escaped
// as \uXXXX. Texts that the program passes through Functions.Utf8ToUnicode (playlist buffers, the
// error message of a failed detection) are written as UTF-8, one byte a char.
// Where the program splits on a hidden string, the same PayloadLoader.DecryptText(id) value is
// written here. Error codes: HTTP status codes as they come, 12002 timeout, 12017 cancelled,
// 12029 cannot connect, 12030 connection lost, 1000 no info, 1005 unsupported URL, 1 anything else.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UrlType = DVDVideoSoft.dlhpr_extern.UrlType;
using WebMediaFormatType = DVDVideoSoft.dlhpr_extern.WebMediaFormatType;

namespace DVDVideoSoft.Utils
{
    public static class dlhpr
    {
        public const string s_pszConfig_videoCountLimitForPlaylists = "videoCountLimitForPlaylists";
        public const string s_pszConfig_instagramType = "instagramType";
        public const string s_pszConfig_optionsShow3DFormats = "optionsShow3DFormats";
        // Stored only: every transfer here uses one connection.
        public const string s_pszConfig_downloadThreadCount = "downloadThreadCount";
        // KB per second, 0 for no limit.
        public const string s_pszConfig_maxDownloadSpeed = "maxDownloadSpeed";

        const int VideoUrlType = 7000;
        const int EmbeddedLinksUrlType = 0x2000;
        const int UnsupportedUrlType = -1;

        const int ErrUnknown = 1, ErrGetVideoInfoFailed = 1000, ErrUnsupportedUrl = 1005;
        const int ErrTimeout = 12002, ErrCancelled = 12017, ErrCannotConnect = 12029, ErrConnectionAborted = 12030;

        // Read at each use, so a setting given after the first call (a test starting the site) counts.
        internal static int SitePort
        {
            get { return int.Parse(Environment.GetEnvironmentVariable("LOCALSITE_PORT") ?? "8765"); }
        }

        class Job
        {
            public string Url, VideoId;
            public JObject Info;
        }

        class Transfer
        {
            public string Url, Path, Cookies;
            public volatile bool Finished, Cancel;
            public long Written;
            public int Error;
            public HttpWebRequest Request;
            public Thread Thread;
        }

        // WebProxy never proxies a loopback address, and the local site is one: this proxy is used
        // for every request.
        class Proxy : IWebProxy
        {
            public Uri Address;
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri destination) { return Address; }
            public bool IsBypassed(Uri host) { return false; }
        }

        static readonly object sync = new object();
        static readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        static readonly Dictionary<uint, Job> jobs = new Dictionary<uint, Job>();
        static readonly Dictionary<uint, Transfer> transfers = new Dictionary<uint, Transfer>();
        static readonly Dictionary<string, HttpWebRequest> playlistRequests = new Dictionary<string, HttpWebRequest>();
        static uint lastJobId, lastTransferId;
        static IWebProxy proxy;

        public static int init(string address, string port, string userName, string password)
        {
            try
            {
                Proxy p = null;
                if (!string.IsNullOrEmpty(address))
                {
                    p = new Proxy { Address = new WebProxy(address.Trim() + (string.IsNullOrEmpty(port) ? "" : ":" + port.Trim())).Address };
                    if (!string.IsNullOrEmpty(userName))
                        p.Credentials = new NetworkCredential(userName, password);
                }
                proxy = p;
                return 0;
            }
            catch (UriFormatException)
            {
                proxy = null;
                return ErrUnknown;
            }
        }

        public static int setProperty(string name, string value)
        {
            lock (sync)
                properties[name] = value;
            return 0;
        }

        public static int parseUrlsFromText(string text, StringBuilder links, uint maxLen)
        {
            var found = Regex.Matches(text ?? "", @"https?://[^\s""'<>]+", RegexOptions.IgnoreCase)
                .Cast<Match>().Select(m => m.Value.TrimEnd('.', ','));
            Put(links, maxLen, string.Join("\r\n", found));
            return 0;
        }

        public static int addJob_raw(string url, StringBuilder info, uint maxLen, ref int urlType, ref uint urlSubtype, ref uint jobId)
        {
            string videoId, listId;
            uint subtype;
            int type = Classify(url, out videoId, out listId, out subtype);
            lock (sync)
            {
                jobId = ++lastJobId;
                jobs[jobId] = new Job { Url = url, VideoId = videoId };
            }
            urlType = type;
            urlSubtype = subtype;
            Put(info, maxLen, url);
            return 0;
        }

        public static int dlhpr_removeJob(uint jobId)
        {
            lock (sync)
                return jobs.Remove(jobId) ? 0 : ErrUnknown;
        }

        public static int getMediaUrlInfo_raw(uint jobId, StringBuilder info, uint maxLen)
        {
            Job job;
            lock (sync)
                jobs.TryGetValue(jobId, out job);
            if (job == null)
                return DetectionFailed(info, maxLen, ErrUnknown, "No such job.");
            if (job.VideoId == null)
                return DetectionFailed(info, maxLen, ErrUnsupportedUrl, "The URL is not a video of the local site.");

            string html;
            int err = Fetch(Authority(job.Url) + "/watch?v=" + Uri.EscapeDataString(job.VideoId), out html, null);
            if (err != 0)
                return DetectionFailed(info, maxLen, err, html);
            JObject site = PageJson(html, "media-info");
            if (site == null)
                return DetectionFailed(info, maxLen, ErrGetVideoInfoFailed, "The page holds no media info.");
            job.Info = site;

            var formats = new JArray();
            foreach (JObject f in site["formats"])
            {
                formats.Add(new JObject
                {
                    { "url", f["url"] },
                    { "formatType", (int)FormatType(f) },
                    { "formatId", f["id"] },
                    { "contentLength", f["size"] },
                    { "bitrate", f["bitrate"] },
                    { "averageBitrate", f["bitrate"] },
                });
            }
            var result = new JObject
            {
                { "title", site["title"] },
                { "formats", formats },
            };
            Put(info, maxLen, JsonConvert.SerializeObject(result, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii }));
            return 0;
        }

        // Subtitle URLs of a detected video (.../timedtext?v=ID&lang=LL&name=NAME), joined the way
        // VideoDownloadHelper splits them.
        public static int getCcUrls(uint jobId, StringBuilder urls, uint maxLen)
        {
            Job job;
            lock (sync)
                jobs.TryGetValue(jobId, out job);
            if (job == null || job.Info == null)
                return ErrUnknown;
            var list = (job.Info["subtitles"] ?? new JArray()).Select(s => (string)s["url"]);
            Put(urls, maxLen, string.Join(PayloadLoader.DecryptText(67022), list));
            return 0;
        }

        public static int normalizePlaylistUrl(uint jobId, string url, ref int urlType, ref int urlSubtype, StringBuilder normalized, uint maxLen)
        {
            string videoId, listId;
            uint subtype;
            Classify(url, out videoId, out listId, out subtype);
            if (string.IsNullOrEmpty(listId))
                return ErrUnsupportedUrl;
            Put(normalized, maxLen, Authority(url) + "/playlist?list=" + Uri.EscapeDataString(listId));
            urlType = (int)UrlType.k_YT_STACK_PLIST;
            urlSubtype = 0;
            return 0;
        }

        // The info buffer gets the header lines (title, author, thumbnail), the URL buffer one entry
        // "id|||title|||seconds|||thumbnail" per video, both joined by the separator that
        // Main.HandlePlaylistCompleted splits on. At most videoCountLimitForPlaylists entries.
        public static int parsePlaylist(string url, int urlType, int urlSubtype, StringBuilder info, uint infoMaxLen, StringBuilder urls, uint urlsMaxLen)
        {
            string videoId, listId;
            uint subtype;
            Classify(url, out videoId, out listId, out subtype);
            if (string.IsNullOrEmpty(listId))
                return Put(info, infoMaxLen, Utf8Chars("The URL is not a playlist of the local site."), ErrUnsupportedUrl);

            string html;
            int err = Fetch(Authority(url) + "/playlist?list=" + Uri.EscapeDataString(listId), out html, url);
            if (err != 0)
                return Put(info, infoMaxLen, Utf8Chars(html), err);
            JObject list = PageJson(html, "playlist-info");
            if (list == null)
                return Put(info, infoMaxLen, Utf8Chars("The page holds no playlist info."), ErrGetVideoInfoFailed);

            int limit;
            lock (sync)
            {
                string value;
                properties.TryGetValue(s_pszConfig_videoCountLimitForPlaylists, out value);
                int.TryParse(value, out limit);
            }
            var entries = new List<string>();
            foreach (JObject v in list["videos"])
            {
                if (limit > 0 && entries.Count >= limit)
                    break;
                entries.Add((string)v["id"] + "|||" + (string)v["title"] + "|||" + (int)v["duration"] + "|||" + (string)v["thumbnail"]);
            }
            if (entries.Count == 0)
                return Put(info, infoMaxLen, Utf8Chars("The playlist has no videos."), ErrGetVideoInfoFailed);

            string separator = PayloadLoader.DecryptText(11662);
            Put(info, infoMaxLen, Utf8Chars(string.Join(separator, new[]
            {
                PayloadLoader.DecryptText(11668) + PayloadLoader.DecryptText(11684) + (string)list["title"],
                PayloadLoader.DecryptText(11690) + PayloadLoader.DecryptText(11704) + (string)list["author"],
                PayloadLoader.DecryptText(11710) + PayloadLoader.DecryptText(11726) + (string)list["thumbnail"],
            })));
            Put(urls, urlsMaxLen, Utf8Chars(string.Join(separator, entries)));
            return 0;
        }

        // Cancels the parse of this URL, or of every playlist when url is null.
        public static int stopParsingPlaylist(string url)
        {
            List<HttpWebRequest> running;
            lock (sync)
                running = playlistRequests.Where(pair => url == null || pair.Key == url).Select(pair => pair.Value).ToList();
            foreach (HttpWebRequest req in running)
                req.Abort();
            return 0;
        }

        // The videos embedded or linked on a page, as watch URLs joined by CRLF.
        public static int parsePageWithEmbeddedLinks(string url, StringBuilder links, uint maxLen)
        {
            string html;
            int err = Fetch(url, out html, null);
            if (err != 0)
                return Put(links, maxLen, "", err);
            var found = new List<string>();
            foreach (Match m in Regex.Matches(html, @"(?:src|href)\s*=\s*[""']([^""']+)[""']", RegexOptions.IgnoreCase))
            {
                Uri link;
                string videoId, listId;
                uint subtype;
                if (!Uri.TryCreate(new Uri(url), WebUtility.HtmlDecode(m.Groups[1].Value), out link)
                    || Classify(link.AbsoluteUri, out videoId, out listId, out subtype) != VideoUrlType)
                    continue;
                string watch = Authority(link.AbsoluteUri) + "/watch?v=" + Uri.EscapeDataString(videoId);
                if (!found.Contains(watch))
                    found.Add(watch);
            }
            Put(links, maxLen, string.Join("\r\n", found));
            return 0;
        }

        // Starts a transfer of url into the file whose path is given as UTF-16 bytes; returns its id.
        public static uint download(string url, byte[] path, string cookies)
        {
            var t = new Transfer { Url = url, Path = Encoding.Unicode.GetString(path ?? new byte[0]).TrimEnd('\0'), Cookies = cookies };
            uint id;
            lock (sync)
            {
                id = ++lastTransferId;
                transfers[id] = t;
            }
            Start(t, 0);
            return id;
        }

        public static int getProgress(uint id, ref long downloaded, ref int error, ref bool finished)
        {
            Transfer t = FindTransfer(id);
            if (t == null)
            {
                error = ErrUnknown;
                return ErrUnknown;
            }
            downloaded = Interlocked.Read(ref t.Written);
            error = t.Error;
            finished = t.Finished;
            return 0;
        }

        // Ends the transfer and keeps what was written, for resumeDownload.
        public static int pauseDownload(uint id)
        {
            Transfer t = FindTransfer(id);
            if (t == null || t.Finished || t.Error != 0)
                return ErrUnknown;
            End(t);
            return 0;
        }

        // Goes on from the end of the file with a Range request.
        public static int resumeDownload(uint id)
        {
            Transfer t = FindTransfer(id);
            if (t == null)
                return ErrUnknown;
            if (t.Finished || (t.Thread != null && t.Thread.IsAlive))
                return 0;
            t.Error = 0;
            Start(t, File.Exists(t.Path) ? new FileInfo(t.Path).Length : 0);
            return 0;
        }

        public static int stop(uint id)
        {
            Transfer t = FindTransfer(id);
            if (t == null)
                return ErrUnknown;
            End(t);
            lock (sync)
                transfers.Remove(id);
            return 0;
        }

        static Transfer FindTransfer(uint id)
        {
            Transfer t;
            lock (sync)
                transfers.TryGetValue(id, out t);
            return t;
        }

        static void Start(Transfer t, long from)
        {
            t.Cancel = false;
            t.Thread = new Thread(() => Run(t, from)) { IsBackground = true };
            t.Thread.Start();
        }

        static void End(Transfer t)
        {
            t.Cancel = true;
            HttpWebRequest req = t.Request;
            if (req != null)
                req.Abort();
            if (t.Thread != null)
                t.Thread.Join(5000);
        }

        static void Run(Transfer t, long from)
        {
            try
            {
                Uri uri;
                if (!Uri.TryCreate(t.Url, UriKind.Absolute, out uri) || !IsSite(uri))
                {
                    t.Error = ErrUnsupportedUrl;
                    return;
                }
                HttpWebRequest req = CreateRequest(uri);
                if (from > 0)
                    req.AddRange(from);
                if (!string.IsNullOrEmpty(t.Cookies))
                    req.Headers[HttpRequestHeader.Cookie] = t.Cookies;
                t.Request = req;
                if (t.Cancel)
                    return;
                using (var resp = (HttpWebResponse)req.GetResponse())
                using (Stream input = resp.GetResponseStream())
                {
                    // A server that ignores the range sends the whole file again.
                    if (resp.StatusCode != HttpStatusCode.PartialContent)
                        from = 0;
                    using (var output = new FileStream(t.Path, from > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        Interlocked.Exchange(ref t.Written, from);
                        byte[] buffer = new byte[16384];
                        Stopwatch clock = Stopwatch.StartNew();
                        long got = 0;
                        int n;
                        while (!t.Cancel && (n = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, n);
                            Interlocked.Add(ref t.Written, n);
                            got += n;
                            Throttle(got, clock);
                        }
                    }
                }
                if (!t.Cancel)
                    t.Finished = true;
            }
            catch (WebException ex)
            {
                string message;
                int err = ErrorOf(ex, out message);
                // Resumed at the very end: nothing was left to fetch.
                if (err == 416 && from > 0)
                    t.Finished = true;
                else if (!t.Cancel)
                    t.Error = err;
            }
            catch (Exception)
            {
                if (!t.Cancel)
                    t.Error = ErrUnknown;
            }
        }

        static void Throttle(long bytes, Stopwatch clock)
        {
            string value;
            lock (sync)
                properties.TryGetValue(s_pszConfig_maxDownloadSpeed, out value);
            long kbPerSecond;
            if (!long.TryParse(value, out kbPerSecond) || kbPerSecond <= 0)
                return;
            long due = bytes * 1000 / (kbPerSecond * 1024) - clock.ElapsedMilliseconds;
            if (due > 0)
                Thread.Sleep((int)due);
        }

        static bool IsSite(Uri uri)
        {
            return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && (uri.Host == "127.0.0.1" || uri.Host == "localhost") && uri.Port == SitePort;
        }

        static string Authority(string url)
        {
            return new Uri(url).GetLeftPart(UriPartial.Authority);
        }

        static int Classify(string url, out string videoId, out string listId, out uint subtype)
        {
            videoId = null;
            listId = null;
            subtype = 0;
            Uri uri;
            if (!Uri.TryCreate((url ?? "").Trim(), UriKind.Absolute, out uri) || !IsSite(uri))
                return UnsupportedUrlType;
            var query = new Dictionary<string, string>();
            foreach (string pair in uri.Query.TrimStart('?').Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    query[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            string path = uri.AbsolutePath;
            if (path == "/watch" && query.TryGetValue("v", out videoId) && videoId.Length > 0)
            {
                if (!query.TryGetValue("list", out listId) || listId.Length == 0)
                    return VideoUrlType;
                subtype = 1;
                return (int)UrlType.k_YT_SIDELIST_PLIST;
            }
            videoId = null;
            if (path == "/playlist" && query.TryGetValue("list", out listId) && listId.Length > 0)
                return (int)UrlType.k_YT_STACK_PLIST;
            listId = null;
            if (path.StartsWith("/embed/") && path.Length > 7)
            {
                videoId = Uri.UnescapeDataString(path.Substring(7));
                return VideoUrlType;
            }
            if (path == "/page" && query.ContainsKey("id"))
                return EmbeddedLinksUrlType;
            return UnsupportedUrlType;
        }

        static HttpWebRequest CreateRequest(Uri uri)
        {
            var req = (HttpWebRequest)WebRequest.Create(uri);
            req.Proxy = proxy;
            req.Timeout = 30000;
            req.ReadWriteTimeout = 30000;
            return req;
        }

        // GETs a page of the site; on failure body holds the error message. A cancelKey lets
        // stopParsingPlaylist abort the request.
        static int Fetch(string url, out string body, string cancelKey)
        {
            body = "";
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !IsSite(uri))
            {
                body = "The URL is not on the local site.";
                return ErrUnsupportedUrl;
            }
            HttpWebRequest req = CreateRequest(uri);
            if (cancelKey != null)
                lock (sync)
                    playlistRequests[cancelKey] = req;
            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                using (var reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                    body = reader.ReadToEnd();
                return 0;
            }
            catch (WebException ex)
            {
                return ErrorOf(ex, out body);
            }
            finally
            {
                if (cancelKey != null)
                    lock (sync)
                        playlistRequests.Remove(cancelKey);
            }
        }

        static int ErrorOf(WebException ex, out string message)
        {
            var resp = ex.Response as HttpWebResponse;
            if (resp != null)
            {
                using (resp)
                {
                    using (var reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                        message = reader.ReadToEnd();
                    if (message.Length == 0)
                        message = resp.StatusDescription;
                    return (int)resp.StatusCode;
                }
            }
            message = ex.Message;
            switch (ex.Status)
            {
                case WebExceptionStatus.RequestCanceled:
                    return ErrCancelled;
                case WebExceptionStatus.Timeout:
                    return ErrTimeout;
                case WebExceptionStatus.ConnectFailure:
                case WebExceptionStatus.NameResolutionFailure:
                case WebExceptionStatus.ProxyNameResolutionFailure:
                    return ErrCannotConnect;
                default:
                    return ErrConnectionAborted;
            }
        }

        static JObject PageJson(string html, string id)
        {
            string start = "<script type=\"application/json\" id=\"" + id + "\">";
            int a = html.IndexOf(start, StringComparison.Ordinal);
            if (a < 0)
                return null;
            a += start.Length;
            int b = html.IndexOf("</script>", a, StringComparison.Ordinal);
            return b < 0 ? null : JObject.Parse(html.Substring(a, b - a));
        }

        static WebMediaFormatType FormatType(JObject format)
        {
            switch ((string)format["kind"])
            {
                case "audio": return WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO;
                case "video": return WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY;
            }
            switch ((string)format["container"])
            {
                case "mp4": return WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4;
                case "webm": return WebMediaFormatType.MEDIA_FORMAT_TYPE_WEBM;
                case "3gp": return WebMediaFormatType.MEDIA_FORMAT_TYPE_3GP;
                case "flv": return WebMediaFormatType.MEDIA_FORMAT_TYPE_FLV;
                case "jpg": return WebMediaFormatType.MEDIA_FORMAT_TYPE_JPEG;
            }
            return WebMediaFormatType.MEDIA_FORMAT_TYPE_UNKNOWN;
        }

        // The error block VideoDownloadHelper.Detect looks for: the hidden error key, the quoted
        // message, the hidden end mark.
        static int DetectionFailed(StringBuilder info, uint maxLen, int code, string message)
        {
            return Put(info, maxLen, PayloadLoader.DecryptText(66740) + "\"" + Utf8Chars(message) + "\"" + PayloadLoader.DecryptText(66956), code);
        }

        static string Utf8Chars(string text)
        {
            return new string(Encoding.UTF8.GetBytes(text ?? "").Select(b => (char)b).ToArray());
        }

        // Fills a caller's buffer like a C string of maxLen chars (room for the terminator).
        static int Put(StringBuilder buffer, uint maxLen, string text, int result = 0)
        {
            if (buffer == null)
                return result;
            buffer.Length = 0;
            buffer.Append(text.Length < maxLen ? text : text.Substring(0, (int)Math.Max(0, (long)maxLen - 1)));
            return result;
        }
    }
}
