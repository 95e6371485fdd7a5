/*
 * Lazily builds the download helper and playlist parser, wiring their completion, error and
 * progress events to handlers on the main form, and handles the progress, completion and failure
 * callbacks of the media converter. Each converter callback first re-invokes itself on the UI
 * thread, then maps the conversion id to a top-level item and, for playlists, the sub-item being
 * converted. Progress updates item state and percentage. Completion records timing, fetches
 * subtitles, stamps the date, applies artwork and deletes the downloaded source unless originals
 * are kept. Failure records the error code and message. Both write a final test log, may remove
 * the item, and call ProcessDownloads once AllItemsFinished is true.
 */
using DVDVideoSoft.AppFx;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DVDVideoSoft.Presets;
using Newtonsoft.Json.Linq;
using System.Diagnostics;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {

        #region fields and properties

        #region event handling funcs

        //VideoDownloadHelper specific
        private VideoDownloadHelper CreateDownloadHelper()
        {
            // The helper is built on the first call and cached in audioDownloader, so every
            // handler below is attached exactly once and no callback fires twice.
            if (audioDownloader == null)
            {
                // The preset extension is read only when the helper is constructed here; an empty
                // string is passed when no preset is selected.
                audioDownloader = new VideoDownloadHelper(
                                                GetProvider(),
                                                    (GetSelectedPreset() != null) ? GetSelectedPreset().Extension : "",//selected preset extension
                                                Log
                                                    );
                //add event handlers
                //to provide progrress

                //detection completed
                audioDownloader.detectCompletedEventHandler
                    += new VideoDownloadHelper.OnDetectCompletedEventHandler(HandleDetectCompleted);

                //single video download completed
                audioDownloader.downloadCompletedEventHandler += new VideoDownloadHelper.OnCompletedEventHandler(ProcessDownloadItem);

                //Playlist download completed
                audioDownloader.playlistDownloadCompletedEventHandler += new VideoDownloadHelper.OnPlaylistCompletedEventHandler(ProcessDownloadItemById);

                //full download completed
                audioDownloader.fullCompleteEventHandler
                    += new VideoDownloadHelper.OnFullCompleteEventHandler(ProcessDownloads);
                //error occured
                audioDownloader.errorEventHandler += new VideoDownloadHelper.OnErrorEventHandler(onDownloadMediaItemFailed);

                //download progress changes
                audioDownloader.progressEventHandler += new VideoDownloadHelper.OnProgressEventHandler(HandleProgress);
                // Speed updates come through their own event, separate from the percentage
                // progress above.
                audioDownloader.calcDownloadSpeedEventHandler += new VideoDownloadHelper.OnCalcDownloadSpeedEventHandler(HandleCalcDownloadSpeed);
            }

            // Later calls skip construction and return the same wired instance.
            return audioDownloader;
        }

        private PlaylistParser GetPlaylistParser()
        {
            // Built once and cached like the download helper, so HandlePlaylistCompleted is
            // subscribed only a single time.
            if (playlistParser == null)
            {
                playlistParser = new PlaylistParser(Log);
                playlistParser.completedEventHandler += new PlaylistParser.OnCompletedEventHandler(HandlePlaylistCompleted);
            }
            return playlistParser;
        }

        #endregion

        #endregion

        #region Events from MediaConverter

        private void OnConversionProgress(ulong ulGid , double progress)
        {
            // Converter callbacks may arrive on a worker thread, and form controls must be touched
            // on the UI thread.
            if (InvokeRequired)
            {
                MediaConverter.OnProgressEventHandler eventHandler = new MediaConverter.OnProgressEventHandler(OnConversionProgress);
                // Re-posts this same handler with identical arguments to the UI thread; the return
                // below keeps the body from running twice.
                Invoke(eventHandler, ulGid, progress);
                return;
            }

            // Progress is ignored while IsControlVisible reports browseButton as visible.
            if (OptionsForm.IsControlVisible(browseButton))
                return;

            // Only values in the range (0, 100] are used; for example 0 or 100.5 are dropped,
            // while 100 is accepted.
            if (progress <= 0 || progress > 100.0)
                return;

            DliItem mainitem, item;
            // Conversion ids that map to no item in the list are ignored.
            if (!TryFindItemByConversionId(ulGid, out mainitem, out item))
                return;

            // A single item shows conversion progress directly and refreshes the overall progress
            // bar.
            if (!mainitem.IsMultiItem)
            {
                // Downloading progress
                mainitem.State = DliItem.ItemState.Converting;
                mainitem.Progress = (float)progress;
                UpdateProgress(false);
                return;
            }

            // Downloading progress
            item.State = DliItem.ItemState.Converting;
            item.Progress = (float)progress;

            // For a playlist, the parent's percentage is recomputed from its sub-items, taking the
            // ConversionNeeded preference into account.
            float fprogress = CalculateProgress(mainitem, GetProvider().getBool(Preferences.ConversionNeeded.ToString()));
            // Negative results are clamped to 0 for the bar, but the status text below shows the
            // raw value.
            mainitem.Progress = (fprogress > 0 ? fprogress : 0);
            mainitem.Status = "(" + GetLocalizedString("IDS_WSTATUS_H2012") + " " + fprogress.ToString() + "%)";
            mainitem.State = DliItem.ItemState.Processing;
        }

        /// <summary>
        /// Runs once per converted file, either a single item or one sub-item of a playlist.
        /// </summary>
        private void OnConversionCompleted(ulong ulGid)
        {
            if (InvokeRequired)
            {
                Invoke(new MediaConverter.OnCompletedEventHandler(OnConversionCompleted), ulGid);
                return;
            }

            DliItem mainitem, item;
            if (!TryFindItemByConversionId(ulGid, out mainitem, out item))
                return;

            DliItemInfo info = mainitem.UserData as DliItemInfo;

            if (mainitem.IsMultiItem)
            {
                DliItemInfo playlist_item_info = (item.UserData as DliItemInfo);
                // Elapsed conversion time is measured from the start time stored on the sub-item's
                // info.
                playlist_item_info.ConversionTime = DateTime.Now - playlist_item_info.StartConversionTime;
                WriteExtraDebugLog(item);

                if (GetProvider().getBool(Preferences.DownloadSubtitles.ToString()))
                {
                    DownloadSubtitles2(item);
                }

                // Downloading completed
                item.State = DliItem.ItemState.Completed;
                StampDownloadDate(item);

                // When originals are not kept, the intermediate downloaded file is deleted; a
                // failed delete is only logged and does not stop completion.
                if (!GetProvider().getBool(DVDVideoSoft.AppFxApi.Defs.PN.SaveOriginalFiles.ToString()))
                {
                    try
                    {
                        // remove file
                        File.Delete(playlist_item_info.OutputFileNameAfterDownloading);

                    }
                    catch (Exception exc)
                    {
                        DvsMain.Log.Debug("Failed to delete file: " + playlist_item_info.OutputFileNameAfterDownloading + " error: " + exc.ToString());
                    }
                }

                ApplyArtwork(item);
                WriteTestLog(item, TestResult.ConversionSuccess, true);

                // Only the last entry of CheckedSubItems refreshes the parent row. For example,
                // with 3 checked sub-items the refresh happens when the one at index 2 completes.
                if (info.CheckedSubItems.IndexOf(item) == info.CheckedSubItems.Count - 1)
                {
                    UpdateItemDisplay(mainitem);
                }
            }
            else
            {
                info.ConversionTime = DateTime.Now - info.StartConversionTime;
                WriteExtraDebugLog(mainitem);

                if (GetProvider().getBool(Preferences.DownloadSubtitles.ToString()))
                {
                    DownloadSubtitles2(mainitem);
                }

                // The completed counter is increased only for single items, not for playlist
                // sub-items.
                completedItemCount++;
                UpdateItemDisplay(mainitem);

                // Downloading completed
                mainitem.State = DliItem.ItemState.Completed;
                StampDownloadDate(mainitem);
                ApplyArtwork(mainitem);

                if (!GetProvider().getBool(DVDVideoSoft.AppFxApi.Defs.PN.SaveOriginalFiles.ToString()))
                {
                    try
                    {
                        // remove file
                        File.Delete(info.OutputFileNameAfterDownloading);

                    }
                    catch (Exception exc)
                    {
                        DvsMain.Log.Debug("Failed to delete file: " + info.OutputFileNameAfterDownloading + " error: " + exc.ToString());
                    }
                }
            }

            // Set on every successful conversion, whether single or playlist.
            m_bShowOfferScreen = true;

            // The final test log is written for a single item, or for a playlist only when its
            // last checked sub-item finishes.
            if (!mainitem.IsMultiItem || info.CheckedSubItems.IndexOf(item) == info.CheckedSubItems.Count - 1)
            {
                TestResult test_result = mainitem.IsMultiItem ? TestResult.PlaylistProcessed : TestResult.ConversionSuccess;
                // With the command-line removal option, the whole top-level item is removed. A
                // removal exception is logged, and the test log then records the result as
                // unsuccessful.
                if (CommandLineHelper.RemoveUrlAfterProcessing)
                {
                    try
                    {
                        RemoveItems(new List<DliItem> { mainitem });
                        WriteTestLog(mainitem, test_result, true);
                    }
                    catch (Exception exc)
                    {
                        DvsMain.Log.Debug("Exception: " + exc.ToString());
                        WriteTestLog(mainitem, test_result, false);
                    }
                }
                else
                {
                    WriteTestLog(mainitem, test_result, true);
                }
            }

            // After the last outstanding item finishes, the post-download processing runs.
            if (AllItemsFinished())
            {
                ProcessDownloads();
            }
        }

        /// <summary>
        /// Receives the converter's integer error code, which is stored as an unsigned value on the
        /// item's info.
        /// </summary>
        private void OnConversionFailed(ulong ulGid , int iError)
        {
            if (InvokeRequired)
            {
                Invoke(new MediaConverter.OnErrorEventHandler(OnConversionFailed), ulGid, iError);
                return;
            }

            DliItem mainitem, item;
            if (!TryFindItemByConversionId(ulGid, out mainitem, out item))
            {
                return;
            }

            DliItemInfo info = (mainitem.UserData as DliItemInfo);

            if (mainitem.IsMultiItem)
            {
                DliItemInfo playlist_item_info = (item.UserData as DliItemInfo);
                item.State = DliItem.ItemState.Completed;
                playlist_item_info.LastError = (uint)iError;

                // Looks up a message for the stored code and falls back to the generic conversion
                // error text when the lookup returns null or empty.
                string error_message = GetErrorMessage(playlist_item_info.LastError) as string;
                if (string.IsNullOrEmpty(error_message))
                {
                    error_message = GetConversionErrorText() as string;
                }
                playlist_item_info.LastErrorMessage = error_message;

                // The row status is given both the code and the generic conversion text,
                // separately from the LastErrorMessage kept on the info.
                SetItemErrorStatus(item, playlist_item_info.LastError, GetConversionErrorText());
                item.State = DliItem.ItemState.Failed;
                WriteTestLog(item, TestResult.ConversionFailed, true);

                // Here the parent row is refreshed when the failed sub-item's position in SubItems
                // equals VideoCount minus one.
                if (info.SubItems.IndexOf(item) == mainitem.VideoCount - 1)
                {
                    UpdateItemDisplay(mainitem);
                }
            }
            else
            {
                info.LastError = (uint)iError;

                string error_message = GetErrorMessage(info.LastError) as string;
                if (string.IsNullOrEmpty(error_message))
                {
                    error_message = GetConversionErrorText() as string;
                }
                info.LastErrorMessage = error_message;

                SetItemErrorStatus(mainitem, info.LastError, GetConversionErrorText());

                // Downloading failed
                mainitem.State = DliItem.ItemState.Failed;
            }

            // Same final-logging rule as on completion: a single item, or the last checked
            // playlist sub-item; playlists log PlaylistProcessed rather than ConversionFailed.
            if (!mainitem.IsMultiItem || info.CheckedSubItems.IndexOf(item) == info.CheckedSubItems.Count - 1)
            {
                TestResult test_result = mainitem.IsMultiItem ? TestResult.PlaylistProcessed : TestResult.ConversionFailed;
                if (CommandLineHelper.RemoveUrlAfterProcessing)
                {
                    try
                    {
                        // A removal exception is caught and logged, and the test log then records
                        // an unsuccessful result.
                        RemoveItems(new List<DliItem> { mainitem });
                        WriteTestLog(mainitem, test_result, true);
                    }
                    catch (Exception exc)
                    {
                        DvsMain.Log.Debug("Exception: " + exc.ToString());
                        WriteTestLog(mainitem, test_result, false);
                    }
                }
                else
                {
                    WriteTestLog(mainitem, test_result, true);
                }
            }

            // Failure statistics are reported only when IsReady is true.
            if (IsReady)
            {
                statistics_onConvertMediaItemFailed(iError);
            }

            // A failure also counts as finished, so the last failing item can trigger
            // post-download processing.
            if (AllItemsFinished())
            {
                ProcessDownloads();
            }
        }

        #endregion
    }
}
