using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeAllDownload.Tests
{
    /// <summary>
    /// A playlist of the local site is parsed into its first 20 videos (unpaid), another
    /// playlist is cancelled while it waits, the playlist dialog picks two videos and a format,
    /// only those two are downloaded, and their tags are edited.
    /// </summary>
    [Collection("LocalSite")]
    public class PlaylistJobTests
    {
        private readonly LocalSiteFixture site;

        public PlaylistJobTests(LocalSiteFixture site)
        {
            this.site = site;
        }

        // A pasted playlist URL, handed to the playlist parser as QueueUrlsForDownload does with a playlist.
        private static DliItem Paste(Main main, Dl2View view, string url)
        {
            DliItem item = TestProgram.AddJob(main, view, url, out uint urlSubtype);
            DliItemInfo info = (DliItemInfo)item.UserData;
            StringBuilder buffer = new StringBuilder(4000);
            int urlType = info.UrlType, playlistSubtype = (int)urlSubtype;
            Assert.Equal(0, dlhpr.normalizePlaylistUrl(info.Id, item.Url, ref urlType, ref playlistSubtype, buffer, 4000));
            item.Url = buffer.ToString();
            info.UrlType = urlType;
            info.UrlSubtype = playlistSubtype;
            item.Kind = DliItem.DownloadItemKind.Playlist;
            item.State = DliItem.ItemState.Opening;
            ((PlaylistParser)TestProgram.Call(main, "GetPlaylistParser")).AddTask(info.Id, item.Url, info.UrlType, playlistSubtype);
            return item;
        }

        [Fact]
        public void PlaylistIsParsedPickedInTheDialogAndDownloaded()
        {
            TestProgram.ResetState();
            string outDir = Path.Combine(TestProgram.DataRoot, "out");
            Directory.CreateDirectory(outDir);
            Main main = TestProgram.OpenMainWindow();
            try
            {
                main.GetProvider().set(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString(), outDir);
                Dl2View view = TestProgram.Field<Dl2View>(main, "downloadView");
                string bigUrl = site.Url("/playlist?list=PLbig");
                TestProgram.Call(main, "QueueUrlsForDownload", bigUrl, true, false, true, false, false);
                Assert.Empty(view.Items);

                // Cancelling a waiting playlist stops just that one: the one before and the one
                // after it are still parsed (the empty one fails).
                DliItem big = Paste(main, view, bigUrl);
                DliItem cancelled = Paste(main, view, site.Url("/playlist?list=PLnature"));
                DliItem empty = Paste(main, view, site.Url("/playlist?list=PLempty"));
                TestProgram.Call(main, "StopPlaylist", cancelled);
                DliItemInfo info = (DliItemInfo)big.UserData;
                Assert.True(TestProgram.PumpUntil(() => info.ItemsReadyToDownload && empty.State != DliItem.ItemState.Opening, 30000));
                TestProgram.Pump(500);
                Assert.Equal(DliItem.ItemState.Opening, cancelled.State);
                Assert.Equal(DliItem.ItemState.Failed, empty.State);
                // PLbig has 24 videos; the unpaid limit keeps 20.
                Assert.Equal(20, big.VideoCount);
                Assert.Equal(site.Url("/watch?v=v20"), info.SubItems[19].Url);
                // A renamed playlist row takes its folder from the resolved output folder.
                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.TitleChanged, big, null));
                Assert.StartsWith((string)TestProgram.Call(main, "ResolveDownloadFolder", outDir), info.OutputFolder);

                // The quality presets come from a file whose name is hidden (DecryptText(4808),
                // Main.DvsMainOverrides.cs:285); two of the custom presets stand in for them.
                TestProgram.Field<PresetCollection>(main, "presetCollection").Presets.AddRange(TestProgram.Field<PresetCollection>(main, "customPresetCollection").Presets.Take(2));

                // A double click opens the playlist dialog: the second quality becomes the default
                // format, two videos are kept, the second with its audio stream, and OK closes it.
                Exception inDialog = null;
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    PlaylistForm form = TestProgram.Field<PlaylistForm>(main, "playlistForm");
                    Dl2View rows = form == null ? null : TestProgram.Field<Dl2View>(form, "downloadListView");
                    if (rows == null || !form.Visible || rows.Items.Count() < 20)
                        return;
                    timer.Stop();
                    try
                    {
                        TestProgram.Field<ToolStripMenuItem>(form, "presetsMenuItem").DropDownItems[1].PerformClick();
                        TestProgram.Field<ToolStripMenuItem>(form, "uncheckAllMenu").PerformClick();
                        foreach (DliItem row in new[] { rows.Items.ElementAt(0), rows.Items.ElementAt(2) })
                            TestProgram.Call(form, "OnRowAction", rows, new Dl2View.RowActionEventArgs(ListItemActionType.CheckClicked, row, true));
                        TestProgram.Call(form, "OnRowAction", rows, new Dl2View.RowActionEventArgs(ListItemActionType.FormatButtonClicked, rows.Items.ElementAt(2), null));
                        ContextMenuStrip menu = TestProgram.Field<ContextMenuStrip>(form, "formatMenu");
                        menu.Items.Cast<ToolStripItem>().Single(m => m.Tag is VssHelpers.StreamDef && ((VssHelpers.StreamDef)m.Tag).VideoFormat
                            == DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO).PerformClick();
                        menu.Close();
                    }
                    catch (Exception ex)
                    {
                        inDialog = ex;
                    }
                    TestProgram.Field<Button>(form, "closeButton").PerformClick();
                };
                timer.Start();
                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.DoubleClick, big, null));
                Assert.Null(inDialog);
                Assert.Equal(1, main.GetProvider().getInt(DVDVideoSoft.AppFxApi.Defs.PN.DesiredVideoQuality.ToString()));
                DliItem[] picked = { info.SubItems[0], info.SubItems[2] };
                Assert.Equal(2, big.CheckedVideoCount);
                Assert.Equal(picked, info.CheckedSubItems);
                Assert.Equal(DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO,
                    ((DliItemInfo)picked[1].UserData).GetSelectedFormat().VideoFormat);

                // Start on the playlist row downloads the checked videos only.
                TestProgram.Call(main, "OnRowAction", view, new Dl2View.RowActionEventArgs(ListItemActionType.StartButtonClicked, big, null));
                Assert.True(TestProgram.PumpUntil(() => big.State == DliItem.ItemState.Completed || big.State == DliItem.ItemState.Failed, 60000));
                Assert.Equal(DliItem.ItemState.Completed, big.State);
                Assert.All(picked, v => Assert.Equal(DliItem.ItemState.Completed, v.State));
                Assert.All(info.SubItems.Except(picked), v => Assert.NotEqual(DliItem.ItemState.Completed, v.State));
                string[] files = picked.Select(v => ((DliItemInfo)v.UserData).OutputFileNameAfterDownloading).ToArray();
                Assert.All(files, f => Assert.Equal(info.OutputFolder, Path.GetDirectoryName(f)));
                Assert.Equal(2, files.Distinct().Count(File.Exists));
                Assert.StartsWith(outDir, info.OutputFolder);

                // Edit tags on the playlist row, closed with OK: the tags of the two downloaded
                // videos go back to those two; a video left out keeps its own.
                object leftOutTags = ((DliItemInfo)info.SubItems[1].UserData).ConvItem.Info;
                Timer ok = new Timer { Interval = 200 };
                ok.Tick += (s, e) =>
                {
                    foreach (Form tags in Application.OpenForms.OfType<DVDVideoSoft.AppFx.TagsFormAdvanced>().ToList())
                    {
                        ok.Stop();
                        tags.DialogResult = DialogResult.OK;
                    }
                };
                ok.Start();
                view.SelectItem(big);
                TestProgram.Call(main, "ShowConversionSettings", null, EventArgs.Empty);
                ok.Stop();
                TestProgram.Pump(500);
                Assert.Same(leftOutTags, ((DliItemInfo)info.SubItems[1].UserData).ConvItem.Info);
            }
            finally
            {
                main.Close();
                TestProgram.ResetState();
            }
        }
    }
}
