/*
 * Handles the main window's closing, culture switching, localized string lookup, startup checks
 * and preset loading for the download program by overriding hooks of its base form. Closing saves
 * the window height, asks whether to remove items, and then either hides the window to the tray or
 * clears per-item artwork, the proxy password and other state before shutdown. BeforeSetCulture
 * must run before SetCulture, which rebuilds menus, layout, DPI scaling and menu visibility for
 * the new culture. LoadPresets keeps a user copy of the presets in the roaming folder, seeded from
 * the application folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		protected override void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			FlushStatisticsSafely();

			// Taking and releasing the empty lock makes closing wait until any other thread
			// holding iTunesLock has finished.
			lock (iTunesLock)
			{
			}

			GetProvider().set(Defs.PN.FormSize.ToString(), PayloadLoader.DecryptText(4208) + Height.ToString());

			if (Log.IsDebugEnabled)
				Log.Debug(PayloadLoader.DecryptText(4216));

			// The tray setting is set as the cancel state before the confirmation prompt.
			e.Cancel = minimizeToTrayOnClose;

			// If the user declines to remove items, the close is cancelled whatever the tray
			// setting is.
			if (!ConfirmRemoveItems())
			{
				e.Cancel = true;
				return;
			}

			// With minimise to tray on, the close stays cancelled and the window is only hidden;
			// the program runs on, so nothing below runs.
			if (minimizeToTrayOnClose)
			{
				e.Cancel = true;
				Hide();
				return;
			}

			bannerTimer.Stop();
			Cursor = Cursors.WaitCursor;

			// The SaveCover preference is read again for each item, so with it off, artwork is
			// deleted for every item in the list.
			foreach (DliItem item in downloadView.Items)
			{
				/* don't save the cover */
				if (!GetProvider().getBool(Preferences.SaveCover.ToString()))
					DeleteItemArtworks(item);
			}

			// Unless the password is to be remembered, the stored proxy password is overwritten
			// with an empty string on every full close.
			if (!bRememberPasswd)
				GetProvider().set(Defs.PN.ProxyPassword.ToString(), "");

			base.OnFormClosing(sender, e);

			// Cleanup runs after the base handler.
			CleanupOnExit();
			Cursor = Cursors.Default;

			if (Log.IsDebugEnabled)
				Log.Debug(PayloadLoader.DecryptText(4260));
		}

		public override void BeforeSetCulture()
		{
			// Layout in SetCulture starts from normal state and the default height. isChangingCulture
			// stays true until SetCulture ends.
			WindowState = FormWindowState.Normal;
			Height = DefaultHeight;
			isChangingCulture = true;
		}

		public override void SetCulture(string culture)
		{
			if (Log.IsInfoEnabled)
				Log.Info("Setting culture: " + culture);

			Text = getAppTitleWithVersion();
			// An activated copy gets an extra suffix added to the versioned title.
			if (m_bActivated)
				Text = Text + PayloadLoader.DecryptText(4342);

			BuildPresetsMenu();
			CreateConfigureMenuItem();
			appExtender.DoAction(Defs.ACT.OnCultureChanged, this, null, null, null);
			RefreshLayout(GetUpdateInstaller().IsRunning);
			UpdateProgramUi();

			// Init may leave the adjuster uninitialized, so the second check keeps Adjust from
			// running on an adjuster that isn't ready.
			if (!dpiLayoutAdjuster.Initialized)
				dpiLayoutAdjuster.Init(this);
			if (dpiLayoutAdjuster.Initialized)
				dpiLayoutAdjuster.Adjust(themeLoader.IsBorderless, true);

			if (webBanner != null && webBanner.Visible)
			{
				// A visible banner sits directly above the title label, and the download list is
				// shortened by the banner's height to make room for it.
				webBanner.Location = new Point(0, titleLabel.Top - webBanner.Height);
				webBanner.LinkText = string.Format((string)GetBuyJustForTemplate(), SUBSCRIPTION_PRICE);
				downloadView.Height -= webBanner.Height;
			}

			UpdateEmptyState();
			actionButton.Visible = !browseButton.Visible && Visible;
			LayoutControls2();

			if (startupControl.Visible)
				startupControl.OnSetCulture();

			ApplyCultureToControls();

			// When tag editing is disabled, the maximize, download and convert menu items and
			// their separator are hidden.
			if (!FormattingFunctions.IsTrueValue(propman[App_TagsEditingEnabled_EN]))
			{
				maximizeMenuItem.Visible = false;
				downloadMenuItem.Visible = false;
				convertMenuItem.Visible = false;
				toolsSeparator.Visible = false;
			}

			ApplySubItemFormats();
			downloadView.OnCultureChanged(Thread.CurrentThread.CurrentUICulture.Name);
			isChangingCulture = false;

			// The classic program ID shows only the select-all and invert items in the context
			// menu and hides the rest. Every other ID does the reverse.
			bool isClassic = Programs.GetProgramID(Id) == Programs.ID.FreeYouTubeToMP3ConverterClassic;

			contextSelectAllItem.Visible = isClassic;
			contextInvertItem.Visible = isClassic;
			contextOpenItem.Visible = !isClassic;
			contextDeleteItem.Visible = !isClassic;
			trayQueueItem.Visible = !isClassic;
			contextRetryItem.Visible = !isClassic;
			contextPropertiesItem.Visible = !isClassic;
			contextPauseItem.Visible = !isClassic;
			contextFilterItem.Visible = !isClassic;
			contextExportItem.Visible = !isClassic;
			contextCopyItem.Visible = !isClassic;
			contextSeparator.Visible = !isClassic;

			// Only the classic ID and the DVD converter ID get the extra DPI adjustment, which is
			// keyed by program ID.
			if (isClassic || Programs.GetProgramID(Id) == Programs.ID.FreeYouTubeToDVDConverter)
			{
				if (!dpiLayoutAdjuster.Initialized)
					dpiLayoutAdjuster.Init(this);
				if (dpiLayoutAdjuster.Initialized)
					dpiLayoutAdjuster.AdjustOnDpiChange(Id);
			}

			if (Log.IsInfoEnabled)
				Log.Info(PayloadLoader.DecryptText(4366));
		}

		private void ApplySubItemFormats()
		{
			Log.Debug("Localizing playlist vendor");

			// Only multi-item entries that are not in full-download mode and have at least one
			// sub-item are looked at.
			foreach (DliItem item in downloadView.Items)
			{
				if (!item.IsMultiItem)
					continue;

				DliItemInfo info = item.UserData as DliItemInfo;
				if (info == null || info.FullDownloadMode || info.SubItems == null || info.SubItems.Count <= 0)
					continue;

				Preset preset = presetCollection.Presets[info.DefaultFormatForPlaylist];
				ResourceManager resourceManager = new ResourceManager("DVDVideoSoft.Resources.CommonData", typeof(DVDVideoSoft.Resources.CommonData).Assembly);
				string formatName = (string)resourceManager.GetObject(preset.Name);
				// Sub-items are set to the best-quality label only when the playlist's default
				// preset localizes to that same label.
				if (formatName != null && formatName == (string)GetBestQualityLabel())
				{
					foreach (DliItem subItem in info.SubItems)
						subItem.SelectedFormat = (string)GetBestQualityLabel();
				}
			}
		}

		protected override string GetLocalizedString(string id)
		{
			// If resource loading throws, the method returns an empty string. If both lookups find
			// nothing, it returns whatever the second lookup gave, which may be null.
			string str = "";
			try
			{
				ResourceManager resourceManager = new ResourceManager("DVDVideoSoft.Resources.CommonData", typeof(DVDVideoSoft.Resources.CommonData).Assembly);
				str = (string)resourceManager.GetObject(id);
				if (string.IsNullOrEmpty(str))
				{
					// A missing or empty entry in the common resources falls back to the second
					// resource set.
					resourceManager = new ResourceManager("DVDVideoSoft.YouTubeResources.Strings", typeof(DVDVideoSoft.YouTubeResources.Strings).Assembly);
					str = (string)resourceManager.GetObject(id);
				}
			}
			catch { }
			return str;
		}

		protected override bool CheckForPrerequisites()
		{
			Helper.isEngineFullFeatured();
			// Returns true whatever the engine check finds.
			return true;
		}

		protected override void doStartupCheck()
		{
			CheckProxy(true);
			UpdateProxySettings();

			ApplyNicoVideoCredentials();

			doStartupCheckForUpdates(true);
		}

		protected override bool LoadPresets()
		{
			if (Log.IsDebugEnabled)
				Log.Debug(PayloadLoader.DecryptText(4672));

			base.LoadPresets();

			bool loadResult = false;
			customPresetCollection = new PresetCollection();
			presetCollection = new PresetCollection();

			string customPresetsFileName = GetProfileXmlFileName();
			// The user's copy lives in the roaming folder, and the default copy lives in the
			// application folder under the same file name.
			string customPresetsFileFullName = appRoamingPath + PayloadLoader.DecryptText(4706) + customPresetsFileName;
			string defaultPresetsFileFullName = propman[Defs.PN.AppPath.ToString()] + customPresetsFileName;

			if (!File.Exists(customPresetsFileFullName))
			{
				try
				{
					// A missing user copy is seeded from the default file. If the copy fails, an
					// error is logged and loading is still attempted.
					File.Copy(defaultPresetsFileFullName, customPresetsFileFullName);
				}
				catch
				{
					if (Log.IsErrorEnabled)
						Log.Error(PayloadLoader.DecryptText(4712) + defaultPresetsFileFullName + PayloadLoader.DecryptText(4756) + customPresetsFileFullName + PayloadLoader.DecryptText(4764));

					loadResult = false;
				}
			}

			try
			{
				customPresetCollection.Load(customPresetsFileFullName);
				loadResult = true;
			}
			catch
			{
				// presetReloadAttempted acts as a one-shot guard. The first load failure moves the
				// unreadable file to an indexed backup name and reruns LoadPresets, which copies
				// the defaults again. Later failures do not retry.
				if (!presetReloadAttempted)
				{
					presetReloadAttempted = true;
					string backupFileName = Path.GetDirectoryName(customPresetsFileFullName) + PayloadLoader.DecryptText(4770) + Path.GetFileNameWithoutExtension(customPresetsFileFullName) + PayloadLoader.DecryptText(4776) + Path.GetExtension(customPresetsFileFullName);
					backupFileName = FileUtils.AppendIndexToFileName(backupFileName);
					try
					{
						File.Move(customPresetsFileFullName, backupFileName);
					}
					catch
					{
					}
					// The recursive call runs the base load again, builds new collections, and
					// copies the defaults again because the bad file has been moved away.
					return LoadPresets();
				}
				loadResult = false;
			}

			// A second preset file is loaded from the application folder. Its name is the profile
			// file's base name plus a decrypted suffix.
			string presetsFileName = propman[Defs.PN.AppPath.ToString()] + Path.GetFileNameWithoutExtension(GetProfileXmlFileName()) + PayloadLoader.DecryptText(4808);

			try
			{
				presetCollection.Load(presetsFileName);
			}
			catch
			{
				if (Log.IsErrorEnabled)
					Log.Error(PayloadLoader.DecryptText(4822) + presetsFileName);
				loadResult = false;
			}

			if (Log.IsDebugEnabled)
				Log.Debug(PayloadLoader.DecryptText(4856));

			// The result is true only when the user copy loaded, directly or on the single retry,
			// and the application-folder presets also loaded.
			return loadResult;
		}
	}
}
