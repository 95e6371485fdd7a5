/*
 * Applies the user's tag, numbering, artwork, startup and output-folder preferences to the items
 * in the download view, and cleans up when the program exits. Every item keeps its data in a
 * DliItemInfo held in UserData, whose ConvItem.Info holds the ConversionInfo tags. A playlist is a
 * multi item whose sub-items carry their own DliItemInfo. Preferences are read through
 * GetProvider() each time they are used, so a changed setting takes effect on the next call.
 * GetConversionInfos flattens items into a list of infos, and AssignConversionInfos walks selected
 * items and their checked sub-items in that same playlist-expanded pattern to hand infos back.
 */
namespace FreeAllDownload
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using DVDVideoSoft.AppFx;
    using DVDVideoSoft.AppFxApi;
    using DVDVideoSoft.Controls;
    using DVDVideoSoft.Utils;
    using DVDVideoSoft.VideoUtils;
    using Core;
    using Localization;

    public partial class Main : DvsMain
    {

#region Private members

        /// <summary>
        /// Shuts down in a fixed order: it sets silent mode, closes the audio and download helpers,
        /// stops the close timer, and aborts the worker thread if it is still running. It then
        /// persists the download list, deletes temporary and log files, and cleans the registry.
        /// Last, it re-enables system sleep and logs the returned state code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CleanupOnExit()
        {
            if (Log.IsTraceEnabled)
            {
                Log.Trace("Exit Handler.");
            }
            isSilentMode = true;
            if (audioDownloader != null)
            {
                audioDownloader.Close();
            }
            if (downloadHelper != null)
            {
                downloadHelper.Close();
            }

            closeTimer.Stop();
            // A null thread is skipped, and so is one that has already finished, so Abort only
            // reaches a live thread.
            if (workerThread != null)
            {
                if (workerThread.IsAlive)
                {
                    workerThread.Abort();
                }
            }
            // LoadDownloadList is given the queue before SaveListInBackground runs, so the save
            // works on what that call has built from the queue.
            LoadDownloadList(downloadQueue);
            SaveListInBackground();
            DeleteStoreTempFile(downloadQueue);
            // Log files and temp files are both removed from the folder named by the OutputFolder
            // preference, which is read again for each call.
            DownloadItemHelper.DeleteLogFiles(GetProvider().getString(Defs.PN.OutputFolder.ToString()), true);
            DownloadItemHelper.DeleteTempFiles(GetProvider().getString(Defs.PN.OutputFolder.ToString()), true);
            CleanLegacyInstallRegistry();
            int state = SysUtils.ActivateSystemSleep();
            Log.Debug(PayloadLoader.DecryptText(20460) + state);
        }

        /// <summary>
        /// Writes the current tag preferences into the ConversionInfo of every item in the view. An
        /// item is skipped when it has no ConvItem or when its Info is not a ConversionInfo. The
        /// title comes from the item's own Title only when UseYTTitle is on, and is empty
        /// otherwise. The year is the current year as digits, or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTagSettings()
        {
            foreach (DliItem item in downloadView.Items)
            {
                // A multi item whose SubItems list is null fails this test and falls through to
                // the single-item branch below, so its own ConvItem is tagged instead.
                if (item.IsMultiItem && (item.UserData as DliItemInfo).SubItems != null)
                {
                    foreach (DliItem subItem in (item.UserData as DliItemInfo).SubItems)
                    {
                        if ((subItem.UserData as DliItemInfo).ConvItem != null)
                        {
                            ConversionInfo subInfo =
                                (subItem.UserData as DliItemInfo).ConvItem.Info as ConversionInfo;
                            if (subInfo != null)
                            {
                                // Each sub-item gets its own title, not the playlist's title.
                                subInfo.Title =
                                    GetProvider().getBool(Preferences.UseYTTitle.ToString())
                                        ? subItem.Title
                                        : "";
                                subInfo.Year =
                                    GetProvider().getBool(Defs.PN.WriteCurrentYearToTags.ToString())
                                        ? DateTime.Now.Year.ToString()
                                        : "";
                                subInfo.AttachPicture =
                                    GetProvider().getBool(Defs.PN.AddArtwork.ToString());
                            }
                        }
                        continue;
                    }
                    continue;
                }
                if ((item.UserData as DliItemInfo).ConvItem != null)
                {
                    ConversionInfo info = (item.UserData as DliItemInfo).ConvItem.Info as ConversionInfo;
                    if (info != null)
                    {
                        info.Title =
                            GetProvider().getBool(Preferences.UseYTTitle.ToString())
                                ? item.Title
                                : "";
                        info.Year =
                            GetProvider().getBool(Defs.PN.WriteCurrentYearToTags.ToString())
                                ? DateTime.Now.Year.ToString()
                                : "";
                        info.AttachPicture =
                            GetProvider().getBool(Defs.PN.AddArtwork.ToString());
                    }
                }
                continue;
            }
            return;
        }


        /// <summary>
        /// Numbers tracks across all items in the view, not just the selected ones. With
        /// AutoNumberTracks on, three collected infos get Track 1, 2 and 3 in list order. With it
        /// off, every info gets Track 1. The state data returned alongside the list is not used
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunDefaultAction()
        {
            IList<DliItem> list = new List<DliItem>();
            foreach (DliItem dli in downloadView.Items)
            {
                list.Add(dli);
            }
            TagsFormStateData stateData;
            IList<ConversionInfo> list2 = GetConversionInfos(list, out stateData);
            int num = 1;
            foreach (ConversionInfo conversionInfo in list2)
            {
                // num++ is evaluated only in the true branch, so the counter advances only while
                // numbering is on.
                conversionInfo.Track = (GetProvider().getBool(Defs.PN.AutoNumberTracks.ToString()) ? num++ : 1);
            }
        }


        /// <summary>
        /// Collects ConversionInfos from Completed or Ready items only. A playlist contributes the
        /// infos of its checked sub-items in place, so single A followed by playlist P with checked
        /// s1 and s2 gives [A, s1, s2]. stateData is non-null only when exactly one multi item with
        /// a ConvItem is passed. In that case it is that ConvItem's own StateData object, updated
        /// in place with three preferences.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ConversionInfo> GetConversionInfos(IList<DliItem> convItems, out TagsFormStateData stateData)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("GetSelectedConversionInfos(...)");
            }
            List<ConversionInfo> list = new List<ConversionInfo>();
            stateData = null;
            if (convItems.Count == 1 && convItems[0].IsMultiItem && (convItems[0].UserData as DliItemInfo).ConvItem != null)
            {
                stateData = (convItems[0].UserData as DliItemInfo).ConvItem.StateData;
                stateData.AutoNumberTracks = GetProvider().getBool(Defs.PN.AutoNumberTracks.ToString());
                stateData.UseYear = GetProvider().getBool(Defs.PN.WriteCurrentYearToTags.ToString());
                stateData.UseTitle = GetProvider().getBool(Preferences.UseYTTitle.ToString());
            }
            foreach (DliItem dliItem in convItems)
            {
                if (dliItem.State == DliItem.ItemState.Completed || dliItem.State == DliItem.ItemState.Ready)
                {
                    if (dliItem.IsMultiItem)
                    {
                        foreach (DliItem dliItem2 in (dliItem.UserData as DliItemInfo).CheckedSubItems)
                        {
                            if ((dliItem2.UserData as DliItemInfo).ConvItem != null)
                            {
                                ConversionInfo conversionInfo = (dliItem2.UserData as DliItemInfo).ConvItem.Info as ConversionInfo;
                                if (conversionInfo != null)
                                {
                                    list.Add(conversionInfo);
                                }
                            }
                        }
                        continue;
                    }
                    if ((dliItem.UserData as DliItemInfo).ConvItem != null)
                    {
                        ConversionInfo conversionInfo2 = (dliItem.UserData as DliItemInfo).ConvItem.Info as ConversionInfo;
                        if (conversionInfo2 != null)
                        {
                            list.Add(conversionInfo2);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Hands out infos in order: each playlist's checked sub-items take consecutive entries, then the
        /// next selected item continues. Items beyond infos.Count keep their current info. infos
        /// must hold at least one entry, because the first entry's AttachPicture becomes the
        /// artwork preference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssignConversionInfos(IList<ConversionInfo> infos, TagsFormStateData stateData = null)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("SetConversionInfos(infos, stateData : null)");
            }
            int num = 0;
            // The artwork preference comes only from the first info, whatever the later infos say.
            GetProvider().set(Preferences.AddArtWork.ToString(), infos[0].AttachPicture);
            foreach (DliItem dliItem in downloadView.SelectedItems)
            {
                if (dliItem.IsMultiItem)
                {
                    foreach (DliItem dliItem2 in (dliItem.UserData as DliItemInfo).CheckedSubItems)
                    {
                        if (num < infos.Count)
                        {
                            (dliItem2.UserData as DliItemInfo).ConvItem.Info = infos[num++];
                        }
                    }
                    // Only playlists receive state data, and each one gets a new TagsFormStateData
                    // built from stateData rather than the passed instance itself.
                    if (stateData != null)
                    {
                        (dliItem.UserData as DliItemInfo).ConvItem.StateData = new TagsFormStateData(stateData);
                    }
                }
                else if (num < infos.Count)
                {
                    (dliItem.UserData as DliItemInfo).ConvItem.Info = infos[num++];
                }
            }
        }



        /// <summary>
        /// Fires OnMainAction on the extender, then reports its Cancel value. res is true only when
        /// the extender is not a DummyExtender and Cancel is a non-null true value. With a
        /// DummyExtender, res stays false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowSubscriptionForm(out bool res)
        {
            object obj;
            res = false;
            appExtender.DoAction(Defs.ACT.OnMainAction, this, null, null, null);
            if (!(appExtender is DummyExtender))
            {
                obj = appExtender.Get(Defs.PN.Cancel);
                res = (obj != null && (bool)obj);
            }
        }

        /// <summary>
        /// Keeps the startup registry entry in step with the AutoStart preference, which counts as
        /// off when it is missing. An entry is written with the executable path from the first
        /// command-line argument only when none exists, so an existing entry is left unchanged. The
        /// entry is deleted when AutoStart is off and a value was found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStartupRegistry()
        {
            string commandLine;
            Regedit regedit;
            // read path to autostarted
            commandLine = Regedit.ReadString(false, Programs.STARTUP_REG_KEY, appAsmName, "");

            if (GetProvider().get(Defs.PN.AutoStart.ToString(), false))
            {
                if (string.IsNullOrEmpty(commandLine))
                {
                    regedit = new Regedit(Programs.STARTUP_REG_KEY);
                    regedit.Open(true);
                    regedit.SetValue(Id, Environment.GetCommandLineArgs()[0]);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(commandLine))
                {
                    regedit = new Regedit(Programs.STARTUP_REG_KEY);
                    regedit.Open(true);
                    regedit.DeleteValue(Id, false);
                }
            }
        }


        /// <summary>
        /// Counts view items not in the queue and queued items separately, split into playlists and
        /// single items. For example, a view holding P1, S1 and S2 with a queue holding S2 and P2
        /// gives one playlist, one single, one queued playlist and one queued single. Queue items
        /// are counted even when they are not in the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DownloadStatistics GetDownloadStatistics()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(PayloadLoader.DecryptText(20628));
            }
            int playlistItems = 0, singleItems = 0, queuedPlaylistItems = 0, queuedSingleItems = 0;
            foreach (DliItem item in downloadView.Items)
            {
                if (downloadQueue.Items.Contains(item))
                {
                    continue;
                }
                if (item.IsMultiItem)
                {
                    ++playlistItems;
                    continue;
                }
                ++singleItems;
            }
            foreach (DliItem dli in downloadQueue.Items)
            {
                if (dli.IsMultiItem)
                {
                    ++queuedPlaylistItems;
                    continue;
                }
                ++queuedSingleItems;
            }
            // The constructor takes the counts in the order single, queued single, playlist,
            // queued playlist, which differs from the order they are declared in.
            return new DownloadStatistics(singleItems, queuedSingleItems, playlistItems, queuedPlaylistItems);
        }


        /// <summary>
        /// Sets the output folder only for Ready items whose item info can be read. A playlist gets
        /// the folder from ResolveDownloadFolder, with its safe title appended when
        /// CreateFolderForPlaylist is on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemOutputFolder(DliItem di, string total_output)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("Validating DliOutputFolder: ");
            }
            if (di.State != DliItem.ItemState.Ready)
            {
                return;
            }
            DliItemInfo item;
            if (!DownloadItemHelper.TryGetItemInfo(di, out item))
            {
                return;
            }
            string safeName = FileUtils.MakeSafeName(di.Title);
            // Removes trailing characters drawn from the set returned by
            // PayloadLoader.DecryptText(20730) after the title has been made file-safe.
            safeName = safeName.TrimEnd(PayloadLoader.DecryptText(20730).ToCharArray());
            string outFolder;
            // Example: total_output "C:\Music" and a playlist titled "My List" with
            // CreateFolderForPlaylist on gives "C:\Music\My List". Single items use total_output.
            // The folder kept is then built the same way on ResolveDownloadFolder's result.
            if (di.IsMultiItem && GetProvider().getBool(Preferences.CreateFolderForPlaylist.ToString()))
            {
                outFolder = Path.Combine(total_output, safeName);
            }
            else
            {
                outFolder = total_output;
            }
            if (di.IsMultiItem && GetProvider().getBool(Preferences.CreateFolderForPlaylist.ToString()))
            {
                outFolder = Path.Combine(ResolveDownloadFolder(total_output), safeName);
            }
            else
            {
                outFolder = ResolveDownloadFolder(total_output);
            }
            item.OutputFolder = outFolder;
            if (!di.IsMultiItem)
            {
                return;
            }
            // Sub-items inherit the playlist's final folder, but one whose info cannot be read or
            // was not detected successfully keeps whatever folder it had.
            foreach (DliItem subItem in item.SubItems)
            {
                DliItemInfo dliInfo;
                if (!DownloadItemHelper.TryGetItemInfo(subItem, out dliInfo) ||
                    !dliInfo.InfoDetectedSuccessfully)
                {
                    continue;
                }
                dliInfo.OutputFolder = item.OutputFolder;
            }
        }

#endregion

    }
}
