/*
 * Handles the downloader's detection, progress, speed and playlist-completion callbacks for the
 * main form. Each handler that is called off the UI thread first runs itself again on the UI
 * thread through Invoke. It then looks up the item, and for playlists the sub-item, by id and
 * writes the reported values into it and into the DliItemInfo held in its UserData. Multi-items
 * (playlists) and single items take separate branches, and a multi-item callback with no sub-item
 * changes neither branch. TrySplitUrls is a separate helper that breaks pasted text into trimmed
 * URLs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// Splits text on four separators from Localization.PayloadLoader.DecryptText and returns
		/// true whenever the split yields any piece. urls can therefore be empty on a true result,
		/// when every piece is blank after trimming; on false, urls is an empty list and never
		/// null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		private bool TrySplitUrls(string text, out IList<string> urls)
		{
			urls = new List<string>();

			var parts = text.Split(new[] { Localization.PayloadLoader.DecryptText(10698), Localization.PayloadLoader.DecryptText(10722), Localization.PayloadLoader.DecryptText(10736), Localization.PayloadLoader.DecryptText(10748) }, StringSplitOptions.RemoveEmptyEntries);

			if (parts.Length > 0)
			{
				foreach (string part in parts)
				{
					string url = part;

					// RemoveEmptyEntries keeps whitespace-only pieces, so trimming plus the empty
					// check below is what drops them.
					url = url.Trim();

					if (String.IsNullOrEmpty(url))
					{
						continue;
					}

					urls.Add(url);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Copies the metadata of a finished detection, passed in data as a DliItem, onto the
		/// matching list item or playlist entry.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		private void HandleDetectCompleted(ulong itemId, ulong subItemId, object data)
		{
			VideoDownloadHelper.OnDetectCompletedEventHandler handler;
			DliItem item, subItem, detectedItem;
			DliItemInfo info;
			TestResult testResult;

			// Invoke blocks until the same handler has run on the UI thread with the same
			// arguments, so everything after this return runs on the UI thread.
			if (this.InvokeRequired)
			{
				handler = new VideoDownloadHelper.OnDetectCompletedEventHandler(HandleDetectCompleted);
				this.Invoke
					(
						handler,
						new object[]
						{
							itemId,
							subItemId,
							data
							}
					);
				return;
			}

			detectedItem = (DliItem)data;

			// Returns silently when the ids no longer match an item, for example after it was
			// removed from the list.
			if (!TryFindItemAndSubItem(itemId, subItemId, out item, out subItem) || data == null)
			{
				return;
			}

			WriteExtraDebugLogDBG(Localization.PayloadLoader.DecryptText(10754), item);

			info = item.UserData as DliItemInfo;

			if (item.IsMultiItem && subItem != null)
			{
				subItem.Duration = detectedItem.Duration;

				// An existing thumbnail is kept; the detected one only fills a gap.
				if (subItem.Thumbnail == null && detectedItem.Thumbnail != null)
				{
					subItem.Thumbnail = detectedItem.Thumbnail;
				}

				if (!String.IsNullOrEmpty(detectedItem.ThumbnailUrl))
				{
					subItem.ThumbnailUrl = detectedItem.ThumbnailUrl;
					CreateArtworkFile(subItem);
				}

				subItem.Title = detectedItem.Title;
				subItem.User = detectedItem.User;
				subItem.State = DliItem.ItemState.Ready;

				// Playlist entries pick their stream by the playlist's DefaultFormatForPlaylist,
				// while single items use the DesiredVideoQuality preference.
				Core.DownloadItemHelper.SelectBestStream(
					presetCollection.Presets,
					info.DefaultFormatForPlaylist,
					subItem,
					GetProvider().getBool(Preferences.PreferMP4.ToString())
					);

				// The playlist duration is recomputed from SelectedVideosDuration after every
				// entry and truncated to int.
				item.Duration = (int)info.SelectedVideosDuration;

				if (!CommandLineHelper.AutoDownload)
				{
					WriteTestLog(subItem, TestResult.DetectionSuccess, false);
				}

				// Only the last entry in SubItems order marks the playlist ready. With 5 entries,
				// detection of index 4 sets the flag, whether or not the others have reported.
				if (info.SubItems.IndexOf(subItem) == info.SubItems.Count - 1)
				{
					info.ItemsReadyToDownload = true;
				}

				Core.DownloadItemHelper.UpdateEstimatedSize(item, true);
			}
			else if (!item.IsMultiItem)
			{
				item.Duration = detectedItem.Duration;
				item.ThumbnailUrl = detectedItem.ThumbnailUrl;

				if (item.Thumbnail == null && detectedItem.Thumbnail != null)
				{
					item.Thumbnail = detectedItem.Thumbnail;
				}

				item.Title = detectedItem.Title;
				item.User = detectedItem.User;

				if (!String.IsNullOrEmpty(detectedItem.YTArtworkPath))
				{
					item.YTArtworkPath = detectedItem.YTArtworkPath;
				}

				info.InfoDetectedSuccessfully = true;

				Core.DownloadItemHelper.SelectBestStream(
					presetCollection.Presets,
					GetProvider().getInt(DVDVideoSoft.AppFxApi.Defs.PN.DesiredVideoQuality.ToString()),
					item,
					GetProvider().getBool(Preferences.PreferMP4.ToString())
					);

				// Stream definitions are taken from the detected item's info and sorted with
				// panelHost.
				info.StreamDefs = (detectedItem.UserData as DliItemInfo).StreamDefs;

				info.StreamDefs.Sort(panelHost);

				info.OutputFolder = GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString());

				item.State = DliItem.ItemState.Ready;

				downloadView.Refresh();
				UpdateEmptyState();
				getBannerParamsAndShowBannerInThread(3000);

				// The item is queued when the AutoDownload preference is on, when command-line
				// URLs or a URL file came with AutoDownload, or when a download run has already
				// started.
				if (GetProvider().getBool(Preferences.AutoDownload.ToString())
					|| ((!String.IsNullOrEmpty(CommandLineHelper.Urls) || !String.IsNullOrEmpty(CommandLineHelper.UrlsFilePath)) && CommandLineHelper.AutoDownload)
					|| downloadRunStarted)
				{
					AssignOutputFileIndex(item);
					AddItems(item);
				}
			}

			// Outside command-line auto-download, a single item or a playlist's last entry records
			// the final test result. If removal after processing throws, the result is logged with
			// false instead of true.
			if (!CommandLineHelper.AutoDownload)
			{
				if (!item.IsMultiItem || info.SubItems.IndexOf(subItem) == info.SubItems.Count - 1)
				{
					testResult = item.IsMultiItem ? TestResult.PlaylistSuccess : TestResult.Success;

					if (CommandLineHelper.RemoveUrlAfterProcessing)
					{
						try
						{
							RemoveItems(new List<DliItem>() { item });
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

					// The application exits only when Exit was requested and no items remain
					// unfinished.
					if (!HasUnfinishedItems() && CommandLineHelper.Exit)
					{
						ExitApplication();
					}
				}
			}

			// Only single items not waiting in pendingItems are reported, and the original URL is
			// included only once IsLoaded is true.
			if (IsReady && !pendingItems.Contains(item) && !item.IsMultiItem)
			{
				if (IsLoaded)
				{
					ReportMediaItemAdded(info.UrlType, info.OriginalUrl);
				}
				else
				{
					ReportMediaItemAdded(info.UrlType);
				}
			}

			// The extender receives the new estimated size unless it is the DummyExtender.
			if (!(appExtender is DummyExtender))
			{
				appExtender.DoAction(DVDVideoSoft.AppFxApi.Defs.ACT.UpdateSize, this, GetEstimatedSizeMb(), null, null);
			}
		}

		/// <summary>
		/// data is either DownloadProgressData, which carries a percent and a speed divided here by
		/// 1024, or a boxed double percent.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		private void HandleProgress(ulong itemId, ulong subItemId, object data)
		{
			VideoDownloadHelper.OnProgressEventHandler handler;
			double progress, speed;
			DliItem item, subItem;
			float totalProgress;

			if (this.InvokeRequired)
			{
				handler = new VideoDownloadHelper.OnProgressEventHandler(HandleProgress);
				this.Invoke(handler, new object[] { itemId, subItemId, data });
				return;
			}

			progress = 0d;
			speed = 0d;

			if (data is DownloadProgressData)
			{
				progress = (data as DownloadProgressData).dProgress;
				speed = (data as DownloadProgressData).dSpeed / 1024d;
			}
			else
			{
				progress = (double)data;
			}

			// Values outside the range from above 0 up to 100 are dropped, so a 0 report never
			// resets shown progress.
			if (progress <= 0d || progress > 100d)
			{
				return;
			}

			// Progress updates are skipped while browseButton is visible in the options form.
			if (OptionsForm.IsControlVisible(browseButton))
			{
				return;
			}

			if (!TryFindItemAndSubItem(itemId, subItemId, out item, out subItem))
			{
				return;
			}

			if (item.IsMultiItem && subItem != null)
			{
				// A paused entry keeps its state and progress, so late reports don't flip it back
				// to Downloading.
				if (subItem.State != DliItem.ItemState.Paused)
				{
					subItem.State = DliItem.ItemState.Downloading;
					subItem.Progress = (float)progress;

					// A zero speed keeps the last known speed.
					if (speed > 0d)
					{
						(subItem.UserData as DliItemInfo).DownloadSpeed = speed;
					}

					// The playlist's total progress is recomputed from its entries, with the
					// ConversionNeeded preference passed to CalculateProgress.
					totalProgress = CalculateProgress(item, GetProvider().getBool(Preferences.ConversionNeeded.ToString()));
					item.Progress = totalProgress;
					item.Status = String.Format(Localization.PayloadLoader.DecryptText(10790), totalProgress);
					item.State = DliItem.ItemState.Processing;
				}
			}
			else if (!item.IsMultiItem)
			{
				if (item.State != DliItem.ItemState.Paused)
				{
					item.State = DliItem.ItemState.Downloading;
					item.Progress = (float)progress;

					if (speed > 0d)
					{
						(item.UserData as DliItemInfo).DownloadSpeed = speed;
					}
				}
			}

			// UpdateProgress runs even when a paused item was left unchanged.
			UpdateProgress(false);
		}

		/// <summary>
		/// Stores the speed on the playlist entry, or on a single item; the playlist root itself
		/// never gets one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		private void HandleCalcDownloadSpeed(ulong itemId, ulong subItemId, double speed)
		{
			VideoDownloadHelper.OnCalcDownloadSpeedEventHandler handler;
			DliItem item, subItem;

			if (this.InvokeRequired)
			{
				handler = new VideoDownloadHelper.OnCalcDownloadSpeedEventHandler(HandleCalcDownloadSpeed);
				this.Invoke(handler, new object[] { itemId, subItemId, speed });
				return;
			}

			if (!TryFindItemAndSubItem(itemId, subItemId, out item, out subItem))
			{
				return;
			}

			if (item.IsMultiItem && subItem != null)
			{
				(subItem.UserData as DliItemInfo).DownloadSpeed = speed;
				return;
			}

			if (!item.IsMultiItem)
			{
				(item.UserData as DliItemInfo).DownloadSpeed = speed;
			}
		}

		/// <summary>
		/// Finalizes a playlist once all entries are listed; non-playlist ids are ignored.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		private void HandlePlaylistCompleted(ulong itemId)
		{
			VideoDownloadHelper.OnPlaylistCompletedEventHandler handler;
			DliItem item;
			DliItemInfo info;

			if (this.InvokeRequired)
			{
				handler = new VideoDownloadHelper.OnPlaylistCompletedEventHandler(HandlePlaylistCompleted);
				this.Invoke(handler, new object[] { itemId });
				return;
			}

			if (!TryFindRootItemById(itemId, out item))
			{
				return;
			}

			if (!item.IsMultiItem)
			{
				return;
			}

			info = item.UserData as DliItemInfo;

			// Readiness is set here whichever entries have reported detection, and the duration
			// and estimated size are recomputed.
			item.Duration = (int)info.SelectedVideosDuration;
			info.ItemsReadyToDownload = true;

			Core.DownloadItemHelper.UpdateEstimatedSize(item, true);
		}
	}
}
