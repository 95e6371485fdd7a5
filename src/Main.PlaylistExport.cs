/*
 * Gathers finished downloads into an M3U playlist and an iTunes playlist, and shows the shutdown
 * prompt. HandleItemCompleted runs when an item ends: it refreshes the item's display and, once
 * every item has finished, may call ExportToItunes. After that it refills exportedItems, so the
 * next export skips items already handled. ExportToItunes collects eligible video paths on the
 * calling thread, then hands the list to a new thread that builds the iTunes playlist under
 * iTunesLock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DVDVideoSoft.AppFxApi;

namespace FreeAllDownload
{
    public partial class Main : DVDVideoSoft.AppFx.DvsMain
    {
        private void HandleItemCompleted(ulong inID)
        {
            Log.Debug(Localization.PayloadLoader.DecryptText(5664));
            // The flag is set before the lookup, so it is set even when the id matches no root
            // item.
            m_bShowOfferScreen = true;

            if (Log.IsDebugEnabled)
                Log.Debug(string.Format(Localization.PayloadLoader.DecryptText(5714), inID));

            DVDVideoSoft.Utils.DliItem item;
            // An unknown id ends handling here, so no export and no refill of exportedItems
            // happen.
            if (TryFindRootItemById(inID, out item) == false)
                return;

            UpdateItemDisplay(item);

            Log.Debug(Localization.PayloadLoader.DecryptText(5780) + DVDVideoSoft.VideoUtils.iTunesHelper.IsITtunesInstalled.ToString());
            Log.Debug(Localization.PayloadLoader.DecryptText(5822) + GetProvider().getBool(DVDVideoSoft.AppFxApi.Defs.PN.CreateITunesPlaylist.ToString()));

            bool allFinished = AllItemsFinished();
            Log.Debug(Localization.PayloadLoader.DecryptText(5902) + allFinished.ToString());

            // All three conditions must hold. The preference is read again here rather than
            // reusing the value logged above.
            if (DVDVideoSoft.VideoUtils.iTunesHelper.IsITtunesInstalled && GetProvider().getBool(DVDVideoSoft.AppFxApi.Defs.PN.CreateITunesPlaylist.ToString()) && allFinished)
                ExportToItunes();

            if (allFinished)
            {
                // This runs after ExportToItunes, so that export still sees only the items added
                // since the last refill. Clearing first keeps the set from holding items that have
                // left the view.
                exportedItems.Clear();
                foreach (DVDVideoSoft.Utils.DliItem i in downloadView.Items)
                {
                    if (i.State == DVDVideoSoft.Utils.DliItem.ItemState.Completed || i.State == DVDVideoSoft.Utils.DliItem.ItemState.Cancelled || i.State == DVDVideoSoft.Utils.DliItem.ItemState.Failed)
                        exportedItems.Add(i);
                }
            }
        }

        private void SavePlaylist()
        {
            if (Log.IsDebugEnabled)
                Log.Debug("OnAllDownloadsComplete!");

            // A new M3U replaces the field on each call, so tracks from an earlier save are not
            // carried over.
            playlist = new DVDVideoSoft.Utils.M3U();

            foreach (DVDVideoSoft.Utils.DliItem item in downloadView.Items)
            {
                // Items handled by an earlier export round are left out, as in
                // CollectPlayableFiles.
                if (exportedItems.Contains(item))
                    continue;
                if (item.State != DVDVideoSoft.Utils.DliItem.ItemState.Completed)
                    continue;

                DVDVideoSoft.Utils.DliItemInfo info = (item.UserData as DVDVideoSoft.Utils.DliItemInfo);

                if (item.IsMultiItem == false)
                {
                    AddPlaylistTrack(item);
                }
                else
                {
                    // For a multi item, only its checked sub-items are added, and each one passes
                    // the checks in AddPlaylistTrack by itself.
                    foreach (DVDVideoSoft.Utils.DliItem subitem in info.CheckedSubItems)
                    {
                        AddPlaylistTrack(subitem);
                    }
                }
            }

            playlist.Save(GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString()));
        }

        private void AddPlaylistTrack(DVDVideoSoft.Utils.DliItem item)
        {
            if (item == null)
                return;

            // Each item, including a sub-item, must itself be Completed, have DliItemInfo user
            // data and a file on disk, or it is silently left out.
            if (item.State != DVDVideoSoft.Utils.DliItem.ItemState.Completed)
                return;

            DVDVideoSoft.Utils.DliItemInfo info = (item.UserData as DVDVideoSoft.Utils.DliItemInfo);

            if (info == null)
                return;

            if (System.IO.File.Exists(info.OutputFileNameAfterDownloading))
            {
                // The track title is the bare file name, and the duration is cut to a whole number
                // by the int cast.
                playlist.AddTrack(System.IO.Path.GetFileName(info.OutputFileNameAfterDownloading), info.OutputFileNameAfterDownloading, (int)(info.TotalDuration));
            }
        }

        private void ExportToItunes()
        {
            if (Log.IsDebugEnabled)
                Log.Debug(Localization.PayloadLoader.DecryptText(5986));

            System.Collections.Generic.IList<string> fileNamesForPlaylist = new List<string>();

            // The list is filled before the thread starts, and this method does not write to it
            // afterwards.
            bool someNotSupportedFiles = CollectPlayableFiles(fileNamesForPlaylist);

            (new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CreateItunesPlaylistAsync))).Start(fileNamesForPlaylist);

            // The message box is shown on this thread while the playlist thread may still be
            // running. It appears only when some file was rejected and the user has not turned the
            // prompt off.
            if (someNotSupportedFiles == true && GetProvider().getBool(Preferences.AskAboutItunesUnsupportedFiles.ToString()) == true)
            {
                RestoreWindow();

                DVDVideoSoft.AppFx.CheckedMessageBox messageBox = new DVDVideoSoft.AppFx.CheckedMessageBox(this);
                bool checkState = false;

                string str = ((string)GetUnsupportedFilesByiTunesMessage()).Replace(Localization.PayloadLoader.DecryptText(6076), Localization.PayloadLoader.DecryptText(6084));

                messageBox.Show((string)GetInformationText(), str, (string)GetDontAskAgainText2(), ref checkState, DVDVideoSoft.AppFx.CheckedMessageBox.BtnsMode.SingleBtn);

                // The preference stores the inverse of the check box. Ticking "don't ask again"
                // stores false, which turns off later prompts.
                GetProvider().set(Preferences.AskAboutItunesUnsupportedFiles.ToString(), false == checkState);
            }
        }

        private void CreateItunesPlaylistAsync(object param)
        {
            DVDVideoSoft.AppFx.DvsMain.Log.Debug(Localization.PayloadLoader.DecryptText(6090));
            try
            {
                System.Collections.Generic.IList<string> paths = param as System.Collections.Generic.IList<string>;
                System.Text.StringBuilder sb = new System.Text.StringBuilder("itunes");
                // The playlist name is "itunes" followed by formatted text that includes the short
                // date, so runs on the same day get the same name.
                sb.AppendFormat(Localization.PayloadLoader.DecryptText(6186), DateTime.Now.ToShortDateString());

                // An empty list or a non-list argument creates no playlist, yet the final log line
                // is still written.
                if (paths != null && paths.Count > 0)
                {
                    // The lock keeps two playlist threads from calling CreateITunesPlaylist at the
                    // same time.
                    lock (iTunesLock)
                    {
                        DVDVideoSoft.VideoUtils.VideoFunctions.CreateITunesPlaylist(paths, sb.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                DVDVideoSoft.AppFx.DvsMain.Log.Debug("_threadFuncAddToItunes_Playlist_Core Ex:" + ex.ToString());
            }
            DVDVideoSoft.AppFx.DvsMain.Log.Debug("iTunes playlist created, if there were some items, or not");
        }

        private bool CollectPlayableFiles(System.Collections.Generic.IList<string> fileNames)
        {
            bool someNotSupportedFiles = false;
            foreach (DVDVideoSoft.Utils.DliItem item in downloadView.Items)
            {
                if (exportedItems.Contains(item))
                    continue;
                if (item.State != DVDVideoSoft.Utils.DliItem.ItemState.Completed)
                    continue;

                DVDVideoSoft.Utils.DliItemInfo info = (item.UserData as DVDVideoSoft.Utils.DliItemInfo);

                // Items with this UrlType are left out of the iTunes list altogether and never
                // count as unsupported.
                if (info.UrlType == 7601)
                    continue;

                if (item.IsMultiItem == false)
                {
                    // The call comes first so it always runs. With the operands swapped, || would
                    // stop collecting files after the first unsupported one.
                    someNotSupportedFiles = TryCollectAudioFile(item, fileNames) || someNotSupportedFiles;
                }
                else
                {
                    foreach (DVDVideoSoft.Utils.DliItem subitem in info.CheckedSubItems)
                    {
                        someNotSupportedFiles = TryCollectAudioFile(subitem, fileNames) || someNotSupportedFiles;
                    }
                }
            }
            return someNotSupportedFiles;
        }

        private bool TryCollectAudioFile(DVDVideoSoft.Utils.DliItem item, System.Collections.Generic.IList<string> fileNames)
        {
            bool someNotSupportedFiles = false;
            DVDVideoSoft.Utils.DliItemInfo info = (item.UserData as DVDVideoSoft.Utils.DliItemInfo);
            // The converted file is preferred when it exists; otherwise the downloaded file is
            // used.
            string fileName = System.IO.File.Exists(info.OutputFileNameAfterConversion) ? info.OutputFileNameAfterConversion : info.OutputFileNameAfterDownloading;

            if (item.Kind == DVDVideoSoft.Utils.DliItem.DownloadItemKind.Video && item.State == DVDVideoSoft.Utils.DliItem.ItemState.Completed)
            {
                // Only .mp4, .m4v and .mov pass, compared case-insensitively. For example, "a.MP4"
                // is added and "a.webm" sets the flag. Non-video items add nothing and return
                // false.
                if ((string.Compare(System.IO.Path.GetExtension(fileName), ".mp4", true) == 0) || (string.Compare(System.IO.Path.GetExtension(fileName), ".m4v", true) == 0) || (string.Compare(System.IO.Path.GetExtension(fileName), ".mov", true) == 0))
                {
                    fileNames.Add(fileName);
                }
                else
                {
                    someNotSupportedFiles = true;
                }
            }
            return someNotSupportedFiles;
        }

        private bool AllItemsFinished()
        {
            bool result = true;
            foreach (DVDVideoSoft.Utils.DliItem item in downloadView.Items)
            {
                Log.Debug("_hasActiveItems item.Url=" + item.Url + " item.State=" + item.State);
                // Any item still active makes the result false. An empty view gives true.
                result &= (item.State == DVDVideoSoft.Utils.DliItem.ItemState.Cancelled || item.State == DVDVideoSoft.Utils.DliItem.ItemState.Completed || item.State == DVDVideoSoft.Utils.DliItem.ItemState.Failed);
            }
            return result;
        }

        private void ShowShutdownWarning()
        {
            if (GetProvider().getBool(Defs.PN.ShutDown.ToString()) == false)
                return;

            // A real extender (not null and not a DummyExtender) can still veto the prompt with
            // its own ShutDown value. Without one, the preference alone decides.
            if (appExtender != null && !(appExtender is DVDVideoSoft.AppFxApi.DummyExtender))
            {
                if ((bool)appExtender.Get(DVDVideoSoft.AppFxApi.Defs.PN.ShutDown) == false)
                    return;
            }

            DVDVideoSoft.DialogForms.ShutDownWarningForm shutdownDlg = new DVDVideoSoft.DialogForms.ShutDownWarningForm(this);
            System.Windows.Forms.DialogResult res = shutdownDlg.ShowModal();

            if (System.Windows.Forms.DialogResult.OK == res)
            {
                DVDVideoSoft.AppFx.DvsMain.Log.Debug("Starting shutdown");
                // Cleanup runs before the system shutdown is requested and the application exits,
                // and only when the user confirms with OK.
                CleanupOnExit();
                DVDVideoSoft.Utils.Functions.Shutdown(false, true);
                ExitApplication();
            }
        }

    }
}
