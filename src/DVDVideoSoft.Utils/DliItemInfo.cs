using System;
using System.Collections.Generic;
using static DVDVideoSoft.dlhpr_extern;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// What the program knows of a DliItem beyond the list row: the downloader job, the streams
    /// found and the one selected, output files, timings, errors, and for a playlist its videos.
    /// Sizes are in bytes, durations in seconds.
    /// </summary>
    public class DliItemInfo
    {
        public DliItemInfo()
        {
        }

        public DliItemInfo(uint id, List<VssHelpers.StreamDef> streamDefs)
        {
            Id = id;
            StreamDefs = streamDefs;
        }

        /// <summary>The downloader's job id.</summary>
        public uint Id { get; set; }
        /// <summary>Job id of the playlist this video belongs to; 0 for none.</summary>
        public uint ParentId { get; set; }
        public int UrlType { get; set; }
        public int UrlSubtype { get; set; }
        public string OriginalUrl { get; set; }
        public int OriginalUrlSubtype { get; set; }
        public string Cookies { get; set; }
        public string[] CcUrls { get; set; }

        public bool InfoDetectedSuccessfully { get; set; }
        public bool ItemsReadyToDownload { get; set; }
        public bool BelongsToPlaylist { get; set; }
        public bool FullDownloadMode { get; set; }
        /// <summary>Position of the video in its playlist, from 1.</summary>
        public int VideoIndex { get; set; }
        public int IndexToAddToFileName { get; set; }
        /// <summary>Preset index chosen for the videos of a playlist.</summary>
        public int DefaultFormatForPlaylist { get; set; }
        /// <summary>The order the playlist dialog last showed the videos in.</summary>
        public MediaFormatHelper.SortType LastSortType { get; set; }

        public List<VssHelpers.StreamDef> StreamDefs { get; set; }
        public ulong SelectedItemFileId { get; set; }
        public uint DownloadVideoId { get; set; }
        public uint DownloadAudioId { get; set; }

        public string OutputFolder { get; set; }
        public string OutputFileNameAfterDownloading { get; set; }
        public string OutputFileNameAfterConversion { get; set; }
        public ConversionItem ConvItem { get; set; }
        public ulong ConversionId { get; set; }

        public DateTime UploadDate { get; set; }
        public string UploadDateStr { get; set; }
        public DateTime DownloadDate { get; set; }
        /// <summary>Set on the first item of each day in the history, which shows the date.</summary>
        public bool DownloadDateShouldBePainted { get; set; }
        public DateTime StartDownloadTime { get; set; }
        public TimeSpan DownloadTime { get; set; }
        public DateTime StartConversionTime { get; set; }
        public TimeSpan ConversionTime { get; set; }
        public double DownloadSpeed { get; set; }

        public uint LastError { get; set; }
        public string LastErrorMessage { get; set; }

        /// <summary>The videos of a playlist; null until the first is added.</summary>
        public List<DliItem> SubItems { get; private set; }

        public void AddSubItem(DliItem item)
        {
            if (SubItems == null)
            {
                SubItems = new List<DliItem>();
            }
            SubItems.Add(item);
        }

        /// <summary>The checked videos of a playlist; null when it has none added.</summary>
        public List<DliItem> CheckedSubItems
        {
            get { return SubItems == null ? null : SubItems.FindAll(item => item.Checked); }
        }

        /// <summary>True when every checked video has been detected, so its size is known.</summary>
        public bool CheckedItemsReadyToDownload
        {
            get
            {
                List<DliItem> items = CheckedSubItems;
                return items != null && items.TrueForAll(item => item.UserData is DliItemInfo && ((DliItemInfo)item.UserData).InfoDetectedSuccessfully);
            }
        }

        /// <summary>
        /// Bytes to download: for a video its selected stream, plus the best audio stream when
        /// that stream has no sound; for a playlist the sum over its checked videos.
        /// </summary>
        public ulong SelectedVideosSize
        {
            get
            {
                if (SubItems != null)
                {
                    ulong size = 0;
                    foreach (DliItem item in CheckedSubItems)
                    {
                        DliItemInfo info = item.UserData as DliItemInfo;
                        size += info == null ? 0 : info.SelectedVideosSize;
                    }
                    return size;
                }
                VssHelpers.StreamDef selected = GetSelectedFormat();
                if (selected == null)
                {
                    return 0;
                }
                VssHelpers.StreamDef audio = selected.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY ? GetBestAudioStream() : null;
                return selected.Size + (audio == null ? 0 : audio.Size);
            }
        }

        /// <summary>Seconds of the checked videos of a playlist.</summary>
        public long SelectedVideosDuration
        {
            get { return SumDurations(CheckedSubItems); }
        }

        /// <summary>Seconds of all the videos of a playlist.</summary>
        public long TotalDuration
        {
            get { return SumDurations(SubItems); }
        }

        /// <summary>Bytes of the selected streams of a video, or of all the videos of a playlist.</summary>
        public ulong TotalSize
        {
            get
            {
                if (SubItems == null)
                {
                    return SelectedVideosSize;
                }
                ulong size = 0;
                foreach (DliItem item in SubItems)
                {
                    DliItemInfo info = item.UserData as DliItemInfo;
                    size += info == null ? 0 : info.TotalSize;
                }
                return size;
            }
        }

        public VssHelpers.StreamDef GetSelectedFormat()
        {
            return StreamDefs == null ? null : VssHelpers.GetStreamDefById(StreamDefs, SelectedItemFileId);
        }

        public List<VssHelpers.StreamDef> GetAudioStreams()
        {
            return StreamDefs == null ? new List<VssHelpers.StreamDef>() : StreamDefs.FindAll(def => def.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO);
        }

        /// <summary>The largest audio-only stream, or null when there is none.</summary>
        public VssHelpers.StreamDef GetBestAudioStream()
        {
            VssHelpers.StreamDef best = null;
            foreach (VssHelpers.StreamDef def in GetAudioStreams())
            {
                if (best == null || def.Size > best.Size)
                {
                    best = def;
                }
            }
            return best;
        }

        private static long SumDurations(List<DliItem> items)
        {
            long seconds = 0;
            if (items != null)
            {
                foreach (DliItem item in items)
                {
                    seconds += item.Duration;
                }
            }
            return seconds;
        }
    }
}
