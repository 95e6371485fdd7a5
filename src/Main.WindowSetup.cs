/*
 * Sets up and restores the main download window. Initialization sizes the window against the
 * primary screen, creates a hidden startup panel inside the download view, adds the window to the
 * clipboard viewer chain, assigns button and menu images, and adds installed companion programs to
 * a menu. The menu and layout helpers run in a fixed order at the end of InitializeMainWindow.
 * Closing the startup panel hides it, shows the banner and lays the controls out again.
 * LoadDetectModeList refills the preset combo box with three detection choices and keeps the
 * selection in range.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Resources;
using DVDVideoSoft;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// Refreshes MaximizedModeMaxWidth, then moves the form through Minimized and back to its
		/// earlier state, so that state is applied again with the new width limit already set.
		/// </summary>
		private void RestoreWindowState(bool activate)
		{
			MaximizedModeMaxWidth = (int)dpiLayoutAdjuster.Get(1);
			System.Windows.Forms.FormWindowState state = GetWindowState(this);
			// The current state is read before minimizing; reading it afterwards would return
			// Minimized and the window would not come back.
			SetWindowState(this, System.Windows.Forms.FormWindowState.Minimized);
			SetWindowState(this, state);
		}

		private void InitializeMainWindow()
		{
			if (DVDVideoSoft.AppFx.DvsMain.Log.IsDebugEnabled)
			{
				DVDVideoSoft.AppFx.DvsMain.Log.Debug(Localization.PayloadLoader.DecryptText(1984));
			}
			MaximizedModeMaxWidth = (int)dpiLayoutAdjuster.Get(1);
			System.Drawing.Rectangle screenBounds = GetScreenBounds(GetPrimaryScreen());
			// Centres the window horizontally with integer division. For example, a
			// 1920-pixel-wide screen and an 800-pixel-wide form give 960 - 400 = 560.
			MaximizedModeLeft = screenBounds.Width / 2 - GetControlWidth2(this) / 2;
			// Records the form's height at initialization as DefaultHeight.
			DefaultHeight = GetControlHeight2(this);
			// The startup control uses OnlyPremium mode and lives inside downloadView. It starts
			// hidden, and its onClose event leads to OnStartupControlClosed.
			startupControl = new DVDVideoSoft.Controls.StartupControl(DVDVideoSoft.Controls.StartupControl.ViewMode.OnlyPremium);
			SetControlParent(startupControl, downloadView);
			startupControl.onClose += new DVDVideoSoft.AppFxApi.VoidDelegate(OnStartupControlClosed);
			OptionsForm.SetControlVisible(startupControl, false);
			LayoutControls();
			DpiLayoutAdjuster.SetControlText(this, propman[DVDVideoSoft.AppFx.DvsMain.App_Title_PN]);
			// Takes the three labels out of the tab order, so keyboard focus skips them.
			OptionsForm.SetLabelTabStop(downloadsLinkLabel, false);
			OptionsForm.SetLabelTabStop(homeLinkLabel, false);
			OptionsForm.SetLabelTabStop(sizeLabel, false);
			// The download view's logger is named after the Dl2View type's member name.
			downloadView.SetLogger(DVDVideoSoft.AppFx.Logger.GetLogger((string)GetMemberName(StartupLauncher.ApplicationStarter.GetTypeFromHandle(typeof(DVDVideoSoft.Controls.Dl2View).TypeHandle))));
			// SetClipboardViewer adds this window's handle to the clipboard viewer chain. The
			// handle it returns, the next viewer in the chain, is kept in nextClipboardViewer.
			nextClipboardViewer = ConvertIntToIntPtr(DVDVideoSoft.Utils.WinApi.SetClipboardViewer(ConvertIntPtrToInt(GetControlHandle(this))));
			removeButton.ImageNorm = Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2010));
			startButton.ImageNorm = Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2030));
			addButton.ImageNorm = Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2046));
			actionButton2.ImageNorm = Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2064));
			OptionsForm.SetPictureBoxImage(installPictureBox, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2086)));
			// For these three legacy program IDs, popularMenuItem is removed from the main menu
			// strip.
			if (legacyDvsProgId == DVDVideoSoft.Utils.Programs.ID.FreeDailymotionDownload
				|| legacyDvsProgId == DVDVideoSoft.Utils.Programs.ID.FreeNicoVideoDownload
				|| legacyDvsProgId == DVDVideoSoft.Utils.Programs.ID.FreeInstagramDownload)
			{
				RemoveToolStripItem(OptionsForm.GetToolStripItems(mainMenuStrip), popularMenuItem);
			}
			// The order is: update menu items, add program entries, set menu images, lay out the
			// controls, then enable the options.
			UpdateMenuItems();
			BuildProgramMenu();
			ApplyMenuItemImages();
			LayoutControls2();
			SetOptionsEnabled(true);
			if (DVDVideoSoft.AppFx.DvsMain.Log.IsDebugEnabled)
			{
				DVDVideoSoft.AppFx.DvsMain.Log.Debug(Localization.PayloadLoader.DecryptText(2100));
			}
		}

		/// <summary>
		/// Runs when the startup control raises onClose. The banner takes the startup control's
		/// place, and the program UI is refreshed before the layout.
		/// </summary>
		private void OnStartupControlClosed()
		{
			OptionsForm.SetControlVisible(startupControl, false);
			OptionsForm.SetControlVisible(bannerPanel, true);
			UpdateProgramUi();
			LayoutControls();
		}

		/// <summary>
		/// Gives each view, tray and context menu item an image, loaded by resource name through
		/// GetResourceImage.
		/// </summary>
		private void ApplyMenuItemImages()
		{
			SetToolStripItemImage(viewStatsItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2126)));
			SetToolStripItemImage(viewHistoryItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2150)));
			SetToolStripItemImage(viewFilterItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2180)));
			SetToolStripItemImage(viewQueueItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2212)));
			SetToolStripItemImage(viewPresetItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2244)));
			SetToolStripItemImage(viewTagsItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2272)));
			SetToolStripItemImage(trayAboutItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2304)));
			SetToolStripItemImage(trayUpdateItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2342)));
			SetToolStripItemImage(trayShowItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2382)));
			SetToolStripItemImage(trayClearItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2406)));
			SetToolStripItemImage(contextSortItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2450)));
			SetToolStripItemImage(contextRenameItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2476)));
			SetToolStripItemImage(contextCopyItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2504)));
			SetToolStripItemImage(contextResumeItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2546)));
			SetToolStripItemImage(contextSelectAllItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2586)));
			SetToolStripItemImage(contextInvertItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2630)));
			SetToolStripItemImage(contextReportItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2672)));
			SetToolStripItemImage(contextShareItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2706)));
			SetToolStripItemImage(contextTagItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2730)));
			SetToolStripItemImage(contextMoveItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2772)));
			SetToolStripItemImage(contextFilterItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2812)));
			SetToolStripItemImage(contextDeleteItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2848)));
			SetToolStripItemImage(trayQueueItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2872)));
			SetToolStripItemImage(contextRetryItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2898)));
			SetToolStripItemImage(contextPropertiesItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2934)));
			SetToolStripItemImage(contextPauseItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(2974)));
			SetToolStripItemImage(contextExportItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(3010)));
			SetToolStripItemImage(contextOpenItem, Core.DownloadItemHelper.GetResourceImage(Localization.PayloadLoader.DecryptText(3050)));
		}

		private void BuildProgramMenu()
		{
			// The property key is a prefix joined with the MoreYTPrograms preference value. If
			// propman has no such key, the menu is left unchanged.
			string key = (string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(3100), Main.Preferences.MoreYTPrograms.ToString());
			if (!propman.ContainsKey(key))
			{
				return;
			}
			string value = propman[key];
			// The property value is split on the decoded separator characters, and empty entries
			// are dropped.
			System.Collections.Generic.IList<string> programs = (System.Collections.Generic.IList<string>)Core.DownloadItemHelper.SplitString(value, Core.DownloadItemHelper.GetCharArray(Localization.PayloadLoader.DecryptText(3110)), System.StringSplitOptions.RemoveEmptyEntries);
			System.Collections.Generic.IEnumerator<string> enumerator = programs.GetEnumerator();
			try
			{
				while (MoveEnumeratorNext(enumerator))
				{
					string program = enumerator.Current;
					// Programs with an unknown ID, or whose application file is missing, are
					// skipped and get no menu entry.
					if (DVDVideoSoft.Utils.Programs.GetProgramID(program) == DVDVideoSoft.Utils.Programs.ID.Unknown)
					{
						continue;
					}
					if (!Core.DownloadItemHelper.FileExists(DVDVideoSoft.Utils.Programs.GetAppPath(program)))
					{
						continue;
					}
					// A separator goes before the entries only when the current program is at
					// position 0 of the full list. If the first entry was skipped, no separator is
					// added. For example, with "A,B" and A not installed, B is at index 1, so no
					// separator. IndexOf finds the first match, so a repeated first entry adds a
					// separator each time.
					if (programs.IndexOf(program) == 0)
					{
						AddToolStripItem(GetDropDownItems(closeMenuItem), new System.Windows.Forms.ToolStripSeparator());
					}
					System.Windows.Forms.ToolStripMenuItem menuItem = new System.Windows.Forms.ToolStripMenuItem(DVDVideoSoft.Utils.Programs.GetHumanName(program));
					// The tag holds the application path that OnProgramMenuItemClick later
					// launches.
					SetToolStripItemTag(menuItem, DVDVideoSoft.Utils.Programs.GetAppPath(program));
					OptionsForm.AddToolStripItemClickHandler(menuItem, new System.EventHandler(OnProgramMenuItemClick));
					AddToolStripItem(GetDropDownItems(closeMenuItem), menuItem);
				}
			}
			finally
			{
				// The enumerator is disposed even if adding a menu item throws.
				if (enumerator != null)
				{
					OptionsForm.DisposeObject(enumerator);
				}
			}
		}

		/// <summary>
		/// Launches the program whose path is stored in the clicked item's tag. Senders that are
		/// not ToolStripMenuItem are ignored.
		/// </summary>
		private void OnProgramMenuItemClick(object sender, System.EventArgs args)
		{
			System.Windows.Forms.ToolStripMenuItem menuItem = sender as System.Windows.Forms.ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}
			// The file check is repeated at click time, because the program may have been removed
			// after the menu was built. A missing file makes the click do nothing.
			if (!Core.DownloadItemHelper.FileExists(PlaylistForm.GetToolStripItemTag(menuItem) as string))
			{
				return;
			}
			OptionsForm.StartProcessByPath(PlaylistForm.GetToolStripItemTag(menuItem) as string);
		}

		private void LoadDetectModeList()
		{
			// The selection is read before the items are cleared, so a choice made earlier
			// survives the refill.
			int index = OptionsForm.GetSelectedIndex(presetComboBox);
			ClearComboBoxItems(GetComboBoxItems(presetComboBox));
			// Each of the three entries has a null preset and differs only in its text: detect
			// all, only pictures, or only videos.
			AddComboBoxItem(GetComboBoxItems(presetComboBox), new DVDVideoSoft.Utils.ComboBoxItem<DVDVideoSoft.Presets.Preset>((DVDVideoSoft.Presets.Preset)null, (string)GetDetectAllText()));
			AddComboBoxItem(GetComboBoxItems(presetComboBox), new DVDVideoSoft.Utils.ComboBoxItem<DVDVideoSoft.Presets.Preset>((DVDVideoSoft.Presets.Preset)null, (string)GetDetectOnlyPicturesText()));
			AddComboBoxItem(GetComboBoxItems(presetComboBox), new DVDVideoSoft.Utils.ComboBoxItem<DVDVideoSoft.Presets.Preset>((DVDVideoSoft.Presets.Preset)null, (string)GetDetectOnlyVideosText()));
			if (index == -1)
			{
				// With no earlier selection, the stored LastPresetIndex is used. The fallback
				// passed in is the combo's selection read after the refill.
				index = GetProvider().@get<int>(DVDVideoSoft.AppFxApi.Defs.PN.LastPresetIndex.ToString(), OptionsForm.GetSelectedIndex(presetComboBox));
			}
			if (GetComboBoxItemCount(GetComboBoxItems(presetComboBox)) > 0)
			{
				// An index that is unset or past the last item falls back to the first item. For
				// example, a stored 5 with three items (last index 2) becomes 0.
				if (index == -1 || index > GetComboBoxItemCount(GetComboBoxItems(presetComboBox)) - 1)
				{
					index = 0;
				}
			}
			else
			{
				// With no items at all, the selection is cleared to -1.
				index = -1;
			}
			OptionsForm.SetSelectedIndex(presetComboBox, index);
		}
	}
}
