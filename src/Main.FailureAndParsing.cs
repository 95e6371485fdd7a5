/*
 * Handles two asynchronous completion events on the UI thread: a failed media download and a
 * finished playlist parse. Each handler first re-posts itself through Invoke when called from
 * another thread, then resolves its DliItem from the numeric ids. The failure path records the
 * error code and a message on the item's DliItemInfo, marks the item Failed, deletes any partial
 * output file, writes a test log and reports statistics. The playlist path reads header lines from
 * the parser message, then either fills the item with playlist entries or marks it Failed. Both
 * paths can restart the queue through AllItemsFinished and ProcessDownloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using Core;
using Localization;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        //--------------------------------------------------
        private void onDownloadMediaItemFailed(ulong itemId, ulong subItemId, int errorCode)
        {
            // Download callbacks can arrive on a worker thread; the handler re-enters itself
            // through Invoke so all item and view changes happen on the UI thread.
            if (this.InvokeRequired)
            {
                VideoDownloadHelper.OnErrorEventHandler handler =
                    new VideoDownloadHelper.OnErrorEventHandler(
                    onDownloadMediaItemFailed);
                // Invoke blocks until the UI-thread call has finished, and the return stops the
                // worker-thread call from running the body a second time.
                Invoke(handler, new object[] { 
                    (object)itemId,
                    (object)subItemId,
                    (object)errorCode
                    });
                return;
            }

            DliItem dliItem, subDliItem;
            // Unknown ids, for example an item already removed, end the handler silently.
            if (false == TryFindItemAndSubItem(itemId, subItemId, out dliItem, out subDliItem))
                return;

            Log.Debug(PayloadLoader.DecryptText(11406) + errorCode);

            DliItemInfo dii = dliItem.UserData as DliItemInfo;

            string errs = null;
            IList<string> signatureErrors;

            TestResult trTestResult;

            // For a multi-item entry only the failing sub-item is updated; a null sub-item skips
            // the whole block.
            if (dliItem.IsMultiItem)
            {
                if (subDliItem != null)
                {
                    DliItemInfo diiSub = subDliItem.UserData as DliItemInfo;

                    // Zeroing the speed keeps a stale rate from showing next to a failed entry.
                    diiSub.DownloadSpeed = 0;
                    diiSub.LastError = (uint)errorCode;

                    // When the error is SignatureNotFound and the stored message splits into URLs,
                    // those URLs are reported before the message is overwritten below.
                    if (diiSub.LastError == VssErrCodes.SignatureNotFound &&
                        TrySplitUrls(diiSub.LastErrorMessage, out signatureErrors))
                    {
                        ReportSignatureError(signatureErrors);
                    }

                    // A message already set by an earlier step is kept; otherwise the per-code
                    // text is used, then the generic downloading-error text when the code has
                    // none.
                    if (String.IsNullOrEmpty(diiSub.LastErrorMessage))
                    {
                        errs = (string)GetErrorMessage(diiSub.LastError);
                        if (String.IsNullOrEmpty(errs))
                            errs = (string)GetDownloadingErrorMessage();

                        diiSub.LastErrorMessage = errs;
                    }

                    // The generic downloading-error text is passed alongside the code, apparently
                    // as the status fallback.
                    SetItemErrorStatus(subDliItem, diiSub.LastError,
                        GetDownloadingErrorMessage());

                    subDliItem.State = DliItem.ItemState.Failed;

                    // The test result is Ok when the sub-item had no stream definitions, and
                    // DownloadingFailed when it had some.
                    WriteTestLog(subDliItem,
                        diiSub.StreamDefs == null || diiSub.StreamDefs.Count == 0 ?
                        TestResult.Ok :
                        TestResult.DownloadingFailed, true);

                    // The partial output file is removed; a delete failure is only logged, so it
                    // never stops the failure handling.
                    if (File.Exists(diiSub.OutputFileNameAfterDownloading))
                    {
                        try
                        {
                            File.Delete(diiSub.OutputFileNameAfterDownloading);
                        }
                        catch (System.Exception excpt)
                        {
                            Log.Debug("Could not delete file: " +
                                diiSub.OutputFileNameAfterDownloading);
                            Log.Debug(excpt.ToString());
                        }
                    }

                    // Reaching the last entry of SubItems marks the parent ready and recomputes
                    // its estimated size. For example, with 3 sub-items, a failure at index 2
                    // matches 3 - 1.
                    if (dii.SubItems.IndexOf(subDliItem) == (dii.SubItems.Count - 1))
                    {
                        dii.ItemsReadyToDownload = true;
                        DownloadItemHelper.UpdateEstimatedSize(dliItem, false);
                    }
                }
            }
            else
            {
                // Single-item path: same bookkeeping as the sub-item branch, but applied to the
                // root item itself.
                dii.LastError = (uint)errorCode;

                if (dii.LastError == VssErrCodes.SignatureNotFound &&
                    TrySplitUrls(dii.LastErrorMessage, out signatureErrors))
                {
                    ReportSignatureError(signatureErrors);
                }

                dii.DownloadSpeed = 0;

                if (String.IsNullOrEmpty(dii.LastErrorMessage))
                {
                    errs = (string)GetErrorMessage(dii.LastError);
                    if (String.IsNullOrEmpty(errs))
                        errs = (string)GetDownloadingErrorMessage();

                    dii.LastErrorMessage = errs;
                }

                SetItemErrorStatus(dliItem, dii.LastError, GetDownloadingErrorMessage());

                dliItem.State = DliItem.ItemState.Failed;

                if (File.Exists(dii.OutputFileNameAfterDownloading))
                {
                    try
                    {
                        File.Delete(dii.OutputFileNameAfterDownloading);
                    }
                    catch (System.Exception excpt)
                    {
                        Log.Debug("Could not delete file: " +
                                  dii.OutputFileNameAfterDownloading);
                        Log.Debug(excpt.ToString());
                    }
                }
            }

            // Final reporting runs for every single item, but for a playlist only when the failing
            // sub-item is last in CheckedSubItems. For example, with 4 checked entries only index
            // 3 qualifies. A null sub-item gives IndexOf -1, which matches only an empty list.
            if (!dliItem.IsMultiItem ||
                dii.CheckedSubItems.IndexOf(subDliItem) == (dii.CheckedSubItems.Count - 1))
            {
                // A playlist always reports PlaylistDownloadingFailed; a single item reports Ok or
                // DownloadingFailed depending on whether it had stream definitions.
                if (dliItem.IsMultiItem)
                    trTestResult = TestResult.PlaylistDownloadingFailed;
                else
                    trTestResult = dii.StreamDefs == null || dii.StreamDefs.Count == 0 ? 
                        TestResult.Ok : 
                        TestResult.DownloadingFailed;

                // When URLs are removed after processing, the item is removed before the log is
                // written. If removal throws, the log is still written with its flag set to false.
                if (CommandLineHelper.RemoveUrlAfterProcessing)
                {
                    try
                    {
                        RemoveItems(new List<DliItem>() { dliItem });
                        WriteTestLog(dliItem, trTestResult, true);
                    }
                    catch (System.Exception excpt)
                    {
                        Log.Debug(PayloadLoader.DecryptText(11612) + excpt.ToString());
                        WriteTestLog(dliItem, trTestResult, false);
                    }
                }
                else
                {
                    WriteTestLog(dliItem, trTestResult, true);
                }
            }

            // Statistics are sent only once the app is ready; playlists report an empty URL
            // instead of the original one.
            if (IsReady)
            {
                if (dliItem.IsMultiItem)
                    statistics_onDownloadMediaItemFailed(errorCode, String.Empty);
                else
                    statistics_onDownloadMediaItemFailed(errorCode, dii.OriginalUrl);
            }

            // A failure may have been the last active download, so the queue is advanced.
            if (AllItemsFinished())
                ProcessDownloads();
        }

        //--------------------------------------------------
        private void HandlePlaylistCompleted(uint itemId, int errorCode,
            string msg, string messageErrElement)
        {
            // The parser's completion event is marshalled to the UI thread the same way as the
            // download failure.
            if (this.InvokeRequired)
            {
                PlaylistParser.OnCompletedEventHandler handler =
                    new PlaylistParser.OnCompletedEventHandler(
                    HandlePlaylistCompleted);
                Invoke(handler, new object[] { 
                    (object)itemId,
                    (object)errorCode,
                    msg,
                    messageErrElement
                    });
                return;
            }

            // A single separator string, obtained from PayloadLoader, is used to split both the
            // header message and the element list.
            List<string> lst = new List<string>();
            lst.Add(PayloadLoader.DecryptText(11662));

            List<string> raw = new List<string>();
            if (!String.IsNullOrEmpty(msg))
            {
                // RemoveEmptyEntries guarantees every entry has at least one character, which the
                // index-0 check in the loop below relies on.
                raw = new List<string>(msg.Split(lst.ToArray(),
                    StringSplitOptions.RemoveEmptyEntries));
            }

            string title = null;
            string user = null;
            string thumbnailUrl = null;
            List<string> items = new List<string>();

            DliItem dliItem = null;
            // A missing root item ends the handler with no changes.
            TryFindRootItemById(itemId, out dliItem);
            if (dliItem == null)
                return;

            DliItemInfo dii = dliItem.UserData as DliItemInfo;

            // With no element list and an original URL subtype of 1, the item is removed and its
            // URL is queued again with the given flags.
            if (String.IsNullOrEmpty(messageErrElement) && dii.OriginalUrlSubtype == 1)
            {
                RemoveItem(dliItem, false);
                QueueUrlsForDownload(dii.OriginalUrl, false, true, true, false, false);
            }

            // Header lines must come first: the loop stops at the first line that does not start
            // with '$'.
            for (int i = 0; i < raw.Count; i++)
            {
                if (raw[i][0] != '$')
                    break;

                if (raw[i].StartsWith(PayloadLoader.DecryptText(11668)))
                {
                    // The value is taken from one character past where the marker is found;
                    // without the marker the field stays null.
                    int pos = raw[i].IndexOf(PayloadLoader.DecryptText(11684));
                    if (pos != -1)
                        title = raw[i].Substring(pos + 1);
                }
                else if (raw[i].StartsWith(PayloadLoader.DecryptText(11690)))
                {
                    int pos = raw[i].IndexOf(PayloadLoader.DecryptText(11704));
                    if (pos != -1)
                        user = raw[i].Substring(pos + 1);
                }
                else if (raw[i].StartsWith(PayloadLoader.DecryptText(11710)))
                {
                    int pos = raw[i].IndexOf(PayloadLoader.DecryptText(11726));
                    if (pos != -1)
                        thumbnailUrl = raw[i].Substring(pos + 1);

                    // Thumbnail URLs that begin with a given prefix get a fixed string prepended
                    // before use.
                    if (thumbnailUrl.StartsWith(PayloadLoader.DecryptText(11732)))
                        thumbnailUrl = PayloadLoader.DecryptText(11740) + thumbnailUrl;
                }
            }

            // An empty parsed title does not overwrite the existing one, but the user and
            // thumbnail are always assigned, even when null.
            if (!String.IsNullOrEmpty(title))
                dliItem.Title = title;

            dliItem.ThumbnailUrl = thumbnailUrl;
            dliItem.User = user;

            // WaitOne(0) checks the exit event without blocking; once exit is requested, nothing
            // further is loaded or changed.
            if (appExitRequestedEvent.WaitOne(0))
                return;

            LoadThumbnail(dliItem);

            // Each non-empty split entry of messageErrElement becomes one playlist entry.
            if (messageErrElement.Length > 0)
            {
                items = new List<string>(messageErrElement.Split(lst.ToArray(),
                    StringSplitOptions.RemoveEmptyEntries));
            }

            if (items.Count > 0)
            {
                dliItem.Kind = DliItem.DownloadItemKind.Playlist;
                dliItem.Title = title;
                dliItem.User = user;

                (dliItem.UserData as DliItemInfo).InfoDetectedSuccessfully = true;

                // The format line combines the playlist label, the entry count and the video
                // label. For example, 12 entries yield a label built around 12.
                dliItem.SelectedFormat = String.Format(PayloadLoader.DecryptText(11776),
                    GetPlaylistText(), items.Count, GetVideoText());

                AddPlaylistItems(dliItem, items, dliItem.Thumbnail);

                dliItem.State = DliItem.ItemState.Ready;

                downloadView.Refresh();
                UpdateEmptyState();

                getBannerParamsAndShowBannerInThread(3000);

                // Entries are queued at once when the AutoDownload preference is on, when
                // command-line URLs or a URL file came with command-line auto-download, or when a
                // download run has already started.
                if (GetProvider().getBool(Preferences.AutoDownload.ToString()) ||
                    ((!String.IsNullOrEmpty(CommandLineHelper.Urls) ||
                    !String.IsNullOrEmpty(CommandLineHelper.UrlsFilePath)) &&
                    CommandLineHelper.AutoDownload) ||
                    downloadRunStarted)
                {
                    AssignOutputFileIndex(dliItem);
                    AddItems(dliItem);
                }

                // The extender is updated with the new estimated size only when it is a real one,
                // not DummyExtender.
                if (!(appExtender is DummyExtender))
                {
                    appExtender.DoAction(Defs.ACT.UpdateSize, this,
                        (object)GetEstimatedSizeMb(), null, null);
                }
            }
            else
            {
                // No entries means detection failed: the item is marked Failed with an error taken
                // from the parser code.
                dliItem.State = DliItem.ItemState.Failed;

                // The parser's component error code is converted to the internal code space before
                // the message lookup, with the no-video text as its fallback.
                dii.LastError = VssErrCodes.ComponentErrorToInternalError((uint)errorCode);

                if (String.IsNullOrEmpty(dii.LastErrorMessage))
                {
                    string errs = (string)GetErrorMessage(dii.LastError);
                    if (String.IsNullOrEmpty(errs))
                        errs = (string)GetNoVideoToDownloadMessage();

                    dii.LastErrorMessage = errs;
                }

                SetItemErrorStatus(dliItem, dii.LastError, GetNoVideoToDownloadMessage());

                // Test logs here depend on the EnableTestLogs preference being exactly 1; it
                // defaults to 0.
                if (GetProvider().get<int>(Preferences.EnableTestLogs.ToString(), 0) == 1)
                {
                    TestResult trTestResult = TestResult.DetectionFailed;

                    if (CommandLineHelper.RemoveUrlAfterProcessing)
                    {
                        try
                        {
                            RemoveItems(new List<DliItem>() { dliItem });
                            WriteTestLog(dliItem, trTestResult, true);
                        }
                        catch (System.Exception)
                        {
                            WriteTestLog(dliItem, trTestResult, false);
                        }
                    }
                    else
                    {
                        WriteTestLog(dliItem, trTestResult, true);
                    }
                }

                // A failed detection may free the queue, so processing continues if every item is
                // finished.
                if (AllItemsFinished())
                    ProcessDownloads();
            }

            // Nothing is reported before the app is ready.
            if (!IsReady)
                return;

            // Items still in pendingItems are skipped here and not reported as added.
            if (pendingItems.Contains(dliItem))
                return;

            // The URL is included in the report only after the form has loaded; before that, only
            // the URL type is sent.
            if (IsLoaded)
                ReportMediaItemAdded(dii.UrlType, dii.OriginalUrl);
            else
                ReportMediaItemAdded(dii.UrlType);
        }
    }
}
