/*
 * Holds the main window's menu handlers and quick links. The context menu is enabled from the
 * current selection and the state of downloadQueue. The history view is built from completedItems
 * and the queue's pending items. The troubleshooter is opened with a proxy callback, and localized
 * company and support pages open in the browser. Most handlers pass a fixed or generated argument
 * string to QueueUrlsForDownload. The download list view, downloadQueue and completedItems are
 * shared across these handlers.
 */
using DVDVideoSoft.AppFx;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Troubleshooter;
using DVDVideoSoft.Controls;
using Localization;
using System.Runtime.CompilerServices;

namespace FreeAllDownload
{
	//-----------------------------------------------------------------------------
	public partial class Main : DvsMain
	{
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		bool SelectionHasCompleted()
		{
			// Scans the selected items in order and stops at the first Completed one. With three
			// selected items where only the second is Completed, two checks run and the method
			// returns true.
			foreach (DliItem item in downloadView.SelectedItems)
			{
				if (item.State == DliItem.ItemState.Completed)
				{
					return true;
				}
			}

			// Reached when nothing is selected or no selected item is Completed.
			return false;
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void UpdateContextMenuState(object sender, System.EventArgs e)
		{
			// UpdateMenuItems runs first, so the four assignments below set the final enabled
			// state of their items when this handler returns.
			UpdateMenuItems();
			// The log item is usable only while some item is still unfinished.
			logMenuItem.Enabled = HasUnfinishedItems();
			// Editing needs at least one selected item, which EditFirstItemTitle also depends on.
			editMenuItem.Enabled = downloadView.SelectedItems.Count > 0;
			// Enabled only when IsStoreDirty reports that downloadQueue has something that is not
			// yet stored.
			downloadMenuItem2.Enabled = IsStoreDirty(downloadQueue);
			// Removal is offered only when downloadQueue holds completed items.
			removeMenuItem.Enabled = HasCompletedItems(downloadQueue);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnMenuDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			// Tells the download view that its parent is active again when a drop-down menu starts
			// to close.
			downloadView.NotifyParentEvent(Dl2View.ParentEvent.Activated);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnShowHistoryClick(object sender,
				System.EventArgs e)
		{
			// Called before the two collections are read, so any items it loads into them are part
			// of the history.
			LoadDownloadList(downloadQueue);

			// A new list, so the history form receives its own collection and not completedItems
			// or PendingItems themselves.
			IList<DliItem> historyItems = new List<DliItem>();

			// Completed items come first in the history, followed by the pending items.
			foreach (DliItem item in completedItems)
			{
				historyItems.Add(item);
			}

			foreach (DliItem item in downloadQueue.PendingItems)
			{
				historyItems.Add(item);
			}

			// The closing handler is attached before ShowHistory, so OnHistoryFormClosing is
			// subscribed by the time the form can close.
			GetHistoryForm().FormClosing += new FormClosingEventHandler(OnHistoryFormClosing);
			GetHistoryForm().ShowHistory(historyItems, GetProvider());
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenStartPage(object sender,
				System.EventArgs e)
		{
			// Same call shape as the fixed quick links further down, except that the fourth flag
			// is true here.
			QueueUrlsForDownload(PayloadLoader.DecryptText(22090), false, false, true, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenWeeklyTopList(object sender,
				System.EventArgs e)
		{
			// Builds a "url=" argument from the weekly top list's date string, so the queued text
			// is "url=" followed by whatever GetYouTubeTopListsDateString returns.
			string strArg = "url=" + YouTubeHelper.GetYouTubeTopListsDateString(YouTubeHelper.YoutubeTopListType.WeeklyTop);
			QueueUrlsForDownload(strArg, false, false, true, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenBillboardList(object sender,
				System.EventArgs e)
		{
			// The same as OpenWeeklyTopList, but with the Billboard20 list type.
			string strArg = "url=" + YouTubeHelper.GetYouTubeTopListsDateString(YouTubeHelper.YoutubeTopListType.Billboard20);
			QueueUrlsForDownload(strArg, false, false, true, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenTroubleshooter(object sender,
				System.EventArgs e)
		{
			// The troubleshooter shares this window's provider and Log, so its output goes to the
			// same log.
			Troubleshooter tr = new Troubleshooter(GetProvider(), Log);
			// The proxy callback is registered before the dialog opens, so proxy changes made
			// inside the dialog reach TrSetProxyCB.
			AddProxyChangedHandler(tr, new VoidDelegate(TrSetProxyCB));
			ShowTroubleshooterDialog(tr, this);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void TrSetProxyCB()
		{
			// The proxy settings are written to the registry first and then applied by
			// UpdateProxySettings, so the stored and active settings match after the callback.
			WriteProxySettingsToRegistry();
			UpdateProxySettings();
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenCompanyWebPage(object sender,
				System.EventArgs e)
		{
			// Starts from the UI culture name, which is replaced below for three specific
			// cultures.
			string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
			string currentCulture = Thread.CurrentThread.CurrentUICulture.Name;

			// If the UI culture matches any of the three listed names, all three map to one shared
			// culture name for the URL.
			if (currentCulture == PayloadLoader.DecryptText(22346) ||
					currentCulture == PayloadLoader.DecryptText(22360) ||
					currentCulture == PayloadLoader.DecryptText(22374))
			{
				cultureName = PayloadLoader.DecryptText(22388);
			}

			// Fills the company root URL template with the chosen culture name.
			string url = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.CompanyWwwRootUrlLangTemplate, cultureName, false, 0);

			// The suffix is appended only when the formatted URL lacks it, so it appears once
			// before the page path is added.
			if (!url.EndsWith(PayloadLoader.DecryptText(22402)))
			{
				url += PayloadLoader.DecryptText(22408);
			}

			string pageUrl = url + PayloadLoader.DecryptText(22414);

			// A nonzero result from OpenUrlInBrowser counts as failure. It is only logged together
			// with the attempted URL, and the user sees no message.
			if (NetUtils.OpenUrlInBrowser(pageUrl) != 0)
			{
				Log.Error(PayloadLoader.DecryptText(22432) + pageUrl + PayloadLoader.DecryptText(22474));
			}
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenSupportPage(object sender,
				System.EventArgs e)
		{
			// Follows the same steps as OpenCompanyWebPage, with its own culture list, suffix and
			// page path.
			string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
			string currentCulture = Thread.CurrentThread.CurrentUICulture.Name;

			if (currentCulture == PayloadLoader.DecryptText(22502) ||
					currentCulture == PayloadLoader.DecryptText(22516) ||
					currentCulture == PayloadLoader.DecryptText(22530))
			{
				cultureName = PayloadLoader.DecryptText(22544);
			}

			string url = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.CompanyWwwRootUrlLangTemplate, cultureName, false, 0);

			if (!url.EndsWith(PayloadLoader.DecryptText(22558)))
			{
				url += PayloadLoader.DecryptText(22564);
			}

			string pageUrl = url + PayloadLoader.DecryptText(22570);

			// As with the company page, a failure to open the browser is only written to the log.
			if (NetUtils.OpenUrlInBrowser(pageUrl) != 0)
			{
				Log.Error(PayloadLoader.DecryptText(22646) + pageUrl + PayloadLoader.DecryptText(22688));
			}
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void EditFirstItemTitle(object sender,
				System.EventArgs e)
		{
			// Needs at least one selected item, because index 0 fails on an empty selection.
			downloadView.SelectedItems[0].EditTitle();
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink01(object sender,
				System.EventArgs e)
		{
			// Queues a fixed argument string with all five flags false, as every OpenLinkNN
			// handler below does.
			QueueUrlsForDownload(PayloadLoader.DecryptText(22716), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenWeeklyTopListPage(object sender,
				System.EventArgs e)
		{
			// Differs from OpenWeeklyTopList only in the fourth flag, which is false here.
			string strArg = "url=" + YouTubeHelper.GetYouTubeTopListsDateString(YouTubeHelper.YoutubeTopListType.WeeklyTop);
			QueueUrlsForDownload(strArg, false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenBillboardPage(object sender,
				System.EventArgs e)
		{
			// Differs from OpenBillboardList only in the fourth flag, which is false here.
			string strArg = "url=" + YouTubeHelper.GetYouTubeTopListsDateString(YouTubeHelper.YoutubeTopListType.Billboard20);
			QueueUrlsForDownload(strArg, false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink02(object sender,
				System.EventArgs e)
		{
			// Each OpenLinkNN handler differs only in the fixed string it passes. To change what a
			// link queues, change that string.
			QueueUrlsForDownload(PayloadLoader.DecryptText(22972), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink03(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23034), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink04(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23140), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink05(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23234), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink06(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23316), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink07(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23412), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink08(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23518), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink09(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23612), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink10(object sender,
				System.EventArgs e)
		{
			// Same pattern: one fixed argument string is passed to QueueUrlsForDownload with no
			// flags set.
			QueueUrlsForDownload(PayloadLoader.DecryptText(23708), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink11(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23816), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink12(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(23914), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink13(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24008), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink14(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24106), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink15(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24194), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink16(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24292), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink17(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24400), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink18(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24490), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink19(object sender,
				System.EventArgs e)
		{
			// Same pattern: one fixed argument string is passed to QueueUrlsForDownload with no
			// flags set.
			QueueUrlsForDownload(PayloadLoader.DecryptText(24572), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink20(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24664), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink21(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24754), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink22(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24848), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink23(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(24952), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink24(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(25098), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink25(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(25146), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink26(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(25206), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink27(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(25268), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink28(object sender,
				System.EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(25326), false, false, false, false, false);
		}
		//---------------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OpenLink29(object sender,
				System.EventArgs e)
		{
			// The last quick link follows the same pattern, with one fixed argument string and all
			// flags false.
			QueueUrlsForDownload(PayloadLoader.DecryptText(25388), false, false, false, false, false);
		}
	}
}
