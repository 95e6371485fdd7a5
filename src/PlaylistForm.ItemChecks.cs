/*
 * Manages which entries of the current playlist are checked for download, plus the list-row
 * buttons, search box and sort menu of the playlist form. Bulk and single check changes all go
 * through CanCheckItem, which filters out finished or unknown entries and asks the user before
 * touching a running one. After check states change, the code refreshes the active list, then
 * recomputes the videos summary and the select-all box. SetItemChecked also moves a newly checked
 * ready entry into the parent download's queue and can cancel the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public partial class PlaylistForm : LocalizableForm, IPlaylist
    {
        /// <summary>
        /// Flips every eligible sub-item of the current playlist. Running entries are not flipped;
        /// each one triggers the stop prompt inside CanCheckItem on every toggle.
        /// </summary>
        private void ToggleCheckedItems(object sender, EventArgs e)
        {
            foreach (DliItem listItem in this.currentItemInfo.SubItems)
            {
                if (!CanCheckItem(listItem)) continue;
                listItem.Checked = !listItem.Checked;
            }
            Main.RefreshControl(ActiveList);
            UpdateVideosInfo();
            UpdateSelectAllCheckState();
        }

        /// <summary>
        /// Checks every eligible row shown in downloadListView (the search results), not the full
        /// sub-item list.
        /// </summary>
        private void CheckFoundItems(object sender, EventArgs e)
        {
            foreach (DliItem listItem in this.downloadListView.Items)
            {
                if (!CanCheckItem(listItem)) continue;
                listItem.Checked = true;
            }
            Main.RefreshControl(ActiveList);
            UpdateVideosInfo();
            UpdateSelectAllCheckState();
        }

        /// <summary>
        /// Sets all sub-items, or only the selected video rows when selectedOnly is true, to one
        /// check state.
        /// </summary>
        private void SetItemsChecked(bool check, bool selectedOnly = false)
        {
            // While the simplified list is visible, its per-item handler is detached so a bulk
            // change does not fire OnItemChecked once per row. It is attached again after the
            // refresh.
            if (OptionsForm.IsControlVisible(this.simplifiedListView))
                this.simplifiedListView.ItemChecked -= this.OnItemChecked;
            IList<DliItem> items;
            if (selectedOnly) items = this.GetSelectedVideoItems();
            else items = this.currentItemInfo.SubItems;
            foreach (DliItem listItem in items)
                if (CanCheckItem(listItem))
                    listItem.Checked = check;
            Main.RefreshControl(ActiveList);
            if (OptionsForm.IsControlVisible(this.simplifiedListView))
                this.simplifiedListView.ItemChecked += this.OnItemChecked;
            UpdateVideosInfo();
            UpdateSelectAllCheckState();
        }

        /// <summary>
        /// Dispatches a button or checkbox click on a list row. Pause, start and play need the
        /// row's item info and do nothing when it cannot be found.
        /// </summary>
        private void OnRowAction(object sender, Dl2View.RowActionEventArgs e)
        {
            DliItemInfo info;
            switch (e.ActionType)
            {
                case ListItemActionType.PauseButtonClicked:
                    if (!DownloadItemHelper.TryGetItemInfo(e.Item, out info)) return;
                    if (pauseHandlers == null) break;
                    pauseHandlers(currentItem, info.Id);
                    break;
                case ListItemActionType.LearnMoreButtonClicked:
                    if (learnMoreAction != null)
                    {
                        // The second argument is always passed as 0 here.
                        learnMoreAction(e.Item, 0);
                    }
                    break;
                case ListItemActionType.CheckClicked:
                    // e.Param carries the new check state as a boxed bool for this action.
                    SetItemChecked(e.Item, (bool)e.Param);
                    UpdateSelectAllCheckState();
                    break;
                case ListItemActionType.StartButtonClicked:
                    if (!DownloadItemHelper.TryGetItemInfo(e.Item, out info)) break;
                    resumeHandlers(currentItem, info.Id);
                    break;
                case ListItemActionType.FormatButtonClicked:
                    ShowFormatMenu(e.Item);
                    break;
                case ListItemActionType.PlayButtonClicked:
                    if (!DownloadItemHelper.TryGetItemInfo(e.Item, out info)) break;
                    // Prefers the converted output; if that file is absent, it opens the raw
                    // downloaded file instead.
                    string fileName = info.OutputFileNameAfterConversion;
                    if (!DownloadItemHelper.FileExists(fileName)) fileName = info.OutputFileNameAfterDownloading;
                    DownloadItemHelper.OpenFileOrUrl(fileName);
                    break;
                case ListItemActionType.OutputFolderButtonClicked:
                    OpenItemFolder(e.Item);
                    break;
            }
        }

        /// <summary>
        /// Returns true only for rows with item info whose state is not running, paused, completed,
        /// failed or cancelled. For running or paused rows, it sets Checked itself after asking the
        /// user and still returns false, so callers leave those rows alone.
        /// </summary>
        private bool CanCheckItem(DliItem listItem)
        {
            DliItemInfo itemInfo;
            if (!DownloadItemHelper.TryGetItemInfo(listItem, out itemInfo))
                return false;
            if (listItem.State == DliItem.ItemState.Downloading
                || listItem.State == DliItem.ItemState.Converting
                || listItem.State == DliItem.ItemState.Paused)
            {
                // A running row is paused while the question is shown, so the download does not
                // advance during the prompt.
                bool paused = listItem.State == DliItem.ItemState.Paused;
                if (!paused && pauseHandlers != null)
                    pauseHandlers(currentItem, itemInfo.Id);
                // Fills a localized format text, fetched by id, with the in-progress message and
                // the stop question.
                string question = string.Format(Localization.PayloadLoader.DecryptText(44196), Main.GetDownloadInProgressText(), Main.GetStopDownloadQuestionText());
                if (DownloadItemHelper.AskYesNo(this, question))
                {
                    // On yes, the row stays unchecked and is not resumed, so a running download
                    // remains paused.
                    listItem.Checked = false;
                    return false;
                }
                // On no, only a download that this method paused is resumed, and the row keeps its
                // check.
                if (!paused && resumeHandlers != null)
                    resumeHandlers(currentItem, itemInfo.Id);
                listItem.Checked = true;
                return false;
            }
            if (listItem.State == DliItem.ItemState.Completed || listItem.State == DliItem.ItemState.Failed || listItem.State == DliItem.ItemState.Cancelled)
                return false;
            return true;
        }

        /// <summary>
        /// Whatever CanCheckItem decides, UpdateSelection still runs with the requested value.
        /// </summary>
        private void SetItemChecked(DliItem listItem, bool check)
        {
            if (CanCheckItem(listItem))
            {
                listItem.Checked = check;
                // If the parent download is active, a newly checked ready row joins it, becoming
                // Paused when the parent is paused and Enqueued otherwise.
                if (listItem.State == DliItem.ItemState.Ready && listItem.Checked && DownloadItemHelper.IsItemActive(currentItem))
                    listItem.State = (currentItem.State == DliItem.ItemState.Paused ? DliItem.ItemState.Paused : DliItem.ItemState.Enqueued);
            }
            UpdateSelection(check);
        }

        private void UpdateSelection(bool valueForCheck)
        {
            // The selected duration is truncated to whole units for the parent item.
            currentItem.Duration = (int)currentItemInfo.SelectedVideosDuration;
            bool checkedExists = false;
            bool completedExists = false;
            foreach (DliItem listItem in this.currentItemInfo.SubItems)
            {
                // Because of the else, an active row counts only toward checkedExists, even if it
                // is also completed.
                if (DownloadItemHelper.IsItemActive(listItem))
                    checkedExists = true;
                else if (listItem.State == DliItem.ItemState.Completed)
                    completedExists = true;
                // The scan stops once both flags are set, since further rows cannot change the
                // outcome.
                if (checkedExists && completedExists)
                    break;
            }
            // After an uncheck leaves no active rows but at least one completed row, the parent
            // download is cancelled and the download buttons are disabled. For example, rows
            // {Completed, Ready-unchecked} after unchecking the last queued row lead here.
            if (!checkedExists && !valueForCheck && completedExists)
            {
                if (cancelHandlers != null)
                    cancelHandlers(currentItem, 0);
                SwitchDownloadButtonControlsEnable(false);
            }
            UpdateVideosInfo();
        }

        private void OnSelectAllClicked(object sender, EventArgs e)
        {
            SetItemsChecked(true);
        }

        private void OnDeselectAllClicked(object sender, EventArgs e)
        {
            SetItemsChecked(false);
        }

        private void OnSelectAllItemsClicked(object sender, EventArgs e)
        {
            SetItemsChecked(true);
        }

        private void OnDeselectAllItemsClicked(object sender, EventArgs e)
        {
            SetItemsChecked(false);
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Serializes search updates on the searchBox instance.
            lock (searchBox)
            {
                UpdateSearchResults();
            }
        }

        private void OnSearchKeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is Backspace; it returns focus to the search box.
            if (e.KeyChar == 8) Main.FocusControl(searchBox);
        }

        private void OnSortById(object sender, EventArgs e)
        {
			ApplySortType(MediaFormatHelper.SortType.ById);
        }

        private void OnSortByTitle(object sender, EventArgs e)
        {
			ApplySortType(MediaFormatHelper.SortType.ByTitle);
        }

        private void OnSortByDuration(object sender, EventArgs e)
        {
			ApplySortType(MediaFormatHelper.SortType.ByDuration);
        }

        private void OnSortBySize(object sender, EventArgs e)
        {
			ApplySortType(MediaFormatHelper.SortType.BySize);
        }

        private void OnSortByUploadDate(object sender, EventArgs e)
        {
			ApplySortType(MediaFormatHelper.SortType.ByUploadDate);
        }

        private void OnCheckSelectedClicked(object sender, EventArgs e)
        {
            SetItemsChecked(true, true);
        }

        private void OnUncheckSelectedClicked(object sender, EventArgs e)
        {
            SetItemsChecked(false, true);
        }

        /// <summary>
        /// Returns true at the first Failed sub-item. An empty list yields false.
        /// </summary>
        private bool HasFailedItems()
        {
            bool result = false;
            foreach (DliItem listItem in this.currentItemInfo.SubItems)
            {
                if (listItem.State != DliItem.ItemState.Failed) continue;
                result = true;
                break;
            }

            return result;
        }
    }
}
