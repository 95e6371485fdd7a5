/*
 * Handles the end of a download session and per-item failures for the main window.
 * ProcessDownloads runs on the control's thread. It may start queued conversions, and once every
 * item is finished it exports playlists, runs completion actions, rewrites output paths, shows a
 * banner and retries failed items a bounded number of times. HandleItemFailure branches on an
 * item's last error code: it either requeues the URL after turning cookie use on, starts a
 * verification flow with the poll timer, or records an error message and marks the item Failed.
 * FinishWaitForSomeActions closes the wait form and, after a proxy change, replaces failed items
 * with fresh queued downloads. These methods share state through ignoreFailures, pendingCount,
 * exportedItems and m_bProxyIsChanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using static DVDVideoSoft.Utils.Functions;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.VideoUtils;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ProcessDownloads()
        {
            // When called from another thread, the method re-posts itself to the control's thread
            // and returns, so the code below touches the view and forms only on that thread.
            if (OptionsForm.IsInvokeRequired(this))
            {
                VoidDelegate callback = new VoidDelegate(ProcessDownloads);
                InvokeOnControl(this, callback, null);
                return;
            }

            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(Localization.PayloadLoader.DecryptText(6462));
            }
            DvsMain.Log.Debug((string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(6500), iTunesHelper.IsITtunesInstalled.ToString()));
            DvsMain.Log.Debug((string)ConcatObjectArray(new object[] { Localization.PayloadLoader.DecryptText(6542), GetProvider().getBool(Defs.PN.CreateITunesPlaylist.ToString()) }));

            // Conversion starts only when downloading is finished, the eligibility check passes,
            // conversion after download is enabled and the converter has queued tasks; the checks
            // run in that order and stop at the first one that fails.
            if (CreateDownloadHelper().IsFinished
                && CheckProgramEligibility()
                && GetProvider().getBool(Preferences.ConversionAfterDownload.ToString())
                && GetMediaConverter().isQueuedTasks())
            {
                GetMediaConverter().start();
            }

            // Nothing below runs while any item is still unfinished.
            if (!AllItemsFinished())
                return;

            if (iTunesHelper.IsITtunesInstalled)
            {
                if (GetProvider().getBool(Defs.PN.CreateITunesPlaylist.ToString()))
                {
                    ExportToItunes();
                    // exportedItems is cleared only after the export and then refilled below with
                    // every Completed, Cancelled or Failed item, so on the next call it holds the
                    // items that were finished at this one.
                    ClearDliList(exportedItems);

                    foreach (DliItem item in downloadView.Items)
                    {
                        bool finished = false;
                        if (item.State == DliItem.ItemState.Completed)
                        {
                            finished = true;
                        }
                        else if (item.State == DliItem.ItemState.Cancelled)
                        {
                            finished = true;
                        }
                        else if (item.State == DliItem.ItemState.Failed)
                        {
                            finished = true;
                        }

                        if (finished) exportedItems.Add(item);
                    }
                }
            }

            // This whole success block depends on ignoreFailures, and the flag is reset to false
            // right after it on every path that reaches that point.
            if (ignoreFailures)
            {
                PlayFinishSound(FinishSound.Success);

                if (GetProvider().getBool(Preferences.NonVisualAccessSupport.ToString()))
                {
                    ShowDownloadCompleteForm();
                }

                if (GetProvider().getBool(Defs.PN.CreateM3UPlaylist.ToString()))
                {
                    SavePlaylist();
                }

                // The completed files and the selected preset are passed to the extender's
                // all-complete action before any output paths are rewritten.
                appExtender.DoAction(Defs.ACT.OnAllItemsComplete, this, GetCompletedVideoFiles(), GetSelectedPreset(), null);

                string outputFolder = appExtender.Get(Defs.PN.OutputFolder) as string;
                // Paths are rewritten only when the extender supplies a folder that is non-empty
                // and exists. For example, with folder D:\Out and a converted name C:\tmp\a.mp4,
                // the new name becomes D:\Out\a.mp4.
                if (!Core.DownloadItemHelper.IsNullOrEmptyString(outputFolder) && Core.DownloadItemHelper.DirectoryExists(outputFolder))
                {
                    // Every item gets the same folder, both as its output folder and as the folder
                    // of its file names after download and after conversion.
                    foreach (DliItem item in downloadView.Items)
                    {
                        DliItemInfo info = item.UserData as DliItemInfo;
                        info.OutputFolder = outputFolder;
                        // The ?? keeps null out of Path.Combine, which throws on null arguments.
                        // An empty file name makes the result just the folder.
                        info.OutputFileNameAfterConversion = Path.Combine(outputFolder, Path.GetFileName(info.OutputFileNameAfterConversion) ?? string.Empty);
                        info.OutputFileNameAfterDownloading = Path.Combine(outputFolder, Path.GetFileName(info.OutputFileNameAfterDownloading) ?? string.Empty);
                    }
                }

                int flags = SysUtils.ActivateSystemSleep();
                // The flags returned by the sleep call are only written to the log.
                DvsMain.Log.Debug((string)ConcatObjectArray(new object[] { Localization.PayloadLoader.DecryptText(6622), flags }));

                ShowShutdownWarning();
                GatherActiveItems();
            }

            ignoreFailures = false;

            // The banner is shown when at least one item is Completed. The loop keeps scanning
            // after a hit, but the result stays the same.
            bool hasCompleted = false;
            foreach (DliItem item in downloadView.Items)
            {
                if (item.State == DliItem.ItemState.Completed)
                {
                    hasCompleted = true;
                }
            }

            if (hasCompleted)
            {
                getBannerParamsAndShowBannerInThread(100);
            }

            if (GetProvider().getBool(Preferences.AutoRedownloadFailedVideos.ToString()))
            {
                // attemptsLeft takes the value from before the post-decrement. Starting from 3,
                // three passes retry with 3, 2 and 1, leaving pendingCount at 0. The fourth pass
                // sees 0, skips the retry and resets the count to 3, so at most three automatic
                // retry rounds run in a row.
                int attemptsLeft = pendingCount--;
                if (attemptsLeft > 0)
                {
                    RetryFailedItems(true);
                }
                else
                {
                    pendingCount = 3;
                }
            }

            // The application exits after completion handling only when the command line asked for
            // it.
            if (CommandLineHelper.Exit)
            {
                ExitApplication();
            }
        }

        /// <summary>
        /// Shows the completion dialog modally, pointed at the current output folder; the shown
        /// code calls it only when the non-visual access preference is on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowDownloadCompleteForm()
        {
            DownloadCompleteForm form = new DownloadCompleteForm(this);
            form.ShowModal(getOutputFolder());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void HandleItemFailure(ulong itemId, DliItem item)
        {
            DliItemInfo info;
            if (Core.DownloadItemHelper.TryGetItemInfo(item, out info))
            {
                info.InfoDetectedSuccessfully = false;

                // Cookie use is read from the registry and defaults to 1 when absent; any non-zero
                // value counts as on.
                bool useCookies = (Regedit.ReadInt(false, Programs.GetRegKey(Programs.ID.FreeStudio), Defs.CommonPN.UseCookies.ToString(), 1) != 0);

                // For age-restricted or login-required errors, the user is asked only while
                // cookies are off. A Yes turns cookies on, waits 1.5 seconds, requeues the URL,
                // removes this item and returns early.
                if (info.LastError == VssErrCodes.AgeRestrictedContent || info.LastError == VssErrCodes.MustBeLoggedInToGetVideo)
                {
                    if (!useCookies)
                    {
                        DialogResult answer = ShowMessageBoxWithOwner(this,
                            Core.DownloadItemHelper.ReplaceText(GetAgeVerificationMessage(),
                                        Localization.PayloadLoader.DecryptText(6686),
                                        Localization.PayloadLoader.DecryptText(6694)),
                            GetInformationText(), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        if (answer == DialogResult.Yes)
                        {
                            SetUseCookies(true);
                            SleepThread(1500);
                            QueueUrlsForDownload(item.Url, true, false, false, false, false);
                            RemoveItemById(itemId);
                            return;
                        }
                    }
                }
                else if (info.LastError == VssErrCodes.EnterVerificationCode)
                {
                    // With cookies off, they are enabled without asking and the URL is requeued.
                    // With cookies already on, the prompt appears only once per item through
                    // CaptchaDlgIsShown. On confirmation, the URL is stored on the poll timer
                    // before the item is removed and the wait form shown.
                    if (!useCookies)
                    {
                        SetUseCookies(true);
                        SleepThread(1500);
                        QueueUrlsForDownload(item.Url, true, false, false, false, false);
                        RemoveItemById(itemId);
                        return;
                    }

                    if (!item.CaptchaDlgIsShown)
                    {
                        item.CaptchaDlgIsShown = true;
                        if (ConfirmAndOpenLink())
                        {
                            SetTimerTag(pollTimer, item.Url);
                            StartTimer(pollTimer);
                            RemoveItemById(itemId);
                            ShowWaitForm();
                        }
                    }
                }
                else if (info.LastError == 103007u)
                {
                    // This error code goes to HandleProxyError with the item's URL, and the
                    // message is still recorded below.
                    HandleProxyError(103007u, item.Url);
                }

                string message = (string)GetErrorMessage(info.LastError);
                // Falls back to the generic no-video text when the error code has no message.
                if (Core.DownloadItemHelper.IsNullOrEmptyString(message))
                {
                    message = (string)GetNoVideoToDownloadMessage();
                }

                // Multi-items whose URL contains the fixed substring and whose UrlType is not -5
                // are removed and requeued with different flags. Cookies are enabled first if they
                // were off, and execution continues instead of returning.
                if (item.IsMultiItem)
                {
                    if (StringContains(item.Url, Localization.PayloadLoader.DecryptText(6700)))
                    {
                        if (info.UrlType != -5)
                        {
                            if (!useCookies)
                            {
                                SetUseCookies(true);
                                SleepThread(1500);
                            }

                            string url = item.Url;
                            RemoveItem(item, false);
                            QueueUrlsForDownload(url, false, true, false, false, false);
                        }
                    }
                }

                info.LastErrorMessage = message;
            }

            // The download date is stamped on every failure that reaches this point, even when no
            // item info was found.
            StampDownloadDate(item);

            if (info != null)
            {
                SetItemErrorStatus(item, info.LastError, GetNoVideoToDownloadMessage());
            }

            // The item is marked Failed only when no early return was taken, including items
            // already removed on the multi-item path.
            item.State = DliItem.ItemState.Failed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void StartWaitForSomeActions() { ShowWaitForm(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void FinishWaitForSomeActions()
        {
            if (pleaseWaitForm != null)
            {
                pleaseWaitForm.CloseForm();
            }

            // URLs and items are gathered first and removed in a single call afterwards, so the
            // view's item collection is not changed inside the foreach.
            List<string> urls = new List<string>();

            List<DliItem> failedItems = new List<DliItem>();

            if (m_bProxyIsChanged)
            {
                foreach (DliItem item in downloadView.Items)
                {
                    if (item.State == DliItem.ItemState.Failed)
                    {
                        urls.Add(item.Url);
                        failedItems.Add(item);
                    }
                }

                RemoveItems(failedItems);

                foreach (string url in urls)
                {
                    QueueUrlsForDownload(url, false, false, true, false, false);
                }

                // Clearing the flag means a later call without a new proxy change leaves failed
                // items in place.
                m_bProxyIsChanged = false;
            }

            // The empty-state view is updated on every call, after any removals.
            UpdateEmptyState();
        }
    }
}
