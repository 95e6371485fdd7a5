using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DownloadQueue;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class StartupJobTests
    {
        private static void AddRow(Main main, string url, DliItem.ItemState state)
        {
            DliItem item = (DliItem)TestProgram.Call(main, "CreateItem", url);
            item.State = state;
            ((DliItemInfo)item.UserData).InfoDetectedSuccessfully = true;
            TestProgram.Field<Dl2View>(main, "downloadView").Items.Insert(item);
        }

        [Fact]
        public void TheListAndTheHistoryComeBackAfterARestartAndClosingToTheTrayKeepsTheProgramRunning()
        {
            TestProgram.ResetState();
            string done = "http://127.0.0.1:1/watch?v=v01", todo = "http://127.0.0.1:1/watch?v=v02";

            // First run: a finished download and one still to do; the tray option is switched on
            // (as the options dialog stores it), then the window is closed.
            Main first = TestProgram.OpenMainWindow();
            AddRow(first, done, DliItem.ItemState.Completed);
            AddRow(first, todo, DliItem.ItemState.Ready);
            first.GetProvider().set(Main.Preferences.MinimizeToSystemTray.ToString(), true);
            first.Close();
            string itemsFile = TestProgram.Field<string>(TestProgram.Field<DownloadListStore>(first, "downloadQueue"), "itemsFilePath");
            Assert.True(TestProgram.PumpUntil(() => File.Exists(itemsFile) && File.ReadAllText(itemsFile).Contains(todo), 10000));

            // Second run, with a splash as the launcher shows it (its picture's resource name is
            // hidden, DecryptText(47752)): it closes when the window is shown. The list is read
            // back then (queuing its URLs again stops at the hidden URL check, DecryptText(10644)
            // in Main.IsValidUrl), and the history window's list holds the finished download.
            Splash splash = Splash.ShowSplash("FreeAllDownload", new Bitmap(8, 8));
            Main second = new Main();
            second.SetSplash(splash);
            second.Show();
            TestProgram.Pump(500);
            Assert.True(splash.IsDisposed);
            DownloadListStore store = TestProgram.Field<DownloadListStore>(second, "downloadQueue");
            Assert.Contains(todo, store.GetItemIds());
            Main.LoadDownloadList(store);
            Assert.Contains(done, store.PendingItems.Select(i => i.Url));
            store.PendingItems.Clear();

            // With the tray option on, closing only hides the window: the exit cleanup (which
            // stops the timers and closes the downloaders) does not run.
            Timer updateTimer = TestProgram.Field<Timer>(second, "closeTimer");
            second.Close();
            TestProgram.Pump(300);
            Assert.False(second.IsDisposed);
            Assert.False(second.Visible);
            Assert.True(updateTimer.Enabled);

            // A click on the tray icon brings it back; the tray menu's Exit ends the program.
            TestProgram.Call(second, "OnTitleMouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(second.Visible);
            TestProgram.Field<ToolStripMenuItem>(second, "trayShowItem").PerformClick();
            TestProgram.Pump(300);
            Assert.True(second.IsDisposed);
            Assert.False(updateTimer.Enabled);
            TestProgram.ResetState();
        }
    }
}
