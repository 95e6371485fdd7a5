/*
 * Handles the update and install flow of the main window, plus a few menu, timer and link
 * handlers. CheckForUpdates moves itself onto the UI thread and shows an update choice dialog.
 * Depending on the answer, it saves the installer path in the registry, opens the company site, or
 * launches the downloaded installer and exits the application. If the installer fails to start on
 * every attempt, it offers to open the program's web page instead. The link and idle handlers
 * start the update installer download, which supplies the installer path used here.
 */
namespace FreeAllDownload
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using DVDVideoSoft.Utils;
	using DVDVideoSoft.AppFx;
	using DVDVideoSoft.VideoUtils;
	using DVDVideoSoft.AppFxApi;
	using System.Diagnostics;
	
	public partial class Main : DvsMain
	{
        #region Main

        #region [private] {methods}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckForUpdates()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(Localization.PayloadLoader.DecryptText(30746));
            if (key != null)
            {
                key.GetValue(Localization.PayloadLoader.DecryptText(30842));
                key.Close();
            }

            // Everything below touches controls and shows dialogs, so on a worker thread the
            // method calls itself again through Invoke and the worker call ends here.
            if (InvokeRequired)
            {
                VoidDelegate d = new VoidDelegate(CheckForUpdates);
                Invoke(d);
                return;
            }

            // Hides the content, version label and progress bar before the choice dialog is shown
            // over the window.
            contentPanel.Visible = false;
            versionLabel.Visible = false;
            progressBar.Visible = false;

            int attempt = 0;
            string installerPath = GetUpdateInstaller().OutputFilename;
            string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            string title = getAppTitleWithShortVersion();
            // The dialog returns an integer code: 1 or 6 saves the installer path for later, 3
            // opens the site, 2 installs now, and any other value leaves without action.
            int dvsUpdateChoise = dlforms.showUpdateSelectionForm((uint)Handle.ToInt32(), LocaleUtils.csharpLangToQtLang(cultureName), title);

            if ((dvsUpdateChoise == 1) || (dvsUpdateChoise == 6))
            {
                // Stores the installer path under the FreeStudio registry key and does not run it
                // now.
                Regedit.WriteValue(false, Programs.GetRegKey(Programs.ID.FreeStudio), Localization.PayloadLoader.DecryptText(30860), installerPath);
                return;
            }

            if (dvsUpdateChoise == 3)
            {
                NetUtils.OpenUrlInBrowser(DvsUrls.CompanyRootUrl);
                return;
            }

            if (dvsUpdateChoise != 2)
            {
                return;
            }

            // attempt starts at 0 and the loop runs while attempt <= 5, so the installer gets up
            // to six tries (attempts 0 to 5) before the fallback message box.
            const int MAX_UPDATE_COUNT = 5;
            do
            {
                // An exception from any step in this block, including ExitApplication, counts as a
                // failed attempt and leads to another try.
                try
                {
                    Process installer = new Process();
                    installer.StartInfo.FileName = installerPath;
                    installer.Start();
                    // Removing the registry value is best effort, and its failures are swallowed
                    // so they cannot stop the application from exiting after the installer has
                    // started.
                    try
                    {
                        Regedit studioKey = new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, Programs.GetRegKey(Programs.ID.FreeStudio), false);
                        if (studioKey.Open(true))
                        {
                            studioKey.DeleteValue(Localization.PayloadLoader.DecryptText(30898), false);
                        }
                    }
                    catch
                    {
                    }

                    ExitApplication();
                }
                catch (System.Exception _)
                {
                    // Logs the zero-based attempt number with the exception, then continue jumps
                    // to the loop condition.
                    Log.Debug(Localization.PayloadLoader.DecryptText(30936) + attempt + Localization.PayloadLoader.DecryptText(31002) + _.ToString());
                    attempt++;
                    continue;
                }

                // Reached only after a successful start and exit request, so the fallback below
                // never runs in that case.
                return;
            }
            while (attempt <= MAX_UPDATE_COUNT);

            // Reached only after all six attempts threw, and continues only if the user answers
            // Yes.
            if (MessageBox.Show((string)GetNewVersionMessage(), (string)GetConfirmText(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            string ProgramName = Programs.GetProgramPageUrlSubstring(legacyDvsProgId);
            string ProductLangParamValue = LocaleUtils.GetInternalLanguageCode(locMgr.CurrentCulture);
            string url;
            // With no internal language code, the URL is the root plus the program substring;
            // otherwise the language code and a separator are placed between them.
            if (string.IsNullOrEmpty(ProductLangParamValue))
            {
                url = DvsUrls.CompanyRootUrl + ProgramName;
            }
            else
            {
                url = DvsUrls.CompanyRootUrl + ProductLangParamValue + Localization.PayloadLoader.DecryptText(31012) + ProgramName;
            }

            // The program page is handed to the browser opener; a shell start of the bare URL has
            // nothing to open it with here.
            NetUtils.OpenUrlInBrowser(url);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateProgress(int value)
        {
            // Marshals to the UI thread like CheckForUpdates, passing value through Invoke's
            // argument array.
            if (InvokeRequired)
            {
                VoidIntDelegate d = new VoidIntDelegate(UpdateProgress);
                Invoke(d, new object[] { value });
                return;
            }

            // Whatever value is passed, the progress bar is only hidden.
            progressBar.Visible = false;
        }

        #endregion

        #region [private] {event handlers}

        #region StartDownloadIfIdle

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartDownloadIfIdle(object sender, System.EventArgs e)
        {
            // Guards against starting a second download while one is running; the layout is
            // refreshed before the start.
            if (!GetUpdateInstaller().IsRunning)
            {
                RefreshLayout(true);
                GetUpdateInstaller().Start();
            }
        }

        #endregion

        #region OnMenuRefresh

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnMenuRefresh(object sender, System.EventArgs e)
        {
            // Runs the same logic as the install timer tick.
            OnInstallTimerTick(sender, e);
        }

        #endregion

        #region OnDownloadSubtitlesChanged

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDownloadSubtitlesChanged(object sender, System.EventArgs e)
        {
            // Saves the menu item's checked state under the enum member's name as the key.
            GetProvider().@set(Preferences.DownloadSubtitles.ToString(), downloadSubtitlesItem.Checked);
        }

        #endregion

        #region OnFullDetectionChanged

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnFullDetectionChanged(object sender, System.EventArgs e)
        {
            GetProvider().@set(Preferences.FullDetection.ToString(), fullDetectionItem.Checked);
        }

        #endregion

        #region OnStoreOfferTimerTick

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnStoreOfferTimerTick(object sender, System.EventArgs e)
        {
            // Stopping first makes the store offer fire once per timer start.
            storeOfferTimer.Stop();
            // The sender must be a Timer whose Tag holds a boxed int, otherwise the cast throws; a
            // Tag of 1 means the offer came from the tag path.
            bool fromTag = (int)(sender as System.Windows.Forms.Timer).Tag == 1;
            OpenStorePage(fromTag);
        }

        #endregion

        #region OnDownloadListRefresh

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDownloadListRefresh(object sender, System.EventArgs e)
        {
            // Each tick removes at most one item, the first, under the pendingState2 lock, and
            // does nothing when the list is empty.
            lock (this.pendingState2)
            {
                if (downloadView.Items.Count > 0)
                {
                    RemoveItem(downloadView.Items[0], false);
                    UpdateEmptyState();
                }
            }
        }

        #endregion

        #region OnLinkLabelClicked

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLinkLabelClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Same guard as StartDownloadIfIdle: a click starts the installer download only when
            // none is running.
            if (!GetUpdateInstaller().IsRunning)
            {
                RefreshLayout(true);
                GetUpdateInstaller().Start();
            }
        }

        #endregion

        #region OnPremiumLinkClicked

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPremiumLinkClicked(object sender, System.EventArgs e)
        {
            // The Premium tab is selected before the options dialog opens, so the dialog shows
            // that tab.
            GetOptionsForm().SetNecessaryTab(OptionsForm.TabType.Premium);
            ShowOptionsDialog(sender, e);
        }

        #endregion

        #region Dispose

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from a finalizer;
            // the base class cleanup runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #endregion
    }
}
