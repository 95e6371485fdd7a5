using System.Collections.Generic;
using System.Linq;
using Core;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;
using Localization;
using StreamSorting;
using Xunit;
using static DVDVideoSoft.dlhpr_extern;

namespace FreeAllDownload.Tests
{
    public class StreamSortingTests
    {
        private static VssHelpers.StreamDef Stream(ulong id, WebMediaFormatType format, int width, int height, ulong size)
        {
            return new VssHelpers.StreamDef("", 0, 0, height, size, format, true) { Id = id, FrameWidth = width };
        }

        private static string Sorted(StreamComparer comparer, params VssHelpers.StreamDef[] defs)
        {
            var list = defs.ToList();
            list.Sort(comparer);
            return string.Join(",", list.Select(d => d.Id));
        }

        [Fact]
        public void ComparerOrdersBySizeOrByFormatThenHeight()
        {
            // As Main sets it up: the size result is the one kept, larger first, whatever the height.
            var comparer = new StreamComparer();
            Assert.Equal("2,3,1", Sorted(comparer, Stream(1, WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4, 1280, 720, 100),
                Stream(2, WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4, 640, 360, 300), Stream(3, WebMediaFormatType.MEDIA_FORMAT_TYPE_WEBM, 1920, 1080, 200)));
            // With the format tie-break: the lower format value first, an unknown format last, and
            // within one format the taller stream first, even when it is smaller; audio by size.
            comparer.SetFormatTieBreak(true);
            Assert.Equal("4,3,2,1", Sorted(comparer, Stream(1, WebMediaFormatType.MEDIA_FORMAT_TYPE_UNKNOWN, 0, 100, 1),
                Stream(2, WebMediaFormatType.MEDIA_FORMAT_TYPE_3GP, 0, 100, 1), Stream(3, WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4, 640, 360, 900),
                Stream(4, WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4, 1280, 720, 100)));
            Assert.Equal("2,1", Sorted(comparer, Stream(1, WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO, 0, 720, 10),
                Stream(2, WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO, 0, 0, 20)));
        }

        [Fact]
        public void BestStreamFollowsThePreset()
        {
            var presets = new List<Preset>
            {
                new Preset { AdditionalParams = PayloadLoader.DecryptText(64950), VideoWidth = 1920, VideoHeight = 1080, Extension = "mp4" },
                new Preset { AdditionalParams = "", Extension = "mp3" },
                new Preset { AdditionalParams = "", VideoWidth = 1280, VideoHeight = 720, Extension = "mp4" }
            };
            var video = new DliItem("v") { EstimatedSize = "unchanged" };
            var info = new DliItemInfo(1, new List<VssHelpers.StreamDef>
            {
                Stream(1, WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4, 640, 360, 900), Stream(2, WebMediaFormatType.MEDIA_FORMAT_TYPE_WEBM, 1280, 720, 200),
                Stream(3, WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4, 1280, 720, 300), Stream(4, WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO, 0, 0, 70),
                Stream(5, WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO, 0, 0, 50)
            });
            video.UserData = info;
            // An index outside the presets takes the first stream and leaves the size as it was.
            DownloadItemHelper.SelectBestStream(presets, 7, video);
            Assert.Equal(1ul, info.SelectedItemFileId);
            Assert.Equal("unchanged", video.EstimatedSize);
            // Best quality: the tallest stream, the larger file among equal frames.
            DownloadItemHelper.SelectBestStream(presets, 0, video);
            Assert.Equal(3ul, info.SelectedItemFileId);
            // A preset without a frame size: the largest audio stream.
            DownloadItemHelper.SelectBestStream(presets, 1, video);
            Assert.Equal(4ul, info.SelectedItemFileId);
            // A frame size: with the format first the closest stream of the preset's container,
            // otherwise the first stream closest in frame size.
            DownloadItemHelper.SelectBestStream(presets, 2, video, true);
            Assert.Equal(3ul, info.SelectedItemFileId);
            DownloadItemHelper.SelectBestStream(presets, 2, video, false);
            Assert.Equal(2ul, info.SelectedItemFileId);
            // A playlist passes the preset on to its videos.
            var playlist = new DliItem(DliItem.DownloadItemKind.Playlist);
            var playlistInfo = new DliItemInfo();
            playlistInfo.AddSubItem(video);
            playlist.UserData = playlistInfo;
            DownloadItemHelper.SelectBestStream(presets, 0, playlist);
            Assert.Equal(3ul, info.SelectedItemFileId);
        }
    }
}
