/*
 * Handles commands on the download list: cancelling active items and deleting their files,
 * stopping all work, pausing, resuming and removing an item. The cancel, pause and resume commands
 * take a DliItem, where null means every entry in downloadView. Each of these ends by refreshing
 * the menus, and some also refresh the control state. Removal keeps downloadView, downloadQueue
 * and the run, completed and pending lists in step, and it can start the media converter
 * afterwards.
 */
namespace FreeAllDownload
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using DVDVideoSoft.AppFx;
    using DVDVideoSoft.AppFxApi;
    using DVDVideoSoft.Controls;
    using DVDVideoSoft.DialogForms;
    using DVDVideoSoft.RockIdHelper;
    using DVDVideoSoft.Utils;
    using DVDVideoSoft.VideoUtils;
    using Core;
    using Localization;

    public partial class Main : DvsMain
    {
        /// <summary>
        /// Given an item, this passes it to RemoveItem2 with true. Given null, it cancels every
        /// active entry: all download and conversion tasks are dropped, then each active entry
        /// loses its output files and is reset.
        /// </summary>
        private void CleanupCompletedItems(DliItem item)
        {
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12272));
            LogItemInfo(PayloadLoader.DecryptText(12302), item);
            if (item != null)
            {
                RemoveItem2(item, true);
            }
            else
            {
                CreateDownloadHelper().RemoveAllTasks();
                GetMediaConverter().removeAllTasks();
                // The tasks are removed before any file is deleted, and SleepThread waits 1000 ms
                // between dropping the tasks and starting the deletion loop.
                SleepThread(1000);
                foreach (DliItem listItem in downloadView.Items)
                {
                    // Inactive entries keep their files and their state, so only the entries that
                    // IsItemActive accepts are cleaned and reset.
                    if (!IsItemActive(listItem))
                        continue;
                    if (!listItem.IsMultiItem)
                    {
                        try
                        {
                            // Each delete has its own empty catch, so a failure on the downloaded
                            // file still lets the converted file be tried and lets the loop go on.
                            Core.DownloadItemHelper.DeleteFile((listItem.UserData as DliItemInfo).OutputFileNameAfterDownloading);
                        }
                        catch
                        {
                        }
                        try
                        {
                            Core.DownloadItemHelper.DeleteFile((listItem.UserData as DliItemInfo).OutputFileNameAfterConversion);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        DliItemInfo info = listItem.UserData as DliItemInfo;
                        // Only checked sub-items that pass IsItemActive lose their files; the
                        // log files in the item's own output folder go afterwards.
                        foreach (DliItem subItem in info.CheckedSubItems)
                        {
                            if (!IsItemActive(subItem))
                                continue;
                            try
                            {
                                Core.DownloadItemHelper.DeleteFile((subItem.UserData as DliItemInfo).OutputFileNameAfterDownloading);
                            }
                            catch
                            {
                            }
                            try
                            {
                                Core.DownloadItemHelper.DeleteFile((subItem.UserData as DliItemInfo).OutputFileNameAfterConversion);
                            }
                            catch
                            {
                            }
                        }
                        DownloadItemHelper.DeleteLogFiles(info.OutputFolder, false);
                    }
                    // The reset runs for every active entry, single or multi, after its files have
                    // been deleted.
                    ResetItemState(listItem, 0ul);
                }
                // Log files in the configured output folder are cleared once, after the loop, and
                // with true rather than the false used for each item's own folder.
                DownloadItemHelper.DeleteLogFiles(GetProvider().getString(Defs.PN.OutputFolder.ToString()), true);
            }
            UpdateMenuItems();
            SetControlsState();
            // ignoreFailures and the enabled state of the options come from the same check on
            // actionButton's visibility, with opposite meanings.
            ignoreFailures = OptionsForm.IsControlVisible(actionButton);
            SetOptionsEnabled(!OptionsForm.IsControlVisible(actionButton));
            if (!ignoreFailures)
            {
                // System sleep is re-activated only when actionButton is not visible, and the
                // value returned is only logged.
                int sleepState = SysUtils.ActivateSystemSleep();
                Log.Debug((string)ConcatObjectArray(new object[] { PayloadLoader.DecryptText(12314), sleepState }));
            }
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12378));
        }

        /// <summary>
        /// Stops everything in progress: each item that is Downloading, Paused, Converting or
        /// Processing goes to ProcessItem with true, and then the download helper is stopped.
        /// </summary>
        private void GatherActiveItems()
        {
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12408));
            // The matching items are copied to a separate list first, so the set is fixed before
            // any ProcessItem call runs and the calls cannot change which items are handled.
            IList<DliItem> activeItems = new List<DliItem>();
            foreach (DliItem item in downloadView.Items)
            {
                if ((item.State == DliItem.ItemState.Downloading) || (item.State == DliItem.ItemState.Paused)
                    || (item.State == DliItem.ItemState.Converting) || (item.State == DliItem.ItemState.Processing))
                    activeItems.Add(item);
            }
            foreach (DliItem item in activeItems)
            {
                ProcessItem(item, true);
            }
            // Stop runs after the per-item calls, even when no item matched.
            CreateDownloadHelper().Stop();
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12442));
        }

        /// <summary>
        /// Only Paused items go to ResumeDownload, for a single item or for the whole list when the
        /// item is null. Items in any other state are skipped without notice.
        /// </summary>
        private void ResumePausedItems(DliItem item)
        {
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12476));
            LogItemInfo(PayloadLoader.DecryptText(12510), item);
            if (item != null)
            {
                if (item.State == DliItem.ItemState.Paused)
                    ResumeDownload(item);
            }
            else
            {
                foreach (DliItem listItem in downloadView.Items)
                {
                    if (listItem.State == DliItem.ItemState.Paused)
                        ResumeDownload(listItem);
                }
            }
            UpdateMenuItems();
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12526));
        }

        /// <summary>
        /// Works like ResumePausedItems but in reverse: only Downloading items are paused, and this
        /// method also calls SetControlsState.
        /// </summary>
        private void PauseDownloadingItems(DliItem item)
        {
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12560));
            LogItemInfo(PayloadLoader.DecryptText(12592), item);
            if (item != null)
            {
                if (item.State == DliItem.ItemState.Downloading)
                    PauseDownload(item);
            }
            else
            {
                foreach (DliItem listItem in downloadView.Items)
                {
                    if (listItem.State == DliItem.ItemState.Downloading)
                        PauseDownload(listItem);
                }
            }
            UpdateMenuItems();
            SetControlsState();
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(12606));
        }

        /// <summary>
        /// Detaches an item from everything that refers to it: the playlist parser, the artwork and
        /// sub-item images, the two download helpers and the media converter (unless keepTasks is
        /// set), the view, the queue and the three run lists. keepTasks is also passed on to the
        /// view's Remove.
        /// </summary>
        private void RemoveItem(DliItem item, bool keepTasks = false)
        {
            LogItemInfo(PayloadLoader.DecryptText(12638), item);
            DliItemInfo info = item.UserData as DliItemInfo;
            // TryGetItemInfo overwrites the info from the cast above. The playlist parser is
            // stopped only for a playlist that is still in the Opening state.
            if (DownloadItemHelper.TryGetItemInfo(item, out info)
                && item.Kind == DliItem.DownloadItemKind.Playlist
                && item.State == DliItem.ItemState.Opening)
            {
                dlhpr.stopParsingPlaylist(null);
            }
            // Artwork is kept only when the SaveCover preference is on, while sub-item images are
            // deleted either way.
            if (!GetProvider().getBool(Preferences.SaveCover.ToString()))
                DeleteItemArtworks(item);
            DeleteSubItemImages(item);

            if (!keepTasks)
            {
                // Each helper is asked to drop the task only while it still reports unfinished
                // work.
                if (!CreateDownloadHelper().IsFinished)
                    CreateDownloadHelper().RemoveTask(item, false);
                if (!GetDownloadHelper2().IsFinished)
                    GetDownloadHelper2().RemoveTask(item, false);
                if (!GetMediaConverter().isFinished)
                {
                    if (item.IsMultiItem)
                    {
                        // A multi-item's converter tasks are removed together, one entry for each
                        // checked sub-item's UserData, and then the converter is started again for
                        // the tasks that remain.
                        IList<object> tasks = new List<object>();
                        foreach (DliItem subItem in info.CheckedSubItems)
                        {
                            tasks.Add(subItem.UserData);
                        }
                        GetMediaConverter().removeTasks(tasks);
                        GetMediaConverter().start();
                    }
                    else
                    {
                        GetMediaConverter().removeTask(item.UserData);
                    }
                }
            }

            if (item.State == DliItem.ItemState.Opening)
                StopPlaylist(item);
            downloadView.Items.Remove(item, keepTasks);
            downloadView.Refresh(true);
            downloadQueue.QueuedItems.Remove(item);
            downloadQueue.PendingItems.Remove(item);
            // The queue's selection moves to the last queued item, or to null when the queue is
            // empty. For example, with three queued items, index 2 is chosen.
            SetStoreSelectedItem(downloadQueue, GetDliItemCount(downloadQueue.QueuedItems) == 0 ? null : downloadQueue.QueuedItems[GetDliItemCount(downloadQueue.QueuedItems) - 1]);
            // If the newly selected item is not in the view, the selection is cleared.
            if (!downloadView.Items.Contains((DliItem)GetStoreSelectedItem(downloadQueue)))
                SetStoreSelectedItem(downloadQueue, null);
            // The item is dropped from the run, completed and pending lists whatever its state
            // was.
            currentRunItems.Remove(item);
            completedItems.Remove(item);
            pendingItems.Remove(item);

            // Start the pending conversions once all downloads are done
            if (CreateDownloadHelper().IsFinished
                && CheckProgramEligibility()
                && GetProvider().getBool(Preferences.ConversionAfterDownload.ToString())
                && GetMediaConverter().isQueuedTasks())
            {
                // Removing an item is one point where queued conversions can begin, but only when
                // the download helper is finished, the eligibility check passes and the
                // ConversionAfterDownload preference is on.
                GetMediaConverter().start();
            }
        }
    }
}
