/*
 * Turns pasted text into download links, creates list items, and starts their downloads.
 * ParseUrlList reduces raw text to a list of URLs, and CreateItem wraps one URL in an item in the
 * Opening state. AddItems checks proxy authentication, numbers output files, checks free disk
 * space and hands items to the download helper. AssignOutputFileIndexes and AssignOutputFileIndex
 * share the outputFileIndex counter under a lock on lastUpdated. The confirmation dialogs store
 * the user's answers in provider preferences instead of returning them directly.
 */
using System;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft.VideoUtils;
using Localization;
using Timer = System.Windows.Forms.Timer;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// Returns null only for null or empty input; otherwise it returns a list, which is empty
        /// when nothing was parsed and the text contains the "[la][la]" marker.
        /// </summary>
        private IList<string> ParseUrlList(string incomingText)
        {
            if (string.IsNullOrEmpty(incomingText))
            {
                return null;
            }

            if (Log.IsDebugEnabled)
                Log.Debug("Incoming text: " + incomingText);

            List<string> text = new List<string>();

            string youtubePlaylistAddress  = "youtube.com/playlist?list=";
            string thresholdYoutubeAddress = youtubePlaylistAddress + "PL";

            int idxOfPlaylistAddress = incomingText.IndexOf(thresholdYoutubeAddress);

            // The subtraction counts the characters that follow the "...list=PL" match; with 3 or
            // fewer, the text is swapped for the fallback text. Example:
            // "youtube.com/playlist?list=PLab" leaves 2 trailing characters, so it is swapped.
            if (idxOfPlaylistAddress != -1 && incomingText.Length - thresholdYoutubeAddress.Length - idxOfPlaylistAddress <= 3)
            {
                // Every later check in this method, including the raw-text fallback, runs on the
                // replaced text.
                incomingText = (string)Core.DownloadItemHelper.FallbackText;
            }

            string bstrLinks  = "";
            uint   bstrMaxLen = 28000u;

            Cursor = Cursors.WaitCursor;

            // The native parser writes links separated by CRLF into this buffer, limited to
            // bstrMaxLen characters.
            System.Text.StringBuilder parsedLinksBuilder = new System.Text.StringBuilder((int) bstrMaxLen);
            dlhpr.parseUrlsFromText(incomingText, parsedLinksBuilder, bstrMaxLen);
            bstrLinks = parsedLinksBuilder.ToString();
            // Resetting length and capacity releases the large buffer once its content has been
            // copied to bstrLinks.
            parsedLinksBuilder.Length = 0;
            parsedLinksBuilder.Capacity = 0;

            // Restores the cursor set before the parse call; if the parse throws, the wait cursor
            // stays.
            Cursor = Cursors.Default;

            List<string> newLinks = new List<string>();

            if (!string.IsNullOrEmpty(bstrLinks))
            {
                List<string> separator = new List<string>
                {
                    "\r\n"
                };

                // RemoveEmptyEntries drops blank lines, so consecutive separators never produce
                // empty URLs.
                newLinks = new List<string>(bstrLinks.Split(separator.ToArray(), StringSplitOptions.RemoveEmptyEntries));
            }

            Log.Debug("Src length: " + incomingText.Length);

            int idxOfPlaylistAddressAfterParse = incomingText.IndexOf(youtubePlaylistAddress);

            // This matches a playlist address followed by at most 3 characters, and keeps only the
            // first 10 links. Example: 25 parsed links become links 0 to 9.
            if (idxOfPlaylistAddressAfterParse >= 0 && incomingText.Length <= idxOfPlaylistAddressAfterParse + youtubePlaylistAddress.Length + 3 && newLinks.Count > 10)
            {
                newLinks.RemoveRange(10, newLinks.Count - 10);
            }

            // When the ParseDMPlaylists preference is off, a playlist paste keeps only the first
            // link.
            if (idxOfPlaylistAddressAfterParse >= 0 && !GetProvider().getBool(Preferences.ParseDMPlaylists.ToString()) && newLinks.Count > 1)
            {
                newLinks.RemoveRange(1, newLinks.Count - 1);
            }

            // Runs after both truncations, so it reverses the links that were kept, not the full
            // parsed set.
            if (idxOfPlaylistAddressAfterParse >= 0 && newLinks.Count > 1)
            {
                newLinks.Reverse();
            }

            {
                // When the parser found nothing, the raw text is used as a single URL.
                if (newLinks.Count == 0)
                {
                    string sFixedUrl = incomingText;
                    if (!sFixedUrl.Contains("[la][la]"))
                    {
                        newLinks.Add(sFixedUrl);
                    }
                }

                return newLinks;
            }
        }

        /// <summary>
        /// The DliItemInfo attached as UserData is what the numbering methods later cast to. Items
        /// that lack it would throw there.
        /// </summary>
        private DliItem CreateItem(string url)
        {
            DliItem     item    = null;
            DliItemInfo dliInfo = null;

            if (Log.IsDebugEnabled)
                Log.Debug("Open stream. Please wait.");

            item          = new DliItem(url);
            dliInfo       = new DliItemInfo();
            item.UserData = dliInfo;
            item.State    = DliItem.ItemState.Opening;

            return item;
        }

        /// <summary>
        /// Restores and focuses the main window before a modal dialog, so the dialog does not
        /// appear behind a minimized form.
        /// </summary>
        private void RestoreWindow()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            Activate();
        }

        private bool ConfirmPasteAsPlaylist(string reasonText)
        {
            CheckedMessageBox mgBox        = new CheckedMessageBox(this);
            bool              bDontAskAgain = false;

            RestoreWindow();

            // The checkbox state comes back through the ref argument.
            DialogResult      result       = mgBox.Show((string)GetConfirmText(), (string)GetVideoPlaylistHint(), (string)GetDontAskAgainText(), ref bDontAskAgain);

            // Only an explicit Yes stores true; No or closing the dialog stores false.
            GetProvider().set(Preferences.PasteVideoAsPlaylist.ToString(), result == DialogResult.Yes);

            // A ticked "don't ask again" box stores false, so later calls can skip this dialog.
            GetProvider().set(Preferences.AskToPastePlaylist.ToString(), !bDontAskAgain);

            // The result is read back from the provider, so the caller gets the value that was
            // just stored.
            return GetProvider().getBool(Preferences.PasteVideoAsPlaylist.ToString());
        }

        private void ConfirmPasteAddedUrls(string title, string urlsText)
        {
            // Once the user has ticked "don't ask again", the dialog is skipped and the stored
            // PasteAddedUrls value stays unchanged.
            if (!GetProvider().getBool(Preferences.AskToPasteAddedUrls.ToString()))
            {
                return;
            }

            CheckedMessageBox mgBox = new CheckedMessageBox(this);
            bool checkboxAsk = false;
            string text = "";
            DialogResult dialogResult;

            // With no URL text, the shorter template is used; otherwise the URL list is inserted
            // as the second format argument.
            if (string.IsNullOrEmpty(urlsText))
            {
                text = string.Format(PayloadLoader.DecryptText(12010), GetVideoText(), title,
                    GetVideoAlreadyInListText(), GetReDownloadUrlText());
            }
            else
            {
                text = string.Format(PayloadLoader.DecryptText(12048), GetVideoText(), urlsText, title,
                    GetVideoAlreadyInListText(), GetReDownloadUrlText());
            }

            RestoreWindow();

            dialogResult = mgBox.Show((string)GetConfirmText(), text, (string)GetDontAskAgainText(), ref checkboxAsk);

            // The answer is stored, not returned; callers read PasteAddedUrls afterwards.
            GetProvider().set(Preferences.PasteAddedUrls.ToString(), dialogResult == DialogResult.Yes);

            GetProvider().set(Preferences.AskToPasteAddedUrls.ToString(), !checkboxAsk);
        }

        private void OnPollTimerTick(object sender, EventArgs e)
        {
            (sender as Timer).Stop();
            // The timer is stopped first so this handler runs once per start, then the wait form
            // is closed before URLs are queued.
            pleaseWaitForm.CloseForm();

            // The text to queue travels in the timer's Tag; an empty tag closes the wait form
            // without queuing anything.
            string tag = pollTimer.Tag as string;
            if (!string.IsNullOrEmpty(tag))
            {
                QueueUrlsForDownload(tag, true, false, false, false, false);
            }
        }

        /// <summary>
        /// A null item starts every startable item in the list; a non-null item starts only that
        /// one.
        /// </summary>
        private void AddItems(DliItem item)
        {
            Log.Info(PayloadLoader.DecryptText(12094));

            if (bAuthRequired)
            {
                // When authentication is required, a successful proxy check refreshes the proxy
                // settings; otherwise nothing is started.
                if (CheckProxy(false))
                {
                    UpdateProxySettings();
                }
                else if (bAuthRequired)
                {
                    return;
                }
            }

            LogItemInfo(PayloadLoader.DecryptText(12132), item);
            LogCurrentPreset();

            List<DliItem> itemsToDownload = new List<DliItem>();

            // Numbering runs before any item is enqueued, so the file names get their indexes
            // first.
            AssignOutputFileIndexes();

            if (GetProvider().getBool(Defs.PN.TagsEditingEnabled.ToString()))
            {
                RunDefaultAction();
            }

            if (item != null)
            {
                // A single item that cannot start ends the call before the sleep and UI updates
                // below.
                if (!CanStartItem(item, true))
                {
                    return;
                }

                ProcessItem(item);
            }
            else
            {
                bool hasItemsToStart = false;

                // Items are enqueued and added to currentRunItems during this loop, before the disk
                // space check below.
                foreach (DliItem listItem in downloadView.Items)
                {
                    if (!CanStartItem(listItem, false))
                    {
                        continue;
                    }

                    EnqueueItem(listItem);
                    hasItemsToStart = true;
                    currentRunItems.Add(listItem);
                    UpdateConversionProgress(listItem);
                    itemsToDownload.Add(listItem);
                }

                if (hasItemsToStart)
                {
                    ulong requiredSpace;
                    // The free-space check runs only when at least one item was collected.
                    if (!HasEnoughDiskSpace(null, out requiredSpace))
                    {
                        ShowMessageBox(
                            FormatStringThreeArgs(
                                Core.DownloadItemHelper.ReplaceText(GetNotEnoughSpaceText(), PayloadLoader.DecryptText(12152), PayloadLoader.DecryptText(12160)),
                                FormatSize(requiredSpace, false),
                                GetDirectoryRootPath(getOutputFolder())),
                            GetInformationText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // On failure the method returns before any download task is queued.
                        CleanupCompletedItems(null);
                        return;
                    }

                    // Tasks are queued while holding setSystemProxyLocker, so they are not added
                    // in the middle of a proxy settings change that uses the same lock.
                    lock (setSystemProxyLocker)
                    {
                        if (itemsToDownload.Count > 0)
                        {
                            foreach (DliItem downloadItem in itemsToDownload)
                            {
                                QueueDownload(downloadItem, false);
                            }
                        }
                    }
                }
            }

            if (!ignoreFailures)
            {
                // System sleep is turned off only while ignoreFailures is false; setting the flag
                // afterwards skips this step on later calls.
                int sleepState = SysUtils.DeactivateSystemSleep();
                Log.Debug(PayloadLoader.DecryptText(12166) + sleepState);
            }

            ignoreFailures = true;
            UpdateMenuItems();
            SetControlsState();
            downloadView.Refresh();
            Log.Debug(PayloadLoader.DecryptText(12234));
        }

        private void QueueDownload(DliItem item, bool forceStart = false)
        {
            // forceStart is not passed on; every item goes to the helper in Download mode.
            CreateDownloadHelper().AddTask(item, VideoDownloadHelper.Mode.Download, -1);
        }

        private void AssignOutputFileIndexes()
        {
            // Shares the lastUpdated lock with AssignOutputFileIndex, so the two never read and
            // write outputFileIndex at the same time.
            lock (lastUpdated)
            {
                if (!GetProvider().getBool(Preferences.EnumerateOutputFileNames.ToString()))
                {
                    return;
                }

                int indexToAddToFileName = outputFileIndex;
                
                // Walks from the last list row to the first, so lower rows get lower numbers.
                for (int itemIdx = downloadView.Items.Count - 1; itemIdx >= 0; --itemIdx)
                {
                    DliItem listItem = downloadView.Items[itemIdx];
                    
                    // Only Ready or PreReady items with no index yet (0 or less) are numbered, so
                    // repeated calls do not renumber them.
                    if (listItem.State == DliItem.ItemState.Ready || listItem.State == DliItem.ItemState.PreReady)
                    {
                        DliItemInfo itemInfo = listItem.UserData as DliItemInfo;

                        if (itemInfo.IndexToAddToFileName <= 0)
                        {
                            // Example: outputFileIndex 5, the last row is a multi item with 3
                            // checked videos, and above it is a single item. The multi item gets 5
                            // and the counter moves to 8. Its sub-items get 0, 1, 2, or 2, 1, 0
                            // when reversed. The single item gets 8 and the counter ends at 9.
                            if (listItem.IsMultiItem)
                            {
                                // With separate enumeration, each multi item starts at 1 and the
                                // shared counter does not move.
                                if (GetProvider().getBool(Preferences.SeparateEnumeration.ToString()))
                                {
                                    itemInfo.IndexToAddToFileName = 1;
                                }
                                else
                                {
                                    itemInfo.IndexToAddToFileName = indexToAddToFileName;
                                    indexToAddToFileName += listItem.CheckedVideoCount;
                                }
                                foreach (DliItem subItem in itemInfo.CheckedSubItems)
                                {
                                    (subItem.UserData as DliItemInfo).IndexToAddToFileName =
                                        GetProvider().getBool(Preferences.ReverseEnumeration.ToString()) ? 
                                            itemInfo.CheckedSubItems.Count - itemInfo.CheckedSubItems.IndexOf(subItem) - 1 : 
                                            itemInfo.CheckedSubItems.IndexOf(subItem);
                                }
                            }
                            else
                            {
                                itemInfo.IndexToAddToFileName = indexToAddToFileName++;
                            }
                        }
                    }
                }
                // The counter is stored back so the next call continues from where this one
                // stopped.
                outputFileIndex = indexToAddToFileName;
            }
        }

        /// <summary>
        /// Unlike the list-wide version, this numbers the given item whatever its state and
        /// overwrites any index it already has.
        /// </summary>
        private void AssignOutputFileIndex(DliItem item)
        {
            lock (lastUpdated)
            {
                if (!GetProvider().getBool(Preferences.EnumerateOutputFileNames.ToString()))
                {
                    return;
                }

                int indexToAddToFileName = outputFileIndex;
                
                DliItemInfo itemInfo = item.UserData as DliItemInfo;
                if(item.IsMultiItem)
                {
                    if (GetProvider().getBool(Preferences.SeparateEnumeration.ToString()))
                    {
                        itemInfo.IndexToAddToFileName = 1;
                    }
                    else
                    {
                        itemInfo.IndexToAddToFileName = indexToAddToFileName;
                        indexToAddToFileName += item.CheckedVideoCount;
                    }
                                
                    // Sub-item indexes are zero-based positions in CheckedSubItems, counted from
                    // the end when ReverseEnumeration is set.
                    foreach (DliItem subItem in itemInfo.CheckedSubItems)
                    {
                        (subItem.UserData as DliItemInfo).IndexToAddToFileName =
                            GetProvider().getBool(Preferences.ReverseEnumeration.ToString()) ? 
                                itemInfo.CheckedSubItems.Count - itemInfo.CheckedSubItems.IndexOf(subItem) - 1 : 
                                itemInfo.CheckedSubItems.IndexOf(subItem);
                    }
                }
                else
                {
                    // A single item takes the current counter value, and the counter then moves up
                    // by one.
                    itemInfo.IndexToAddToFileName = indexToAddToFileName++;
                }
                outputFileIndex = indexToAddToFileName;
            }//lock
        }//method
    }//class
}//file
