// Stand-in for the native downloader's video URL builder (yt): a video id of a playlist entry
// becomes the watch URL of the local video site (stubs/LocalSite, port from LOCALSITE_PORT as in
// dlhpr.cs).
namespace DVDVideoSoft.Utils
{
    public static class yt
    {
        public static string makeVideoUrl(string videoId, bool https)
        {
            return (https ? "https" : "http") + "://127.0.0.1:" + dlhpr.SitePort + "/watch?v=" + System.Uri.EscapeDataString(videoId);
        }
    }
}
