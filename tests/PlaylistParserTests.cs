using System.Collections.Generic;
using System.Threading;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Localization;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class PlaylistParserTests
    {
        [Fact]
        public void TasksRunInOrderAndStopDropsTheNextOne()
        {
            var parser = new PlaylistParser();
            var seen = new List<uint>();
            var added = new ManualResetEvent(false);
            var last = new ManualResetEvent(false);
            parser.completedEventHandler = (id, error, info, urls) =>
            {
                lock (seen) seen.Add(id);
                // While the first runs: the second is taken out of the queue, then all is stopped.
                if (id == 1)
                {
                    added.WaitOne(5000);
                    parser.RemoveTask(2);
                    parser.Stop();
                }
                if (id == 5) last.Set();
            };
            for (uint id = 1; id <= 4; id++)
                parser.AddTask(id, "http://example.invalid/list" + id, 0, 0);
            added.Set();
            var worker = TestProgram.Field<Thread>(parser, "mParseThread");
            Assert.True(worker.Join(10000));
            // The stop drops the task taken next (3) without a result; the rest waits for the next start.
            Assert.Equal(new uint[] { 1 }, seen);
            parser.AddTask(5, "http://example.invalid/list5", 0, 0);
            Assert.True(last.WaitOne(10000));
            Assert.Equal(new uint[] { 1, 4, 5 }, seen);
        }

        [Fact]
        public void PlaylistResultIsSplitIntoVideos()
        {
            TestProgram.ResetState();
            Main main = TestProgram.OpenMainWindow();
            try
            {
                main.GetProvider().set(Main.Preferences.AutoDownload.ToString(), false);
                var view = TestProgram.Field<Dl2View>(main, "downloadView");
                var playlist = new DliItem("p") { State = DliItem.ItemState.Opening, UserData = new DliItemInfo { Id = 77, UrlType = 7602 } };
                var empty = new DliItem("e") { State = DliItem.ItemState.Opening, UserData = new DliItemInfo { Id = 78 } };
                view.Items.Add(playlist);
                view.Items.Add(empty);
                // Entries are split on the separator (empty pieces dropped), then each into URL,
                // title, seconds and thumbnail; a duration below 1 is left unset, "//" gets a scheme.
                // (The header lines of msg start with '$' and a hidden prefix, DecryptText(11668),
                // 11690, 11710, so no placeholder header can be read: msg stays empty here.)
                string sep = PayloadLoader.DecryptText(11662);
                TestProgram.Call(main, "HandlePlaylistCompleted", 77u, 0, "", sep + "u1|||First|||65|||//127.0.0.1:1/a.jpg" + sep + sep + "u2|||Second|||-5" + sep + "u3");
                List<DliItem> videos = ((DliItemInfo)playlist.UserData).SubItems;
                Assert.True(playlist.IsMultiItem);
                Assert.Equal(DliItem.ItemState.Ready, playlist.State);
                Assert.Equal(3, videos.Count);
                Assert.Equal(new object[] { "u1", "First", 65, "https://127.0.0.1:1/a.jpg", 1 },
                    new object[] { videos[0].Url, videos[0].Title, videos[0].Duration, videos[0].ThumbnailUrl, ((DliItemInfo)videos[0].UserData).VideoIndex });
                Assert.Equal(new object[] { "Second", 0, "", 3 }, new object[] { videos[1].Title, videos[1].Duration, videos[2].Title, ((DliItemInfo)videos[2].UserData).VideoIndex });
                Assert.Equal(65, playlist.Duration);
                // Without any video the playlist fails.
                TestProgram.Call(main, "HandlePlaylistCompleted", 78u, 1005, "", "");
                Assert.Equal(DliItem.ItemState.Failed, empty.State);
            }
            finally
            {
                main.Close();
                main.Dispose();
                TestProgram.ResetState();
            }
        }
    }
}
