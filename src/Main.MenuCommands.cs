using System;
using System.Collections;
using System.Windows.Forms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.Controls;
using Localization;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
		//***********************************************************************
        /// <summary>
        /// Removes the items of the download queue from the download list
        /// </summary>
		//***********************************************************************
    	private void RemoveQueueItemsFromList()
		{
			foreach (DliItem dli in downloadQueue.QueuedItems) {
				// Items are taken out of the view one by one; the queue itself is then passed to
				// SetStoreSelectedItem.
				downloadView.Items.Remove(dli, false);
			}
			
			SetStoreSelectedItem(downloadQueue, null);
		}
    	
		//***********************************************************************
        /// <summary>
        /// Returns the index of the preset in the preset combo box
        /// </summary>
        /// <param name="obj">Preset</param>
        /// <returns>Index of the preset, or -1 if it is not found</returns>
        //***********************************************************************
        public Int32 IndexOfPreset(object obj) {
            // The result is a 0-based position counted over all combo box items.
            Int32 rval = 0;
            IEnumerator e = presetComboBox.Items.GetEnumerator();
            try {
                while (e.MoveNext()) {
                    object oTemp = e.Current;
                    // Every item in the box must be a ComboBoxItem<Preset>; for any other item the
                    // "as" cast gives null and reading Value throws.
                    if (obj as Preset == (oTemp as ComboBoxItem<Preset>).Value) {
                        return rval;
                    }
                    rval++;
                }
            } finally {
                // The enumerator is disposed by hand, as a foreach loop would do.
                IDisposable e2 = e as IDisposable;
                if (e2 != null)
                    e2.Dispose();
            }
            return -1;
        }

        //***********************************************************************
        /// <summary>
        /// Selects the preset in the preset combo box
        /// </summary>
        /// <param name="e">Preset</param>
        //***********************************************************************
		private void GenerateCatValues(Preset e)
		{
			int j;
			j = IndexOfPreset(e);
			if (j == -1) {
				// Presets that customPresetCollection.Presets does not hold are ignored and leave the combo
				// box unchanged.
				if (customPresetCollection.Presets.IndexOf(e) == -1) {
					return;
				}
				// The preset is known but not listed, so its category is selected first and the
				// lookup is repeated. If it still returns -1, setting SelectedIndex to -1 clears
				// the selection.
				presetComboBox.SelectedIndex = presetComboBox.Items.IndexOf(e.Category);
				j = IndexOfPreset(e);
			}
			presetComboBox.SelectedIndex = j;
			presetComboBox.Refresh();
		}
		
		//***********************************************************************
        /// <summary>
        /// Increases position in the download queue
        /// </summary>
		//***********************************************************************
		void MoveItemsUp(object sender, EventArgs e)
		{
			lock (pendingState2) {
				if (downloadView.SelectedItems.Count != 0) {
					int itemposn = downloadView.Items.IndexOf(downloadView.SelectedItems[0]);
					// Only the first selected item is checked. If it is already at index 0,
					// nothing moves at all, so the selected block never changes shape.
					if (itemposn < 1) {
						downloadView.Focus();
						return;
					}
				}
				
				// Moves run top-down so the upper selected item leaves its slot before the one
				// below it moves into it. Otherwise two adjacent selected items could trade places
				// instead of both rising.
				for(int i = 0; i < downloadView.SelectedItems.Count; i++) {
					downloadView.Items.Move(downloadView.SelectedItems[i], -1);
				}
			}
			
			// The refresh happens outside the lock, so redrawing does not hold pendingState2.
			downloadView.Refresh(true);
		}

		//***********************************************************************
        /// <summary>
        /// Decreases position in the download queue
        /// </summary>
		//***********************************************************************
		void MoveItemsDown(object sender, EventArgs e)
		{
			lock (pendingState2) {
				if (downloadView.SelectedItems.Count != 0) {
					int itemposn = downloadView.Items.IndexOf(downloadView.SelectedItems[downloadView.SelectedItems.Count-1]);
					// Example: with 5 items the last index is 4, which is greater than 5 - 2 = 3.
					// The last item cannot go lower, so nothing moves.
					if (itemposn > downloadView.Items.Count - 2) {
						downloadView.Focus();
						return;
					}
				}
				
				// Moves run bottom-up for the same reason as moving up: the lowest selected item
				// moves first so adjacent selected items keep their order.
				for(int i = (downloadView.SelectedItems.Count - 1); (i >= 0); i--) {
					downloadView.Items.Move(downloadView.SelectedItems[i], 1);
				}
			}
			
			downloadView.Refresh(true);
		}
    	
		//***********************************************************************
        /// <summary>
        /// Re-detects selected downloads
        /// </summary>
		//***********************************************************************
		private void RedetectSelectedItems(object sender, EventArgs e)
		{
			foreach (DliItem dli in downloadView.SelectedItems) {
				// No reason to re-retect a song that is in progress or has been converted
				if (dli.State != DliItem.ItemState.Ready) {
					continue;
				}
				

				// Multi-items are never sent for re-detection.
				if (dli.IsMultiItem) {
					continue;
				}
			 
				GetDownloadHelper2().AddTask(dli, VideoDownloadHelper.Mode.ReDetect, -1);
				
			}
		}
		
		//***********************************************************************
        /// <summary>
        /// Changes setting for "Automatically download similar files within the same playlist"
        /// </summary>
		//***********************************************************************
		void SaveAutoDownloadSetting(object sender, EventArgs e)
		{
			GetProvider().set(Main.Preferences.AutoDownload.ToString(), autoDownloadMenuItem.Checked);
		}
		
		//***********************************************************************
        /// <summary>
        /// Changes setting for "Skip downloading video files I already have in the list"
        /// </summary>
		//***********************************************************************
		void SaveSkipDownloadingSetting(object sender, EventArgs e)
		{
			GetProvider().set(Main.Preferences.SkipDownloading.ToString(), progressOpenFolderItem.Checked);
		}
		
		//***********************************************************************
        /// <summary>
        /// Changes "Shutdown system when all downloads have been completed" setting
        /// </summary>
		//***********************************************************************
		void SaveShutDownSetting(object sender, EventArgs e)
		{
			GetProvider().set(DVDVideoSoft.AppFxApi.Defs.PN.ShutDown.ToString(), presetMenuItem.Checked);
		}
		
		//***********************************************************************
        /// <summary>
        /// Выбор папки для загрузки
        /// </summary>
		//***********************************************************************
		void ChooseOutputFolder(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			string text;

			fbd.SelectedPath = getOutputFolder();

			if(fbd.ShowDialog() != DialogResult.OK) {
				return;
			}

			// The saved output folder is passed in alongside the chosen path; the result must
			// equal the chosen path for it to be accepted.
			text = FileUtils.VerifyOutputFolder(fbd.SelectedPath,
				GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString()));

			// Trailing backslashes and letter case are ignored, so "C:\Music\" matches "c:\music".
			// Any other difference means the chosen folder was rejected and nothing is saved.
			if(!text.Trim(new char[] { '\\' }).Equals(fbd.SelectedPath.Trim(new char[] { '\\' }), StringComparison.OrdinalIgnoreCase))
			{
				// Error: A valid output folder could not be found!
				ShowMessage(GetDirectoryNotWritableMessage(), GetInformationText());
				return;
			}

			// The setting is saved before ProcessItems runs, so that step sees the new folder in
			// the settings.
			GetProvider().set(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString(), text);
			ProcessItems(null, text);
		}

		//***********************************************************************
		/// <summary>
		/// Попытка загрузить новое обновление
		/// </summary>
		//***********************************************************************
        void CheckForUpdates(object sender, EventArgs e)
        {
            updateChecker.checkForUpdate(true, true);
        }

		//***********************************************************************
        /// <summary>
        /// Opens the guide page of the program in the browser
        /// </summary>
		//***********************************************************************
        private void OpenGuidePage()
        {
            string url = DvsUrls.CompanyWwwRootUrlLangTemplate;
            // The http prefix is removed so only the host and path go through culture formatting.
            // It is added back at the front afterwards.
            if (url.StartsWith(DvsUrls.kHttpPrefix)) {
                url = url.Remove(0, DvsUrls.kHttpPrefix.Length);
            }

            string[] parts = new string[5];
            parts[0] = url;
            parts[1] = PayloadLoader.DecryptText(21844);
            parts[2] = DvsUrls.GuidesUrlPart;
            // Spaces in the program name become hyphens so the name can be used as a URL path
            // segment.
            parts[3] = Programs.GetHumanName(Id).Replace(' ', '-');
            parts[4] = PayloadLoader.DecryptText(21850);
            url = string.Concat(parts);

            url = DvsUrls.kHttpPrefix + LocaleUtils.FormatDvsStringWithCultureID(url, false, 0, false)
                .Replace(PayloadLoader.DecryptText(21862), PayloadLoader.DecryptText(21870));

            // A nonzero result means the browser could not be opened; the failure is only logged.
            if (NetUtils.OpenUrlInBrowser(url) != 0) {
                Log.Error(PayloadLoader.DecryptText(21876) + url + PayloadLoader.DecryptText(21918));
            }
        }

        void OpenGuideClick(object sender, EventArgs e)
        {
            OpenGuidePage();
        }

		//***********************************************************************
        /// <summary>
        /// Loads the checked state of the option menu items from the settings
        /// </summary>
		//***********************************************************************
        void LoadOptionsMenuStates(object sender, EventArgs e)
        {
            autoDownloadMenuItem.Checked = GetProvider().getBool(Main.Preferences.AutoDownload.ToString());
            presetMenuItem.Checked = GetProvider().getBool(DVDVideoSoft.AppFxApi.Defs.PN.ShutDown.ToString());
            downloadSubtitlesItem.Checked = GetProvider().getBool(Main.Preferences.DownloadSubtitles.ToString());
            fullDetectionItem.Checked = GetProvider().getBool(Main.Preferences.FullDetection.ToString());
            progressOpenFolderItem.Checked = GetProvider().getBool(Main.Preferences.SkipDownloading.ToString());
        }

		//***********************************************************************
        /// <summary>
        /// Opens the store page in the browser
        /// </summary>
		//***********************************************************************
        void OpenStorePage(object sender, EventArgs e)
        {
            if (NetUtils.OpenStoreUrl() != 0) {
                Log.Error(PayloadLoader.DecryptText(21946));
            }
        }
		
		//***********************************************************************
        /// <summary>
        /// Queues the support page address for download
        /// </summary>
		//***********************************************************************
		void OpenSupportPage2(object sender, EventArgs e)
		{
			QueueUrlsForDownload(PayloadLoader.DecryptText(22018), false, false, false, false, false);
		}
		
		//***********************************************************************
        /// <summary>
        /// Stops updating and exits the application
        /// </summary>
		//***********************************************************************
		void OnExitClick(object sender, EventArgs e)
		{
			// The flag is cleared before ExitApplication runs, so the exit happens with updating
			// already marked as stopped.
			minimizeToTrayOnClose = false;
			ExitApplication();
		}
		
		//***********************************************************************
        /// <summary>
        /// Opens windows explorer with output folder
        /// </summary>
		//***********************************************************************
		void OpenOutputFolder(object sender, EventArgs e)
		{
			FileUtils.OpenDirectory(getOutputFolder());
		}
		
        void UpdateMenuItemStates(object sender, EventArgs e)
        {
            // The settings item is usable only while not activated; once activated it stays
            // checked and disabled.
            settingsMenuItem.Enabled = !m_bActivated;
            settingsMenuItem.Checked = m_bActivated;
            premiumMenuItem.Visible = !m_bActivated;
        	clearListMenuItem.Enabled = downloadView.Items.Count > 0;
		}

        private void PauseSelectedItems(object sender, EventArgs e)
        {
            foreach (DliItem item in downloadView.SelectedItems)
            {
                PauseDownloadingItems(item);
            }
        }

        private void ResumeSelectedItems(object sender, EventArgs e)
        {
            foreach (DliItem item in downloadView.SelectedItems)
            {
                ResumePausedItems(item);
            }
        }

    }
}
