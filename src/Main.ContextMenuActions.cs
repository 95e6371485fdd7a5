/*
 * Handles the context-menu and list actions of the partial Main form. Format changes apply a
 * preset index only to idle download items. URL and title actions join the selected items' fields
 * into one text, which is either copied or queued again. Clearing history removes expired items
 * from the view and the tracking collections, then reloads and saves the queue. ReloadItems turns
 * off count-driven refreshes while pending downloads are processed, then refreshes the view once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Core;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyFormatToItems(IList<DliItem> items, int e)
		{
			// A negative index means no format was picked, so no item is touched.
			if (e >= 0)
			{
				foreach (DliItem current in items)
				{
					// Only items that DownloadItemHelper does not report as active get a new
					// stream.
					if (!DownloadItemHelper.IsItemActive(current))
					{
						// Picks the stream for preset index e from the preset collection, passing
						// the PreferMP4 preference.
						DownloadItemHelper.SelectBestStream(presetCollection.Presets, e, current, GetProvider().getBool(Preferences.PreferMP4.ToString()));
						DliItemInfo value;
						// For multi-items the index also becomes the playlist's default format,
						// and the estimated size is recomputed without the flag.
						if (current.IsMultiItem && DownloadItemHelper.TryGetItemInfo(current, out value))
						{
							value.DefaultFormatForPlaylist = e;
							DownloadItemHelper.UpdateEstimatedSize(current, false);
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateFormatMenuItem(string e, out ToolStripMenuItem m)
		{
			m = new ToolStripMenuItem();
			// The name comes from AppDataFolder and the next position in menuPresets, so with 3
			// existing entries the new item gets 4.
			m.Name = (string)FormatString(AppDataFolder, menuPresets.DropDownItems.Count + 1);
			m.Size = new Size(164, 22);
			m.Text = e;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasMatchingStream(Preset e, DliItemInfo m)
		{
			// Null info, a null stream list or an empty one all count as no match.
			if (m == null || m.StreamDefs == null || m.StreamDefs.Count == 0)
			{
				return false;
			}
			foreach (VssHelpers.StreamDef current in m.StreamDefs)
			{
				// A stream matches only if both the format from the preset's extension and the DR
				// standard from its video height equal the stream's values; the first match ends
				// the search.
				if (MediaFormatHelper.GetFormatByExt(e.Extension) == current.VideoFormat && VssHelpers.GetDRStandard((uint)e.VideoHeight) == current.DRStandard)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void QueueUrlsFromFile(string e, bool m = false, bool o = false)
		{
			DvsMain.Log.Debug(PayloadLoader.DecryptText(13374) + e);
			string text = (string)ReadFileText(e);
			// Null or empty file text queues nothing, but both debug lines are still logged.
			if (!string.IsNullOrEmpty(text))
			{
				QueueUrlsForDownload(text, m, o, true, false, false);
			}
			DvsMain.Log.Debug(PayloadLoader.DecryptText(13410));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReloadItems(bool e = true)
		{
			if (DvsMain.Log.IsInfoEnabled)
			{
				DvsMain.Log.Info(PayloadLoader.DecryptText(13438));
			}
			LoadStoreItemIds(downloadQueue);
			// Count-triggered refreshes stay off while ProcessPendingDownloads runs and are
			// restored before the single forced Refresh(true).
			downloadView.RefreshUpdateOnItemCountChanged = false;
			if (e)
			{
				ProcessPendingDownloads();
			}
			downloadView.RefreshUpdateOnItemCountChanged = true;
			downloadView.Refresh(true);
			if (DvsMain.Log.IsInfoEnabled)
			{
				DvsMain.Log.Info(PayloadLoader.DecryptText(13472));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnClearHistoryRequested(object e, EventArgs m)
		{
			ClearHistory();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClearHistory()
		{
			// Sub-item images are deleted for every expired item, but artworks and list entries
			// only for items still in the view.
			foreach (DliItem current in downloadQueue.ExpiredItems)
			{
				DeleteSubItemImages(current);
				if (downloadView.Items.IndexOf(current) >= 0)
				{
					DeleteItemArtworks(current);
					downloadView.Items.Remove(current, false);
					completedItems.Remove(current);
					currentRunItems.Remove(current);
				}
			}
			LoadDownloadList(downloadQueue);
			foreach (DliItem item in downloadQueue.PendingItems)
			{
				DeleteSubItemImages(item);
			}
			// The clear time is stored as ticks before the next cleanup is scheduled.
			GetProvider().@set(Preferences.LastClearHistoryTme.ToString(), OptionsForm.GetCurrentTime().Ticks);
			ScheduleHistoryCleanup();
			downloadView.Refresh();
			// Both the item list and the queue are saved after the view refresh, then the
			// empty-state display is updated.
			SaveItemList(downloadQueue);
			downloadQueue.SaveItems(true);
			UpdateEmptyState();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPopupOpening(object e, CancelEventArgs m)
		{
			// Selecting the row under the cursor first makes the menu state reflect the clicked
			// item.
			downloadView.SelectItemAtPoint(DVDVideoSoft.Utils.WinApi.GetCursorPos());
			UpdateMenuState();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnItemActionInvoked(object e, EventArgs m)
		{
			UpdateMenuItems();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOpenSelectedUrlsClicked(object e, EventArgs m)
		{
			if (downloadView.SelectedItems.Count != 0)
			{
				string text = string.Empty;
				foreach (DliItem current in downloadView.SelectedItems)
				{
					// The separator goes only between URLs, so three items give url1, sep, url2,
					// sep, url3.
					if (!string.IsNullOrEmpty(text))
					{
						text += PayloadLoader.DecryptText(13506);
					}
					text += current.Url;
				}
				QueueUrlsForDownload(text, false, false, false, false, false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCopyTitlesClicked(object e, EventArgs m)
		{
			if (downloadView.SelectedItems.Count == 0)
			{
				return;
			}
			// Any exception while building or copying the text is swallowed.
			try
			{
				string text = "";
				foreach (DliItem current in downloadView.SelectedItems)
				{
					if (!string.IsNullOrEmpty(text))
					{
						text += PayloadLoader.DecryptText(13514);
					}
					text += current.Title;
				}
				CopyToClipboard(text);
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCopyUrlsClicked(object e, EventArgs m)
		{
			if (downloadView.SelectedItems.Count == 0)
			{
				return;
			}
			try
			{
				string text = "";
				foreach (DliItem current in downloadView.SelectedItems)
				{
					if (!string.IsNullOrEmpty(text))
					{
						text += PayloadLoader.DecryptText(13522);
					}
					text += current.Url;
				}
				CopyToClipboard(text);
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOpenInBrowserClicked(object e, EventArgs m)
		{
			if (downloadView.SelectedItems.Count == 0)
			{
				return;
			}
			foreach (DliItem current in downloadView.SelectedItems)
			{
				string url = current.Url;
				// An item with an empty URL ends the loop, so later selected items are not opened.
				if (string.IsNullOrEmpty(url))
				{
					return;
				}
				// A nonzero result is logged as an error with the URL, and the loop moves on to
				// the next item.
				if (NetUtils.OpenUrlInBrowser(url) != 0)
				{
					DvsMain.Log.Error(PayloadLoader.DecryptText(13530) + url + PayloadLoader.DecryptText(13572));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOpenOutputFilesClicked(object e, EventArgs m)
		{
			if (downloadView.SelectedItems.Count == 0)
			{
				return;
			}
			foreach (DliItem current in downloadView.SelectedItems)
			{
				// The path comes from the item's DliItemInfo; an empty path ends the loop like an
				// empty URL.
				string fileName = (current.UserData as DliItemInfo).OutputFileNameAfterDownloading;
				if (string.IsNullOrEmpty(fileName))
				{
					return;
				}
				ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
				startInfo.WindowStyle = ProcessWindowStyle.Maximized;
				ProcUtils.OpenWithShell(startInfo.FileName);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnEditFocusedItem(object e, EventArgs m)
		{
			// Nothing happens while an item is being edited in place.
			if (this.downloadView.IsEditing)
			{
				return;
			}
			// Selected items take priority and are removed together; this path returns before
			// UpdateEmptyState.
			if (this.downloadView.SelectedItems.Count != 0)
			{
				RemoveItems(this.downloadView.SelectedItems);
				return;
			}
			int e2 = this.downloadView.FocusedIndex;
			// A focused index of -1 means no row is focused, so only the empty-state update runs.
			if (e2 != -1)
			{
				RemoveItem(downloadView.Items[e2], false);
			}
			UpdateEmptyState();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnResetSelection(object e, EventArgs m)
		{
			RemoveItems(null);
		}
	}
}
