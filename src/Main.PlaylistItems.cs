/*
 * Manages the main form's download list. It removes items: with no list given, it stops the
 * helpers and removes every item not held in downloadQueue. It turns a playlist item into checked
 * sub-items parsed from delimited URL strings, loads their thumbnails on a background thread and
 * queues detection tasks. It rolls sub-item states and progress up into the parent playlist item.
 * It gathers completed files that contain a video stream. Per-item data lives in a DliItemInfo
 * stored in each DliItem's UserData, and most methods read or change downloadView.Items.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Core;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using File = System.IO.File;

#endregion

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        #region trailbegin

        /// <summary>
        /// A null list means "clear everything": unfinished tasks in both download helpers and the
        /// media converter are removed first, then every view item not present in downloadQueue is
        /// collected. Items still queued are kept. An empty resulting list returns before any UI
        /// change, so nothing is saved or refreshed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveItems(IList<DliItem> itemsToRemove)
        {
            #region Log

            Log.Debug("Remove requested. Timing _requested_");

            #endregion

            if (itemsToRemove == null)
            {
                #region Log

                LogItemInfo("removeItems null", null);

                #endregion

                // Only helpers that report unfinished work get RemoveAllTasks.
                if (!CreateDownloadHelper().IsFinished)
                {
                    CreateDownloadHelper().RemoveAllTasks();
                }

                if (!GetDownloadHelper2().IsFinished)
                {
                    GetDownloadHelper2().RemoveAllTasks();
                }

                if (!GetMediaConverter().isFinished)
                {
                    GetMediaConverter().removeAllTasks();
                }

                itemsToRemove = new List<DliItem>();

                foreach (DliItem item in downloadView.Items)
                {
                    if (!downloadQueue.Items.Contains(item))
                    {
                        itemsToRemove.Add(item);
                    }
                }
            }

            int replaceLastIndex = -1;

            if (itemsToRemove.Count == 0)
            {
                return;
            }

            // The index of the last item to remove is captured before removal, so afterwards it
            // points at the item that followed it. Example: A B C D with selected B removed gives
            // index 1, which is C in A C D.
            if (itemsToRemove.Count > 1 || downloadView.SelectedItems.Contains(itemsToRemove[0]))
            {
                replaceLastIndex = downloadView.Items.IndexOf(itemsToRemove[itemsToRemove.Count - 1]);
            }

            // Display is suspended around the bulk removal and re-enabled with a refresh
            // afterwards.
            downloadView.ShowItems(false);

            foreach (DliItem di in itemsToRemove)
            {
                RemoveItem(di, true);
            }

            downloadView.ShowItems(true);
            downloadView.Refresh(true);

            // Select some item
            if (downloadView.Focused && downloadView.FocusedIndex >= 0)
            {
                downloadView.SelectItem(downloadView.Items[downloadView.FocusedIndex]);
            }
            else if (downloadView.Items.Count != 0 && replaceLastIndex >= 0)
            {
                // Clamp when the removed block ended the list: removing C and D from A B C D gives
                // index 3, which becomes 1 (B).
                if (replaceLastIndex >= downloadView.Items.Count)
                {
                    replaceLastIndex = downloadView.Items.Count -
                                       1;

                }

                downloadView.SelectItem(downloadView.Items[replaceLastIndex]);
            }


            SetControlsState();

            // ignoreFailures follows the action button's visibility, and system sleep is
            // re-activated only when the button is hidden.
            ignoreFailures = actionButton.Visible;


            if (!ignoreFailures)
            {
                int active = SysUtils.ActivateSystemSleep();

                Log.Debug("Change SysUtils.Active sleep: " + active);
            }


            UpdateEmptyState();
            SaveListInBackground();

            // Once the list is empty, refreshTimer is enabled.
            if (downloadView.Items.Count == 0)
            {
                refreshTimer.Enabled = true;
            }

         

            GC.Collect();

            #region Log

            Log.Debug("Remove finished. Timing _requested_");

            #endregion
        }

   

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerTick(object sender, EventArgs e)
        {
            // The timer disables itself, so each enable yields a single garbage collection.
            System.Windows.Forms.Timer aTimer = sender as System.Windows.Forms.Timer;
            aTimer.Enabled = false;
            ForceGarbageCollection();
        }

        /// <summary>
        /// Unknown ids are ignored. Only the view and the empty state are updated; the list is not
        /// saved here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RemoveItemById(ulong eventId)
        {
            if (Log.IsDebugEnabled)
                Log.Debug("_message_AppNotActiveOneMounthLongMessage end");

            DliItem itemToRemove;
            if (!TryFindItemById(eventId, out itemToRemove))
            {
                return;
            }

            downloadView.Items.Remove(itemToRemove, false);

            UpdateEmptyState();
        }

        /// <summary>
        /// Runs at most once per item: an existing ConvItem is left untouched. Title, artwork, year
        /// and comment come from preferences; the track number is fixed at 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTagsToItem(DliItem item)
        {
            DliItemInfo info = item.UserData as DliItemInfo;
            if (info.ConvItem != null)
            {
                return;
            }

            var cInfo = new ConversionInfo();

            cInfo.Title = GetProvider().getBool(Preferences.UseYTTitle.ToString()) ? item.Title : "";
            cInfo.AttachPicture = GetProvider().getBool(Defs.PN.AddArtwork.ToString());

            TagsFormStateData data = new TagsFormStateData();

            // The year is taken from OptionsForm.GetCurrentTime only when the preference is on;
            // otherwise it is blank.
            cInfo.Year = GetProvider().getBool(Defs.PN.WriteCurrentYearToTags.ToString())
                             ? OptionsForm.GetCurrentTime().Year.ToString()
                             : "";

            cInfo.Track = 1;

            cInfo.Comment = GetProvider()
                .getString(
                    Defs.PN.DefaultComment.ToString());

            ConversionItem cItem = new ConversionItem("", "", cInfo, null, data);
            (item.UserData as DliItemInfo).ConvItem = cItem;
        }

        /// <summary>
        /// Expands a playlist item into sub-items. It returns silently if the item carries no
        /// DliItemInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPlaylistItems(DliItem item, IList<string> urls, Image thumbnail)
        {
            DliItemInfo info;
            if (!DownloadItemHelper.TryGetItemInfo(item, out info))
            {
                return;
            }

            int defaultVideoQuality = GetProvider()
                .getInt(Defs.PN.DesiredVideoQuality.ToString());

            info.DefaultFormatForPlaylist = defaultVideoQuality;

            // Trailing dots are trimmed from the sanitized title so it can serve as a folder name.
            var safeName = FileUtils.MakeSafeName(item.Title);
            safeName = safeName.TrimEnd(@".".ToCharArray());

            // With CreateFolderForPlaylist set, the sub-items go into a subfolder named after the
            // playlist; otherwise they go into the output folder itself.
            info.OutputFolder =
                GetProvider().getBool(Preferences.CreateFolderForPlaylist.ToString()) ?
                Path.Combine(GetProvider().getString(Defs.PN.OutputFolder.ToString()), safeName) :
                GetProvider().getString(Defs.PN.OutputFolder.ToString());

            // Parent tags are set before the sub-items get their own.
            ApplyTagsToItem(item);

            DliItemInfo parentInfo = (DliItemInfo)item.UserData;

            for (int i = 0; i < urls.Count; i++)
            {
                string url = urls[i];

                // Each entry is "id|||title|||seconds|||thumbnail". Only the first part is
                // required, and missing trailing parts leave defaults.
                var splitter = new List<string>{ "|||" };
                var urlParts = new List<string>(url.Split(splitter.ToArray(), StringSplitOptions.None));

                DliItem subItem = new DliItem(DliItem.DownloadItemKind.Video);
                // For these three UrlType values the first part is used as the URL directly; for
                // others it goes through yt.makeVideoUrl.
                if (parentInfo.UrlType == 7602 || parentInfo.UrlType == 7701 || parentInfo.UrlType == 7110)
                {
                    subItem.Url = urlParts[0];
                }
                else
                {
                    subItem.Url = yt.makeVideoUrl(urlParts[0], false);
                }


                if (urlParts.Count > 1)
                {
                    subItem.Title = urlParts[1];
                }

                int seconds;

                // Duration is set only for a positive integer; "0" or non-numeric text leaves it
                // unset.
                if (urlParts.Count > 2 && int.TryParse(urlParts[2], out seconds) && seconds > 0)
                {
                    subItem.Duration = seconds;
                }

                if (urlParts.Count > 3)
                {
                    // A protocol-relative thumbnail value starting with // gets an https: prefix.
                    subItem.ThumbnailUrl = (urlParts[3].StartsWith(@"//") ? @"https:" : "") + urlParts[3];
                }

                subItem.State = DliItem.ItemState.Ready;
                subItem.Thumbnail = null;

                // VideoIndex is 1-based (the first entry gets 1), and ParentId links each child
                // back to the playlist. All children share the parent's output folder.
                DliItemInfo subInfo = new DliItemInfo(0, null)
                {
                    BelongsToPlaylist = true,
                    FullDownloadMode = true,
                    InfoDetectedSuccessfully = true,
                    OutputFolder = info.OutputFolder,
                    VideoIndex = i + 1,
                    ParentId = info.Id
                };

                subItem.UserData = subInfo;
                subItem.Checked = true;

                info.AddSubItem(subItem);

                ApplyTagsToItem(subItem);
            }


            // All sub-items start checked, so the checked count equals the total. The duration is
            // SelectedVideosDuration truncated to int.
            item.VideoCount = info.SubItems == null ? 0 : info.SubItems.Count;
            item.CheckedVideoCount = item.VideoCount;
            item.Duration = (int)info.SelectedVideosDuration;


            (item.UserData as DliItemInfo).ItemsReadyToDownload = false;

            // Thumbnails load on a separate thread, started before detection tasks are queued.
            Thread tAdd = new Thread(new ParameterizedThreadStart(ProcessPlaylistItems));
            tAdd.Start(item);

            // Test mode (EnableTestLogs = 1 with Fast) skips detection entirely and records
            // DetectionSuccess. It can remove the item and exit the app once nothing is
            // unfinished.
            if (GetProvider().get(Preferences.EnableTestLogs.ToString(), 0) == 1 && CommandLineHelper.Fast)
            {
                TestResult testResult = TestResult.DetectionSuccess;

                if (CommandLineHelper.RemoveUrlAfterProcessing)
                {
                    try
                    {
                        RemoveItems(new List<DliItem> { item });
                        WriteTestLog(item, testResult, true);
                    }
                    catch (Exception)
                    {
                        WriteTestLog(item, testResult, false);
                    }
                }
                else
                {
                    WriteTestLog(item, testResult, true);
                }

                if (!HasUnfinishedItems() && CommandLineHelper.Exit)
                {
                    Application.Exit();
                }
            }
            else
                foreach (DliItem subItem in info.SubItems)
                {
                    GetDownloadHelper2().AddTask(subItem, VideoDownloadHelper.Mode.Detect, -1);
                }
        }

        /// <summary>
        /// Holding pendingState for the whole loop makes thumbnail loading for different playlists
        /// run one after another. The sub-item list is copied so the loop works on a snapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessPlaylistItems(object data)
        {
            Log.Debug("addItemInThread started");

            lock (pendingState)
            {
                DliItem item = data as DliItem;
                if (item != null)
                {
                    DliItemInfo parent = item.UserData as DliItemInfo;
                    List<DliItem> subItems = new List<DliItem>();

                    subItems.AddRange(parent.SubItems);

                    foreach (DliItem subItem in subItems)
                    {
                        // WaitOne(0) polls the exit event without blocking. Loading also stops as
                        // soon as the playlist leaves the view.
                        if (appExitRequestedEvent.WaitOne(0, false)) break;
                        if (!downloadView.Items.Contains(item))
                        {
                            break;
                        }

                        LoadThumbnail(subItem);
                    }
                }
            }

            Log.Debug("addItemInThread finished");
        }

        /// <summary>
        /// Walks completedItems from last to first, so the result lists later entries first. Only
        /// items in Completed state count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IList<string> GetCompletedVideoFiles()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("Start: selfDestructWithTestLogIfNeeded()");
            }

            var temp =
                @"File skipped in selfDestructWithTestLog: {0}!";

            List<string> result = new List<string>();

            for (int i = completedItems.Count - 1; i >= 0; i--)
            {
                DliItem item = completedItems[i];
                DliItemInfo info;

                if (item.State == DliItem.ItemState.Completed &&
                    DownloadItemHelper.TryGetItemInfo(item, out info))
                {
                    // For playlists, each completed sub-item with an existing file is checked on
                    // its own. A file without a video stream is logged and left out.
                    if (item.IsMultiItem)
                    {
                        foreach (DliItem subItem in info.SubItems)
                        {
                            DliItemInfo subInfo;
                            if (DownloadItemHelper.TryGetItemInfo(subItem, out subInfo))
                            {
                                if (subItem.State == DliItem.ItemState.Completed && File.Exists(subInfo.OutputFileNameAfterDownloading))
                                {

                                    if (VideoFunctions.containsVideoStream(subInfo.OutputFileNameAfterDownloading))
                                    {
                                        result.Add(subInfo.OutputFileNameAfterDownloading);
                                    }
                                    else
                                    {
                                        Log.Debug(string.Format(temp, subInfo.OutputFileNameAfterDownloading));
                                    }
                                }
                            }
                        }
                    }
                    else if (File.Exists(info.OutputFileNameAfterDownloading))
                    {
                        if (VideoFunctions.containsVideoStream(info.OutputFileNameAfterDownloading))
                        {
                            result.Add(info.OutputFileNameAfterDownloading);
                        }
                        else
                        {
                            Log.Debug(string.Format(temp, info.OutputFileNameAfterDownloading));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only playlist items change. Sub-items still waiting (Ready, PreReady, Opening) become
        /// Cancelled, with their stream definitions cleared and a date stamp. The parent is
        /// Completed if any child completed, else Failed if any failed, else Cancelled. Example:
        /// Completed, Failed, Ready gives Completed, and the Ready child is cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateItemState(DliItem item)
        {
            if (Log.IsDebugEnabled)
                Log.Debug("switch (info.LastStateEnum)");

            DliItemInfo info;
            if (!DownloadItemHelper.TryGetItemInfo(item, out info))
            {
                return;
            }

            if (item.IsMultiItem)
            {
                bool wasConverted = false;
                bool hasFailed = false;
                string statusBeforeFail = "";

                foreach (DliItem ti in info.SubItems)
                {
                    if (ti.State == DliItem.ItemState.Completed)
                    {
                        wasConverted = true;
                    }
                    else if (ti.State == DliItem.ItemState.Ready ||
                             ti.State == DliItem.ItemState.PreReady ||
                             ti.State == DliItem.ItemState.Opening)
                    {
                        (ti.UserData as DliItemInfo).StreamDefs = null;
                        StampDownloadDate(ti);
                        ti.State = DliItem.ItemState.Cancelled;
                    }
                    else if (ti.State == DliItem.ItemState.Failed)
                    {
                        // Each failed child overwrites the parent's error, so the last failed
                        // child in order wins.
                        info.LastError = (ti.UserData as DliItemInfo).LastError;
                        info.LastErrorMessage = (ti.UserData as DliItemInfo).LastErrorMessage;
                        statusBeforeFail = ti.Status;
                        hasFailed = true;
                    }
                }

                // The failed child's status text is shown only when nothing completed.
                if (!wasConverted && hasFailed)
                {
                    item.Status = statusBeforeFail;
                }

                item.State = wasConverted
                                 ? DliItem.ItemState.Completed
                                 : hasFailed ? DliItem.ItemState.Failed : DliItem.ItemState.Cancelled;

                if (wasConverted)
                {
                    StampDownloadDate(item);
                }
            }

            if (Log.IsDebugEnabled)
                Log.Debug("if (info.LastStateEnum == LastState.Failed)");
        }

        /// <summary>
        /// Progress is taken only in working states, and in Opening only for playlists when
        /// dontChangeState is false. Values at or below 1 are raised to 1: 0.3 becomes 1, while
        /// 42.5 stays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemProgress(DliItem item, float progress, bool dontChangeState = false)
        {
            if (item.State == DliItem.ItemState.Downloading ||
                item.State == DliItem.ItemState.Converting ||
                item.State == DliItem.ItemState.Processing ||
                (item.State == DliItem.ItemState.Opening && item.IsMultiItem && !dontChangeState))
            {
                item.Progress = progress > 1f ? progress : 1f;
            }
        }

        /// <summary>
        /// Applies to playlist items only. Negative progress shows as 0. The status is the
        /// provider's Proc text plus the truncated percent, so 57.8 shows "57%".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateConversionProgress(DliItem item)
        {
            if (!item.IsMultiItem)
            {
                return;
            }

            float progress = CalculateProgress(item, GetProvider().getBool(Preferences.ConversionNeeded.ToString()));

            item.Progress = progress > 0 ? progress : 0;
            item.Status = ((string)GetProvider().getDefaultProvider().returnValue(ProviderDefaults.IntId.Proc, item.State == DliItem.ItemState.Completed, false)) + " " + (int)progress + "%";

        }

        /// <summary>
        /// Returns at the first active item that is not Paused. PauseProgress therefore runs only
        /// when every active item is paused, which includes the case of no active items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowPausedStateIfAllPaused()
        {
            foreach (DliItem removeCandidate in downloadView.Items)
            {
                if (!IsItemActive(removeCandidate))
                {
                    continue;
                }

                bool isAppropriateState = removeCandidate.State == DliItem.ItemState.Paused;

                if (!isAppropriateState)
                {
                    return;
                }
            }

            PauseProgress();
        }

        #endregion
    }
}
