/*
 * Forwards download and conversion events to a statistics manager, and drives the in-window update
 * notice and installer. Every statistics wrapper follows one pattern: return early when statistics
 * are unavailable, call one statManager method, and log any failure instead of rethrowing it, so
 * reporting never interrupts the caller. OnUpdateCheckerComplete reacts to the checker result and
 * asks the user through a dialog. RefreshLayout then switches the panel between an "update
 * available" layout and a "downloading" layout. GetUpdateInstaller lazily builds the installer,
 * whose progress callback is marshalled to the UI thread before it touches the progress bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.SlibPinv;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// Reports an added item by passing the URL type and URL through unchanged. On any failure
        /// it only logs, so callers never see an exception from here.
        /// </summary>
        private void ReportMediaItemAdded(int urlType, string url)
        {
            // Each wrapper checks availability first, so no statManager call is attempted when
            // IsStatAvailable returns false.
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.onMediaItemAdded(urlType, url);
            }
            catch (StatMgrException ex)
            {
                // The IsErrorEnabled check skips building the concatenated message when error
                // logging is off. StatMgrException is caught first so its SystemError and
                // CustomError codes reach the log; any other exception falls to the generic
                // handler below.
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemAdded(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemAdded(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Reports the same event as ReportMediaItemAdded, but sends the URL type with the maximum
        /// video quality through the long overload of onMediaItemAdded.
        /// </summary>
        private void ReportMediaItemAddedWithSize(int urlType, long maxVideoQuality, string url)
        {
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.onMediaItemAdded(urlType, maxVideoQuality);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemAdded(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemAdded(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Reports a finished download by its speed alone, through the int overload of
        /// onMediaItemDownloaded.
        /// </summary>
        private void ReportMediaItemDownloaded(int downloadSpeed)
        {
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.onMediaItemDownloaded(downloadSpeed);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Reports a finished download with only a boolean flag. The overload is picked by argument
        /// type at compile time, so this reaches the bool overload rather than the speed one.
        /// </summary>
        private void ReportMediaItemDownloadedFlag(bool isHighest)
        {
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.onMediaItemDownloaded(isHighest);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Public variant that reports a finished download as a URL type plus a byte count, through
        /// the int, long overload.
        /// </summary>
        public void statistics_onMediaItemDownloaded(int urlType, long downloadedBytes)
        {
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.onMediaItemDownloaded(urlType, downloadedBytes);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Reports a finished download as a URL type plus the URL string.
        /// </summary>
        private void ReportMediaItemDownloadedWithUrl(int urlType, string url)
        {
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.onMediaItemDownloaded(urlType, url);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Unlike the other wrappers, the guard here only checks that statManager exists, not
        /// IsStatAvailable. It then reports the URL type, the byte count and a speed already
        /// formatted as text.
        /// </summary>
        private void ReportMediaItemDownloadedWithDetails(int urlType, long downloadedBytes, string downloadSpeed)
        {
            if (statManager == null)
                return;

            try
            {
                statManager.onMediaItemDownloaded(urlType, downloadedBytes, downloadSpeed);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onMediaItemDownloaded(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// The url parameter defaults to an empty string. A null or empty value selects the
        /// overload that takes only the error code; any other value sends the URL along with the
        /// code.
        /// </summary>
        public void statistics_onDownloadMediaItemFailed(int errorCode, string url = "")
        {
            if (!IsStatAvailable())
                return;

            try
            {
                if (!string.IsNullOrEmpty(url))
                    statManager.onDownloadMediaItemFailed(errorCode, url);
                else
                    statManager.onDownloadMediaItemFailed(errorCode);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onDownloadMediaItemFailed(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onDownloadMediaItemFailed(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Conversion failures are reported with only an error code.
        /// </summary>
        public void statistics_onConvertMediaItemFailed(int errorCode)
        {
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.onConvertMediaItemFailed(errorCode);
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onConvertMediaItemFailed(...) failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_onConvertMediaItemFailed(...) failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Asks the manager to flush the statistics it has collected. Failures are logged and
        /// swallowed in the same way as in the event wrappers.
        /// </summary>
        private void FlushStatisticsSafely()
        {
            if (!IsStatAvailable())
                return;

            try
            {
                statManager.flushStatistics();
            }
            catch (StatMgrException ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_flushStatistics() failed. "
                              + "SystemError: " + ex.SystemError.ToString()
                              + ", CustomError: " + ex.CustomError.ToString()
                              + ", exception: " + ex);
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("statistics_flushStatistics() failed. exception:" + ex);
            }
        }

        /// <summary>
        /// Timer handler that dismisses the update UI. It hides the panel, version label and
        /// progress bar, and lays the form out again without them. It then stops the installer,
        /// which GetUpdateInstaller creates first if it does not exist yet.
        /// </summary>
        private void OnInstallTimerTick(object sender, EventArgs e)
        {
            contentPanel.Visible = false;
            versionLabel.Visible = false;
            progressBar.Visible = false;
            LayoutControls();
            GetUpdateInstaller().Stop();
        }

        /// <summary>
        /// Switches the update panel between two layouts. Both paths end in LayoutControls, so the
        /// rest of the form follows the new positions and sizes.
        /// </summary>
        private void RefreshLayout(bool isDownloading = false)
        {
            if (isDownloading)
            {
                // Downloading layout: the panel sits directly above titleLabel. For example,
                // titleLabel.Top 400 and panel Height 30 give panel Top 370 and versionLabel Top
                // 369. The bottom anchor keeps this placement when the form is resized.
                contentPanel.Visible = true;
                contentPanel.Top = titleLabel.Top - contentPanel.Height;
                // In this mode only, the width is the download view minus its scroller, plus 2
                // pixels.
                contentPanel.Width = downloadView.Width - downloadView.ScrollerWidth + 2;
                versionLabel.Top = contentPanel.Top - 1;
                versionLabel.Width = contentPanel.Width;
                // The bar starts at 1 until the first progress callback arrives from the
                // installer.
                progressBar.Position = 1;
                progressBar.Visible = true;
                installPictureBox.Visible = false;
                statusLabel.Text = Localization.PayloadLoader.DecryptText(30592);
                donateLinkLabel.Visible = false;
                contentPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                versionLabel.Anchor = contentPanel.Anchor;
            }
            else
            {
                // Notice layout: the status text names the program from legacyDvsProgId. The link
                // label is placed at the status label's right edge and 1 pixel higher.
                statusLabel.Text = string.Format((string)GetNewVersionAvailableText(), Programs.GetHumanName(legacyDvsProgId));
                donateLinkLabel.Visible = true;
                donateLinkLabel.Location = new Point(statusLabel.Left + statusLabel.Width, statusLabel.Top - 1);
                donateLinkLabel.Text = (string)GetDownloadItNowText();
                // Here the panel overlays the top of downloadView, and versionLabel sits just
                // below it. For example, panel Top 100 and Height 30 put versionLabel at 130.
                contentPanel.Top = downloadView.Top;
                contentPanel.Width = downloadView.Width - downloadView.ScrollerWidth;
                versionLabel.Width = contentPanel.Width;
                installPictureBox.Visible = true;
                versionLabel.Top = contentPanel.Top + contentPanel.Height;
                // Visibility is changed only when a checker exists; without one, both controls
                // keep their current visibility.
                if (updateChecker != null)
                {
                    contentPanel.Visible = updateChecker.Result == UpdateCheckResult.UpdateIsAvailable;
                    versionLabel.Visible = updateChecker.Result == UpdateCheckResult.UpdateIsAvailable;
                }
                contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                versionLabel.Anchor = contentPanel.Anchor;
            }

            LayoutControls();
        }

        // overridden from DvsMain
        protected override void OnUpdateCheckerComplete(UpdateCheckResult result, string sNewVersion)
        {
            // An available update shows the dialog. An up-to-date result shows a message only
            // while the form is visible. No connection shows a warning. Any other result does
            // nothing.
            if (result == UpdateCheckResult.UpdateIsAvailable)
            {
                // While the installer is running, the dialog is not shown again.
                if (GetUpdateInstaller().IsRunning)
                    return;

                // If the dialog throws, updateAnswer stays 0 and execution falls through to
                // showing the notice panel instead of starting a download.
                int updateAnswer = 0;
                try
                {
                    updateAnswer = dlforms.showUpdateAvailable(updateChecker.sWhatsNew, Programs.GetHumanName(legacyDvsProgId));
                }
                catch (Exception ex)
                {
                    Log.Error("Error displaying update notification: " + ex.Message);
                }

                // A return value of 3 starts the download at once through StartDownloadIfIdle. Any
                // other answer leaves the update as an in-window notice.
                if (updateAnswer == 3)
                {
                    StartDownloadIfIdle(this, null);
                    return;
                }

                // RefreshLayout(false) sets visibility from the checker result, and the next two
                // lines then force both controls visible regardless of that result.
                RefreshLayout(false);
                contentPanel.Visible = true;
                versionLabel.Visible = true;
                return;
            }

            // The message box is skipped while the form is not visible.
            if (result == UpdateCheckResult.VersionIsUpToDate && Visible)
            {
                MessageBox.Show((string)GetVersionUpToDateText(), (string)GetInformationText(),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (result == UpdateCheckResult.NoConnection)
            {
                // The checker's last error code is formatted into the warning text. One localized
                // substring is then replaced by another before the warning is displayed.
                string msg = string.Format((string)GetUpdateCheckFailedText(), updateChecker.LastErrorCode)
                    .Replace(Localization.PayloadLoader.DecryptText(30732), Localization.PayloadLoader.DecryptText(30740));
                // Passing this form as owner keeps the warning in front of the form.
                MessageBox.Show(this, msg, (string)GetWarningText(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private DownloadInstallHelper GetUpdateInstaller()
        {
            // The installer is created on first use and reused afterwards, so its three callbacks
            // are wired exactly once. Progress goes to OnDownloadProgressChanged, completion calls
            // CheckForUpdates, and errors go to UpdateProgress.
            if (updateInstaller == null)
            {
                updateInstaller = new DownloadInstallHelper(Log, legacyDvsProgId);
                updateInstaller.progressEventHandler = new DownloadInstallHelper.OnProgressEventHandler(OnDownloadProgressChanged);
                updateInstaller.completedEventHandler = new DownloadInstallHelper.OnCompletedEventHandler(CheckForUpdates);
                updateInstaller.errorEventHandler = new DownloadInstallHelper.OnErrorEventHandler(UpdateProgress);
            }
            return updateInstaller;
        }

        // worker thread
        private void OnDownloadProgressChanged(double progress)
        {
            // Invoke blocks the calling thread until the UI thread has run this same method with
            // the same value. On the UI thread InvokeRequired is false, so execution continues
            // below.
            if (InvokeRequired)
            {
                VoidDoubleDelegate method = OnDownloadProgressChanged;
                Invoke(method, new object[] { progress });
                return;
            }

            // Updates are ignored while the bar is hidden. The cast truncates, so 42.9 shows as
            // 42. Refresh repaints at once instead of waiting for the message loop.
            if (progressBar.Visible)
            {
                progressBar.Position = (int)progress;
                progressBar.Refresh();
            }
        }
    }
}
