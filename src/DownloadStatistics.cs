/*
 * Holds four counters for videos and playlists, split into downloading and history. The counters
 * are internal, so only code in the same assembly can read or change them. Callers create an
 * instance either all-zero or with all four counts set, then adjust the counts through the
 * setters.
 */
using System.Runtime.CompilerServices;

namespace FreeAllDownload
{
    public class DownloadStatistics
    {
        /// <summary>
        /// None of the backing fields is checked, so the setters accept negative values and the
        /// counts are never required to agree with one another.
        /// </summary>
        private int downloadingVideosCount;
        private int historyVideosCount;
        private int downloadingPlaylistsCount;
        private int historyPlaylistsCount;

        internal int DownloadingVideosCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return downloadingVideosCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                downloadingVideosCount = value;
            }
        }

        internal int HistoryVideosCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return historyVideosCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                historyVideosCount = value;
            }
        }

        internal int DownloadingPlaylistsCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return downloadingPlaylistsCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                downloadingPlaylistsCount = value;
            }
        }

        internal int HistoryPlaylistsCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return historyPlaylistsCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                historyPlaylistsCount = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DownloadStatistics()
        {
            // Sets all four counters to zero through the setters; the order of the assignments has
            // no effect.
            DownloadingPlaylistsCount = 0;
            HistoryVideosCount = 0;
            DownloadingVideosCount = 0;
            HistoryPlaylistsCount = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DownloadStatistics(int downloadingVideosCount, int historyVideosCount, int downloadingPlaylistsCount, int historyPlaylistsCount)
        {
            HistoryVideosCount = historyVideosCount;
            HistoryPlaylistsCount = historyPlaylistsCount;
            DownloadingVideosCount = downloadingVideosCount;
            DownloadingPlaylistsCount = downloadingPlaylistsCount;
        }
    }
}
