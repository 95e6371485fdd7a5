/*
 * Handles two jobs for the main window. Switching the UI language moves the check mark in the
 * language menu, re-localizes the texts, rebuilds the popular-list menu captions and saves the
 * chosen culture. Looking up tags for a converted file starts a worker thread and shows a modal
 * wait form that the worker closes when it finishes. On that worker, RockIdHelper analyzes the
 * output file. ApplyTagsToFile then hops to the UI thread to copy the found artist, title, album,
 * genre, year, track and artwork into the item's TagsInfo, report errors and refresh the advanced
 * tags dialog. The tagsForm field is the state shared between the two threads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.RockIdHelper;
using DVDVideoSoft.Utils;
using Localization;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// Finds the menu items whose Tag string equals the current and the requested culture in
        /// one pass, then moves the check mark between them. If several items share a tag, the
        /// later one wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeLanguage(string cultureName)
        {
            if (Log.IsTraceEnabled)
            {
                Log.Trace(PayloadLoader.DecryptText(16826) + cultureName);
            }

            // Comparing against the active UI culture makes a repeat selection of the current
            // language do nothing, with no re-localization and no write.
            string currentCulture = Thread.CurrentThread.CurrentUICulture.Name;
            if (cultureName == currentCulture)
            {
                return;
            }

            int currentIndex = -1;
            int newIndex = -1;
            for (int i = 0; i < languageMenu.DropDownItems.Count; i++)
            {
                if (languageMenu.DropDownItems[i].Tag as string == currentCulture)
                {
                    currentIndex = i;
                }

                if (languageMenu.DropDownItems[i].Tag as string == cultureName)
                {
                    newIndex = i;
                }
            }

            (languageMenu.DropDownItems[currentIndex] as ToolStripMenuItem).Checked = false;
            (languageMenu.DropDownItems[newIndex] as ToolStripMenuItem).Checked = true;
            // Texts are re-applied before the culture is persisted, so the saved value follows the
            // culture that was just applied.
            UpdatePopularMenuTexts(cultureName);
            locMgr.WriteCurrentCulture();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePopularMenuTexts(string cultureName)
        {
            // The culture has to be applied first because the Latest and LatestFunny formats below
            // are read as localized texts after the switch.
            locMgr.ApplyCultureForAll(cultureName);
            foreach (ToolStripItem item in popularMenuItem.DropDownItems)
            {
                MediaFormatHelper.PopularListItem popularItem = item.Tag as MediaFormatHelper.PopularListItem;
                // Items whose Tag is not a PopularListItem keep their text untouched.
                if (popularItem == null)
                {
                    continue;
                }

                string format = popularItem.Category == MediaFormatHelper.PopularListCategory.LatestFunny
                    ? (string)GetLatestFunnyFromText()
                    : popularItem.Category == MediaFormatHelper.PopularListCategory.Latest
                        ? (string)GetLatestFromText()
                        : PayloadLoader.DecryptText(16884);
                // The chosen format receives the item's Title as {0}. For example, a format
                // "Latest: {0}" with Title "Rock" gives "Latest: Rock".
                item.Text = string.Format(format, popularItem.Title);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by StartTagLookup. The analyzer fills entries and
        /// returns a result code, and both are handed to ApplyTagsToFile with silent set to false,
        /// so failures are reported to the user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AnalyzeConvertedFile(ConversionItem item)
        {
            if (!File.Exists(item.OutFilePath))
            {
                return;
            }

            DictHelper entries = new DictHelper();
            RockIdHelper rockId = new RockIdHelper();
            int result = rockId.Analyze(item.OutFilePath, entries);
            try
            {
                // Any exception while applying tags is swallowed, so the wait form below is still
                // closed.
                ApplyTagsToFile(item.Info as TagsInfo, result, entries, false);
            }
            catch (Exception)
            {
            }

            // Closing tagsForm here is what ends the modal wait shown in StartTagLookup.
            if (tagsForm != null)
            {
                tagsForm.CloseForm();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunAnalysisThread(object item)
        {
            Log.Debug(PayloadLoader.DecryptText(16894));
            AnalyzeConvertedFile(item as ConversionItem);
            Log.Debug(PayloadLoader.DecryptText(16952));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartTagLookup(ConversionItem item)
        {
            if (!File.Exists(item.OutFilePath))
            {
                return;
            }

            // The thread starts before the wait form is created and shown. The form receives the
            // output file's name for display.
            Thread thread = new Thread(new ParameterizedThreadStart(RunAnalysisThread));
            thread.Start(item);
            tagsForm = new GettingTagsForm(GetAdvancedTagsDialog());
            tagsForm.ShowModal(Path.GetFileName(item.OutFilePath));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTagsToFile(TagsInfo tags, int errorCode, DictHelper entries, bool silent)
        {
            // Invoke re-runs this method on the UI thread with the same arguments, because the
            // dialogs and message boxes below belong to that thread.
            if (InvokeRequired)
            {
                Invoke(new ApplyTagsCallback(ApplyTagsToFile), new object[] { tags, errorCode, entries, silent });
                return;
            }

            // Tags are copied even when errorCode is non-zero, so any entries that were found
            // still land in the tags.
            CopyTagsAndFill(tags, entries);
            if (errorCode == 0 || silent)
            {
                return;
            }

            // Code 1287 shows a connection error. Codes 1288 and 1289 show nothing but are still
            // logged. Any other non-zero code shows the "can't find tags" message.
            if (errorCode == 1287)
            {
                ShowMessageWithOwner(GetAdvancedTagsDialog(), GetConnectionErrorText(), GetInformationText());
            }
            else if (errorCode != 1289 && errorCode != 1288)
            {
                ShowMessageWithOwner(GetAdvancedTagsDialog(), GetCantFindTagsText(), GetInformationText());
            }

            Log.Error(PayloadLoader.DecryptText(17012) + tags.Title + PayloadLoader.DecryptText(17058) + errorCode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyTagsAndFill(TagsInfo tags, DictHelper entries)
        {
            if (entries == null || tags == null)
            {
                return;
            }

            // While the advanced tags dialog is visible, tags is replaced by a new TagsInfo built
            // from it. The fill below then writes into that new object, and its result reaches
            // only the dialog.
            if (OptionsForm.IsControlVisible(GetAdvancedTagsDialog()))
            {
                tags = new TagsInfo(tags);
            }

            FillTagsFromEntries(entries, tags);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillTagsFromEntries(DictHelper entries, TagsInfo tags)
        {
            if (entries == null)
            {
                return;
            }

            // Each field is overwritten only when its entry has a non-empty value, so tags the
            // file already had survive a partial match. Track maps to Title and Release maps to
            // Album.
            string artist = entries.FindEntry(DVDVideoSoft.RockId_EXTERN.RockIdEntryIds.Artist.ToString()).GetValue();
            if (!string.IsNullOrEmpty(artist))
            {
                tags.Artist = artist;
            }

            string title = entries.FindEntry(DVDVideoSoft.RockId_EXTERN.RockIdEntryIds.Track.ToString()).GetValue();
            if (!string.IsNullOrEmpty(title))
            {
                tags.Title = title;
            }

            string album = entries.FindEntry(DVDVideoSoft.RockId_EXTERN.RockIdEntryIds.Release.ToString()).GetValue();
            if (!string.IsNullOrEmpty(album))
            {
                tags.Album = album;
            }

            string genre = entries.FindEntry(DVDVideoSoft.RockId_EXTERN.RockIdEntryIds.ReleaseGenre.ToString()).GetValue();
            if (!string.IsNullOrEmpty(genre))
            {
                tags.Genre = genre;
            }

            string releaseDate = entries.FindEntry(DVDVideoSoft.RockId_EXTERN.RockIdEntryIds.ReleaseDate.ToString()).GetValue();
            if (!string.IsNullOrEmpty(releaseDate))
            {
                // Convert.ToDateTime parses with the current culture, and only the year is kept.
                // For example, "2010-05-01" becomes "2010". An unparseable value throws.
                DateTime date = Convert.ToDateTime(releaseDate);
                tags.Year = date.Year.ToString();
            }

            string trackNumberText = entries.FindEntry(DVDVideoSoft.RockId_EXTERN.RockIdEntryIds.TrackNumber.ToString()).GetValue();
            int trackNumber;
            // Empty, non-numeric, zero or negative values leave Track as it was. For example, "07"
            // becomes 7.
            if (int.TryParse(trackNumberText, out trackNumber) && trackNumber > 0)
            {
                tags.Track = trackNumber;
            }

            string artworkUrl = entries.FindEntry(DVDVideoSoft.RockId_EXTERN.RockIdEntryIds.ReleaseArtworkUrl.ToString()).GetValue();
            if (!string.IsNullOrEmpty(artworkUrl))
            {
                PictureBox pictureBox = new PictureBox();
                // PictureBox.Load fetches the image from the URL synchronously on this thread. The
                // artwork is registered as Original only if SaveArtworkToFile produced an existing
                // file; File.Exists returns false for null.
                pictureBox.Load(artworkUrl);
                string artworkFile = SaveArtworkToFile(pictureBox.Image);
                if (File.Exists(artworkFile))
                {
                    tags.Artworks.Add(ArtworkType.Original, artworkFile);
                    tags.Artworks.UsableArtwork = ArtworkType.Original;
                    tags.ArtworkFileName = artworkFile;
                }
            }

            if (OptionsForm.IsControlVisible(GetAdvancedTagsDialog()))
            {
                GetAdvancedTagsDialog().Update(tags);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagsInfo FindTagsForFile(string filePath)
        {
            // For a multi-item, only its sub-items are checked and the parent's own ConvItem is
            // skipped. The first exact path match wins, and null means no item produced that file.
            foreach (DliItem item in downloadView.Items)
            {
                DliItemInfo info = item.UserData as DliItemInfo;
                if (item.IsMultiItem)
                {
                    foreach (DliItem subItem in info.SubItems)
                    {
                        DliItemInfo subInfo = subItem.UserData as DliItemInfo;
                        if (subInfo.ConvItem != null && subInfo.ConvItem.OutFilePath == filePath)
                        {
                            return subInfo.ConvItem.Info as TagsInfo;
                        }
                    }

                    continue;
                }

                if (info.ConvItem != null && info.ConvItem.OutFilePath == filePath)
                {
                    return info.ConvItem.Info as TagsInfo;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SaveArtworkToFile(Image image)
        {
            if (image == null)
            {
                return null;
            }

            // The configured output folder is created if it is missing. If creating it throws, the
            // My Video folder is used instead, without being created.
            string folder = GetProvider().getString(Defs.PN.OutputFolder.ToString());
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch
            {
                folder = FileUtils.GetMyVideoFolderPath();
            }

            // Null here, like a failed save below, tells the caller there is no artwork file.
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return null;
            }

            // The file path comes from a loaded format that takes the folder as {0}.
            // AppendIndexToFileName then adjusts the name with an index.
            string filePath = string.Format(PayloadLoader.DecryptText(17080), folder);
            filePath = FileUtils.AppendIndexToFileName(filePath);

            string result;
            try
            {
                image.Save(filePath);
                result = filePath;
            }
            catch
            {
                result = null;
            }

            return result;
        }
    }
}
