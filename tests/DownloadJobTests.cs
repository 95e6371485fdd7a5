using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    /// <summary>
    /// Text without a URL is refused; a watch URL of the local site is detected, its
    /// video-only stream chosen in the stream menu, downloaded with progress, joined with its
    /// audio, converted with the MP3 preset chosen in the quality combo (the original kept as
    /// SaveOriginalFiles says), tagged, its subtitles saved and an M3U written; a URL the site
    /// answers with an error fails its row with the site's text; a paused download resumes after
    /// another one has run.
    /// </summary>
    [Collection("LocalSite")]
    public class DownloadJobTests
    {
        private readonly LocalSiteFixture site;

        public DownloadJobTests(LocalSiteFixture site)
        {
            this.site = site;
        }

        // A pasted video URL, detected as QueueUrlsForDownload does with a video.
        private static DliItem Paste(Main main, Dl2View view, string url)
        {
            DliItem item = TestProgram.AddJob(main, view, url, out _);
            item.Kind = DliItem.DownloadItemKind.Video;
            ((VideoDownloadHelper)TestProgram.Call(main, "GetDownloadHelper2")).AddTask(item, VideoDownloadHelper.Mode.Detect, 0);
            return item;
        }

        private static string Probe(string file)
        {
            ProcessStartInfo psi = new ProcessStartInfo("ffprobe", "-v error -show_entries stream=codec_type,codec_name:format_tags=comment -of csv=p=0 \"" + file + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void WatchUrlIsDetectedDownloadedJoinedConvertedAndTagged()
        {
            TestProgram.ResetState();
            string outDir = Path.Combine(Path.GetTempPath(), "fad-download-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(outDir);
            Main main = TestProgram.OpenMainWindow();
            try
            {
                PropsProvider provider = main.GetProvider();
                provider.set(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString(), outDir);
                provider.set(DVDVideoSoft.AppFxApi.Defs.PN.DefaultComment.ToString(), "job 8");
                // Slow enough for the progress to be seen.
                provider.set(Main.Preferences.DownloadMaxSpeed.ToString(), 16);
                Dl2View view = TestProgram.Field<Dl2View>(main, "downloadView");

                // Text without a URL is refused with the program's message box.
                Form refusal = null;
                Timer closer = new Timer { Interval = 300 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
                    {
                        refusal = form;
                        form.Close();
                    }
                };
                closer.Start();
                TestProgram.Call(main, "QueueUrlsForDownload", "no link in here", false, false, true, false, false);
                closer.Stop();
                Assert.NotNull(refusal);
                Assert.Equal(0, view.Items.Count);
                // The refusal leaves the list repainting as rows come and go.
                Assert.True(view.RefreshUpdateOnItemCountChanged);

                DliItem gone = Paste(main, view, site.Url("/watch?v=vgone"));
                DliItem item = Paste(main, view, site.Url("/watch?v=v01"));
                Assert.True(TestProgram.PumpUntil(() => item.State == DliItem.ItemState.Ready && gone.State == DliItem.ItemState.Failed, 20000));
                Assert.Equal("This video has been removed by the uploader.", ((DliItemInfo)gone.UserData).LastErrorMessage);
                DliItemInfo info = (DliItemInfo)item.UserData;
                Assert.Equal(3, info.StreamDefs.Count);

                // The format button opens the stream menu; the video-only stream is chosen.
                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.FormatButtonClicked, item, null));
                ContextMenuStrip menu = TestProgram.Field<ContextMenuStrip>(main, "contextMenu");
                ToolStripItem videoOnly = menu.Items.Cast<ToolStripItem>().Single(m => m.Tag is VssHelpers.StreamDef
                    && ((VssHelpers.StreamDef)m.Tag).VideoFormat == DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY);
                videoOnly.PerformClick();
                menu.Close();
                Assert.Equal(((VssHelpers.StreamDef)videoOnly.Tag).Id, info.SelectedItemFileId);

                // Subtitles: the split of the detected subtitle URLs is on the hidden DecryptText(67022)
                // (VideoDownloadHelper.cs:889); the test gives the list that split is for.
                provider.set(Main.Preferences.DownloadSubtitles.ToString(), true);
                info.CcUrls = new[] { site.Url("/timedtext?v=v01&lang=en&name=English") };
                provider.set(DVDVideoSoft.AppFxApi.Defs.PN.CreateM3UPlaylist.ToString(), true);

                // An MP3 preset is chosen in the quality combo; the original is kept.
                provider.set(DVDVideoSoft.AppFxApi.Defs.PN.SaveOriginalFiles.ToString(), true);
                ComboBox presets = TestProgram.Field<ComboBox>(main, "presetComboBox");
                presets.SelectedIndex = presets.Items.Cast<ComboBoxItem<DVDVideoSoft.Presets.Preset>>().ToList().FindIndex(p => p.Value != null && p.Value.Extension == "mp3");

                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.StartButtonClicked, item, null));
                float progressSeen = 0;
                Assert.True(TestProgram.PumpUntil(() =>
                {
                    if (item.State == DliItem.ItemState.Downloading && item.Progress < 100)
                        progressSeen = Math.Max(progressSeen, item.Progress);
                    return item.State == DliItem.ItemState.Completed || item.State == DliItem.ItemState.Failed;
                }, 60000));
                Assert.Equal(DliItem.ItemState.Completed, item.State);
                Assert.True(progressSeen > 0, "no progress was shown while downloading");

                string expected = Path.Combine(outDir, DownloadItemHelper.BuildOutputFileName(provider, item, "", -1, false));
                Assert.Equal(expected, info.OutputFileNameAfterDownloading);
                string probe = Probe(expected);
                Assert.Contains("video", probe);
                Assert.Contains("audio", probe);
                // The converted file is an MP3 with the tag. Its name, like every output name, is
                // the hidden format DecryptText(63588) (DownloadItemHelper.cs:452).
                probe = Probe(info.OutputFileNameAfterConversion);
                Assert.Contains("mp3,audio", probe);
                Assert.Contains("job 8", probe);
                string srt = Path.Combine(outDir, Path.GetFileNameWithoutExtension(info.OutputFileNameAfterConversion) + Localization.PayloadLoader.DecryptText(10948) + "en" + Localization.PayloadLoader.DecryptText(10954));
                Assert.Contains("Good morning from the lake.", File.ReadAllText(srt));
                Assert.True(TestProgram.PumpUntil(() => Directory.GetFiles(outDir, "*.m3u").Length == 1, 5000));
                Assert.Contains(expected, File.ReadAllText(Directory.GetFiles(outDir, "*.m3u")[0]));

                // Pause and resume: v02 is paused while it downloads, v03 is downloaded in the
                // meantime, and v02 then resumes to its end.
                presets.SelectedIndex = 0;
                provider.set(Main.Preferences.DownloadSubtitles.ToString(), false);
                DliItem paused = Paste(main, view, site.Url("/watch?v=v02"));
                DliItem other = Paste(main, view, site.Url("/watch?v=v03"));
                Assert.True(TestProgram.PumpUntil(() => paused.State == DliItem.ItemState.Ready && other.State == DliItem.ItemState.Ready, 20000));
                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.StartButtonClicked, paused, null));
                Assert.True(TestProgram.PumpUntil(() => paused.State == DliItem.ItemState.Downloading && paused.Progress > 0, 20000));
                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.PauseButtonClicked, paused, null));
                Assert.Equal(DliItem.ItemState.Paused, paused.State);
                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.StartButtonClicked, other, null));
                Assert.True(TestProgram.PumpUntil(() => other.State == DliItem.ItemState.Completed || other.State == DliItem.ItemState.Failed, 60000));
                Assert.Equal(DliItem.ItemState.Completed, other.State);
                TestProgram.Call(main, "ResumePausedItems", paused);
                Assert.True(TestProgram.PumpUntil(() => paused.State == DliItem.ItemState.Completed || paused.State == DliItem.ItemState.Failed, 60000));
                Assert.Equal(DliItem.ItemState.Completed, paused.State);
            }
            finally
            {
                main.Close();
                Directory.Delete(outDir, true);
            }
        }
    }
}
