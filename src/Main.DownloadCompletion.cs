/*
 * Finishes a download for a single list item or a playlist sub-item, switching to the UI thread
 * first. It then either queues the downloaded file for conversion with a newly built output path,
 * or marks the item completed as it is. Afterwards it writes test logs, can remove the item, and
 * reports statistics. The converter and download helper are created on first use and wired to
 * callbacks on this form. The proxy is built from manual or system proxy preferences. Shared state
 * lives in the completedItemCount, m_bShowOfferScreen, converter, downloadHelper and proxySettings
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net;

using DVDVideoSoft.RockIdHelper;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Presets.MediaProperties;
using System.Timers;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
        /// <summary>
        /// Completion callback for a download; subItemId picks the playlist entry when the item
        /// holds several, and the method must run on the UI thread because it changes item state
        /// and display.
        /// </summary>
        private void ProcessDownloadItem(ulong itemId, ulong subItemId)
        {
            // When called from another thread, Invoke re-enters this method synchronously on the
            // UI thread with the same ids, and the original call returns without doing work
            // itself.
            if (InvokeRequired)
            {
                VideoDownloadHelper.OnCompletedEventHandler handler = new VideoDownloadHelper.OnCompletedEventHandler(ProcessDownloadItem);
                Invoke(handler, new object[] { itemId, subItemId });
                return;
            }

            DliItem item, subItem;
            // Ids that cannot be resolved end processing silently, with no logging or statistics.
            if (!TryFindItemAndSubItem(itemId, subItemId, out item, out subItem))
                return;

            DliItemInfo itemInfo = item.UserData as DliItemInfo;

            // Playlist path: timing, counters and state are kept on the sub-item's own info, while
            // folder and file index come from the parent's info.
            if (item.IsMultiItem && subItem != null)
            {
                DliItemInfo subItemInfo = subItem.UserData as DliItemInfo;
                // Elapsed time since the recorded start; speed is reset to zero because the
                // transfer has ended.
                subItemInfo.DownloadTime = DateTime.Now - subItemInfo.StartDownloadTime;
                subItemInfo.DownloadSpeed = 0d;
                // In the playlist path the counter rises for every finished sub-item, including
                // ones then queued for conversion; in the single-item path it rises only when the
                // item is completed here.
                completedItemCount++;

                // The flag is true only when the media duration exceeds DefaultTimeoutSeconds.
                if (IsReady)
                    ReportMediaItemDownloadedFlag(subItem.Duration > DefaultTimeoutSeconds);

                // With SkipDownloading on and the converted file already on disk, the sub-item is
                // completed at once; the return also skips test logging and statistics below.
                if (GetProvider().getBool(Preferences.SkipDownloading.ToString()) && File.Exists(subItemInfo.OutputFileNameAfterConversion))
                {
                    subItem.State = DliItem.ItemState.Completed;
                    StampDownloadDate(subItem);
                    m_bShowOfferScreen = true;
                    return;
                }

                // When eligible, the file is queued for conversion and the sub-item is not marked
                // completed here.
                if (CheckProgramEligibility())
                {
                    // The extension comes from the selected preset, or is empty when none is
                    // selected; the parent's IndexToAddToFileName goes into the name.
                    string sFileName = Core.DownloadItemHelper.BuildOutputFileName(GetProvider(), subItem, GetSelectedPreset() != null ? GetSelectedPreset().Extension : "", itemInfo.IndexToAddToFileName, true);
                    // An item without its own output folder falls back to the global OutputFolder
                    // preference.
                    string sFolder = FileUtils.IsEmptyString(itemInfo.OutputFolder) ? GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString()) : itemInfo.OutputFolder;
                    sFileName = Path.Combine(sFolder, sFileName);

                    // Unless overwriting is allowed, an existing target gets an index appended so
                    // that earlier output survives.
                    if (!GetProvider().getBool(Preferences.OverrideExistingFiles.ToString()) && File.Exists(sFileName))
                        sFileName = FileUtils.AppendIndexToFileName(sFileName);

                    subItemInfo.OutputFileNameAfterConversion = FileUtils.MakeCorrectPathLenght(sFileName);
                    // The item info is passed as userData so OnConversionStarted and
                    // SetOutputFileName can update it; the fourth argument is true only for a
                    // preset whose audio format is Copy, the fifth is the inverse of
                    // ConversionAfterDownload.
                    GetMediaConverter().addTask(subItemInfo.OutputFileNameAfterDownloading, subItemInfo.OutputFileNameAfterConversion, subItemInfo, GetSelectedPreset() != null && GetSelectedPreset().AudioFormat == (int)AudioCodec.Copy, !GetProvider().getBool(Preferences.ConversionAfterDownload.ToString()));
                }
                else
                {
                    // Without conversion the downloaded file is final: optional subtitles,
                    // completed state, date, artwork, then a DownloadingSuccess test entry.
                    WriteExtraDebugLog(subItem);

                    if (GetProvider().getBool(Preferences.DownloadSubtitles.ToString()))
                        DownloadSubtitles2(subItem);

                    subItem.State = DliItem.ItemState.Completed;
                    StampDownloadDate(subItem);
                    ApplyArtwork(subItem);
                    m_bShowOfferScreen = true;
                    WriteTestLog(subItem, TestResult.DownloadingSuccess, true);
                }
            }
            else if (!item.IsMultiItem)
            {
                // Single-item path mirrors the sub-item path, but it also refreshes the row
                // through UpdateItemDisplay and writes no DownloadingSuccess entry.
                itemInfo.DownloadTime = DateTime.Now - itemInfo.StartDownloadTime;
                itemInfo.DownloadSpeed = 0d;

                if (IsReady)
                    ReportMediaItemDownloadedFlag(item.Duration > DefaultTimeoutSeconds);

                if (GetProvider().getBool(Preferences.SkipDownloading.ToString()) && File.Exists(itemInfo.OutputFileNameAfterConversion))
                {
                    m_bShowOfferScreen = true;
                    completedItemCount++;
                    item.State = DliItem.ItemState.Completed;
                    StampDownloadDate(item);
                    UpdateItemDisplay(item);
                    return;
                }

                // URL types 7601 and 7600 are never queued for conversion, even when the program
                // is eligible.
                if (CheckProgramEligibility() && itemInfo.UrlType != 7601 && itemInfo.UrlType != 7600)
                {
                    // Single items pass -1 as the file index, unlike sub-items, which use the
                    // parent's index.
                    string sFileName = Core.DownloadItemHelper.BuildOutputFileName(GetProvider(), item, GetSelectedPreset() != null ? GetSelectedPreset().Extension : "", -1, true);
                    string sFolder = FileUtils.IsEmptyString(itemInfo.OutputFolder) ? GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString()) : itemInfo.OutputFolder;
                    sFileName = Path.Combine(sFolder, sFileName);

                    if (!GetProvider().getBool(Preferences.OverrideExistingFiles.ToString()) && File.Exists(sFileName))
                        sFileName = FileUtils.AppendIndexToFileName(sFileName);

                    itemInfo.OutputFileNameAfterConversion = FileUtils.MakeCorrectPathLenght(sFileName);
                    GetMediaConverter().addTask(itemInfo.OutputFileNameAfterDownloading, itemInfo.OutputFileNameAfterConversion, itemInfo, GetSelectedPreset() != null && GetSelectedPreset().AudioFormat == (int)AudioCodec.Copy, !GetProvider().getBool(Preferences.ConversionAfterDownload.ToString()));
                }
                else
                {
                    WriteExtraDebugLog(item);

                    if (GetProvider().getBool(Preferences.DownloadSubtitles.ToString()))
                        DownloadSubtitles2(item);

                    m_bShowOfferScreen = true;
                    completedItemCount++;
                    item.State = DliItem.ItemState.Completed;
                    StampDownloadDate(item);
                    ApplyArtwork(item);
                    UpdateItemDisplay(item);
                }
            }

            // With no conversion, one test result is logged per item; for a playlist only the call
            // for the sub-item last in SubItems logs it.
            if (!CheckProgramEligibility())
            {
                if (!item.IsMultiItem || itemInfo.SubItems.IndexOf(subItem) == itemInfo.SubItems.Count - 1)
                {
                    TestResult result = item.IsMultiItem ? TestResult.PlaylistSuccess : TestResult.Success;

                    // When removal fails, the exception is swallowed and the result is logged as
                    // failed instead.
                    if (CommandLineHelper.RemoveUrlAfterProcessing)
                    {
                        try
                        {
                            RemoveItems(new List<DliItem>() { item });
                            WriteTestLog(item, result, true);
                        }
                        catch (Exception)
                        {
                            WriteTestLog(item, result, false);
                        }
                    }
                    else
                    {
                        WriteTestLog(item, result, true);
                    }
                }
            }

            // Statistics are reported only when IsReady is true.
            if (!IsReady)
                return;

            if (!item.IsMultiItem)
            {
                // A single item reports its URL type and original URL, then stops.
                ReportMediaItemDownloadedWithUrl(itemInfo.UrlType, itemInfo.OriginalUrl);
                return;
            }

            // For playlists the finished sub-item is reported; IsLoaded selects the detailed
            // report with size and URL over the statistics handler, with TotalSize cast to long.
            DliItemInfo downloadedInfo = subItem.UserData as DliItemInfo;
            if (IsLoaded)
                ReportMediaItemDownloadedWithDetails(downloadedInfo.UrlType, (long)downloadedInfo.TotalSize, downloadedInfo.OriginalUrl);
            else
                statistics_onMediaItemDownloaded(downloadedInfo.UrlType, (long)downloadedInfo.TotalSize);
        }

        /// <summary>
        /// Converter callback for a renamed output; userData is the info given to addTask, so the
        /// stored converted path follows the converter's choice.
        /// </summary>
        private void SetOutputFileName(object userData, string sFileName)
        {
            DliItemInfo itemInfo = userData as DliItemInfo;
            itemInfo.OutputFileNameAfterConversion = sFileName;
        }

        /// <summary>
        /// Stores the conversion id and start time on the item info; userData that is not a
        /// DliItemInfo is ignored.
        /// </summary>
        private void OnConversionStarted(ulong conversionId, object userData)
        {
            DliItemInfo itemInfo = userData as DliItemInfo;
            if (itemInfo != null)
            {
                itemInfo.ConversionId = conversionId;
                itemInfo.StartConversionTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Creates one converter on first use; priority and the overwrite flag are read only then,
        /// so later preference changes do not reach it, and convPriority is set on the type, not
        /// the instance.
        /// </summary>
        private MediaConverter GetMediaConverter()
        {
            if (converter == null)
            {
                converter = new MediaConverter(Log);
                MediaConverter.convPriority = GetProvider().getInt(Preferences.ConversionPriority.ToString());
                converter.conversionStartEventHandler = new MediaConverter.OnConversionStartEventHandler(OnConversionStarted);
                converter.progressEventHandler = new MediaConverter.OnProgressEventHandler(OnConversionProgress);
                converter.completedEventHandler = new MediaConverter.OnCompletedEventHandler(OnConversionCompleted);
                converter.errorEventHandler = new MediaConverter.OnErrorEventHandler(OnConversionFailed);
                converter.outputNameChanged = new MediaConverter.OnOutputNameChangedEventHandler(SetOutputFileName);
                converter.overrideExistingFiles = GetProvider().getBool(Preferences.OverrideExistingFiles.ToString());
            }

            return converter;
        }

        /// <summary>
        /// Creates one download helper on first use; the preset extension is captured at that
        /// moment and not refreshed later.
        /// </summary>
        private VideoDownloadHelper GetDownloadHelper2()
        {
            if (downloadHelper == null)
            {
                downloadHelper = new VideoDownloadHelper(GetProvider(), GetSelectedPreset() != null ? GetSelectedPreset().Extension : "", Log);
                downloadHelper.errorEventHandler = new VideoDownloadHelper.OnErrorEventHandler(onDownloadMediaItemFailed);
                downloadHelper.playlistDetectCompletedEventHandler = new VideoDownloadHelper.OnPlaylistCompletedEventHandler(HandlePlaylistCompleted);
                downloadHelper.detectCompletedEventHandler = new VideoDownloadHelper.OnDetectCompletedEventHandler(HandleDetectCompleted);
            }

            return downloadHelper;
        }

        /// <summary>
        /// Returns a proxy built from preferences and also keeps it in proxySettings; the result is
        /// null for any other configuration, an empty address or a failed construction.
        /// </summary>
        protected override WebProxy GetWebProxy()
        {
            string sAddress;
            int iPort;
            string sUserName, sPassword;

            // Cleared first so an early return or failure never leaves the previous proxy in
            // place.
            proxySettings = null;

            // The stored integer is cast to the configuration enum, with SystemProxy passed as the
            // fallback value.
            NetUtils.ProxyConfiguration proxyConfiguration = (NetUtils.ProxyConfiguration)GetProvider().get<Int32>(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseProxy.ToString(), (int)NetUtils.ProxyConfiguration.SystemProxy);

            if (proxyConfiguration == NetUtils.ProxyConfiguration.ManualProxy)
            {
                sAddress = GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyAddress.ToString());
                // Port text is parsed with 80 as the default, so "8080" gives 8080 and non-numeric
                // text gives 80.
                iPort = FormattingFunctions.StrToIntDef(GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyPort.ToString()), 80);
                sUserName = GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyUserName.ToString());
                sPassword = GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyPassword.ToString());
            }
            else if (proxyConfiguration == NetUtils.ProxyConfiguration.SystemProxy)
            {
                sAddress = GetProvider().get<string>(DVDVideoSoft.AppFxApi.Defs.PN.SystemProxyAddress.ToString(), "");
                iPort = FormattingFunctions.StrToIntDef(GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.SystemProxyPort.ToString()), 80);
                sUserName = GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.SystemProxyUserName.ToString());
                sPassword = GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.SystemProxyPassword.ToString());
            }
            else
            {
                proxySettings = null;
                return proxySettings;
            }

            try
            {
                if (!FileUtils.IsEmptyString(sAddress))
                {
                    proxySettings = new WebProxy(NetUtils.MakeFullAdress(sAddress, iPort.ToString()));
                    // Credentials are attached only when a user name is set; an empty password is
                    // still used then.
                    if (!FileUtils.IsEmptyString(sUserName))
                    {
                        proxySettings.Credentials = new NetworkCredential(sUserName, sPassword);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only configuration, address and port are logged; the method then returns
                // whatever proxySettings holds.
                Log.Debug("Proxy error: configuration=" + proxyConfiguration.ToString() + ", address=" + sAddress + ", port=" + iPort);
                Log.Debug(ex.ToString());
            }

            return proxySettings;
        }
	}
   }
