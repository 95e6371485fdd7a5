using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    /// <summary>
    /// Finished downloads in the history window, its removals after a restart, the
    /// statistics, clearing the history, and the popular menu.
    /// </summary>
    public class HistoryJobTests
    {
        /// <summary>A download that finished, put through the completion path (Main.DownloadCompletion.cs:128-133).</summary>
        private static void Finish(Main main, string title, int daysAgo, string folder)
        {
            DliItem item = (DliItem)TestProgram.Call(main, "CreateItem", "http://127.0.0.1/watch?v=" + title);
            TestProgram.Field<Dl2View>(main, "downloadView").Items.Add(item);
            item.Title = title;
            ((DliItemInfo)item.UserData).OutputFileNameAfterDownloading = Path.Combine(folder, title + ".mp4");
            item.State = DliItem.ItemState.Completed;
            TestProgram.Call(main, "StampDownloadDate", item);
            TestProgram.Call(main, "SetDownloadDate", item, DateTime.Now.AddDays(-daysAgo));
            TestProgram.Call(main, "UpdateItemDisplay", item);
        }

        private static Main Start()
        {
            Main main = TestProgram.OpenMainWindow();
            // The start-up update check holds a lock that finishing a download also takes.
            Assert.True(TestProgram.PumpUntil(() => !TestProgram.Field<Thread>(main, "workerThread").IsAlive, 20000));
            return main;
        }

        [Fact]
        public void HistoryShowsReopensKeepsRemovalsAndClears()
        {
            TestProgram.ResetState();
            string folder = Path.Combine(TestProgram.DataRoot, "out");
            Main main = Start();
            Finish(main, "Alpha", 0, folder);
            Finish(main, "Beta", 1, folder);
            Finish(main, "Gamma", 0, folder);
            TestProgram.Pump(300);
            DownloadStatistics stats = (DownloadStatistics)TestProgram.Call(main, "GetDownloadStatistics");
            Assert.Equal(new[] { 0, 3 }, new[] { stats.DownloadingVideosCount, stats.HistoryVideosCount });

            // Edit > History: newest first, the date flagged once per day; the search box filters.
            TestProgram.Call(main, "OnShowHistoryClick", main, EventArgs.Empty);
            HistoryForm history = TestProgram.Field<HistoryForm>(main, "historyForm");
            Dl2View rows = TestProgram.Field<Dl2View>(history, "dItemList");
            Assert.Equal(new[] { "Gamma", "Alpha", "Beta" }, rows.Items.Select(i => i.Title));
            Assert.Equal(new[] { true, false, true }, rows.Items.Select(i => ((DliItemInfo)i.UserData).DownloadDateShouldBePainted));
            TestProgram.Field<Control>(history, "tbSearchPanel").Text = "gam";
            Assert.Equal(new[] { "Gamma" }, rows.Items.Select(i => i.Title));
            TestProgram.Field<Control>(history, "tbSearchPanel").Text = "";

            // Two removals in one showing (row button, then the menu), then close and open again.
            TestProgram.Call(history, "dItemList_RowAction", rows, new Dl2View.RowActionEventArgs(ListItemActionType.RemoveButtonClicked, rows.Items.First(i => i.Title == "Beta"), null));
            rows.SelectItem(rows.Items.First(i => i.Title == "Alpha"));
            TestProgram.Call(history, "tsmRemove_Click", history, EventArgs.Empty);
            history.Close();
            for (int i = 0; i < 2; i++)
            {
                TestProgram.Call(main, "OnShowHistoryClick", main, EventArgs.Empty);
                Assert.True(history.Visible);
                Assert.Equal(new[] { "Gamma" }, rows.Items.Select(r => r.Title));
                history.Close();
                Assert.False(history.IsDisposed);
            }

            // The hidden history window does not keep the program from closing (File > Exit asks
            // every open window, as Application.Exit does on .NET); after a restart the saved
            // history holds what was left.
            FormClosingEventArgs exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            TestProgram.Call(history, "OnFormClosing", exit);
            Assert.False(exit.Cancel);
            main.Close();
            TestProgram.Pump(1500);
            Assert.True(main.IsDisposed);
            main = Start();
            try
            {
                TestProgram.Call(main, "OnShowHistoryClick", main, EventArgs.Empty);
                history = TestProgram.Field<HistoryForm>(main, "historyForm");
                Assert.Equal(new[] { "Gamma" }, TestProgram.Field<Dl2View>(history, "dItemList").Items.Select(r => r.Title));
                history.Close();

                // Options > clear history empties it and starts the periodic clearing.
                Finish(main, "Delta", 0, folder);
                Button clear = TestProgram.Field<Button>(TestProgram.Call(main, "GetOptionsForm"), "clearHistoryButton");
                TestProgram.Call(clear, "OnClick", EventArgs.Empty);
                Assert.Empty(TestProgram.Field<IList>(TestProgram.Field<object>(main, "downloadQueue"), "QueuedItems"));
                Assert.Equal(0, TestProgram.Field<Dl2View>(main, "downloadView").Items.Count);
                Assert.True(TestProgram.Field<System.Windows.Forms.Timer>(main, "clearHistoryTimer").Enabled);

                // The popular menu stays in the main menu.
                Assert.Contains(TestProgram.Field<object>(main, "popularMenuItem"), TestProgram.Field<MenuStrip>(main, "mainMenuStrip").Items.Cast<object>());
            }
            finally
            {
                main.Close();
                TestProgram.Pump(1000);
            }
        }
    }
}
