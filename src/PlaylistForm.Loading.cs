/*
 * Loads the playlist dialog for the form's current item and builds its format and preset menus. On
 * load, the item's state decides whether selection is allowed. The controls are then laid out, and
 * the sub-items fill whichever of the two list views UseSimplifiedList picks. UpdateItemState sets
 * each added row's Enabled and Checked flags from its download state. The format menu lists an
 * item's stream definitions and then appends the presets submenu that BuildPresetsMenu has already
 * stored in presetsMenuItem. The setDefaultFormatClick event swaps its handler field with a
 * compare-exchange loop, so adding or removing a handler needs no lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Core;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Resources;
using DVDVideoSoft.YouTubeResources;

namespace FreeAllDownload
{
    public partial class PlaylistForm : LocalizableForm, IPlaylist
    {
        public event VoidDelegate setDefaultFormatClick
        {
            add
            {
                VoidDelegate handler = this.defaultFormatClickHandler;
                VoidDelegate priorHandler;
                do
                {
                    priorHandler = handler;
                    VoidDelegate newHandler = (VoidDelegate) Delegate.Combine(priorHandler, value);
                    // CompareExchange returns whatever the field held at the moment of the swap.
                    // If that differs from priorHandler, another thread changed the field in
                    // between, so the loop combines again using the fresh value.
                    handler = Interlocked.CompareExchange(ref this.defaultFormatClickHandler, newHandler, priorHandler);
                } while ((object) handler != (object) priorHandler);
            }
            remove
            {
                VoidDelegate delegate2;
                VoidDelegate setDefaultFormatClick = this.defaultFormatClickHandler;
                do
                {
                    delegate2 = setDefaultFormatClick;
                    // Delegate.Remove leaves the list unchanged when value is not in it, and
                    // yields null once the last handler is removed.
                    VoidDelegate value2 = (VoidDelegate) Delegate.Remove(delegate2, value);
                    setDefaultFormatClick = Interlocked.CompareExchange(ref this.defaultFormatClickHandler, value2, delegate2);
                } while ((object) setDefaultFormatClick != (object) delegate2);
            }
        }

        /// <summary>
        /// Completed, Cancelled and Failed items are never editable; any other state is editable
        /// only while the helper reports the item inactive. For example, a Completed item gives
        /// false, and so does a queued item the helper reports as active.
        /// </summary>
        private bool IsItemEnabled()
        {
            switch (currentItem.State)
            {
                case DliItem.ItemState.Completed:
                case DliItem.ItemState.Cancelled:
                case DliItem.ItemState.Failed:
                    return false;

                default:
                    return !DownloadItemHelper.IsItemActive(currentItem);
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // The refresh timer is switched off before anything else and stays off for the rest of
            // the load.
            refreshTimer.Enabled = false;

            bool enable = IsItemEnabled();
            // A null sub-item list ends the load before any control state is applied, so the views
            // keep their existing settings.
            if (currentItemInfo.SubItems == null)
            {
                return;
            }

            ApplyControlStates(enable);

            // An empty list forces enable to false, so row checks are disabled below even when the
            // item itself could be edited.
            if (currentItemInfo.SubItems == null || currentItemInfo.SubItems.Count == 0)
            {
                enable = false;
                UpdateVideosInfo();
            }
            else
            {
                ReloadItems(currentItemInfo.SubItems);
            }

            if (!enable)
            {
                SetListChecksEnabled(false);
            }

            ResizeColumnHeaders();

            // The ItemChecked handler is attached only after the rows were added, so setting
            // Checked during population does not invoke OnItemChecked.
            if (UseSimplifiedList())
            {
                simplifiedListView.ItemChecked += new ItemCheckedEventHandler(OnItemChecked);
            }
        }

        /// <summary>
        /// Clears both views and fills only the one chosen by UseSimplifiedList; each
        /// item's Enabled and Checked are set as it is added.
        /// </summary>
        void PopulateItems(IList<DliItem> items)
        {
            logWriter.Debug("Refreshing list...");
            downloadListView.Items.Clear();
            simplifiedListView.Items.Clear();
            // Per-count refreshing is suspended during the bulk add and restored after the loop.
            downloadListView.RefreshUpdateOnItemCountChanged = false;
            for (int i = 0; i < items.Count; ++i)
            {
                DliItem item = items[i];
                if (!UseSimplifiedList())
                {
                    downloadListView.Items.Add(item);
                    // The list repaints once, when the first visible page fills. With VisibleCount
                    // 10 that happens at i = 9; with only 4 items it happens at i = 3, the last
                    // index, because 3 < 10.
                    if (i == downloadListView.VisibleCount - 1 || (i == items.Count - 1 && i < downloadListView.VisibleCount))
                    {
                        downloadListView.Refresh(true);
                    }
                }
                else
                {
                    CreateListViewItem(item);
                    simplifiedListView.Refresh();
                }

                UpdateItemState(item);

                // If the dialog is hidden or already closed with OK or Cancel, filling stops at
                // once, which also skips the restore of RefreshUpdateOnItemCountChanged and the
                // final refresh.
                if (!Visible || DialogResult == DialogResult.OK || DialogResult == DialogResult.Cancel) return;
            }

            downloadListView.RefreshUpdateOnItemCountChanged = true;
            downloadListView.Refresh(true);
            simplifiedListView.Refresh();
            logWriter.Debug("List refreshed!");
        }

        private void ReloadItems(IList<DliItem> items)
        {
            PopulateItems(items);
            UpdateVideosInfo();
        }

        void UpdateItemState(DliItem item)
        {
            DliItemInfo info;
            // Items without info keep their current flags.
            if (!DownloadItemHelper.TryGetItemInfo(item, out info)) return;

            switch (item.State)
            {
                case DliItem.ItemState.Failed:
                case DliItem.ItemState.Cancelled:
                    // Failed and Cancelled rows are locked and unchecked, whereas Completed rows
                    // below are locked but shown checked.
                    item.Enabled = false;
                    item.Checked = false;
                    break;
                case DliItem.ItemState.Completed:
                    item.Enabled = false;
                    item.Checked = true;
                    break;
                default:
                    // Other states take their enablement from the form's current item, not from
                    // this row, and their Checked value is left untouched.
                    item.Enabled = IsItemEnabled();
                    break;
            }
        }

        private string GetFreeSpaceText()
        {
            double free = 0;
            try
            {
                // The byte count is divided by 1024 three times to get gigabytes; for example,
                // 53687091200 bytes becomes 50. Any exception from the query is replaced by a
                // fixed message.
                free = FileUtils.GetFreeSpaceOnDriveEx(outputFolder) / 1024 / 1024 / 1024;
            }
            catch (Exception)
            {
                return string.Format("Unable to query the free space on partition");
            }

            return string.Format("Free space on drive: {0} GB", free);
        }

        private void ApplyControlStates(bool enable)
        {
            Text = currentItem.Title;
            // selectionHidden must be set before SetSelectionControls runs, because that method
            // reads it to position the list.
            selectionHidden = !enable;

            simplifiedListView.Visible = UseSimplifiedList();
            downloadListView.Visible = !UseSimplifiedList();

            SetSelectionControls(enable);
            UpdateVideosInfo();
            ResizeColumnHeaders();

            // The preset list is cleared before BuildPresetsMenu replaces presetsMenuItem with a
            // fresh submenu.
            presetList.Clear();

            // The tags menu entry and its separator both follow the same setting, so they always
            // appear or hide together.
            editTagsMenu.Visible = propsProvider.getBool(Defs.PN.TagsEditingEnabled.ToString());
            tagsSeparator.Visible = propsProvider.getBool(Defs.PN.TagsEditingEnabled.ToString());

            BuildPresetsMenu();
            CreateShowAllFormatsItem();
        }

        private void ResizeColumnHeaders()
        {
            // The title column takes the width that the other three columns leave.
            nameColumn.Width = Math.Max(0, simplifiedListView.ClientSize.Width - sizeColumn.Width - statusColumn.Width - dateColumn.Width);
        }

        private void SetListChecksEnabled(bool enable)
        {
            downloadListView.SetChecksEnabled(enable);
        }

        private void SetSelectionControls(bool enable)
        {
            selectAllCheckBox.Enabled = enable;
            selectAllCheckBox.Visible = enable;
            videosInfoLabel.Visible = enable;

            // The active list sits at the top, or is offset by listTopOffset, and stretches down to
            // infoLabel.
            ActiveList.Top = selectionHidden ? 0 : listTopOffset;
            // The height is computed from the Top set on the line above, so the two assignments
            // must stay in this order.
            ActiveList.Height = infoLabel.Top - ActiveList.Top;
        }

        private void SwitchDownloadButtonControlsEnable(bool enable)
        {
            // The flag is updated first because SetSelectionControls reads it when placing the
            // list.
            selectionHidden = !enable;
            SetListChecksEnabled(enable);
            SetSelectionControls(enable);
        }

        public void DisableControls(ulong taskId)
        {
            // Requests for any other task id are ignored.
            if (currentItemInfo.Id == taskId)
            {
                SwitchDownloadButtonControlsEnable(false);
            }
        }

        private void ShowFormatMenu(DliItem selectedItem)
        {
            DliItemInfo info;
            if (!DownloadItemHelper.TryGetItemInfo(selectedItem, out info))
            {
                return;
            }

            // An item with no info or no stream definitions opens no menu.
            if (info.StreamDefs == null || info.StreamDefs.Count == 0)
            {
                return;
            }

            AddStreamMenuItems(info);

            // The menu opens at a point taken from the selected row in the download list view.
            formatMenu.Show(downloadListView.GetRowSpecialPoint(selectedItem));
            UpdateVideosInfo();
        }

        private void AddStreamMenuItems(DliItemInfo info)
        {
            formatMenu.Items.Clear();
            // The menu's Tag holds the item info, and each entry's Tag holds its own StreamDef.
            formatMenu.Tag = info;

            VssHelpers.StreamDef def = info.GetSelectedFormat();

            foreach (VssHelpers.StreamDef streamDef in info.StreamDefs)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(VssHelpers.StreamDefToLongString(streamDef, 0));
                menuItem.Click += new EventHandler(OnStreamItemClick);
                menuItem.Tag = streamDef;
                // The single entry matching the item's selected format is shown checked.
                if (def.Equals(streamDef))
                {
                    menuItem.Checked = true;
                }

                formatMenu.Items.Add(menuItem);
            }

            // Stream entries are followed by a separator, the presets submenu built earlier,
            // another separator, and the show-all-formats entry.
            formatMenu.Items.Add(new ToolStripSeparator());
            formatMenu.Items.Add(presetsMenuItem);
            formatMenu.Items.Add(new ToolStripSeparator());
            formatMenu.Items.Add(showAllFormatsMenuItem);
        }

        private ToolStripMenuItem BuildPresetsMenu()
        {
            presetsMenuItem = new ToolStripMenuItem((string) Main.GetSetDefaultFormatText());
            presetsMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnQualityMenuClick);
            presetsMenuItem.DropDownOpening += new EventHandler(OnPresetsMenuOpening);

            var resourceManager = new System.Resources.ResourceManager("FreeYouTubeToMP3Converter.Resources.MainContent", typeof(CommonData).Assembly);

            string strValue;
            ToolStripItem item;
            foreach (Preset record in presets)
            {
                // Preset names are looked up in a resource table; a missing or empty entry falls
                // back to the raw preset name.
                strValue = resourceManager.GetString(record.Name);

                item = presetsMenuItem.DropDownItems.Add(String.IsNullOrEmpty(strValue)? record.Name : strValue);

                // Each entry keeps its Preset in Tag, so a click can identify it without relying
                // on its display text.
                item.Tag = record;
            }
            return presetsMenuItem;
        }

        private void OnPresetsMenuOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in presetsMenuItem.DropDownItems)
            {
                ((ToolStripMenuItem)item).Checked = false;
            }

            // The stored quality is used as an index into the submenu. For example, quality 2 with
            // five entries checks the third one, while an index past the end leaves every entry
            // unchecked.
            int quality = propsProvider.getInt(Defs.PN.DesiredVideoQuality.ToString());
            if (presetsMenuItem.DropDownItems.Count > quality)
            {
                ((ToolStripMenuItem) presetsMenuItem.DropDownItems[quality]).Checked = true;
            }
        }
    }
}
