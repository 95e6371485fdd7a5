// Stand-in for the maker's RTMP download manager, which drove a third-party RTMP plug-in. The
// program refuses RTMP streams while it is unpaid before they reach the manager, and no RTMP
// plug-in exists here in any case: the plug-in is reported missing, initialize leaves the
// manager uninitialised, and no download is ever started.
using System;

namespace RtmpDownloadDotNet
{
    public class RtmpDownloadMgr
    {
        public delegate void DownloadProgressEventHandler(ulong id, long position, float progress, float progress2, float speed);
        public delegate void DownloadStartedEventHandler(ulong id);
        public delegate void DownloadFailedEventHandler(ulong id, int error, int httpStatusCode);
        public delegate void DownloadCompleteEventHandler(ulong id);
        public delegate void DownloadOptionsChangedEventHandler(ulong id, int error);

        public DownloadProgressEventHandler DownloadProgressEvent;
        public DownloadStartedEventHandler DownloadStartedEvent;
        public DownloadFailedEventHandler DownloadFailedEvent;
        public DownloadCompleteEventHandler DownloadCompleteEvent;
        public DownloadOptionsChangedEventHandler DownloadOptionsChangedEvent;

        /// <summary>
        /// Would load the plug-in from pluginFolder; there is none, so the manager stays
        /// uninitialised.
        /// </summary>
        public void initialize(string pluginFolder)
        {
        }

        public bool isInitialized()
        {
            return false;
        }

        public bool is3rdPluginInstalled()
        {
            return false;
        }

        public void uninitialize()
        {
        }

        public int startDownload(string mode, string pageUrl, string title, string outputFile, int formatId)
        {
            throw new InvalidOperationException("No RTMP plug-in is installed.");
        }

        public bool existsDownload(ulong id)
        {
            return false;
        }

        public void stopDownload(ulong id)
        {
        }

        public void stopDownloadAll()
        {
        }

        public string getDownloadOutput(ulong id)
        {
            return null;
        }
    }
}
