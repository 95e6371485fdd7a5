// Stand-in for the native usage-statistics library, which collected events and sent them to
// the maker's statistics server. Nothing is collected or sent here: the manager never becomes
// initialised, so the program's statistics wrappers stop at their IsStatAvailable check, and
// every event call is dropped.
namespace DVDVideoSoft.SlibPinv
{
    public class StatMgr
    {
        public bool isInitialized()
        {
            return false;
        }

        /// <summary>
        /// There is no statistics server to connect to, so the manager stays uninitialised.
        /// </summary>
        public void initialize()
        {
        }

        public void flushStatistics()
        {
        }

        public void onAdsShowError(string data)
        {
        }

        public void onSignatureError(string part1, string part2, string part3)
        {
        }

        public void onMediaItemRequiresAuthAdded()
        {
        }

        public void onMediaItemAdded(int format)
        {
        }

        public void onMediaItemAdded(int format, long value)
        {
        }

        public void onMediaItemAdded(int urlType, string url)
        {
        }

        public void onMediaItemDownloaded(int downloadSpeed)
        {
        }

        public void onMediaItemDownloaded(bool isHighest)
        {
        }

        public void onMediaItemDownloaded(int urlType, long downloadedBytes)
        {
        }

        public void onMediaItemDownloaded(int urlType, string url)
        {
        }

        public void onMediaItemDownloaded(int urlType, long downloadedBytes, string downloadSpeed)
        {
        }

        public void onDownloadMediaItemFailed(int errorCode)
        {
        }

        public void onDownloadMediaItemFailed(int errorCode, string url)
        {
        }

        public void onConvertMediaItemFailed(int errorCode)
        {
        }
    }
}
