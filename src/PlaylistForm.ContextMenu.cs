/*
 * Context-menu and button handlers for the playlist form. Before the menu shows, UpdateMenuState
 * selects the row under the cursor and enables each command from the selection, currentItem's
 * state and currentItemInfo.SubItems. The command handlers then act on GetSelectedVideoItems: they
 * copy, open, redownload or remove entries, or open an output folder. Removal works on whichever
 * view UseSimplifiedList picks, and then refreshes the counters and the select-all box.
 */
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using System.Collections.Generic;
using DVDVideoSoft.YouTubeResources;
using Core;

namespace FreeAllDownload
{
    public partial class PlaylistForm : LocalizableForm, IPlaylist
    {
        void UpdateMenuState(object sender, CancelEventArgs e)
        {
            // Selecting the row under the cursor first makes a right-click count as a selection,
            // so the counts below include the clicked row.
            downloadListView.SelectItemAtPoint(WinApi.GetCursorPos());

            int nItemsCount = GetSelectedVideoItems().Count;

            // Both remove commands are switched off here whatever the selection is.
            removeAllMenu.Enabled = false;
            removeSelectedMenu.Enabled = false;
            redownloadSelectedMenu.Enabled = (nItemsCount > 0);
            // Redownloading failed items is offered only while currentItem is not active and at
            // least one failed item exists.
            redownloadFailedMenu.Enabled = !DownloadItemHelper.IsItemActive(currentItem) && HasFailedItems();
            jumpToCurrentMenu.Enabled = (currentItem.State == DliItem.ItemState.Processing);
            copyTitlesMenu.Enabled = (nItemsCount > 0);
            copyLinkMenu.Enabled = (nItemsCount > 0);
            openInBrowserMenu.Enabled = (nItemsCount > 0);
            // Export writes every sub-item, so it only needs the list to be non-empty, not a
            // selection.
            exportMenu.Enabled = (currentItemInfo.SubItems.Count > 0);
            checkFoundMenu.Enabled = (currentItemInfo.SubItems.Count > 0) && !string.IsNullOrEmpty(searchBox.Text);
            openFolderMenu.Enabled = IsSingleCompletedSelected();

            invertChecksMenu.Enabled = checkAllMenu.Enabled = uncheckAllMenu.Enabled =
                (currentItem.State == DliItem.ItemState.Ready) && (currentItemInfo.SubItems.Count >= 0);

            sortMenu.Enabled = !DownloadItemHelper.IsItemActive(currentItem);

            // Reads checkAllMenu.Enabled, so it must come after the assignment above that sets it.
            checkSelectedMenu.Enabled = uncheckSelectedMenu.Enabled = checkMissingMenu.Enabled =
                checkAllMenu.Enabled && HasActionableItems();

            editTagsMenu.Enabled = (nItemsCount > 0);
        }

        /// <summary>
        /// True only for exactly one selected item, and only if it has completed; zero or several
        /// selections give false.
        /// </summary>
        private bool IsSingleCompletedSelected()
        {
            IList<DliItem> items = GetSelectedVideoItems();
            if (items.Count != 1)
                return false;

            return items[0].State == DliItem.ItemState.Completed;
        }

