/*
 * Runs the background update check and the form's startup setup, and keeps preset choices in the
 * settings provider. CheckForUpdates reads a fetched update text and splits it into a stored
 * value, a minimum version and a latest version. It then compares those with the installed
 * registry version and the shared file's own version, shows notices on the UI thread through
 * Invoke, and may download a replacement and save it over the shared file. ApplyStartupSettings
 * applies command-line arguments, reloads saved items and then queues URLs. SelectPreset uses
 * GetPresetsInCategory to turn a flat preset index into a category index and a position inside
 * that category.
 */
using DVDVideoSoft.Presets;
using DVDVideoSoft.AppFxApi;
using System;
using System.Windows.Forms;

using System.Net;
using System.Collections.Generic;
using System.IO;
using DVDVideoSoft.AppFx;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using DVDVideoSoft.Utils;
using Localization;

namespace FreeAllDownload {
	public partial class Main : DvsMain {

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckForUpdates(object e)
		{
			UpdateContext context = new UpdateContext();
			context.mainForm = this;
			if (Log != null)
			{
				Log.Debug(PayloadLoader.DecryptText(18012));
			}
			// e must be a boxed bool; any other object makes this cast throw.
			context.silent = (bool)e;

			// A null or empty update text ends the check before anything is shown or downloaded.
			string updateDirectory = FetchUpdateDirectory();
			if (string.IsNullOrEmpty(updateDirectory))
			{
				return;
			}

			string versionData = updateDirectory;
			// Text after the first '#' is compared with a registry value, and text before it holds
			// the versions; "A#B" gives versionData "A" and newValue "B".
			int separator = updateDirectory.IndexOf('#');
			if (separator != -1)
			{
				versionData = updateDirectory.Substring(0, separator);
				string storedValue = null;
				// If the read fails, storedValue stays null, so any new value counts as changed
				// and is written.
				try
				{
					storedValue = Regedit.ReadString(false, PayloadLoader.DecryptText(18048), PayloadLoader.DecryptText(18110), null);
				}
				catch
				{
				}
				string newValue = updateDirectory.Substring(separator + 1);
				if (newValue != storedValue)
				{
					// Invoke blocks until Show2 returns on the UI thread, so the lock is held for
					// the whole write and notice.
					lock (pendingState2)
					{
						Regedit.WriteValue(false, PayloadLoader.DecryptText(18128), PayloadLoader.DecryptText(18190), newValue);
						Invoke(new MethodInvoker(context.Show2));
					}
				}
			}

			// With no separator, minimumVersionText stays null and latestVersionText takes the
			// whole string, because separator + 1 is 0.
			separator = versionData.IndexOf(PayloadLoader.DecryptText(18208));
			string minimumVersionText = null;
			string latestVersionText = null;
			if (separator != -1)
			{
				minimumVersionText = versionData.Substring(0, separator);
			}
			if (separator < versionData.Length)
			{
				latestVersionText = versionData.Substring(separator + 1);
			}

			string installedVersionText = Regedit.ReadString(true, Programs.DVS_REG_ROOT, Programs.RVN.Version.ToString(), "");
			// The registry version is checked against the minimum, and a null parse stops the
			// check.
			Version installedVersion = ParseVersion(installedVersionText);
			if (installedVersion == null)
			{
				return;
			}
			Version minimumVersion = ParseVersion(minimumVersionText);
			if (minimumVersion == null)
			{
				return;
			}
			// Version compares each part as a number, so 1.2 is below 1.10.
			bool belowMinimum = installedVersion.CompareTo(minimumVersion) < 0;
			if (Log != null)
			{
				Log.Debug(PayloadLoader.DecryptText(18214) + installedVersionText);
				Log.Debug(PayloadLoader.DecryptText(18256) + minimumVersionText);
			}

			string sharedDir = Regedit.ReadString(true, Programs.DVS_REG_ROOT, Programs.RVN.SharedDir.ToString(), "");
			string targetPath = sharedDir + PayloadLoader.DecryptText(18286);
			string fileVersion = null;
			try
			{
				// The latest-version comparison uses the shared file's FileVersion, not the
				// registry value read earlier.
				FileVersionInfo info = FileVersionInfo.GetVersionInfo(targetPath);
				fileVersion = info.FileVersion;
			}
			catch (Exception ex)
			{
				Log.Error(PayloadLoader.DecryptText(18316) + ex.ToString());
			}

			installedVersion = ParseVersion(fileVersion);
			if (installedVersion == null)
			{
				return;
			}
			Version latestVersion = ParseVersion(latestVersionText);
			if (latestVersion == null)
			{
				return;
			}
			bool outdated = installedVersion.CompareTo(latestVersion) < 0;
			if (Log != null)
			{
				Log.Debug(PayloadLoader.DecryptText(18386) + fileVersion);
				Log.Debug(PayloadLoader.DecryptText(18434) + latestVersionText);
			}

			// The below-minimum notice is shown before stopEvent is set, whether or not an update
			// follows.
			if (belowMinimum)
			{
				Invoke(new MethodInvoker(ShowNotice));
			}
			// Only runs that reach this point set stopEvent; the earlier returns leave it unset.
			stopEvent.Set();

			// A download happens only when a latest version is known and the shared file is older.
			if (string.IsNullOrEmpty(latestVersionText) || !outdated)
			{
				return;
			}

			ExitPrompt prompt = new ExitPrompt();
			prompt.notifier = context;
			string downloadPath = Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData), lastError);
			try
			{
				using (WebClient client = new WebClient())
				{
					// The proxy is set only when GetWebProxy returns one; otherwise the client
					// keeps its default.
					WebProxy proxy = GetWebProxy();
					if (proxy != null)
					{
						client.Proxy = proxy;
					}
					client.DownloadFile(DvsUrls.UpdateDirectoryUrl + PayloadLoader.DecryptText(18466), downloadPath);
				}
			}
			catch (Exception ex)
			{
				// A failed download is logged and ends the check, and no exit prompt is shown.
				Log.Error(PayloadLoader.DecryptText(18488) + ex.ToString());
				return;
			}

