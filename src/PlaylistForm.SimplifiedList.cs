/*
 * Keeps a simplified ListView of playlist sub-items in step with their DliItem models, and runs
 * the playlist dialog. Each row is built from a DliItem, tagged with it, and subscribes the form
 * to that item's field-update event. Later model changes flow through OnItemFieldUpdated into
 * UpdateListViewItem, which finds the row by the Id in the item's DliItemInfo and rewrites one
 * column. User check changes go the other way, from the row to SetItemChecked, and the select-all
 * box is then recomputed from currentItemInfo.SubItems. ShowDialog(item, ...) sets currentItem and
 * currentItemInfo, which most other members read.
 */
namespace FreeAllDownload
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using DVDVideoSoft;
    using DVDVideoSoft.AppFx;
    using DVDVideoSoft.Controls;
    using DVDVideoSoft.Presets;
    using DVDVideoSoft.Utils;

    public partial class PlaylistForm : LocalizableForm, IPlaylist
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ListViewItem CreateListViewItem(DliItem dliItem)
        {
            // Columns are title, duration, estimated size and state, in that order, and
            // UpdateListViewItem addresses them by SubItems index 0 to 3. A null or empty title
            // falls back to the URL.
            ListViewItem item = new ListViewItem();
            item.Tag = dliItem;
            item.Text = string.IsNullOrEmpty(dliItem.Title) ? dliItem.Url : dliItem.Title;
            // Duration is in seconds, so 125 shows as "00:02:05". Zero or a negative value leaves
            // the cell blank.
            item.SubItems.Add((dliItem.Duration > 0) ? TimeSpan.FromSeconds(dliItem.Duration).ToString() : "");
            item.SubItems.Add(dliItem.EstimatedSize);
            item.SubItems.Add(dliItem.State.ToString());
            item.Checked = dliItem.Checked;
            // This subscription is what lets later field changes on the model reach this row
            // through OnItemFieldUpdated.
            dliItem.FieldUpdatedEventHandler += new EventHandler<FieldUpdatedEventArgs>(this.OnItemFieldUpdated);
            this.simplifiedListView.Items.Add(item);
            return item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemFieldUpdated(object sender, FieldUpdatedEventArgs e)
        {
            // Forwards the changed item and which of its fields changed.
            this.UpdateListViewItem(sender as DliItem, e.FieldType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateListViewItem(DliItem it, DliItem.FieldType type)
        {
            // Changes arriving while the form is hidden are ignored, so rows reflect only updates
            // received while it is visible.
            if (!this.Visible)
            {
                return;
            }
            // Rows are matched by the Id in DliItemInfo, not by object reference, so any row whose
            // item carries the same Id matches.
            ulong num = (it.UserData as DliItemInfo).Id;
            foreach (ListViewItem current in this.simplifiedListView.Items)
            {
                DliItemInfo tag = (current.Tag as DliItem).UserData as DliItemInfo;
                // Rows whose item has no DliItemInfo are skipped.
                if ((tag == null) || (tag.Id != num))
                {
                    continue;
                }
                switch (type)
                {
                    case DliItem.FieldType.State:
                    {
                        string str = it.State.ToString();
                        if (it.State == DliItem.ItemState.Downloading)
                        {
                            // For Downloading, Progress is cast to int, so any fraction is
                            // dropped. Processing and Converting format the value as it is.
                            str = str + string.Format(" ({0}%)", (int) it.Progress);
                        }
                        else if ((it.State == DliItem.ItemState.Processing) || (it.State == DliItem.ItemState.Converting))
                        {
                            str = str + string.Format(" ({0}%)", it.Progress);
                        }
                        current.SubItems[3].Text = str;
                        break;
                    }

                    case DliItem.FieldType.Duration:
                        current.SubItems[1].Text = (it.Duration > 0) ? TimeSpan.FromSeconds(it.Duration).ToString() : "";
                        break;

                    case DliItem.FieldType.EstimatedSize:
                        current.SubItems[2].Text = it.EstimatedSize;
                        break;

                    case DliItem.FieldType.Title:
                        current.SubItems[0].Text = string.IsNullOrEmpty(it.Title) ? it.Url : it.Title;
                        break;

                    case DliItem.FieldType.Checked:
                        // OnItemChecked is unhooked while the row is set, so this change is not
                        // sent back through SetItemChecked to the model that just raised it.
                        this.simplifiedListView.ItemChecked -= new ItemCheckedEventHandler(this.OnItemChecked);
                        current.Checked = it.Checked;
                        this.simplifiedListView.ItemChecked += new ItemCheckedEventHandler(this.OnItemChecked);
                        break;
                }
                // Stops at the first matching row, so only one row per Id is updated.
                break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // A user check on a row is written into the model, then the select-all box is
            // recomputed to match.
            DliItem tag = e.Item.Tag as DliItem;
            this.SetItemChecked(tag, e.Item.Checked);
            this.UpdateSelectAllCheckState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check changes. Restoring CurrentValue vetoes the change
            // for items that are disabled, Completed, Cancelled or Failed. Untagged rows and items
            // in any other state change freely.
            DliItem tag = this.simplifiedListView.Items[e.Index].Tag as DliItem;
            if (tag == null)
            {
                return;
            }
            if (!tag.Enabled || (tag.State == DliItem.ItemState.Completed))
            {
                e.NewValue = e.CurrentValue;
            }
            else if (tag.State == DliItem.ItemState.Cancelled)
            {
                e.NewValue = e.CurrentValue;
            }
            else
            {
                if (tag.State != DliItem.ItemState.Failed)
                {
                    return;
                }
                e.NewValue = e.CurrentValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Only the first three columns sort. A click on the state column (index 3) does
            // nothing.
            switch (e.Column)
            {
                case 0:
                    this.ApplySortType(MediaFormatHelper.SortType.ByTitle);
                    return;

                case 1:
                    this.ApplySortType(MediaFormatHelper.SortType.ByDuration);
                    return;

                case 2:
                    this.ApplySortType(MediaFormatHelper.SortType.BySize);
                    return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult ShowDialog()
        {
            // This overload returns Ignore without showing the form. The IWin32Window overload
            // below also ends here and does not use its owner.
            return DialogResult.Ignore;
        }

        public bool Blind
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Write-only; the value is forwarded to downloadListView.
                this.downloadListView.Blind = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult ShowDialog(DliItem item, string strOutputFolder, IList<Preset> presets, Preset convPreset = null)
        {
            // The arguments are stored before validation, so these fields are set even when the
            // method returns Cancel.
            this.currentItem = item;
            this.convertPreset = convPreset;
            this.outputFolder = strOutputFolder;
            this.presets = presets;
            this.currentItemInfo = this.currentItem.UserData as DliItemInfo;
            // Only a multi-item whose UserData is a DliItemInfo opens the dialog; anything else
            // returns Cancel without showing it.
            if ((this.currentItemInfo == null) || !this.currentItem.IsMultiItem)
            {
                return DialogResult.Cancel;
            }
            // isPlaylistReady is the inverse of FullDownloadMode. UpdateVideosInfo later passes it
            // to UpdateEstimatedSize.
            this.isPlaylistReady = !this.currentItemInfo.FullDownloadMode;
            DialogResult cancel = base.ShowDialog();
            // File-name indexes are assigned after the modal dialog closes, whatever result it
            // returned.
            this.AssignFileNameIndexes();
            return cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableVideoItem(DliItem itemToDisable)
        {
            // Only sub-items of the current playlist are disabled; other items are left as they
            // are.
            if (this.currentItemInfo.SubItems.Contains(itemToDisable))
            {
                itemToDisable.Enabled = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeItemStateToFailed(DliItem failedItem)
        {
            // Membership is checked against downloadListView.Items, not the simplified list.
            if (this.downloadListView.Items.Contains(failedItem))
            {
                failedItem.Checked = false;
                failedItem.Enabled = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<DliItem> GetSelectedVideoItems()
        {
            // When the simplified list is in use, the selection is read from simplifiedListView
            // instead of downloadListView.
            if (!this.UseSimplifiedList())
            {
                return this.downloadListView.SelectedItems;
            }
            IList<DliItem> list = new List<DliItem>();
            foreach (ListViewItem item2 in this.simplifiedListView.SelectedItems)
            {
                list.Add(item2.Tag as DliItem);
            }
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatVideoFormatName(Preset preset)
        {
            string name = preset.Name;
            // For example, Name "High" with an extension ending in ".mp3" becomes "High (mp3)".
            // The result is the resource text, then the name, two spaces and the description.
            if (preset.Extension.EndsWith(".mp3"))
            {
                name = name + " (mp3)";
            }
            return (FrameworkUtils.GetRawResource("M_9351") + name + "  " + preset.Description);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSelectAllCheckState()
        {
            // Unchecked Failed items do not count as unchecked. With two items checked and one
            // Failed unchecked item, the box shows Checked. An empty list shows Unchecked. The
            // loop stops as soon as both kinds are seen, which gives Indeterminate.
            bool hasUnchecked = false;
            bool hasChecked = false;
            foreach (DliItem item in this.currentItemInfo.SubItems)
            {
                if (item.Checked)
                {
                    hasChecked = true;
                }
                else if (item.State != DliItem.ItemState.Failed)
                {
                    hasUnchecked = true;
                }
                if (hasChecked && hasUnchecked)
                {
                    break;
                }
            }
            this.selectAllCheckBox.CheckState = (hasChecked && hasUnchecked) ? CheckState.Indeterminate : (hasChecked ? CheckState.Checked : CheckState.Unchecked);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateVideosInfo()
        {
            int num;
            // Layout is suspended while the label text changes and resumed afterwards.
            this.SuspendLayout();
            // The estimated size is recomputed only while the playlist is neither Completed nor
            // Cancelled. Otherwise the label shows the stored value.
            if ((this.currentItem.State != DliItem.ItemState.Completed) && (this.currentItem.State != DliItem.ItemState.Cancelled))
            {
                Core.DownloadItemHelper.UpdateEstimatedSize(this.currentItem, this.isPlaylistReady);
            }
            int totalCount = this.currentItemInfo.SubItems.Count;
            // A null CheckedSubItems counts as zero checked.
            if (this.currentItemInfo.CheckedSubItems != null)
            {
                num = this.currentItemInfo.CheckedSubItems.Count;
            }
            else
            {
                num = 0;
            }
            int num2 = num;
            // The format receives seven arguments, indexes 0 to 6. They include the checked count
            // first, the total sub-item count third, the playlist's estimated size fifth and the
            // free-space text last.
            this.videosInfoLabel.Text = string.Format(Localization.PayloadLoader.DecryptText(44132), new object[] { num2, GetCommonDataOf(), totalCount, GetCommonVideos(), this.currentItem.EstimatedSize, GetDiscSpaceString(), this.GetFreeSpaceText() });
            this.ResumeLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSearchResults()
        {
            DliItemInfo lockObject;
            // If an earlier call is still inside the locked section, isLoaded is true. Setting
            // isDownloading then makes that call's loop stop after its current item.
            if (this.isLoaded)
            {
                this.isDownloading = true;
            }
            lockObject = this.currentItemInfo;
            // Locks on currentItemInfo, so other code locking the same object cannot run alongside
            // this search.
            Monitor.Enter(lockObject);
            try
            {
                List<DliItem> list = new List<DliItem>();
                this.isLoaded = true;
                foreach (DliItem item in this.currentItemInfo.SubItems)
                {
                    // A case-insensitive substring match on the title, with a null title treated
                    // as empty. An empty search box matches every item.
                    if ((item.Title ?? string.Empty).ToLower().IndexOf(this.searchBox.Text.ToLower()) >= 0)
                    {
                        list.Add(item);
                        this.UpdateItemState(item);
                    }
                    if (this.isDownloading)
                    {
                        break;
                    }
                }
                // The rows are rebuilt from whatever matched, even when the loop stopped early.
                this.PopulateItems(list);
            }
            finally
            {
                Monitor.Exit(lockObject);
            }
            // Both flags are cleared only after the lock is released.
            this.isLoaded = false;
            this.isDownloading = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormActivated(object sender, EventArgs e)
        {
            // Form activation is passed on to downloadListView.
            this.downloadListView.NotifyParentEvent(Dl2View.ParentEvent.Activated);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSelectAllCheckedChanged(object sender, EventArgs e)
        {
            // The select-all box's new checked value is applied to the items, with false as the
            // second argument.
            this.SetItemsChecked((sender as CheckBox).Checked, false);
        }
    }
}