        /// <summary>
        /// Returns false as soon as any selected item is Completed, Failed or Cancelled. An empty
        /// selection gives true.
        /// </summary>
        private bool HasActionableItems()
        {
            IList <DliItem> items = GetSelectedVideoItems();
            foreach (DliItem i in items)
            {
                if (i.State == DliItem.ItemState.Completed)
                    return false;
                if (i.State == DliItem.ItemState.Failed)
                    return false;
                if (i.State == DliItem.ItemState.Cancelled)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Copy titles for selected items only
        /// </summary>
        void CopyTitlesToClipboard(object sender, EventArgs e)
        {
            // With nothing selected, the clipboard is left unchanged.
            if (GetSelectedVideoItems().Count == 0)
                return;

            try
            {
                string sUrls = "";

                foreach (DliItem item in GetSelectedVideoItems())
                {
                    // A newline goes in before every title except the first, so there is no
                    // trailing newline. For titles A and B the text is "A", a newline, then "B".
                    if (!string.IsNullOrEmpty(sUrls))
                        sUrls = sUrls + Environment.NewLine;
                    sUrls = sUrls + item.Title;
                }

                // Any exception from building the text or setting the clipboard is caught and
                // discarded.
                ClipboardUtils.SetText(sUrls);
            }
            catch (Exception) { }
        }

        void CopyUrlsToClipboard(object sender, EventArgs e)
        {
            if (GetSelectedVideoItems().Count == 0)
                return;

            try
            {
                string sUrls = "";

                foreach (DliItem item in GetSelectedVideoItems())
                {
                    if (!string.IsNullOrEmpty(sUrls))
                        sUrls = sUrls + Environment.NewLine;
                    // Uses the same joining as CopyTitlesToClipboard, but with each item's Url.
                    sUrls = sUrls + item.Url;
                }

                ClipboardUtils.SetText(sUrls);
            }
            catch (Exception) { }
        }

        void OpenItemUrls(object sender, EventArgs e)
        {
            if (GetSelectedVideoItems().Count == 0)
                return;

            foreach (DliItem item in GetSelectedVideoItems())
            {
                string webPageUrl = item.Url;
                // An item with an empty URL ends the loop, so selected items after it are not
                // opened.
                if (string.IsNullOrEmpty(webPageUrl))
                    return;

                // A non-zero result from NetUtils.OpenUrlInBrowser is logged, and the loop goes on
                // with the next item.
                if (NetUtils.OpenUrlInBrowser(webPageUrl) != 0)
                    logWriter.Error("OpenUrlInBrowser returned with error for url: " + webPageUrl + " Please, report an issue");
            }
        }

        void ExportItemsToFile(object sender, EventArgs e)
        {
            // Cancelling the save dialog writes nothing.
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            StringBuilder sbBuffer = new StringBuilder();

            for (int i = 0; i < currentItemInfo.SubItems.Count; ++i)
            {
                // Each line is the literal prefix "null " followed by the sub-item's URL. The loop
                // covers all of currentItemInfo.SubItems, not only the selected ones.
                sbBuffer.AppendLine("null " + currentItemInfo.SubItems[i].Url);
            }

            StreamWriter sw = new StreamWriter(saveFileDialog.FileName);
            sw.Write(sbBuffer.ToString());
            sw.Close();

            // Resets the builder's length and capacity after the file is written.
            sbBuffer.Length = 0;
            sbBuffer.Capacity = 0;
            sbBuffer = null;
        }

        void RedownloadSelected(object sender, EventArgs e)
        {
            foreach (DliItem item in GetSelectedVideoItems())
            {
                // If no handler is attached, the loop runs but does nothing.
                if (redownloadHandlers != null)
                    redownloadHandlers(item.Url);
            }
        }

        void RemoveSelectedItems(object sender, EventArgs e)
        {
            int i;

            // With no selection, only the focused row is removed. An index of -1 means no row has
            // focus, and then nothing is removed.
            if (GetSelectedVideoItems().Count == 0)
            {
                int nFocusedIndex;
                if (UseSimplifiedList())
                    nFocusedIndex = (simplifiedListView.FocusedItem != null) ? simplifiedListView.FocusedItem.Index : -1;
                else
                    nFocusedIndex = downloadListView.FocusedIndex;

                if (nFocusedIndex != -1)
                {
                    if (UseSimplifiedList())
                        simplifiedListView.Items.RemoveAt(nFocusedIndex);
                    else
                        downloadListView.Items.Remove(downloadListView.Items[nFocusedIndex], false);
                }
            }
            else
            {
                IList<DliItem> selectedItems = GetSelectedVideoItems();
                if (UseSimplifiedList())
                {
                    // Rows in simplifiedListView are removed by the item's position in SubItems,
                    // so the two must stay in the same order.
                    List<int> rootIndices = new List<int>();
                    foreach (DliItem item in selectedItems)
                        rootIndices.Add(currentItemInfo.SubItems.IndexOf(item));
                    // Indices are sorted and removed from highest to lowest, so a removal never
                    // shifts an index still to be used. For example, the selection 5 and 2 sorts
                    // to 2, 5, and row 5 goes before row 2.
                    rootIndices.Sort();
                    for (i = rootIndices.Count - 1; i >= 0; --i)
                        simplifiedListView.Items.RemoveAt(rootIndices[i]);
                }
                else
                {
                    foreach (DliItem item in selectedItems)
                        downloadListView.Items.Remove(item, false);
                }
            }

            // Refreshes the video info and the select-all checkbox after the rows change.
            UpdateVideosInfo();
            UpdateSelectAllCheckState();
        }

        void RemoveAllItems(object sender, EventArgs e)
        {
            // When the list is already empty, nothing is cleared or refreshed.
            if (currentItemInfo.SubItems.Count == 0)
                return;

            // Both views are cleared whichever one is shown.
            downloadListView.Items.Clear();
            simplifiedListView.Items.Clear();

            UpdateSelectAllCheckState();
            UpdateVideosInfo();
        }

        void OpenOutputLocation(object sender, EventArgs e)
        {
            if (GetSelectedVideoItems().Count == 0)
                return;

            // Only the first selected item's location is opened.
            DliItem item = GetSelectedVideoItems()[0];
            OpenItemFolder(item);
        }

        private void OpenItemFolder(DliItem item)
        {
            DliItemInfo itemInfo;
            if (!DownloadItemHelper.TryGetItemInfo(item, out itemInfo))
                return;

            // The converted file is tried first, then the downloaded file. If either exists, its
            // containing folder is opened.
            string sPath = itemInfo.OutputFileNameAfterConversion;
            if (!File.Exists(sPath))
                sPath = itemInfo.OutputFileNameAfterDownloading;

            if (File.Exists(sPath))
            {
                FileUtils.OpenContainingFolder(sPath);
                return;
            }

            string sFolder;
            // Fallback order: the item's OutputFolder, then the downloaded-file path if it is a
            // directory, then the OutputFolder preference.
            if (Directory.Exists(itemInfo.OutputFolder))
                sFolder = itemInfo.OutputFolder;
            else if (Directory.Exists(sPath))
                sFolder = sPath;
            else
                sFolder = propsProvider.getString(Defs.PN.OutputFolder.ToString());

            FileUtils.OpenDirectory(sFolder);
        }

        private void OnMenuDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Tells downloadListView the parent is active again when the context menu closes.
            downloadListView.NotifyParentEvent(Dl2View.ParentEvent.Activated);
        }

        private void OnSelectAllClick(object sender, EventArgs e)
        {
            // Sets the check state of the items to match the select-all checkbox.
            SetItemsChecked(selectAllCheckBox.Checked, false);
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown modally, and ShowDialog
            // returns OK.
            DialogResult = DialogResult.OK;
        }

        private Control ActiveList
        {
            get
            {
                // The SimplifiedPlaylist preference picks simplifiedListView; otherwise
                // downloadListView.
                if (propsProvider.getBool(Main.Preferences.SimplifiedPlaylist.ToString()))
                    return simplifiedListView;
                // The preference is read again on each access, so a change takes effect on the
                // next read.
                return downloadListView;
            }
        }
    }
}
