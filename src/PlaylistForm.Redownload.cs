/*
 * Event handlers for a playlist form that lists the sub-items of the current download item. They
 * mark sub-items whose output file is missing, send each failed sub-item's URL to a registered
 * redownload handler, pass tag clicks on with the selected video items, detach field-update
 * listeners when the form closes, and jump the list to the current entry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public partial class PlaylistForm : LocalizableForm, IPlaylist
    {
        #region Downloader callback

        private void CheckMissingFiles(object e, EventArgs m)
        {
            DliItemInfo oRecord = this.currentItem.UserData as DliItemInfo;

            // Returns before any check changes when no checked-sub-item collection exists.
            if (oRecord.CheckedSubItems == null)
                return;

            string sDir = oRecord.OutputFolder;
            foreach (DliItem oChild in oRecord.SubItems)
            {
                string sResult = Path.Combine(sDir, Core.DownloadItemHelper.BuildOutputFileName(this.propsProvider, oChild, convertPreset.Extension, oRecord.IndexToAddToFileName, true));
                // A sub-item is checked only when its built output path does not exist, so
                // existing files end up unchecked.
                this.SetItemChecked(oChild, !File.Exists(sResult));
            }

            Main.RefreshControl(this.ActiveList);
        }
        
        private void RedownloadFailed(object e, EventArgs m)
        {
            if (null != this.redownloadHandlers)
            {
                foreach (DliItem child in this.currentItemInfo.SubItems)
                {
                    if (child.State != DliItem.ItemState.Failed)
                        continue;

                    // Each failed sub-item raises one call with its URL; other states are skipped.
                    this.redownloadHandlers(child.Url);
                }
            }
        }
        
        private void OnTagsClick(object e, EventArgs m)
        {
            if (this.tagsClicked != null)
                this.tagsClicked(this.GetSelectedVideoItems());
        }

        private void OnFormClosing(object e, FormClosingEventArgs m)
        {
            // Removes the form's listener from every sub-item, so updates after closing no longer
            // reach this form.
            foreach (DliItem child in this.currentItemInfo.SubItems)
                child.FieldUpdatedEventHandler -= this.OnItemFieldUpdated;
        }
        #endregion

        #region Jump to button
        private void OnJumpToCurrentClick(object e, EventArgs m)
        {
            this.downloadListView.JumpToCurrent();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
