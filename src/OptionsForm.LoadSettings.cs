using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {

        [MethodImpl(MethodImplOptions.NoInlining)] 
        protected override void DoSetControlValues()
        {
            // Each group of settings below loads in its own try block. A failure is logged and
            // only the rest of that group is skipped. Controls set before the failing line keep
            // their new values.
            if (logger.IsDebugEnabled)
                logger.Debug(Localization.PayloadLoader.DecryptText(49166));

            try
            {
                this.FillSortOrders();

                this.FillAdvancedVideoPresets();

                // Control names do not match the keys they load, so check each line's pairing by
                // its key and not by the control name. Keys read with get<bool>(..., false) fall
                // back to unchecked when missing.
                minimizeCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AutoPasteUrl.ToString());
                checkUpdatesCheck.Checked = provider.getBool(Main.Preferences.AutoRedownloadFailedVideos.ToString());
                confirmCheck.Checked = provider.getBool(Main.Preferences.AskToPastePlaylist.ToString());
                previewCheck.Checked = provider.getBool(Main.Preferences.AskToPasteAddedUrls.ToString());
                sortCheck.Checked = provider.getBool(Main.Preferences.AskAboutItunesUnsupportedFiles.ToString());
                pinCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.ShutDown.ToString());
                soundCheck.Checked = provider.getBool(Main.Preferences.AutoDownload.ToString());
                keepOriginalCheck.Checked = provider.getBool(Main.Preferences.SaveHistory.ToString());
                overwriteCheck.Checked = provider.getBool(Main.Preferences.NonVisualAccessSupport.ToString());
                ProxyAuthCheckBox.Checked = provider.getBool(Main.Preferences.SkipDownloading.ToString());
                shutdownCheck.Checked = provider.getBool(Main.Preferences.ParseDMPlaylists.ToString());
                shadowCheck.Checked = provider.getBool(Main.Preferences.ConversionAfterDownload.ToString());

                animateCheck.Checked = provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseCookies.ToString(), false);

                presetEnabledCheck.Checked = this.provider.get<bool>(Main.Preferences.FullDetection.ToString(), false);
                autoCloseCheck.Checked = provider.get<bool>(Main.Preferences.MinimizeToSystemTray.ToString(), false);
                autoStartCheck.Checked = provider.getBool(Main.Preferences.Show3DFormats.ToString());
                formatCheckBox.Checked = provider.getBool(Main.Preferences.PreferMP4.ToString());
                loopCheck.Checked = provider.getBool(Main.Preferences.SaveCover.ToString());
                roundCheck.Checked = provider.getBool(Main.Preferences.DownloadSubtitles.ToString());
                filterCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.EnableSounds.ToString());
                startupCheck.Checked = provider.getBool(Main.Preferences.SimplifiedPlaylist.ToString());

                // Without activation the stored update index is ignored. The combo is set to the
                // first entry and locked.
                bool activated = provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
                sizeCombo.SelectedIndex = activated ? provider.getInt(DVDVideoSoft.AppFxApi.Defs.PN.CheckForUpdatesIndex.ToString()) : 0;
                sizeCombo.Enabled = activated;

                // Missing keys take the Main defaults. A stored value outside an up-down's
                // Minimum..Maximum makes the Value setter throw, which ends this group.
                accelerationConnectionsBox.Value = provider.get<int>(Main.Preferences.NumberOfConnections.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS);
                connectionsBox.Value = provider.get<int>(Main.Preferences.NumberOfConnectionsThroughProxy.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY);
                threadsUpDown.Value = provider.getInt(Main.Preferences.MaxVideoCountForPlaylist.ToString());
                // Only a stored value of exactly 1 checks the box. 0, 2 or any other value leaves
                // it unchecked.
                limitCheck.Checked = provider.getInt(Main.Preferences.ConversionPriority.ToString()) == 1;
                maxItemsUpDown.Value = provider.get<int>(Main.Preferences.DownloadMaxSpeed.ToString(), 0);

                keepOpenCheckBox.Checked = provider.getBool(Main.Preferences.AddToIECtxMenu.ToString());
                autoUpdateCheckBox.Checked = provider.getBool(Main.Preferences.AddToFFCtxMenu.ToString());
                // Derived from the two menu options: checked if either is set. For example, false
                // and true gives true.
                hideCheck.Checked = keepOpenCheckBox.Checked || autoUpdateCheckBox.Checked;

                ThreadLimitCheckBox.Checked = provider.getBool(Main.Preferences.LimitTitleSize.ToString());
                ThreadCountUpDown.Value = provider.get<int>(Main.Preferences.MaxTitleLength.ToString(), Main.DEFAULT_MAX_TITLE_SIZE);
                // The length box is editable only while the limit checkbox is checked.
                ThreadCountUpDown.Enabled = ThreadLimitCheckBox.Checked;

                dnsCheck.Checked = provider.getBool(Main.Preferences.FIFOProcessing.ToString());

                // The forbid flag overrides the saved choice. The box is forced off and disabled
                // so it cannot be turned back on here.
                if (provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.ForbidITunesOption.ToString()))
                {
                    bandwidthCheck.Checked = false;
                    bandwidthCheck.Enabled = false;
                }
                else
                    bandwidthCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.CreateITunesPlaylist.ToString());

                if (provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.EnableM3UOption.ToString()))
                    proxyAuthCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.CreateM3UPlaylist.ToString());
                else
                {
                    // With the M3U option unavailable, its checkbox is hidden and the controls
                    // below move up to close the gap.
                    proxyAuthCheck.Checked = false;
                    proxyAuthCheck.Enabled = false;
                    proxyAuthCheck.Visible = false;

                    ThreadLimitCheckBox.Top = proxyAuthCheck.Top;
                    // This reads ThreadLimitCheckBox.Top after it has moved, so these two lines
                    // must stay in this order. The box sits 3 px above its checkbox to line up
                    // with it.
                    ThreadCountUpDown.Top = ThreadLimitCheckBox.Top - 3;
                    // Places loopCheck 10 px below the bottom edge of roundCheck.
                    loopCheck.Top = roundCheck.Top + roundCheck.Height + 10;
                }

                trayCheck.Checked = provider.getBool(Main.Preferences.LimitDownloadTo3threads.ToString());
                // Accelerated download shows as checked only when it is saved as on and the
                // product is activated. Without activation it is also disabled.
                emailCheck.Checked = provider.get<bool>(Main.Preferences.EnableAcceleratedDownload.ToString(), false) && provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
                emailCheck.Enabled = provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49210) + ex.Message);
            }

            try
            {
                this.keepAliveCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.SaveOriginalFiles.ToString());
                this.ProxyCheckBox.Checked = provider.getBool(Main.Preferences.OverrideExistingFiles.ToString());
                this.SetOutputFolder(provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString()));
                this.networkOptionCheck.Checked = provider.getBool(Main.Preferences.CreateFolderForPlaylist.ToString());
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49294) + ex.Message);
            }

            try
            {
                {
                    int Val = provider.get<int>(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseProxy.ToString(), 0);
                    // A stored index outside the combo's range falls back to the first entry.
                    this.languageCombo.SelectedIndex = Val >= 0 && Val < this.languageCombo.Items.Count ? Val : 0;
                }

                {
                    // A missing key defaults to index 1, but an out-of-range stored value still
                    // falls back to 0.
                    int Val = provider.get<int>(Main.Preferences.ClearHistoryIndex.ToString(), 1);
                    this.downloadsCombo.SelectedIndex = Val >= 0 && Val < this.downloadsCombo.Items.Count ? Val : 0;
                }

                this.proxyHostBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyAddress.ToString());
                this.proxyPortBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyPort.ToString());
                this.tempFolderBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyUserName.ToString());
                string ProxyPassword = ecdc.make(provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyPassword.ToString()), DVDVideoSoft.AppFxApi.Defs.PN.ProxyPassword.ToString(), false);
                this.downloadFolderBox.Text = ProxyPassword;

                this.ApplyLicenseFeatureStates();

                this.pathBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.NamePrefix.ToString());
                this.searchBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.NamePostfix.ToString());

                // The handler is detached so the programmatic check changes below do not fire
                // OnItemChecked for every item. It is reattached after the loop.
                this.fileList.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(this.OnItemChecked);
                // The columns are reordered before the check states are applied. Every item's Tag
                // must hold a NamePart, otherwise the cast throws. Tags not listed in the switch
                // leave their item unchanged.
                this.ApplyColumnOrder(this.provider.getString(Main.Preferences.NameFormatOrder.ToString()));
                foreach (ListViewItem item in this.fileList.Items)
                {
                    NamePart value = (NamePart)item.Tag;
                    switch (value)
                    {
                        case NamePart.Author:
                            // Each name part sets both the list item and its matching menu item
                            // from the same key, so the two stay in step.
                            item.Checked = provider.getBool(Main.Preferences.IncludeAuthorName.ToString());
                            this.AuthorItem.Checked = provider.getBool(Main.Preferences.IncludeAuthorName.ToString());
                            break;
                        case NamePart.Numbering:
                            item.Checked = provider.getBool(Main.Preferences.EnumerateOutputFileNames.ToString());
                            this.ListItemStartup.Checked = provider.getBool(Main.Preferences.EnumerateOutputFileNames.ToString());
                            break;
                        case NamePart.Title:
                            item.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IncludeOriginalFileName.ToString());
                            this.ListItemDownloads.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IncludeOriginalFileName.ToString());
                            break;
                        case NamePart.ResolutionStandard:
                            item.Checked = provider.getBool(Main.Preferences.IncludeResolutionStandard.ToString());
                            this.ListItemOther.Checked = provider.getBool(Main.Preferences.IncludeResolutionStandard.ToString());
                            break;
                        case NamePart.UploadDate:
                            item.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IncludeUploadDate.ToString());
                            this.ListItemProxy.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IncludeUploadDate.ToString());
                            break;
                        case NamePart.DownloadDate:
                            item.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IncludeDownloadDate.ToString());
                            this.DownloadDateItem.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IncludeDownloadDate.ToString());
                            break;
                    }
                }
                this.fileList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnItemChecked);
                // Runs once, after all items are set and the handler is back, so the name format
                // state is built from the complete set of checks.
                this.UpdateLanguageLabel();
                this.TrayCheckBox.Checked = provider.getBool(Main.Preferences.SeparateEnumeration.ToString());
                // Both enumeration sub-options are editable only while output file enumeration is
                // on.
                this.TrayCheckBox.Enabled = provider.getBool(Main.Preferences.EnumerateOutputFileNames.ToString());
                this.StartupCheckBox.Enabled = provider.getBool(Main.Preferences.EnumerateOutputFileNames.ToString());
                this.StartupCheckBox.Checked = provider.getBool(Main.Preferences.ReverseEnumeration.ToString());
                this.enablePluginCheck.Checked = provider.getBool(Main.Preferences.ReplaceUmlauts.ToString());

                int SeparatorIndex = provider.getInt(DVDVideoSoft.AppFxApi.Defs.PN.SeparatorIndex.ToString());
                // Out-of-range values select the first separator. An empty list gives -1, the only
                // valid index for an empty combo.
                this.namedValueCombo.SelectedIndex = SeparatorIndex >= 0 && SeparatorIndex < this.namedValueCombo.Items.Count ? SeparatorIndex : (this.namedValueCombo.Items.Count > 0 ? 0 : -1);

                string NicoVideoPasswd = ecdc.make(provider.getString(Main.Preferences.NicoVideoPasswd.ToString()), Main.Preferences.NicoVideoPasswd.ToString(), false);
                this.notesBox.Text = NicoVideoPasswd;
                this.aliasTextBox.Text = provider.getString(Main.Preferences.NicoVideoLogin.ToString());
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49378) + ex.Message);
            }

            try
            {
                this.savedIndex = this.languageCombo2.SelectedIndex;
                this.ShowUpdateCheckResult();
                this.SetupPurchaseLinks();
                this.RefreshActivationState();
                this.ApplyIndexOffset();
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49462) + ex.Message);
            }

            try
            {
                // When no level is stored, the form's current logLevel is kept.
                int LogLevel = provider.get<int>(DVDVideoSoft.AppFxApi.Defs.PN.LogLevel.ToString(), this.logLevel);
                // Zero or a negative level means logging is off.
                this.enableLoggingCheckBox.Checked = LogLevel > 0;
                // The checkbox is set first so that the refresh sees the loaded state before the
                // level is selected.
                this.RefreshLogLevelControls(this, null);
                this.logLevelCombo.SelectedIndex = GetComboIndexByLogLevel(LogLevel);
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49546) + ex.Message);
            }

            //tag info
            try
            {
                // With tag editing disabled, the tag controls are not loaded and the advanced tab
                // is removed instead.
                if (provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.TagsEditingEnabled.ToString()))
                {
                    http2Check.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AutoNumberTracks.ToString());
                    compressCheck.Checked = provider.getBool(Main.Preferences.UseYTTitle.ToString());
                    redirectCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AutoCompleteTags.ToString());
                    certificateCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.WriteCurrentYearToTags.ToString());
                    userAgentBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.DefaultComment.ToString());
                    cookiesCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AddArtwork.ToString());
                }
                else
                {
                    // Clearing advancedTab after removing it means a later call skips this
                    // removal. The Contains check covers a tab that is set but no longer in
                    // mainTabs.
                    if (advancedTab != null)
                    {
                        if (mainTabs.TabPages.Contains(advancedTab))
                        {
                            mainTabs.TabPages.Remove(advancedTab);
                            advancedTab = null;
                        }
                    }
                }

                // Runs whether or not tag editing is enabled.
                this.InitializeAccelerationOptions();
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49630) + ex.Message);
            }

            logger.Debug(Localization.PayloadLoader.DecryptText(49714));
        }
    }
}
