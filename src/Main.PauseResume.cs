/*
 * Decides whether download items can start given free disk space, and moves items and their
 * checked sub-items between queue, download, pause and resume states. ProcessItem is the entry
 * point: it checks space, then either enqueues and queues a ready item or resumes a paused one,
 * and records it in currentRunItems. Pausing sets the state, asks the download helper to pause,
 * and on a zero result propagates the pause to sub-items through MarkItemPaused. Resuming mirrors
 * this: ResumeItems calls ResumeDownload, which always finishes with PrepareItem whatever the
 * helper returns.
 */
using System;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using static DVDVideoSoft.AppFxApi.Defs;
using DVDVideoSoft.Utils;
using Core;
using Localization;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// Builds every list, lock object and helper before Init(true) runs, so Init can use them.
        /// </summary>
        public Main()
        {
            this_ = this;
            InitializeComponent();

            currentRunItems = new System.Collections.Generic.List<DliItem>();
            completedItems = new System.Collections.Generic.List<DliItem>();
            exportedItems = new System.Collections.Generic.List<DliItem>();
            pendingItems = new System.Collections.Generic.List<DliItem>();
            lastUpdated = new object();
            iTunesLock = new object();
            clipboardLock = new object();
            pendingState = new object();
            pendingState2 = new object();
            tagAnalysisLock = new object();
            // Created unsignaled, so anything waiting on it blocks until it is set.
            stopEvent = new System.Threading.ManualResetEvent(false);
            dpiLayoutAdjuster = new DpiLayoutAdjuster(this);
            panelHost = new StreamSorting.StreamComparer();

            Init(true);
        }

        /// <summary>
        /// With an item, requiredSize is that item's selected videos size and free space is read
        /// from the item's own output folder. With null, it sums the sizes of every view item that
        /// is not Completed, Failed or Cancelled, and checks the current output folder. For
        /// example, pending items of 300 and 200 give 500, and 400 free bytes returns false.
        /// </summary>
        private bool HasEnoughDiskSpace(DliItem item, out ulong requiredSize)
        {
            DliItemInfo info = null;
            requiredSize = 0;

            if (item != null)
            {
                if (!DownloadItemHelper.TryGetItemInfo(item, out info))
                {
                    // An item whose info cannot be read is let through with requiredSize 0 and no
                    // space check.
                    return true;
                }
                requiredSize = info.SelectedVideosSize;
            }
            else
            {
                // Items whose info cannot be read add nothing to the total.
                foreach (DliItem listItem in downloadView.Items)
                {
                    if (listItem.State == DliItem.ItemState.Completed ||
                        listItem.State == DliItem.ItemState.Failed ||
                        listItem.State == DliItem.ItemState.Cancelled)
                    {
                        continue;
                    }
                    DliItemInfo listItemInfo;
                    if (DownloadItemHelper.TryGetItemInfo(listItem, out listItemInfo))
                    {
                        requiredSize += listItemInfo.SelectedVideosSize;
                    }
                }
            }

            // info is only set when a single item was given, so the null case always uses
            // getOutputFolder().
            ulong freeSpace = FileUtils.GetFreeSpaceOnDriveEx((info != null) ? info.OutputFolder : getOutputFolder());
            if (freeSpace == 0)
            {
                // Zero free space resets the OutputFolder setting to the default folder and
                // measures again on that drive.
                GetProvider().set(PN.OutputFolder.ToString(), defaultOutputFolder);
                freeSpace = FileUtils.GetFreeSpaceOnDriveEx(getOutputFolder());
            }
            // The comparison is strict, so free space equal to the required size counts as not
            // enough.
            return freeSpace > requiredSize;
        }

        private bool IsInfoValid(DliItemInfo info)
        {
            return true;
        }

        /// <summary>
        /// Nothing is queued until the space check passes. The message box shows the required size
        /// and the root of the output folder, and CleanupCompletedItems(null) runs before the early
        /// return.
        /// </summary>
        private void ProcessItem(DliItem item)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x42DC));
            }

            ulong requiredSize;
            if (!HasEnoughDiskSpace(item, out requiredSize))
            {
                ShowMessageBox(
                    FormatStringThreeArgs(
                        Core.DownloadItemHelper.ReplaceText(GetNotEnoughSpaceText(), PayloadLoader.DecryptText(0x42FE), PayloadLoader.DecryptText(0x4306)),
                        FormatSize(requiredSize, false),
                        GetDirectoryRootPath(getOutputFolder())),
                    GetInformationText(),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // If there is not enough space, the item is neither queued nor added to
                // currentRunItems.
                CleanupCompletedItems(null);
                return;
            }

            // PreReady and Ready items are first marked Enqueued and then handed to QueueDownload.
            // Paused items go through ResumePausedItems instead.
            if (item.State == DliItem.ItemState.PreReady || item.State == DliItem.ItemState.Ready)
            {
                EnqueueItem(item);
                QueueDownload(item, false);
            }
            else if (item.State == DliItem.ItemState.Paused)
            {
                ResumePausedItems(item);
            }

            // Items in any other state skip both branches but are still added. List.Add does not
            // check for duplicates, so repeated calls add the item again.
            currentRunItems.Add(item);
            UpdateConversionProgress(item);
        }

        private void EnqueueItem(DliItem item)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x430C));
            }

            item.State = DliItem.ItemState.Enqueued;

            // Only multi items have their sub-items touched; a single item just becomes Enqueued.
            if (!item.IsMultiItem)
            {
                return;
            }

            DliItemInfo info;
            if (!DownloadItemHelper.TryGetItemInfo(item, out info) || info.SubItems == null)
            {
                return;
            }

            // Only checked sub-items in Ready move to Enqueued; sub-items in other states keep
            // theirs.
            foreach (DliItem subItem in info.CheckedSubItems)
            {
                if (subItem.State == DliItem.ItemState.Ready)
                {
                    subItem.State = DliItem.ItemState.Enqueued;
                }
            }
        }

        private void PauseDownload(DliItem item)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x4348));
            }

            // MarkItemPaused runs only when the helper returns 0. Any other result leaves whatever
            // state the caller already set.
            int result = CreateDownloadHelper().PauseItem(item);
            if (result == 0)
            {
                MarkItemPaused(item);
            }
        }

        /// <summary>
        /// A subItemId above 0 targets one sub-item of a multi item. The method returns even when
        /// that sub-item is not found or is not Downloading, and falls back to the whole item only
        /// when info is missing or the item is not multi. With 0, the whole item is paused if it is
        /// Downloading.
        /// </summary>
        private void PauseItemsForSpace(DliItem item, ulong subItemId)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x437C));
            }

            if (subItemId > 0)
            {
                DliItemInfo info;
                if (DownloadItemHelper.TryGetItemInfo(item, out info) && item.IsMultiItem)
                {
                    DliItem subItem;
                    if (DownloadItemHelper.TryFindItemById(subItemId, info.SubItems, out subItem) &&
                        subItem.State == DliItem.ItemState.Downloading)
                    {
                        // The state is set to Paused before the helper call. MarkItemPaused then
                        // leaves it alone, because it changes only Downloading, Processing or
                        // Enqueued.
                        subItem.State = DliItem.ItemState.Paused;
                        PauseDownload(subItem);
                    }
                    return;
                }
            }

            if (item.State == DliItem.ItemState.Downloading)
            {
                item.State = DliItem.ItemState.Paused;
                PauseDownload(item);
            }
        }

        private void MarkItemPaused(DliItem item)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x43BE));
            }

            if (item.State == DliItem.ItemState.Downloading ||
                item.State == DliItem.ItemState.Processing ||
                item.State == DliItem.ItemState.Enqueued)
            {
                item.State = DliItem.ItemState.Paused;
            }

            // Video items have no sub-items to update. For other kinds, Downloading sub-items
            // become Paused and Enqueued ones go back to Ready, so that resuming re-enqueues them
            // through PrepareItem.
            if (item.Kind == DliItem.DownloadItemKind.Video)
            {
                return;
            }

            DliItemInfo info;
            if (!DownloadItemHelper.TryGetItemInfo(item, out info) || info.SubItems == null)
            {
                return;
            }

            foreach (DliItem subItem in info.CheckedSubItems)
            {
                if (subItem.State == DliItem.ItemState.Downloading)
                {
                    subItem.State = DliItem.ItemState.Paused;
                }
                else if (subItem.State == DliItem.ItemState.Enqueued)
                {
                    subItem.State = DliItem.ItemState.Ready;
                }
            }
        }

        private void ResumeDownload(DliItem item)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x43F4));
            }

            // PrepareItem runs even when the helper returns nonzero; the failure code is only
            // logged.
            int result = CreateDownloadHelper().ResumeItem(item);
            PrepareItem(item);

            if (result != 0)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x442A) + result);
            }
        }

        /// <summary>
        /// Uses the same sub-item targeting as PauseItemsForSpace: a subItemId above 0 on a multi
        /// item with readable info resumes only that sub-item, if it is Paused, and then returns.
        /// </summary>
        private void ResumeItems(DliItem item, ulong subItemId)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x445C));
            }

            if (subItemId > 0)
            {
                DliItemInfo info;
                if (DownloadItemHelper.TryGetItemInfo(item, out info) && item.IsMultiItem)
                {
                    DliItem subItem;
                    if (DownloadItemHelper.TryFindItemById(subItemId, info.SubItems, out subItem) &&
                        subItem.State == DliItem.ItemState.Paused)
                    {
                        subItem.State = DliItem.ItemState.Downloading;
                        ResumeDownload(subItem);
                    }
                    return;
                }
            }

            if (item.State == DliItem.ItemState.Paused)
            {
                // The state becomes Downloading before ResumeDownload. PrepareItem then keeps it
                // for a Video item, but replaces it with Processing for any other kind.
                item.State = DliItem.ItemState.Downloading;
                ResumeDownload(item);
            }
        }

        private void PrepareItem(DliItem item)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(0x44A0));
            }

            // A Paused Video item becomes Downloading and a Ready one becomes Enqueued; other
            // states are left unchanged.
            if (item.Kind == DliItem.DownloadItemKind.Video)
            {
                if (item.State == DliItem.ItemState.Paused)
                {
                    item.State = DliItem.ItemState.Downloading;
                }
                else if (item.State == DliItem.ItemState.Ready)
                {
                    item.State = DliItem.ItemState.Enqueued;
                }
                return;
            }

            // Non-video items always become Processing, whatever their previous state. Their
            // checked sub-items then move Paused to Downloading and Ready to Enqueued, the reverse
            // of MarkItemPaused.
            item.State = DliItem.ItemState.Processing;

            DliItemInfo info;
            if (!DownloadItemHelper.TryGetItemInfo(item, out info) || info.SubItems == null)
            {
                return;
            }

            foreach (DliItem subItem in info.CheckedSubItems)
            {
                if (subItem.State == DliItem.ItemState.Paused)
                {
                    subItem.State = DliItem.ItemState.Downloading;
                }
                else if (subItem.State == DliItem.ItemState.Ready)
                {
                    subItem.State = DliItem.ItemState.Enqueued;
                }
            }
        }
    }
}
