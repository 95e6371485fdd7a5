/*
 * Handles the settings dialog and several menu and toolbar actions of the main window, all sharing
 * the provider returned by GetProvider. ShowOptionsDialog records a few preferences, clamps the
 * slot and connection counts, shows the modal form on that provider and, on OK, pushes the new
 * values into the download helper and reacts to each setting that changed. The paste, support and
 * home-page handlers all pass text to QueueUrlsForDownload. The link handlers open a URL and log
 * when that fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		private void OnPasteClick(object sender, EventArgs e)
		{
			// Pasting does nothing while the action button is disabled or the clipboard holds no
			// text.
			if (!IsControlEnabled(ActionButton) || !ClipboardHasText())
			{
				return;
			}
			string clipboardText = (string)GetClipboardText();
			QueueUrlsForDownload(clipboardText, false, false, true, false, false);
		}

		private void OnStopAllClick(object sender, EventArgs e)
		{
			if (Log.IsDebugEnabled)
			{
				Log.Debug(PayloadLoader.DecryptText(14148));
			}
			// Clears the run-started flag so the next run sets it again.
			downloadRunStarted = false;
			changeProgressState(UIProgressState.NoProgress);
			CleanupCompletedItems(null);
		}

		private void ApplyItemSelection(DliItemInfo itemInfo, ulong fileId)
		{
			if (Log.IsDebugEnabled)
			{
				Log.Debug(PayloadLoader.DecryptText(14196));
			}

			// Only root items are updated; an unknown id returns without changing anything.
			DliItem item;
			if (!TryFindRootItemById(itemInfo.Id, out item))
			{
				return;
			}

			VssHelpers.StreamDef audioStream = itemInfo.GetBestAudioStream();
			// Falls back to 0 when the item has no best audio stream.
			ulong audioSize = audioStream != null ? audioStream.Size : 0UL;

			// An active item is left untouched, SelectedItemFileId included, although the audio
			// stream has already been looked up.
			if (IsItemActive(item))
			{
				return;
			}

			// Stored before GetSelectedFormat is called for the format text and the size text.
			itemInfo.SelectedItemFileId = fileId;
			item.SelectedFormat = VssHelpers.StreamDefToLongString(itemInfo.GetSelectedFormat(), audioSize);
			item.EstimatedSize = VssHelpers.GetStreamSizeStr(itemInfo.GetSelectedFormat(), audioSize);

			if (Log.IsDebugEnabled)
			{
				Log.Debug(PayloadLoader.DecryptText(14274));
			}
		}

		private string JoinPathParts(string first, string second, string third)
		{
			// first and second are joined directly; the looked-up texts go between second and
			// third and after third.
			return first + second + PayloadLoader.DecryptText(14352) + third + PayloadLoader.DecryptText(14358);
		}

		private string SerializeSettings(PropsProvider provider)
		{
			// Each storable key adds key, separator, value and terminator, in key order; with no
			// keys the result is empty.
			string result = "";
			IList<string> keys = provider.StorableKeys;
			for (int i = 0; i < keys.Count; i++)
			{
				string value = provider.getAsString(keys[i]);
				string entry = keys[i] + PayloadLoader.DecryptText(14364) + value + PayloadLoader.DecryptText(14370);
				result = result + entry;
			}
			return result;
		}

		private void ShowOptionsDialog(object sender, EventArgs e)
		{
			if (Log.IsDebugEnabled)
			{
				Log.Debug(PayloadLoader.DecryptText(14376));
			}

			// These values are read before the dialog so the OK branch can tell which ones the
			// user changed.
			bool autoPasteUrl = GetProvider().getBool(Defs.PN.AutoPasteUrl.ToString());
			int desiredVideoQuality = GetProvider().getInt(Defs.PN.DesiredVideoQuality.ToString());
			bool addToIeMenu = GetProvider().getBool(Preferences.AddToIECtxMenu.ToString());
			bool addToFirefoxMenu = GetProvider().getBool(Preferences.AddToFFCtxMenu.ToString());
			// Read from the registry with default 1, so a missing value means enabled; any
			// positive value counts as enabled.
			bool useCookies = Regedit.ReadInt(false, Programs.DVS_REG_ROOT + Programs.ID.FreeStudio.ToString(), Defs.CommonPN.UseCookies.ToString(), 1) > 0;
			GetProvider().set(Defs.CommonPN.UseCookies.ToString(), useCookies);
			new PropsBuffer(GetProvider());

			// With acceleration off the slot count is forced to 1 first; otherwise the stored
			// value, or ContentDownloadSlots if none, is capped at MaxSlots, e.g. 8 with MaxSlots
			// 4 becomes 4.
			if (!GetProvider().get<bool>(Preferences.EnableAcceleratedDownload.ToString(), false))
			{
				GetProvider().set(Preferences.SlotsForContentDownload.ToString(), 1);
			}
			int slots = GetProvider().get<int>(Preferences.SlotsForContentDownload.ToString(), ContentDownloadSlots);
			GetProvider().set(Preferences.SlotsForContentDownload.ToString(), Math.Min(slots, MaxSlots));
			int connections = GetProvider().getInt(Preferences.NumberOfConnections.ToString());
			GetProvider().set(Preferences.NumberOfConnections.ToString(), Math.Min(connections, MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION));
			GetProvider().set(Defs.PN.CheckUpdateResult.ToString(), updateChecker.Result);
			GetProvider().set(Defs.PN.LogLevel.ToString(), Regedit.ReadInt(false, Programs.DVS_REG_ROOT + Defs.PN.Logger.ToString(), Defs.PN.LogLevel.ToString(), 5));
			GetProvider().set(Defs.PN.AppTitleWithVersion.ToString(), getAppTitleWithVersion());

			// The form edits the same provider, so every read after this sees the user's choices.
			DialogResult result = GetOptionsForm().ShowModal(GetProvider());
			if (result == DialogResult.OK)
			{
				// When the check returns true and LimitDownloadTo3threads is set, the connection
				// count becomes NR_OF_CONNECTIONS_IF_AVG_RUNNING.
				if (Functions.checkForAVG() && GetProvider().getBool(Preferences.LimitDownloadTo3threads.ToString()))
				{
					GetProvider().set(Preferences.NumberOfConnections.ToString(), NR_OF_CONNECTIONS_IF_AVG_RUNNING);
				}

				int contentSlots = ContentDownloadSlots;
				int threadCount = GetProvider().get<int>(Preferences.NumberOfConnections.ToString(), ConnectionCount);
				// Only positive counts reach the download helper; 0 leaves its current thread
				// setting.
				if (threadCount > 0)
				{
					dlhpr.setProperty(dlhpr.s_pszConfig_downloadThreadCount, threadCount.ToString());
				}
				ulong maxSpeed = (ulong)GetProvider().get<int>(Preferences.DownloadMaxSpeed.ToString(), 0);
				dlhpr.setProperty(dlhpr.s_pszConfig_maxDownloadSpeed, maxSpeed.ToString());
				// The stored slot count becomes ContentDownloadSlots, or 1 when acceleration is
				// off, whatever the dialog held.
				if (!GetProvider().get<bool>(Preferences.EnableAcceleratedDownload.ToString(), false))
				{
					contentSlots = 1;
				}
				GetProvider().set(Preferences.SlotsForContentDownload.ToString(), contentSlots);

				// Called after the slot count is set, so the written values include it.
				WriteProviderValues();
				SetToolStripItemVisible(popularMenuItem, GetProvider().getBool(Preferences.ShowPopularMenu.ToString()));
				string outputFolder = GetProvider().getString(Defs.PN.OutputFolder.ToString());
				ProcessItems(null, outputFolder);

				// Auto-paste fires only when it was off before the dialog, is on now and the
				// clipboard has text; the first flag is true here, unlike a manual paste.
				if (!autoPasteUrl && GetProvider().getBool(Defs.PN.AutoPasteUrl.ToString()) && ClipboardHasText())
				{
					QueueUrlsForDownload((string)GetClipboardText(), true, false, true, false, false);
				}

				// A change of quality reselects the preset and gathers the download items again.
				if (desiredVideoQuality != GetProvider().getInt(Defs.PN.DesiredVideoQuality.ToString()))
				{
					SelectDesiredPreset();
					CollectDownloadItems();
				}

				bool addToMenu = GetProvider().getBool(Preferences.AddToIECtxMenu.ToString());
				// Each browser's menu entry changes only when its own setting changed.
				if (addToIeMenu != addToMenu)
				{
					BrowserHelper.AddOrRemoveToBrowserCtxMenu(BrowserType.IEBrowser, appAsmName, addToMenu);
				}
				addToMenu = GetProvider().getBool(Preferences.AddToFFCtxMenu.ToString());
				if (addToFirefoxMenu != addToMenu)
				{
					BrowserHelper.AddOrRemoveToBrowserCtxMenu(BrowserType.Firefox, appAsmName, addToMenu);
				}

				cookiesUpdated = true;
				minimizeToTrayOnClose = GetProvider().getBool(Preferences.MinimizeToSystemTray.ToString());
				CheckProxy(true);
				// A zero timeout means no waiting; if exit was requested, the remaining steps and
				// the closing debug log are skipped.
				if (WaitForHandle(appExitRequestedEvent, 0))
				{
					return;
				}

				UpdateProxySettings();
				ApplyNicoVideoCredentials();
				ApplyTagSettings();
				ScheduleHistoryCleanup();
				SetNotifyIconVisible(trayIcon, GetProvider().getBool(Preferences.MinimizeToSystemTray.ToString()));
				SetOptionsEnabled(true);
				GetMediaConverter().overrideExistingFiles = GetProvider().getBool(Preferences.OverrideExistingFiles.ToString());
				MediaConverter.convPriority = GetProvider().getInt(Preferences.ConversionPriority.ToString());
				// Stored as 1 or 0, not as a bool.
				MediaConverter.acceleratorActivated = GetProvider().getBool(Defs.PN.AccelerateEncoding.ToString()) ? 1 : 0;
			}

			if (Log.IsDebugEnabled)
			{
				Log.Debug(PayloadLoader.DecryptText(14420));
			}
		}

		/// <summary>
		/// Only the preset combo box follows this flag.
		/// </summary>
		private void SetOptionsEnabled(bool enabled = true)
		{
			SetControlEnabled(presetComboBox, enabled);
		}

		private void OnTwitterClicked(object sender, EventArgs e)
		{
			string url = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.TwitterRedirectUrlTemplate, true, 0);
			// Any nonzero result is treated as a failure and logged together with the URL.
			if (NetUtils.OpenUrlInBrowser(url) != 0)
			{
				Log.Error(PayloadLoader.DecryptText(14464) + url + PayloadLoader.DecryptText(14506));
			}
		}

		private void OnFacebookClicked(object sender, EventArgs e)
		{
			string url = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.FacebookRedirectUrlTemplate, true, 0);
			if (NetUtils.OpenUrlInBrowser(url) != 0)
			{
				Log.Error(PayloadLoader.DecryptText(14534) + url + PayloadLoader.DecryptText(14576));
			}
		}

		private void OnGooglePlusClicked(object sender, EventArgs e)
		{
			string url = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.GooglePlusRedirectUrlTemplate, true, 0);
			if (NetUtils.OpenUrlInBrowser(url) != 0)
			{
				Log.Error(PayloadLoader.DecryptText(14604) + url + PayloadLoader.DecryptText(14646));
			}
		}

		private void OnDonateClicked(object sender, EventArgs e)
		{
			string url = DvsUrls.DonateUrl;
			if (NetUtils.OpenUrlInBrowser(url) != 0)
			{
				Log.Error(PayloadLoader.DecryptText(14674) + url + PayloadLoader.DecryptText(14716));
			}
		}

		private void OnSupportClicked(object sender, EventArgs e)
		{
			// Uses the same flags as a clipboard paste, with fixed text in place of the clipboard
			// contents.
			QueueUrlsForDownload(DownloadItemHelper.DefaultTitle, false, false, true, false, false);
		}

		private void OnHomePageClicked(object sender, EventArgs e)
		{
			QueueUrlsForDownload(DownloadItemHelper.FallbackText, false, false, true, false, false);
		}
	}
}
