using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DownloadQueue;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Localization;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class DownloadListStoreTests
    {
        private static DliItem Item(string url, DliItem.ItemState state, DliItem.DownloadItemKind kind = DliItem.DownloadItemKind.Video)
        {
            var item = new DliItem(kind) { Url = url, Title = "T " + url, State = state, Duration = 125, Status = "st " + url, EstimatedSize = "9 MB", SelectedFormat = "MP4" };
            item.UserData = new DliItemInfo { OutputFileNameAfterDownloading = "/out/" + url, LastError = 404, LastErrorMessage = "nf" };
            return item;
        }

        [Fact]
        public void SavedListReadsBack()
        {
            TestProgram.ResetState();
            var view = new Dl2View();
            var store = new DownloadListStore(view.Items, TestProgram.DataRoot);
            DliItem done = Item("done", DliItem.ItemState.Completed), playlist = Item("list", DliItem.ItemState.Completed, DliItem.DownloadItemKind.Playlist);
            done.Thumbnail = new Bitmap(2, 2);
            playlist.Thumbnail = new Bitmap(2, 2);
            DliItem child = Item("child", DliItem.ItemState.Completed), failedChild = Item("failedChild", DliItem.ItemState.Failed);
            ((DliItemInfo)playlist.UserData).AddSubItem(child);
            ((DliItemInfo)playlist.UserData).AddSubItem(failedChild);
            store.QueuedItems.Add(done);
            store.QueuedItems.Add(playlist);
            view.Items.Add(Item("failed", DliItem.ItemState.Failed));
            view.Items.Add(Item("opening", DliItem.ItemState.Opening));
            view.Items.Add(done);
            store.SaveItems();
            // Thumbnails with the same file name get an index instead of overwriting each other.
            Assert.NotEqual(done.ImagePath, playlist.ImagePath);
            Assert.True(File.Exists(done.ImagePath) && File.Exists(playlist.ImagePath));

            // As at start: the unfinished items' URLs, then the finished items. Failed items are
            // not kept; a playlist's finished videos are (its kind is a hidden string, not a number,
            // so it reads back as a video followed by its videos).
            var again = new DownloadListStore(new Dl2View().Items, TestProgram.DataRoot);
            again.LoadItemIds();
            again.LoadDownloadList();
            Assert.Equal(new[] { "opening" }, again.GetItemIds());
            Assert.Equal(new[] { "done", "list", "child" }, again.PendingItems.Select(i => i.Url));
            DliItem read = again.PendingItems[0];
            Assert.Equal(DliItem.ItemState.Completed, read.State);
            Assert.Equal(new object[] { done.Title, 125, "MP4", "9 MB", done.Status, done.ImagePath, "/out/done" },
                new object[] { read.Title, read.Duration, read.SelectedFormat, read.EstimatedSize, read.Status, read.ImagePath, ((DliItemInfo)read.UserData).OutputFileNameAfterDownloading });

            // The popular list: an entry whose title holds the filtered text is dropped on load,
            // and a file with a foreign element loads as empty without touching the download list.
            store.PopularItems.Add(new MediaFormatHelper.PopularListItem("u1", "Music", 2, (MediaFormatHelper.PopularListCategory)1, "img"));
            store.PopularItems.Add(new MediaFormatHelper.PopularListItem("u2", "x" + PayloadLoader.DecryptText(73174), 3, 0, "img"));
            store.SavePopularItems();
            again.LoadPopularItems();
            MediaFormatHelper.PopularListItem popular = again.PopularItems.Single();
            Assert.Equal(new object[] { "u1", "Music", 2u, (MediaFormatHelper.PopularListCategory)1, "img" },
                new object[] { popular.Url, popular.Title, popular.GroupId, popular.Category, popular.ImageResourceName });
            string text = File.ReadAllText(store.GetPopularFilePath());
            File.WriteAllText(store.GetPopularFilePath(), text.Insert(text.LastIndexOf("</"), "<x/>"));
            again.LoadPopularItems();
            Assert.Empty(again.PopularItems);
            Assert.Equal(3, again.PendingItems.Count);
            TestProgram.ResetState();
        }
    }
}
