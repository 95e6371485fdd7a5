using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    /// <summary>
    /// Issue 10: finished downloads in the history window, its removals after a restart, the
    /// statistics, clearing the history, and the popular menu.
    /// </summary>
    public class HistoryJobTests
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Get(object o, string name)
        {
            return o.GetType().GetField(name, Any).GetValue(o);
        }

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        /// <summary>A download that finished, put through the completion path (Main.15.cs:128-133).</summary>
        private static void Finish(Main main, string title, int daysAgo, string folder)
        {
            DliItem item = (DliItem)Call(main, "CreateItem", "http://127.0.0.1/watch?v=" + title);
            ((Dl2View)Get(main, "downloadView")).Items.Add(item);
            item.Title = title;
            ((DliItemInfo)item.UserData).OutputFileNameAfterDownloading = Path.Combine(folder, title + ".mp4");
            item.State = DliItem.ItemState.Completed;
            Call(main, "StampDownloadDate", item);
            Call(main, "SetDownloadDate", item, DateTime.Now.AddDays(-daysAgo));
            Call(main, "UpdateItemDisplay", item);
        }

        private static Main Start()
        {
            Main main = TestProgram.OpenMainWindow();
            // The start-up update check holds a lock that finishing a download also takes.
            Assert.True(TestProgram.PumpUntil(() => !((Thread)Get(main, "workerThread")).IsAlive, 20000));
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
            DownloadStatistics stats = (DownloadStatistics)Call(main, "GetDownloadStatistics");
            Assert.Equal(new[] { 0, 3 }, new[] { stats.DownloadingVideosCount, stats.HistoryVideosCount });

            // Edit > History: newest first, the date flagged once per day; the search box filters.
            Call(main, "OnShowHistoryClick", main, EventArgs.Empty);
            HistoryForm history = (HistoryForm)Get(main, "historyForm");
            Dl2View rows = (Dl2View)Get(history, "dItemList");
            Assert.Equal(new[] { "Gamma", "Alpha", "Beta" }, rows.Items.Select(i => i.Title));
            Assert.Equal(new[] { true, false, true }, rows.Items.Select(i => ((DliItemInfo)i.UserData).DownloadDateShouldBePainted));
            ((Control)Get(history, "tbSearchPanel")).Text = "gam";
            Assert.Equal(new[] { "Gamma" }, rows.Items.Select(i => i.Title));
            ((Control)Get(history, "tbSearchPanel")).Text = "";

            // Two removals in one showing (row button, then the menu), then close and open again.
            Call(history, "dItemList_RowAction", rows, new Dl2View.RowActionEventArgs(ListItemActionType.RemoveButtonClicked, rows.Items.First(i => i.Title == "Beta"), null));
            rows.SelectItem(rows.Items.First(i => i.Title == "Alpha"));
            Call(history, "tsmRemove_Click", history, EventArgs.Empty);
            history.Close();
            for (int i = 0; i < 2; i++)
            {
                Call(main, "OnShowHistoryClick", main, EventArgs.Empty);
                Assert.True(history.Visible);
                Assert.Equal(new[] { "Gamma" }, rows.Items.Select(r => r.Title));
                history.Close();
                Assert.False(history.IsDisposed);
            }

            // The hidden history window does not keep the program from closing (File > Exit asks
            // every open window, as Application.Exit does on .NET); after a restart the saved
            // history holds what was left.
            FormClosingEventArgs exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            typeof(Form).GetMethod("OnFormClosing", Any).Invoke(history, new object[] { exit });
            Assert.False(exit.Cancel);
            main.Close();
            TestProgram.Pump(1500);
            Assert.True(main.IsDisposed);
            main = Start();
            try
            {
                Call(main, "OnShowHistoryClick", main, EventArgs.Empty);
                history = (HistoryForm)Get(main, "historyForm");
                Assert.Equal(new[] { "Gamma" }, ((Dl2View)Get(history, "dItemList")).Items.Select(r => r.Title));
                history.Close();

                // Options > clear history empties it and starts the periodic clearing.
                Finish(main, "Delta", 0, folder);
                Button clear = (Button)Get(Call(main, "GetOptionsForm"), "resetButton");
                typeof(Button).GetMethod("OnClick", Any).Invoke(clear, new object[] { EventArgs.Empty });
                Assert.Empty((IList)Get(Get(main, "downloadQueue"), "QueuedItems"));
                Assert.Equal(0, ((Dl2View)Get(main, "downloadView")).Items.Count);
                Assert.True(((System.Windows.Forms.Timer)Get(main, "clearHistoryTimer")).Enabled);

                // The popular menu stays in the main menu.
                Assert.Contains(Get(main, "popularMenuItem"), ((MenuStrip)Get(main, "mainMenuStrip")).Items.Cast<object>());
            }
            finally
            {
                main.Close();
                TestProgram.Pump(1000);
            }
        }
    }
}
