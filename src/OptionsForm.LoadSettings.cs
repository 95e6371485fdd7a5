/*
 * Loads the stored preferences into the options form's controls, reading each value from provider
 * by the string name of a preference key. The work is split into five try blocks, and each one
 * logs and swallows its own exception. A failure stops only the rest of that block, so later
 * blocks still load. Some controls are also enabled, hidden or moved depending on other stored
 * values, such as the activation flag and the M3U and tag-editing switches. Helper methods fill
 * lists, apply the file-name part order and refresh dependent controls at set points in the
 * sequence.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {

        /// <summary>
        /// NoInlining makes the JIT keep this override as its own method rather than folding it
        /// into a caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        protected override void DoSetControlValues()
        {
            // The debug text is fetched only when debug logging is on, so DecryptText is not
            // called otherwise.
            if (logger.IsDebugEnabled)
                logger.Debug(Localization.PayloadLoader.DecryptText(49166));

            // First block: general checkboxes, counts, limits and playlist options. Any exception
            // here skips every later assignment in this block.
            try
            {
                // The quality list and the advanced video presets are filled before the checkboxes
                // below are set.
                this.FillQualityOptions();

                this.FillAdvancedVideoPresets();

                // Keys read with get<bool>(..., false) fall back to unchecked when missing.
                autoPasteCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AutoPasteUrl.ToString());
                autoRedownloadCheck.Checked = provider.getBool(Main.Preferences.AutoRedownloadFailedVideos.ToString());
                askPastePlaylistCheck.Checked = provider.getBool(Main.Preferences.AskToPastePlaylist.ToString());
                askPasteUrlsCheck.Checked = provider.getBool(Main.Preferences.AskToPasteAddedUrls.ToString());
                askItunesUnsupportedCheck.Checked = provider.getBool(Main.Preferences.AskAboutItunesUnsupportedFiles.ToString());
                shutDownCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.ShutDown.ToString());
                autoDownloadCheck.Checked = provider.getBool(Main.Preferences.AutoDownload.ToString());
                saveHistoryCheck.Checked = provider.getBool(Main.Preferences.SaveHistory.ToString());
                accessibilityCheck.Checked = provider.getBool(Main.Preferences.NonVisualAccessSupport.ToString());
                skipExistingCheck.Checked = provider.getBool(Main.Preferences.SkipDownloading.ToString());
                parseDMPlaylistsCheck.Checked = provider.getBool(Main.Preferences.ParseDMPlaylists.ToString());
                convertAfterDownloadCheck.Checked = provider.getBool(Main.Preferences.ConversionAfterDownload.ToString());

                // The cookie setting is read from CommonPN, not from PN or Main.Preferences like
                // its neighbours.
                useCookiesCheck.Checked = provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseCookies.ToString(), false);

                fullDetectionCheck.Checked = this.provider.get<bool>(Main.Preferences.FullDetection.ToString(), false);
                minimizeToTrayCheck.Checked = provider.get<bool>(Main.Preferences.MinimizeToSystemTray.ToString(), false);
                show3DFormatsCheck.Checked = provider.getBool(Main.Preferences.Show3DFormats.ToString());
                formatCheckBox.Checked = provider.getBool(Main.Preferences.PreferMP4.ToString());
                saveCoverCheck.Checked = provider.getBool(Main.Preferences.SaveCover.ToString());
                subtitlesCheck.Checked = provider.getBool(Main.Preferences.DownloadSubtitles.ToString());
                enableSoundsCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.EnableSounds.ToString());
                simplifiedPlaylistCheck.Checked = provider.getBool(Main.Preferences.SimplifiedPlaylist.ToString());

                // The activation flag controls the update combo here and accelerated download at
                // the end of this block. Without activation, the stored update index is ignored.
                bool activated = provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
                // For example, if activated and the stored index is 2, the selection is 2. If not
                // activated, the selection is 0 and the combo is disabled whatever is stored.
                updateCheckCombo.SelectedIndex = activated ? provider.getInt(DVDVideoSoft.AppFxApi.Defs.PN.CheckForUpdatesIndex.ToString()) : 0;
                updateCheckCombo.Enabled = activated;

                // The connection counts fall back to Main's default constants when no value is
                // stored.
                accelerationConnectionsBox.Value = provider.get<int>(Main.Preferences.NumberOfConnections.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS);
                proxyConnectionsBox.Value = provider.get<int>(Main.Preferences.NumberOfConnectionsThroughProxy.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY);
                maxPlaylistVideosUpDown.Value = provider.getInt(Main.Preferences.MaxVideoCountForPlaylist.ToString());
                // The priority is stored as an int but shown as a checkbox. A stored 1 checks it,
                // and any other value, such as 0 or 2, leaves it unchecked.
                conversionPriorityCheck.Checked = provider.getInt(Main.Preferences.ConversionPriority.ToString()) == 1;
                // The maximum speed falls back to 0 when no value is stored.
                maxSpeedUpDown.Value = provider.get<int>(Main.Preferences.DownloadMaxSpeed.ToString(), 0);

                ieMenuCheck.Checked = provider.getBool(Main.Preferences.AddToIECtxMenu.ToString());
                firefoxMenuCheck.Checked = provider.getBool(Main.Preferences.AddToFFCtxMenu.ToString());
                // The browser checkbox summarizes the two per-browser flags. It is checked if
                // either one is set, and unchecked only when both are off.
                browserMenuCheck.Checked = ieMenuCheck.Checked || firefoxMenuCheck.Checked;

                limitTitleCheck.Checked = provider.getBool(Main.Preferences.LimitTitleSize.ToString());
                maxTitleLengthUpDown.Value = provider.get<int>(Main.Preferences.MaxTitleLength.ToString(), Main.DEFAULT_MAX_TITLE_SIZE);
                // The length box is editable only while the limit checkbox is checked.
                maxTitleLengthUpDown.Enabled = limitTitleCheck.Checked;

                fifoCheck.Checked = provider.getBool(Main.Preferences.FIFOProcessing.ToString());

                // When ForbidITunesOption is set, the stored CreateITunesPlaylist value is not
                // read. The box is forced unchecked and disabled.
                if (provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.ForbidITunesOption.ToString()))
                {
                    itunesPlaylistCheck.Checked = false;
                    itunesPlaylistCheck.Enabled = false;
                }
                else
                    itunesPlaylistCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.CreateITunesPlaylist.ToString());

                // The M3U checkbox keeps its stored value only when EnableM3UOption is set.
                // Otherwise it is hidden and the controls below it are shifted to fill its place.
                if (provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.EnableM3UOption.ToString()))
                    m3uPlaylistCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.CreateM3UPlaylist.ToString());
                else
                {
                    m3uPlaylistCheck.Checked = false;
                    m3uPlaylistCheck.Enabled = false;
                    m3uPlaylistCheck.Visible = false;

                    limitTitleCheck.Top = m3uPlaylistCheck.Top;
                    // This reads limitTitleCheck.Top after it has moved, so these two lines
                    // must stay in this order. The box sits 3 px above its checkbox to line up
                    // with it.
                    maxTitleLengthUpDown.Top = limitTitleCheck.Top - 3;
                    // Places saveCoverCheck 10 px below the bottom edge of subtitlesCheck.
                    saveCoverCheck.Top = subtitlesCheck.Top + subtitlesCheck.Height + 10;
                }

                limit3ThreadsCheck.Checked = provider.getBool(Main.Preferences.LimitDownloadTo3threads.ToString());
                // Accelerated download is checked only if it is both enabled in preferences and
                // the product is activated. Its checkbox can be changed only when activated.
                acceleratedDownloadCheck.Checked = provider.get<bool>(Main.Preferences.EnableAcceleratedDownload.ToString(), false) && provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
                acceleratedDownloadCheck.Enabled = provider.get<bool>(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
            }
            catch (Exception ex)
            {
                // The message text is fetched by id and the exception message is appended to it.
                // Loading then goes on with the next block.
                logger.Error(Localization.PayloadLoader.DecryptText(49210) + ex.Message);
            }

            // Second block: output file handling and the output folder. It runs even if the first
            // block failed.
            try
            {
                this.keepOriginalCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.SaveOriginalFiles.ToString());
                this.overwriteExistingCheck.Checked = provider.getBool(Main.Preferences.OverrideExistingFiles.ToString());
                // The stored folder string goes through SetOutputFolder rather than being assigned
                // to a control directly.
                this.SetOutputFolder(provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString()));
                this.playlistFolderCheck.Checked = provider.getBool(Main.Preferences.CreateFolderForPlaylist.ToString());
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49294) + ex.Message);
            }

            // Third block: proxy, history, file naming and account settings.
            try
            {
                {
                    int Val = provider.get<int>(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseProxy.ToString(), 0);
                    // Out-of-range stored indexes fall back to 0. For example, 5 with three items
                    // gives 0, and so does -1. The inner braces let both blocks use the name Val.
                    this.proxyModeCombo.SelectedIndex = Val >= 0 && Val < this.proxyModeCombo.Items.Count ? Val : 0;
                }

                {
                    // The clear-history index defaults to 1 when nothing is stored, then gets the
                    // same range check as the proxy mode.
                    int Val = provider.get<int>(Main.Preferences.ClearHistoryIndex.ToString(), 1);
                    this.clearHistoryCombo.SelectedIndex = Val >= 0 && Val < this.clearHistoryCombo.Items.Count ? Val : 0;
                }

                this.proxyHostBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyAddress.ToString());
                this.proxyPortBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyPort.ToString());
                this.proxyUserBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyUserName.ToString());
                // The stored password is passed through ecdc.make together with its own key name
                // and false. The result is what the password box shows.
                string ProxyPassword = ecdc.make(provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyPassword.ToString()), DVDVideoSoft.AppFxApi.Defs.PN.ProxyPassword.ToString(), false);
                this.proxyPasswordBox.Text = ProxyPassword;

                // The proxy controls are refreshed only after the mode, host, port, user and
                // password have all been loaded.
                this.UpdateProxyControls();

                this.namePrefixBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.NamePrefix.ToString());
                this.nameSuffixBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.NamePostfix.ToString());

                // The ItemChecked handler is detached so that setting each item's Checked below
                // does not run OnItemChecked for every item. It is reattached once the loop ends.
                this.namePartList.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(this.OnItemChecked);
                // The stored order is applied before the loop, so the loop walks the items in
                // their restored order.
                this.ApplyNamePartOrder(this.provider.getString(Main.Preferences.NameFormatOrder.ToString()));
                foreach (ListViewItem item in this.namePartList.Items)
                {
                    // Each item's Tag must hold a NamePart. Any other Tag throws, and the outer
                    // catch then skips the rest of this block.
                    NamePart value = (NamePart)item.Tag;
                    switch (value)
                    {
                        case NamePart.Author:
                            item.Checked = provider.getBool(Main.Preferences.IncludeAuthorName.ToString());
                            // Each name part sets two things from the same key: the list item and
                            // a separate checkable object for that part.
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
                // After reattaching the handler, the preview is rebuilt once from the final
                // checked states.
                this.namePartList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnItemChecked);
                this.UpdateNamePreview();
                this.separateEnumerationCheck.Checked = provider.getBool(Main.Preferences.SeparateEnumeration.ToString());
                // The separate and reverse enumeration options are usable only when numbering is
                // stored as on, matching the Numbering list item.
                this.separateEnumerationCheck.Enabled = provider.getBool(Main.Preferences.EnumerateOutputFileNames.ToString());
                this.reverseEnumerationCheck.Enabled = provider.getBool(Main.Preferences.EnumerateOutputFileNames.ToString());
                this.reverseEnumerationCheck.Checked = provider.getBool(Main.Preferences.ReverseEnumeration.ToString());
                this.replaceUmlautsCheck.Checked = provider.getBool(Main.Preferences.ReplaceUmlauts.ToString());

                int SeparatorIndex = provider.getInt(DVDVideoSoft.AppFxApi.Defs.PN.SeparatorIndex.ToString());
                // A stored index outside the list selects the first separator. If the combo has no
                // items, -1 is used, which clears the selection.
                this.separatorCombo.SelectedIndex = SeparatorIndex >= 0 && SeparatorIndex < this.separatorCombo.Items.Count ? SeparatorIndex : (this.separatorCombo.Items.Count > 0 ? 0 : -1);

                // The NicoVideo password is passed through ecdc.make with its own key name, the
                // same way as the proxy password.
                string NicoVideoPasswd = ecdc.make(provider.getString(Main.Preferences.NicoVideoPasswd.ToString()), Main.Preferences.NicoVideoPasswd.ToString(), false);
                this.nicoPasswordBox.Text = NicoVideoPasswd;
                this.nicoLoginBox.Text = provider.getString(Main.Preferences.NicoVideoLogin.ToString());
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49378) + ex.Message);
            }

            // Fourth block: state that does not come from provider values read here, namely
            // language, update result, purchase links, activation and preview placement.
            try
            {
                // Captures languageCombo's selection as it stands at this point in loading.
                this.savedLanguageIndex = this.languageCombo.SelectedIndex;
                this.ShowUpdateCheckResult();
                this.SetupPurchaseLinks();
                this.RefreshActivationState();
                // The name preview is placed after the third block has already filled it with
                // UpdateNamePreview.
                this.PlaceNamePreview();
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49462) + ex.Message);
            }

            try
            {
                // The current logLevel field is the fallback. Any value above 0 turns logging on,
                // so 0 or a negative value leaves the checkbox unchecked.
                int LogLevel = provider.get<int>(DVDVideoSoft.AppFxApi.Defs.PN.LogLevel.ToString(), this.logLevel);
                this.enableLoggingCheckBox.Checked = LogLevel > 0;
                // Called like an event handler with this as sender and no event args. It runs
                // after the checkbox is set and before the level is selected.
                this.RefreshLogLevelControls(this, null);
                // The stored level is turned into a combo position by GetComboIndexByLogLevel, not
                // used as an index directly.
                this.logLevelCombo.SelectedIndex = GetComboIndexByLogLevel(LogLevel);
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49546) + ex.Message);
            }

            //tag info
            try
            {
                // The tag options are loaded only when tag editing is enabled. Otherwise the tags
                // tab is taken out of the form.
                if (provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.TagsEditingEnabled.ToString()))
                {
                    autoNumberTracksCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AutoNumberTracks.ToString());
                    useSiteTitleCheck.Checked = provider.getBool(Main.Preferences.UseYTTitle.ToString());
                    autoCompleteTagsCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AutoCompleteTags.ToString());
                    writeYearCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.WriteCurrentYearToTags.ToString());
                    defaultCommentBox.Text = provider.getString(DVDVideoSoft.AppFxApi.Defs.PN.DefaultComment.ToString());
                    addArtworkCheck.Checked = provider.getBool(DVDVideoSoft.AppFxApi.Defs.PN.AddArtwork.ToString());
                }
                else
                {
                    // Clearing tagsTab after removing it means a later call skips this
                    // removal. The Contains check covers a tab that is set but no longer in
                    // mainTabs.
                    if (tagsTab != null)
                    {
                        if (mainTabs.TabPages.Contains(tagsTab))
                        {
                            mainTabs.TabPages.Remove(tagsTab);
                            tagsTab = null;
                        }
                    }
                }

                // Acceleration options are set up whichever tag branch ran. If the tag step
                // throws, however, they are skipped.
                this.InitializeAccelerationOptions();
            }
            catch (Exception ex)
            {
                logger.Error(Localization.PayloadLoader.DecryptText(49630) + ex.Message);
            }

            // The closing debug line is written whether or not any block failed.
            logger.Debug(Localization.PayloadLoader.DecryptText(49714));
        }
    }
}
