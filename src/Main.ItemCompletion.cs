using System;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using System.Windows.Forms;

namespace FreeAllDownload
{
	public partial class Main: DvsMain
	{
		/// <summary>
		/// Runs on the UI thread; a call from another thread is marshalled with Invoke and returns
		/// at once. Only root multi-items are handled. Display, list and statistics updates wait
		/// until no checked sub-item is pending, and statistics are reported only when IsReady.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ProcessDownloadItemById(ulong itemId)
		{
			if (InvokeRequired)
			{
				Invoke(new VideoDownloadHelper.OnPlaylistCompletedEventHandler(ProcessDownloadItemById), new object[] { itemId });
				return;
			}

			DliItem e;
			if (!TryFindRootItemById(itemId, out e))
				return;
			if (!e.IsMultiItem)
				return;

			// The selected videos' duration is cast to int, so any fraction is dropped.
			e.Duration = (int)(e.UserData as DliItemInfo).SelectedVideosDuration;
			(e.UserData as DliItemInfo).ItemsReadyToDownload = true;
			Core.DownloadItemHelper.UpdateEstimatedSize(e, true);

			if (HasPendingSubItems(e))
				return;

			UpdateItemDisplay(e);

			if (!IsReady)
				return;

			if (e.State == DliItem.ItemState.Completed)
			{
				ReportMediaItemDownloadedWithUrl((e.UserData as DliItemInfo).UrlType, (e.UserData as DliItemInfo).OriginalUrl);
			}
			else if (e.State == DliItem.ItemState.Failed)
			{
				statistics_onDownloadMediaItemFailed((int)(e.UserData as DliItemInfo).LastError, (e.UserData as DliItemInfo).OriginalUrl);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool HasPendingSubItems(DliItem e)
		{
			DliItemInfo diinfo = e.UserData as DliItemInfo;
			if ((object)e == null)
				return false;
			if ((object)diinfo == null)
				return false;
			if (diinfo.CheckedSubItems == null)
				return false;
			if (diinfo.CheckedSubItems.Count == 0)
				return false;

			foreach (DliItem subItem in diinfo.CheckedSubItems)
			{
				if (subItem.State == DliItem.ItemState.Completed)
					continue;
				if (subItem.State == DliItem.ItemState.Failed)
					continue;
				if (subItem.State == DliItem.ItemState.Cancelled)
					continue;
				return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateItemDisplay(DliItem e)
		{
			UpdateItemState(e);
			InsertDownloadItem(e);
			SetControlsState();

			if (playlistForm != null)
			{
				playlistForm.DisableControls((e.UserData as DliItemInfo).Id);
			}

			if (e.State == DliItem.ItemState.Completed)
			{
				// Only Completed items are added to completedItems; a Failed item is not.
				completedItems.Add(e);
			}

			downloadView.Refresh(true);
			UpdateEmptyState();
			SaveListInBackground();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DownloadSubtitles2(DliItem e)
		{
			DliItemInfo diinfo = e.UserData as DliItemInfo;
			if (diinfo.CcUrls == null)
				return;
			if (diinfo.CcUrls.Length == 0)
				return;

			string xmlFileName;
			if (System.IO.File.Exists(diinfo.OutputFileNameAfterConversion))
				xmlFileName = diinfo.OutputFileNameAfterConversion;
			else
				xmlFileName = diinfo.OutputFileNameAfterDownloading;
			xmlFileName = System.IO.Path.ChangeExtension(xmlFileName, Localization.PayloadLoader.DecryptText(10808));

			string[] ccUrls = diinfo.CcUrls;
			for (int i = 0; i < ccUrls.Length; i++)
			{
				string ccUrl = ccUrls[i];

				System.Net.WebClient ContentWebClient = new System.Net.WebClient();
				if (GetWebProxy() != null)
				{
					ContentWebClient.Proxy = GetWebProxy();
				}
				ContentWebClient.DownloadFile(ccUrl, xmlFileName);

				string language = "";
				try
				{
					// The language is the text between "&lang=" and "&name="; for
					// "...&lang=en&name=x" it is "en". If "&name=" does not follow, Substring
					// throws and the language stays empty.
					int langStart = ccUrl.IndexOf("&lang=") + 6;
					int langEnd = ccUrl.IndexOf("&name=", langStart);
					language = ccUrl.Substring(langStart, langEnd - langStart);
				}
				catch (System.Exception ex)
				{
					Log.Debug("Can't getLanguageFromUrl from url=" + ccUrl + " Exception=" + ex.ToString());
				}

				if (language != "")
				{
					language = Localization.PayloadLoader.DecryptText(10948) + language;
				}

				string srtFileName = System.IO.Path.GetFileNameWithoutExtension(xmlFileName) + language;
				srtFileName = srtFileName + Localization.PayloadLoader.DecryptText(10954);
				srtFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(xmlFileName), srtFileName);
				// An existing SRT file is not overwritten; the new file gets an index appended to
				// its name.
				if (System.IO.File.Exists(srtFileName))
				{
					srtFileName = DVDVideoSoft.Utils.FileUtils.AppendIndexToFileName(srtFileName);
				}

				DVDVideoSoft.Utils.Google2SRTConverter.SaveToSrt(xmlFileName, srtFileName);

				try
				{
					System.IO.File.Delete(xmlFileName);
				}
				catch (System.Exception ex)
				{
					Log.Debug("Can't convert XML to SUBA" + ex.ToString());
				}
			}
		}
	}
}
