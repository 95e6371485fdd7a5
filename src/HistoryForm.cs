/*
 * Shows the download history in a window owned by another form, where the user can search it, open
 * or play finished downloads, remove entries, and ask the owner to redownload, export or clear.
 * ShowHistory stores the item list and the settings provider, sorts the items newest first, marks
 * where each day starts, fills the Dl2View and shows the window. Redownload, export and clear are
 * passed to the owner through the three events. Removal edits the shared list directly and records
 * each removed item in ItemsToRemove. Closing only hides the window and saves its position and
 * height, so one instance is reused across showings, and ShowHistory must run before any handler
 * that reads fProvider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Core;
using Interop;

namespace FreeAllDownload
{
	/// <summary>
	/// Download history form
	/// </summary>
	public partial class HistoryForm : LocalizableForm
	{
		/// <summary>
		/// Owner window, used as the Show parent and as the anchor for the fallback position 50 px
		/// right and 120 px down from its top-left corner.
		/// </summary>
		private Form fOwner;

		private VoidStringDelegate fRedownloadActionClick;
		private VoidDelegate fExportHistoryClick;
		private VoidDelegate fClearHistoryClick;

		/// <summary>
		/// Same list object the caller passed to ShowHistory, not a copy, so RemoveItems changes
		/// the caller's list. The search filter reads from it but does not change it.
		/// </summary>
		private IList<DliItem> fHistoryItems;
		/// <summary>
		/// Created once in the constructor and emptied on each ShowHistory, so it holds only the
		/// removals from the current showing.
		/// </summary>
		private IList<DliItem> fItemsToRemove;
		/// <summary>
		/// Set while DoSearch scans. If DoSearch is entered again during a scan, fStoppedSearch is
		/// raised so that scan stops early.
		/// </summary>
		private bool fStartedSearch;
		private bool fStoppedSearch;
		private PropsProvider fProvider;

		public HistoryForm(Form owner)
		{
			InitializeComponent();
			fOwner = owner;
			fItemsToRemove = new List<DliItem>();
		}

		/// <summary>
		/// A method to run after click on the "Redownload" button 
		/// </summary>
        public event VoidStringDelegate RedownloadActionClick
        {
            add
            {
                // Lock-free subscribe: build the combined delegate from a snapshot, then swap it
                // in only if the field still holds that snapshot; otherwise another thread changed
                // it and the loop retries with the new value.
                VoidStringDelegate local0, local1, local2;
                do
                {
                    local0 = fRedownloadActionClick;
                    local1 = (VoidStringDelegate)Delegate.Combine(local0, value);
                    local2 = System.Threading.Interlocked.CompareExchange(ref fRedownloadActionClick, local1, local0);
                }
                while (local2 != local0);
            }
            remove
            {
                // Same compare-and-swap retry as add, using Delegate.Remove. Removing a handler
                // that was never added leaves the field unchanged.
                VoidStringDelegate local3, local4, local5;
                do
                {
                    local3 = fRedownloadActionClick;
                    local4 = (VoidStringDelegate)Delegate.Remove(local3, value);
                    local5 = System.Threading.Interlocked.CompareExchange(ref fRedownloadActionClick, local4, local3);
                }
                while (local5 != local3);
            }
        }

        /// <summary>
        /// A method to run after click on the "Export" button
        /// </summary>
        public event VoidDelegate ExportHistory
        {
            add
            {
                VoidDelegate local0, local1, local2;
                do
                {
                    local0 = fExportHistoryClick;
                    local1 = (VoidDelegate)Delegate.Combine(local0, value);
                    local2 = System.Threading.Interlocked.CompareExchange(ref fExportHistoryClick, local1, local0);
                }
                while (local2 != local0);
            }
            remove
            {
                VoidDelegate local3, local4, local5;
                do
                {
                    local3 = fExportHistoryClick;
                    local4 = (VoidDelegate)Delegate.Remove(local3, value);
                    local5 = System.Threading.Interlocked.CompareExchange(ref fExportHistoryClick, local4, local3);
                }
                while (local5 != local3);
            }
        }

        /// <summary>
        /// A method to run after clearing of the history
        /// </summary>
        public event VoidDelegate ClearHistory
        {
            add
            {
                VoidDelegate local0, local1, local2;
                do
                {
                    local0 = fClearHistoryClick;
                    local1 = (VoidDelegate)Delegate.Combine(local0, value);
                    local2 = System.Threading.Interlocked.CompareExchange(ref fClearHistoryClick, local1, local0);
                }
                while (local2 != local0);
            }
            remove
            {
                VoidDelegate local3, local4, local5;
                do
                {
                    local3 = fClearHistoryClick;
                    local4 = (VoidDelegate)Delegate.Remove(local3, value);
                    local5 = System.Threading.Interlocked.CompareExchange(ref fClearHistoryClick, local4, local3);
                }
                while (local5 != local3);
            }
        }

        /// <summary>
        /// Current history items
        /// </summary>
        public IList<DliItem> HistoryItems
		{
			get { return fHistoryItems; }
		}

		/// <summary>
		/// Removed items
		/// </summary>
		public IList<DliItem> ItemsToRemove
		{
			get { return fItemsToRemove; }
		}

		/// <summary>
		/// Catches enlarging of the form
		/// </summary>
		/// <param name="m">Parameter</param>
		protected override void WndProc(ref Message m)
		{
			// Handles only the min/max sizing query. Every other message goes to the base form.
			const int WM_GETMINMAXINFO = 36;
			if (m.Msg == WM_GETMINMAXINFO)
			{
				WmGetMinMaxInfo(m.HWnd, m.LParam);
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		/// <summary>
		/// The method fixes the maximum size of the form in case
		/// of maximizing
		/// </summary>
		/// <param name="hwnd">Handle of the window</param>
		/// <param name="lParam">A parameter</param>
		private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
		{
			// The struct is read from the pointer, edited and written back at the end. If no
			// monitor handle comes back, it is written back unchanged.
			MINMAXINFO lMinMax = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
			IntPtr lCurMon = WinApiGraphics.MonitorFromWindow(hwnd, 0x2); // MONITOR_DEFAULTTONEAREST = 0x00000002;
			if (lCurMon != IntPtr.Zero)
			{
				WinApiGraphics.MONITORINFO lCurMonInfo = new WinApiGraphics.MONITORINFO();
				WinApiGraphics.GetMonitorInfo(lCurMon, ref lCurMonInfo);
				lMinMax.ptMaxSize.Y = Screen.PrimaryScreen.Bounds.Height - 36;
				lMinMax.ptMaxPosition.Y = 0;
				lMinMax.ptMaxSize.X = Main.MaximizedModeMaxWidth;
				lMinMax.ptMaxPosition.X = Main.MaximizedModeLeft;
				// Minimum and maximum track width are both Main.MaximizedModeMaxWidth, so the user
				// can resize the window only vertically, between 385 and 1280 px.
				lMinMax.ptMaxTrackSize = new POINT(Main.MaximizedModeMaxWidth, 1280);
				lMinMax.ptMinTrackSize = new POINT(Main.MaximizedModeMaxWidth, 385);
			}
			Marshal.StructureToPtr(lMinMax, lParam, true);
		}

		/// <summary>
		/// With a null or empty list, the method returns before showing anything and before
		/// subscribing FormClosing, so the window stays hidden.
		/// </summary>
		public void ShowHistory(IList<DliItem> historyItems, PropsProvider provider)
		{
			fProvider = provider;
			fHistoryItems = historyItems;
			// Main reads ItemsToRemove when this showing of the window closes.
			fItemsToRemove.Clear();
			dItemList.Items.Clear();
			if (fHistoryItems == null || fHistoryItems.Count == 0)
				return;
			ArrangeItems(historyItems); // to sort by download date
			dItemList.SetItems(historyItems);
			// Form.Shown fires only on the first display, so on later showings this owner-relative
			// position and the minimum height stay in effect instead of the saved values.
			Location = new Point(fOwner.Left + 50, fOwner.Top + 120);
			Height = MinimumSize.Height;
			AdjustComponentsLocationAndSize();
			// Each showing adds one subscription and each closing removes one, so repeated show and
			// hide cycles do not pile up handlers, and a hidden window lets its owner close.
			FormClosing += HistoryForm_FormClosing;
			Show(fOwner);
		}

		/// <summary>
		/// Return completed items
		/// </summary>
		/// <param name="historyItems">Items to filter</param>
		/// <returns>Filtered items</returns>
		private IList<DliItem> GetCompletedItems(IList<DliItem> historyItems)
		{
			IList<DliItem> lCompletedItems = new List<DliItem>();
			foreach (DliItem lItem in historyItems)
			{
				if (lItem.State == DliItem.ItemState.Completed)
				{
					lCompletedItems.Add(lItem);
				}
			}
			return lCompletedItems;
		}

		/// <summary>
		/// Sorts history items and marks those that define the date they should be displayed with
		/// </summary>
		/// <param name="historyItems">History items</param>
		private void ArrangeItems(IList<DliItem> historyItems)
		{
			// Expects a List<DliItem> whose items all carry a DliItemInfo in UserData, because
			// both are cast below.
			if (historyItems == null || historyItems.Count < 1)
			{
				return;
			}
			DliItemComparer lComparer = new DliItemComparer();
			lComparer.SetSortOrder(SortOrder.Descending);
			lComparer.SetSortType(MediaFormatHelper.SortType.ByDownloadDate);
			(historyItems as List<DliItem>).Sort(lComparer);
			DateTime lPreviousDateTime = (historyItems[0].UserData as DliItemInfo).DownloadDate;
			foreach (DliItem lItem in historyItems)
			{
				DateTime lDateTime;
				lDateTime = (lItem.UserData as DliItemInfo).DownloadDate;
                (lItem.UserData as DliItemInfo).DownloadDateShouldBePainted = historyItems.IndexOf(lItem) == 0 || lPreviousDateTime.Date != lDateTime.Date;
				lPreviousDateTime = lDateTime;
			}
		}

        /// <summary>
        /// Wired to TextChanged, so the filter runs on every keystroke, and focus goes back to the
        /// search box after the list is rebuilt.
        /// </summary>
        private void tbSearchPanel_ResetButtonClicked(object sender, EventArgs e)
        {
            DoSearch();
            tbSearchPanel.Focus();
        }

        private void tsmClear_Click(object sender, EventArgs e)
        {
            ClearAll();
        }

        private void tsmRedownload_Click(object sender, EventArgs e)
        {
            // Raises the event once for each selected item, passing that item's URL. Nothing
            // happens when there are no subscribers.
            foreach(DliItem item in dItemList.SelectedItems)
                if(fRedownloadActionClick != null)
                    fRedownloadActionClick(item.Url);
        }

        private void tsmRemove_Click(object sender, EventArgs e)
        {
            // Copies the selection first, so the items are not removed while the selection is
            // being enumerated.
            IList<DliItem> lItemsToRemove = new List<DliItem>();
            foreach (DliItem itemToRemove in dItemList.SelectedItems)
            {
                lItemsToRemove.Add(itemToRemove);
            }
            RemoveItems(lItemsToRemove);
        }

        private void tsmExport_Click(object sender, EventArgs e)
        {
            if (fExportHistoryClick != null)
            {
                fExportHistoryClick();
            }
        }

        private void dItemList_RowAction(object sender, Dl2View.RowActionEventArgs e)
        {
            ListItemActionType lItemActionType = e.ActionType;
            switch (lItemActionType)
            {
                case ListItemActionType.RemoveButtonClicked:
                    RemoveItems(new List<DliItem> { e.Item });
                    return;
                case ListItemActionType.OutputFolderButtonClicked:
                    DliItemInfo lItemInfo;
                    if (DownloadItemHelper.TryGetItemInfo(e.Item, out lItemInfo))
                    {
                        FileUtils.OpenContainingFolder(lItemInfo.OutputFileNameAfterDownloading);
                    }
                    return;
                case ListItemActionType.PlayButtonClicked:
                    // Multi-item rows have no single output file, so Play does nothing for them.
                    if (!e.Item.IsMultiItem)
                    {
                        string lOutputFile = (e.Item.UserData as DliItemInfo).OutputFileNameAfterDownloading;
                        DownloadItemHelper.OpenFileOrUrl(lOutputFile);
                    }
                    return;
                default:
                    return;
            }
        }
        #region Form Events

        private void HistoryForm_Shown(object sender, EventArgs e)
		{
            // A saved height at or below the minimum, such as an unset value, falls back to the
            // minimum height.
            int lDefaultHeight = fProvider.getInt(Main.Preferences.HistoryFormHeight.ToString());
            Height = lDefaultHeight <= this.MinimumSize.Height ? this.MinimumSize.Height : lDefaultHeight;
            dItemList.Height = ClientSize.Height - dItemList.Top;
			int lLeft = 0, lTop = 0;
			// Reads back the "Left;Top" string written in HistoryForm_FormClosing. If that
			// top-left point is off the primary screen, for example a saved value of -500;200, the
			// window opens at the owner offset instead.
			FormattingFunctions.ParseSizeString(fProvider.getString(Main.Preferences.HistoryFormLocation.ToString()), ref lLeft, ref lTop);
			Rectangle lScreenBounds = Screen.PrimaryScreen.Bounds;
			if (!lScreenBounds.Contains(new Point(lLeft, lTop)))
			{
				lLeft = fOwner.Left + 50;
				lTop = fOwner.Top + 120;
			}
            Location = new Point(lLeft, lTop);
            // Selects the first row, if there is one, so the newest download is highlighted when
            // the window opens.
            if (dItemList.Items.Count != 0)
            {
                dItemList.SelectItem(dItemList.Items[0]);
            }
            dItemList.Refresh();
		}

		private void HistoryForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Undoes the subscription added in ShowHistory. Cancelling the close keeps the form
            // alive for the next ShowHistory call, and the position and height saved here are used
            // by HistoryForm_Shown.
            FormClosing -= HistoryForm_FormClosing;
            Hide();
			fProvider.set(Main.Preferences.HistoryFormLocation.ToString(), string.Format("{0};{1}", Left, Top));
			fProvider.set(Main.Preferences.HistoryFormHeight.ToString(), Height);
			e.Cancel = true;
		}

		private void HistoryForm_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so Escape reaches the form even when a child control has focus.
			// Close goes through HistoryForm_FormClosing, which hides the window instead of
			// destroying it.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
				DialogResult = DialogResult.Cancel;
			}
		}

		private void DloListContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Selects the row under the mouse cursor before the menu opens, so a right-click acts
			// on that row even if it was not already selected.
			dItemList.SelectItemAtPoint(WinApi.GetCursorPos());
		}

		private void lblSeeHistory_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ClearAll();
		}

		private void OpenOutputFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Falls back to the user's video folder when the configured output folder does not
			// exist.
			string lOutputFolder = fProvider.getString(Defs.PN.OutputFolder.ToString());
			if (!Directory.Exists(lOutputFolder))
			{
				lOutputFolder = FileUtils.GetMyVideoFolderPath();
			}
			ProcessStartInfo lStartInfo = new ProcessStartInfo(lOutputFolder);
			FileUtils.OpenDirectory(lStartInfo.FileName);
		}

		#endregion

		private void ClearAll()
		{
			// Subscribers are notified first, then the view is emptied. Nothing is added to
			// ItemsToRemove here.
			if (fClearHistoryClick != null)
				fClearHistoryClick();
			dItemList.ShowItems(false);
			dItemList.Items.Clear();
			dItemList.ShowItems(true);
			dItemList.Refresh(true);
		}

		/// <summary>
		/// Remove specified items from the history list
		/// </summary>
		/// <param name="itemsToRemove">Items that should be removed</param>
		private void RemoveItems(IList<DliItem> itemsToRemove)
		{
            // A null argument means every listed item. The removed items are added to
            // fItemsToRemove for callers to read through ItemsToRemove.
			if (itemsToRemove == null)
			{
				itemsToRemove = new List<DliItem>();
				foreach (DliItem item in dItemList.Items)
				{
					itemsToRemove.Add(item);
				}
            }
            foreach (DliItem item in itemsToRemove)
                fItemsToRemove.Add(item);

			{
				// Stays -1 for a single-item removal, so in that case nothing is reselected by
				// index below. For several items, it is the view index of the last item in the
				// removal list, taken before anything is removed.
				int lItemIndex = -1;
                if(itemsToRemove.Count > 1)
                    lItemIndex = dItemList.Items.IndexOf(itemsToRemove[itemsToRemove.Count - 1]);

				dItemList.ShowItems(false);
				foreach (DliItem itemToRemove in itemsToRemove)
				{
					dItemList.Items.Remove(itemToRemove, true);
					fHistoryItems.Remove(itemToRemove);
					// Artwork files are deleted for each removed item unless the SaveCover
					// preference is set.
					if (!fProvider.getBool(Main.Preferences.SaveCover.ToString()))
					{
						DownloadItemHelper.DeleteItemArtworks(itemToRemove);
					}
				}
				// Sorting and flagging again keeps the day markers correct, for example when the
				// removed item was the first one of its day.
				ArrangeItems(fHistoryItems);
				dItemList.SetItems(fHistoryItems);
				dItemList.ShowItems(true);
				dItemList.Refresh(true);
				// When the list is not focused, the saved index is clamped to the new end.
				// Example: 10 rows, removing rows 7 to 9 leaves 7 rows, so index 9 becomes 6 and
				// the new last row is selected.
				if (dItemList.Focused && dItemList.FocusedIndex >= 0)
				{
					dItemList.SelectItem(dItemList.Items[dItemList.FocusedIndex]);
				}
				else if (dItemList.Items.Count != 0 && lItemIndex >= 0)
				{
					if(lItemIndex >= dItemList.Items.Count)
                        lItemIndex = dItemList.Items.Count - 1;

					dItemList.SelectItem(dItemList.Items[lItemIndex]);
				}
			}
		}

		private void DoSearch()
		{
			// A run that is already scanning sees this flag and breaks out of its loop. Both flags
			// are reset at the end of every run.
			if (fStartedSearch)
				fStoppedSearch = true;
			lock (tbSearchPanel)
			{
				List<DliItem> lList = new List<DliItem>();
				fStartedSearch = true;
				foreach (DliItem lItem in fHistoryItems)
				{
					// Case-insensitive substring match on Title, with a null title treated as
					// empty. An empty search box matches every item, so the full list comes back.
					if ((lItem.Title ?? string.Empty).ToLower().IndexOf(tbSearchPanel.Text.ToLower()) >= 0)
					{
						lList.Add(lItem);
					}
					if (fStoppedSearch)
						break;
				}
				dItemList.ShowItems(false);
				// The filtered copy is sorted and flagged, so day markers follow the visible
				// results while fHistoryItems keeps its order.
				ArrangeItems(lList);
				dItemList.SetItems(lList);

				dItemList.ShowItems(true);
                dItemList.Refresh(true);

				fStartedSearch = false;
				fStoppedSearch = false;
			}
		}

        private void OnHistoryFormLayout(object sender, EventArgs e)
		{
			// Skipped while minimized, so the list keeps the height it had before the window was
			// minimized.
			if (WindowState == FormWindowState.Minimized)
				return;
			// Stretches the list to the bottom of the client area, below the search box and
			// headline.
			dItemList.Height = ClientSize.Height - dItemList.Top;
            dItemList.Refresh();
		}

		#region Service methods

		private void AdjustComponentsLocationAndSize()
		{
			// Keeps the link label's right edge 20 px from the form's right edge. It runs again
			// after a culture change because translated text can change the label's width.
			lblNotification.Left = ClientSize.Width - lblNotification.Width - 20;
		}

		#endregion

		#region Localization

		public override void SetCulture(string culture)
		{
			// The list is given the current thread's UI culture name, not the culture argument.
			dItemList.OnCultureChanged(Thread.CurrentThread.CurrentUICulture.Name);
            AdjustComponentsLocationAndSize();
		}

		#endregion
	}
}
