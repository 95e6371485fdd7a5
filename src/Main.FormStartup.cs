/*
 * Wires the main window's menu and toolbar actions and its load and shown events to the download
 * list. Pause and resume act on the selection or, with nothing selected, on the whole list. Other
 * handlers export URLs, import a file, retry failures and start the first item. Load restores size
 * and settings and starts an update check on a worker thread. Shown runs startup actions, then
 * queues any command-line URL.
 */
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// With nothing selected, all downloading items are paused and the paused state is shown
		/// only if every item ended up paused; otherwise only the selection is paused.
		/// </summary>
		private void OnPauseClick(object e, EventArgs m)
		{
			if (downloadView.SelectedItems.Count == 0)
			{
				PauseDownloadingItems(null);
				ShowPausedStateIfAllPaused();
			}
			else
			{
				PauseSelectedItems(e, m);
			}
		}

		/// <summary>
		/// Mirrors the pause handler: no selection resumes every paused item, otherwise only the
		/// selected ones.
		/// </summary>
		private void OnResumeClick(object e, EventArgs m)
		{
			if (downloadView.SelectedItems.Count == 0)
			{
				ResumePausedItems(null);
			}
			else
			{
				ResumeSelectedItems(e, m);
			}
		}

		/// <summary>
		/// Items are written from last to first, so a list A, B, C is saved as C, B, A; each URL
		/// goes through the same format string.
		/// </summary>
		private void ExportUrlList(object e, EventArgs m)
		{
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				int count = downloadView.Items.Count;
				StringBuilder stringBuilder = new StringBuilder();
				for (int num = count - 1; num >= 0; num--)
				{
					stringBuilder.AppendFormat(Localization.PayloadLoader.DecryptText(13600), downloadView.Items[num].Url);
				}
				StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName);
				streamWriter.Write(stringBuilder.ToString());
				streamWriter.Close();
				stringBuilder.Length = 0;
				stringBuilder.Capacity = 0;
			}
		}

		private void BrowseAndOpenFile(object e, EventArgs m)
		{
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				QueueUrlsFromFile(openFileDialog.FileName, false, false);
			}
		}

		private void ShowSettingsDialog(object e, EventArgs m)
		{
			ShowOptionsDialog(e, m);
		}

		/// <summary>
		/// This handler only starts SaveListInBackground; it removes nothing itself.
		/// </summary>
		private void OnClearListClicked(object e, EventArgs m)
		{
			SaveListInBackground();
		}

		/// <summary>
		/// Reads index 0 before asking for confirmation. Once confirmed, the URL is parked in the
		/// timer's Tag for its tick handler, and the item is removed from the list before the wait
		/// form appears.
		/// </summary>
		private void OnDownloadFirstItem(object e, EventArgs m)
		{
			DliItem dliItem = downloadView.Items[0];
			if (ConfirmAndOpenLink())
			{
				pollTimer.Tag = dliItem.Url;
				pollTimer.Start();
				RemoveItems(new List<DliItem> { dliItem });
				ShowWaitForm();
			}
		}

		/// <summary>
		/// A multi-item is queued once, as a whole, when any sub-item failed; the break stops it
		/// being queued again for further failed sub-items. Failures whose last error is
		/// SignatureNotFound are never retried. Each task gets a fresh helper from
		/// CreateDownloadHelper.
		/// </summary>
		private void RetryFailedItems(bool onlyFailed = false)
		{
			VideoDownloadHelper.Mode mode = VideoDownloadHelper.Mode.ReDownloadOnlyFailed;
			foreach (DliItem dliItem in downloadView.Items)
			{
				DliItemInfo dliItemInfo = dliItem.UserData as DliItemInfo;
				if (dliItem.IsMultiItem)
				{
					if (dliItemInfo == null || dliItemInfo.SubItems == null || dliItemInfo.SubItems.Count <= 0)
					{
						continue;
					}
					foreach (DliItem current in dliItemInfo.SubItems)
					{
						if (current.State == DliItem.ItemState.Failed && (current.UserData as DliItemInfo).LastError != VssErrCodes.SignatureNotFound)
						{
							CreateDownloadHelper().AddTask(dliItem, mode, -1);
							break;
						}
					}
				}
				else if (dliItem.State == DliItem.ItemState.Failed && dliItemInfo.LastError != VssErrCodes.SignatureNotFound)
				{
					CreateDownloadHelper().AddTask(dliItem, mode, -1);
				}
			}
		}

		private void OnRetryClicked(object e, EventArgs m)
		{
			RetryFailedItems(false);
		}

		/// <summary>
		/// Proxy settings are read before the update check thread starts.
		/// </summary>
		private void OnFormLoad(object e, EventArgs m)
		{
			ReadProxySettingsFromRegistry();
			workerThread = new Thread(new ParameterizedThreadStart(CheckForUpdates));
			workerThread.Start(true);
			closeTimer.Start();
			BrowserHelper.SetLogger(DvsMain.Log);
			// The warning appears only for the classic program ID, when not suppressed and a
			// third-party process is running. The flag is passed by ref so the user's checkbox
			// choice is written back to the preference.
			bool flag = GetProvider().getBool(Preferences.DontShow3rdPartyWarning.ToString());
			if (legacyDvsProgId == Programs.ID.FreeYTVDownloaderClassic && !flag && DVDVideoSoft.Utils.ProcUtils.Is3rdPartyRunning())
			{
				CloseSplash();
				RestoreWindow();
				DVDVideoSoft.AppFx.CheckedMessageBox checkedMessageBox = new DVDVideoSoft.AppFx.CheckedMessageBox(this);
				checkedMessageBox.Show((string)GetWarningText(), ((string)GetThirdPartyAccountNote()).Replace(Localization.PayloadLoader.DecryptText(13614), Localization.PayloadLoader.DecryptText(13622)), (string)GetDontAskAgainText2(), ref flag, DVDVideoSoft.AppFx.CheckedMessageBox.BtnsMode.SingleBtn);
				GetProvider().@set(Preferences.DontShow3rdPartyWarning.ToString(), flag);
			}
			// Only the stored height is applied; w is parsed but ignored. If the screen is shorter
			// than h, the top becomes negative, e.g. screen 768 and h 900 give -66, splitting the
			// overflow above and below.
			int w = 0;
			int h = Height;
			try
			{
				FormattingFunctions.ParseSizeString(GetProvider().getString(Defs.PN.FormSize.ToString()), ref w, ref h);
				if (h != Height)
				{
					Height = h;
					Rectangle screenBounds = Screen.GetBounds(Location);
					if (screenBounds.Height < h)
					{
						Location = new Point(Left, (screenBounds.Height - h) / 2);
					}
				}
				((IPropsSaveToHelper)GetProvider()).addStorableValue(Preferences.HistoryFormLocation.ToString(), string.Format(Localization.PayloadLoader.DecryptText(13628), Left + 50, Top + 120));
			}
			catch
			{
			}
			popularMenuItem.Visible = GetProvider().getBool(Preferences.ShowPopularMenu.ToString());
		}

		private void OnHelpRequest(object e, HelpEventArgs m)
		{
			OpenGuidePage();
		}

		/// <summary>
		/// Dailymotion, NicoVideo, Instagram and Coub turn off the generic controls, and each picks
		/// its own title for the prompt. Coub uses browserName; all other IDs use defaultTitle.
		/// </summary>
		private void UpdateProgramUi()
		{
			bool flag = Programs.GetProgramID(Id) == Programs.ID.FreeDailymotionDownload;
			bool flag2 = Programs.GetProgramID(Id) == Programs.ID.FreeNicoVideoDownload;
			bool flag3 = Programs.GetProgramID(Id) == Programs.ID.FreeInstagramDownload;
			bool flag4 = Programs.GetProgramID(Id) == Programs.ID.FreeCoubDownload;
			bool enabled = ((!flag && !flag2 && !flag3 && !flag4) ? true : false);
			sizeLabel.Text = string.Format((string)GetCopyLinkPasteHereText(), flag ? dailymotionTitle : (flag2 ? nicoVideoTitle : ((!flag3) ? (flag4 ? browserName : defaultTitle) : instagramTitle)));
			if (flag2)
			{
				defaultLink.Text = Localization.PayloadLoader.DecryptText(13646);
			}
			// The link shows only for Dailymotion and NicoVideo. The banner shrinks to 20 px below
			// the link for those two and Instagram, but not Coub.
			defaultLink.Visible = !enabled && !flag3 && !flag4;
			downloadsLinkLabel.Visible = enabled;
			actionButton2.Visible = enabled && !m_bActivated;
			if (!enabled && !flag4)
			{
				bannerPanel.Height = defaultLink.Top + defaultLink.Height + 20;
			}
			if (flag3 && locMgr.CurrentCulture == Localization.PayloadLoader.DecryptText(13680))
			{
				sizeLabel.Text = sizeLabel.Text.Replace(Localization.PayloadLoader.DecryptText(13694), Localization.PayloadLoader.DecryptText(13704));
			}
		}

		/// <summary>
		/// Startup actions run before the account prompt and prerequisite form, so a command-line
		/// URL is queued only after those dialogs close.
		/// </summary>
		private void OnMainFormShown(object e, EventArgs m)
		{
			if (Log.IsTraceEnabled)
			{
				Log.Trace(Localization.PayloadLoader.DecryptText(13716));
			}
			downloadView.NotifyParentEvent(Dl2View.ParentEvent.Activated);
			appExtender.DoAction(Defs.ACT.OnShown, this, null, null, null);
			ApplyStartupSettings();
			if (m_bRunningFirstTimeAfterInstallation && GetProvider().getBool(Preferences.NeedAccount.ToString()))
			{
				MessageBox.Show((string)GetLoginNicoVideoText(), (string)GetInformationText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				GetOptionsForm().SetNecessaryTab(OptionsForm.TabType.Accounts);
				ShowOptionsDialog(this, null);
			}
			CheckBrowserCookies();
			ShowPrerequisiteForm();
			if (!string.IsNullOrEmpty(m_sUrlFromTheCommandLine))
			{
				QueueUrlsForDownload(m_sUrlFromTheCommandLine, true, false, true, false, false);
			}
		}

		/// <summary>
		/// A warning is logged only when the Chrome, Firefox or IE cookie check reports cookies
		/// disabled. Any other browser kind leaves the flag false.
		/// </summary>
		private void CheckBrowserCookies()
		{
			string text = Localization.PayloadLoader.DecryptText(13778);
			bool flag = default(bool);
			if (browserKind == BrowserType.Chrome)
			{
				flag = !ChromeBrowser.CookiesEnabled;
			}
			else if (browserKind == BrowserType.Firefox)
			{
				flag = !FirefoxBrowser.CookiesEnabled;
			}
			else if (browserKind == BrowserType.IEBrowser)
			{
				flag = !IEBrowser.CookiesEnabled;
			}
			if (flag)
			{
				DvsMain.Log.Warning(string.Format(text, browserKind));
			}
		}
	}
}