			// The SaveFile result goes into prompt so that ShowExitPrompt can read it; only a
			// nonzero result shows the prompt.
			prompt.retCode = SaveFile(downloadPath, targetPath, true);
			if (prompt.retCode != 0)
			{
				Invoke(new MethodInvoker(prompt.ShowExitPrompt));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SelectPreset(int index)
		{
			Preset preset = customPresetCollection.Presets[index];
			if (appExtender is DummyExtender)
			{
				// Combo entries sit one place after the preset index. With 3 items, index 1
				// selects 2, while index 2 falls back to 0.
				presetComboBox.SelectedIndex = presetComboBox.Items.Count > index + 1 ? index + 1 : 0;
				return;
			}
			int categoryIndex = customPresetCollection.Categories.IndexOf(preset.Category);
			if (categoryIndex >= 0)
			{
				GetProvider().set(Defs.PN.LastCategoryIndex.ToString(), categoryIndex);
			}
			// The stored LastPresetIndex is the preset's position inside its category, not its
			// index in the full list.
			int presetIndex = GetPresetsInCategory(categoryIndex).IndexOf(preset);
			if (presetIndex >= 0)
			{
				GetProvider().set(Defs.PN.LastPresetIndex.ToString(), presetIndex);
			}
			// The extender is notified after both indexes are saved.
			appExtender.DoAction(Defs.ACT.OnPresetChanged, this, customPresetCollection, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IList<Preset> GetPresetsInCategory(int categoryIndex)
		{
			if (Log.IsTraceEnabled)
			{
				Log.Trace(PayloadLoader.DecryptText(18552));
			}
			// A new list is built on each call, in collection order, matching categories by string
			// equality.
			IList<Preset> presets = new List<Preset>();
			string category = customPresetCollection.Categories[categoryIndex];
			foreach (Preset preset in customPresetCollection.Presets)
			{
				if (preset.Category == category)
				{
					presets.Add(preset);
				}
			}
			return presets;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyStartupSettings()
		{
			// Both buttons stay disabled while setup runs; the action button is enabled again near
			// the end.
			ActionButton.Enabled = false;
			browseButton.Enabled = false;
			SysUtils.DisableClickSounds();
			UpdateProxySettings();

			Thread adsThread = new Thread(new ThreadStart(AdsHelper.getAdsParams));
			// The ads thread is given the current UI culture so that it works in the same
			// language.
			adsThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			adsThread.Start();

			LoadPopularItems(downloadQueue);
			// When no saved popular-items file exists, a default list is built instead.
			if (!Core.DownloadItemHelper.FileExists(GetPopularFilePath(downloadQueue)))
			{
				downloadQueue.PopularItems = BuildPopularItems();
			}
			FillPopularMenu(downloadQueue.PopularItems);
			downloadView.Refresh();

			if (CommandLineHelper.ReadCmdArgs())
			{
				// Command-line preset numbers start at 1, so PresetDIndex 3 with 5 presets stores
				// 2; 0 or an out-of-range number falls through.
				if (CommandLineHelper.PresetDIndex > 0 && CommandLineHelper.PresetDIndex <= presetCollection.Presets.Count)
				{
					GetProvider().set(Defs.PN.DesiredVideoQuality.ToString(), CommandLineHelper.PresetDIndex - 1);
				}
				else if (!GetProvider().containsKey(Defs.PN.DesiredVideoQuality.ToString()))
				{
					// The default preset is written only when no quality has been saved yet.
					GetProvider().set(Defs.PN.DesiredVideoQuality.ToString(), presetCollection.DefaultPreset);
				}

				if (CommandLineHelper.PresetCIndex > 0 && CommandLineHelper.PresetCIndex <= customPresetCollection.Presets.Count)
				{
					SelectPreset(CommandLineHelper.PresetCIndex - 1);
				}
				else if (CommandLineHelper.PresetCIndex == 0 && appExtender is DummyExtender)
				{
					// When PresetCIndex is 0 and the extender is the dummy one, the combo selects
					// its first entry.
					presetComboBox.SelectedIndex = 0;
				}

				if (!string.IsNullOrEmpty(CommandLineHelper.OutputDir))
				{
					GetProvider().set(Defs.PN.OutputFolder.ToString(), CommandLineHelper.OutputDir);
					Log.Debug(PayloadLoader.DecryptText(18604) + CommandLineHelper.OutputDir);
				}
			}

			// The saved list is read before anything is queued: queuing saves the list, and a save
			// before this would overwrite the file with this run's items only.
			if (GetProvider().getBool(Preferences.SaveHistory.ToString()))
			{
				// Reload gets true only when the command line supplies neither URLs nor a URL
				// file.
				ReloadItems(string.IsNullOrEmpty(CommandLineHelper.Urls) && string.IsNullOrEmpty(CommandLineHelper.UrlsFilePath));
			}

			bool askToPastePlaylist = GetProvider().getBool(Preferences.AskToPastePlaylist.ToString());
			// The playlist question is switched off while command-line URLs are queued, and the
			// saved setting is put back afterwards.
			GetProvider().set(Preferences.AskToPastePlaylist.ToString(), false);
			if (!string.IsNullOrEmpty(CommandLineHelper.Urls))
			{
				QueueUrlsForDownload(CommandLineHelper.Urls, true, false, true, false, false);
			}
			if (!string.IsNullOrEmpty(CommandLineHelper.UrlsFilePath))
			{
				QueueUrlsFromFile(CommandLineHelper.UrlsFilePath, true, false);
			}
			GetProvider().set(Preferences.AskToPastePlaylist.ToString(), askToPastePlaylist);

			ActionButton.Enabled = true;
			ActionButton.Focus();
			UpdateStartupRegistry();
			UpdateEmptyState();

			if (GetProvider().getBool(Defs.PN.AutoPasteUrl.ToString()) && Clipboard.ContainsText())
			{
				// Clipboard text is queued only after setup and the startup-registry update have
				// run.
				QueueUrlsForDownload(Clipboard.GetText(), true, false, true, false, false);
			}

			if (GetProvider().getBool(Preferences.NotifyAboutRunningAvg.ToString()) && Functions.checkForAVG())
			{
				ToggleRunningAvgNotice();
				if (GetProvider().getBool(Preferences.LimitDownloadTo3threads.ToString()))
				{
					// When AVG is detected and the limit preference is on, the connection count is
					// overwritten with the fixed constant.
					GetProvider().set(Preferences.NumberOfConnections.ToString(), NR_OF_CONNECTIONS_IF_AVG_RUNNING);
				}
			}
		}
	}
}
