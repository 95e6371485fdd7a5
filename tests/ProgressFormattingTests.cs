using Core;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class ProgressFormattingTests
    {
        private static DliItem Video(DliItem.ItemState state, float progress, bool isChecked)
        {
            return new DliItem(DliItem.DownloadItemKind.Video) { State = state, Progress = progress, Checked = isChecked };
        }

        [Fact]
        public void PlaylistProgressWeighsTheCheckedVideos()
        {
            var playlist = new DliItem(DliItem.DownloadItemKind.Playlist) { State = DliItem.ItemState.Downloading, CheckedVideoCount = 5 };
            var info = new DliItemInfo();
            playlist.UserData = info;
            // Without videos there is no progress to show.
            Assert.Equal(-1f, DownloadItemHelper.CalculateProgress(playlist, false));
            // A fifth each: done counts 100, a completed video without progress and an unchecked one
            // count nothing; with the conversion step, downloading and converting are half each.
            info.AddSubItem(Video(DliItem.ItemState.Completed, 100, true));
            info.AddSubItem(Video(DliItem.ItemState.Downloading, 60, true));
            info.AddSubItem(Video(DliItem.ItemState.Processing, 40, true));
            info.AddSubItem(Video(DliItem.ItemState.Converting, 20, true));
            info.AddSubItem(Video(DliItem.ItemState.Completed, 0, true));
            info.AddSubItem(Video(DliItem.ItemState.Downloading, 80, false));
            Assert.Equal(44f, DownloadItemHelper.CalculateProgress(playlist, false), 3);
            Assert.Equal(42f, DownloadItemHelper.CalculateProgress(playlist, true), 3);
            // Paused still counts as active; a ready playlist or a single video has none.
            playlist.State = DliItem.ItemState.Paused;
            Assert.Equal(44f, DownloadItemHelper.CalculateProgress(playlist, false), 3);
            playlist.State = DliItem.ItemState.Ready;
            Assert.Equal(-1f, DownloadItemHelper.CalculateProgress(playlist, false));
            Assert.Equal(-1f, DownloadItemHelper.CalculateProgress(Video(DliItem.ItemState.Downloading, 50, true), false));
        }
    }
}
