/*
 * Copies the state of the options dialog's controls into the settings provider under preference
 * keys, and holds a few small helpers the form uses. RememberControlValues is the main path: it
 * reads each control, converts combo indexes, numeric boxes and list order into stored values, and
 * calls ApplyProxySettings partway through. Some values are written only under conditions, such as
 * the selected video site or whether tag editing is enabled. The remaining methods map a cookie
 * combo index to a stored code, look up a separator by position, toggle the update button and
 * position a label.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.DialogForms;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {
        /// <summary>
        /// Nothing is written until this runs, so each key keeps its old stored value until the
        /// user's choices are committed here.
        /// </summary>
        override public void RememberControlValues()
        {
            provider.set( Defs.PN.OutputFolder.ToString(), outputFolderTextBox.Text );
            provider.set( Defs.PN.AutoPasteUrl.ToString(), autoPasteCheck.Checked );
            provider.set( Main.Preferences.AskToPastePlaylist.ToString(), askPastePlaylistCheck.Checked );
            provider.set( Main.Preferences.AskToPasteAddedUrls.ToString(), askPasteUrlsCheck.Checked );
            provider.set( Main.Preferences.AskAboutItunesUnsupportedFiles.ToString(), askItunesUnsupportedCheck.Checked );
            provider.set( Main.Preferences.FullDetection.ToString(), fullDetectionCheck.Checked );
            provider.set( Defs.PN.ShutDown.ToString(), shutDownCheck.Checked );
            provider.set( Main.Preferences.AutoDownload.ToString(), autoDownloadCheck.Checked );
            provider.set( Main.Preferences.ConversionAfterDownload.ToString(), convertAfterDownloadCheck.Checked );
            provider.set( Main.Preferences.ClearHistoryIndex.ToString(), clearHistoryCombo.SelectedIndex );
            provider.set( Main.Preferences.NonVisualAccessSupport.ToString(), accessibilityCheck.Checked );
            provider.set( Main.Preferences.SaveCover.ToString(), saveCoverCheck.Checked );
            provider.set( Defs.PN.SaveOriginalFiles.ToString(), keepOriginalCheck.Checked );
            provider.set( Main.Preferences.OverrideExistingFiles.ToString(), overwriteExistingCheck.Checked );
            provider.set( Main.Preferences.SaveHistory.ToString(), saveHistoryCheck.Checked );
            // An index below zero (nothing selected, usually -1) is stored as is. Otherwise the
            // combo position is translated through presetIndexes, so the stored quality is the
            // mapped value and not the row number.
            provider.set( Defs.PN.DesiredVideoQuality.ToString(), presetCombo.SelectedIndex < 0 ? presetCombo.SelectedIndex : presetIndexes[ presetCombo.SelectedIndex ] );
            provider.set( Main.Preferences.MinimizeToSystemTray.ToString(), minimizeToTrayCheck.Checked );
            provider.set ( Main.Preferences.AutoRedownloadFailedVideos.ToString () , autoRedownloadCheck.Checked );
            provider.set( Main.Preferences.CreateFolderForPlaylist.ToString(), playlistFolderCheck.Checked );
            provider.set( Main.Preferences.DownloadSubtitles.ToString(), subtitlesCheck.Checked );
            provider.set( Defs.PN.CheckForUpdatesIndex.ToString(), updateCheckCombo.SelectedIndex );
            provider.set( Main.Preferences.ConversionPriority.ToString(), conversionPriorityCheck.Checked ? 1 : 0 );
            // A stored value of 2 or more is left alone, so the checkbox can switch this key only
            // between 0 and 1 while it is still below 2.
            if ( provider.get<int>( Main.Preferences.EnableExtraDebugLogs.ToString(), 0 ) < 2 )
                provider.set( Main.Preferences.EnableExtraDebugLogs.ToString(), enableLoggingCheckBox.Checked ? 1 : 0 );
            provider.set( Defs.PN.CreateITunesPlaylist.ToString(), itunesPlaylistCheck.Checked );
            provider.set( Defs.PN.CreateM3UPlaylist.ToString(), m3uPlaylistCheck.Checked );
            provider.set( Defs.PN.EnableSounds.ToString(), enableSoundsCheck.Checked );
            provider.set ( Main.Preferences.Show3DFormats.ToString () , show3DFormatsCheck.Checked );
            provider.set( Defs.CommonPN.UseCookies.ToString(), useCookiesCheck.Checked );
            provider.set( Defs.PN.AccelerateEncoding.ToString(), accelerationCheck.Checked );
            provider.set( Main.Preferences.EnableAcceleratedDownload.ToString(), acceleratedDownloadCheck.Checked );
            provider.set( Main.Preferences.SkipDownloading.ToString(), skipExistingCheck.Checked );
            provider.set( Main.Preferences.SimplifiedPlaylist.ToString(), simplifiedPlaylistCheck.Checked );
            provider.set( Main.Preferences.NumberOfConnections.ToString(), ( int ) accelerationConnectionsBox.Value );
            provider.set( Main.Preferences.DownloadMaxSpeed.ToString(), ( int ) maxSpeedUpDown.Value );
            provider.set (Main.Preferences.NumberOfConnectionsThroughProxy.ToString(), (int)proxyConnectionsBox.Value);
            provider.set( Main.Preferences.MaxVideoCountForPlaylist.ToString(), ( int ) maxPlaylistVideosUpDown.Value );
            provider.set( Programs.RVN.ShowInBrowserCtxMenu.ToString(), browserMenuCheck.Checked );
            provider.set( Main.Preferences.AddToIECtxMenu.ToString(), ieMenuCheck.Checked );
            provider.set( Main.Preferences.AddToFFCtxMenu.ToString(), firefoxMenuCheck.Checked );
            provider.set( Main.Preferences.PreferMP4.ToString() , formatCheckBox.Checked );
            provider.set( Main.Preferences.LimitTitleSize.ToString(), limitTitleCheck.Checked );
            provider.set( Main.Preferences.MaxTitleLength.ToString(), (int)maxTitleLengthUpDown.Value );
            provider.set( Main.Preferences.FIFOProcessing.ToString(), fifoCheck.Checked );
            // Proxy mode, host, port and credentials are validated and written by
            // ApplyProxySettings before the remaining keys.
            ApplyProxySettings();
			// The password is passed through ecdc.make on every save, but the result is stored
			// only when the site combo shows NicoVideo. For any other site, the stored login and
			// password stay as they were.
			string e = ecdc.make( nicoPasswordBox.Text , Main.Preferences.NicoVideoPasswd.ToString() , true );
            if ( ( videoSiteCombo.SelectedItem as string ) == VideoSite.NicoVideo.ToString() )
            {
                provider.set( Main.Preferences.NicoVideoPasswd.ToString() , e );
                provider.set( Main.Preferences.NicoVideoLogin.ToString(), nicoLoginBox.Text );
            }
            provider.set( Defs.PN.SeparatorIndex.ToString(), separatorCombo.SelectedIndex );
            provider.set( Defs.PN.NamePrefix.ToString(), namePrefixBox.Text );
            provider.set( Defs.PN.NamePostfix.ToString(), nameSuffixBox.Text );
            provider.set( Main.Preferences.LimitDownloadTo3threads.ToString(), limit3ThreadsCheck.Checked );
            // bo collects the Tag of each name-part row in the list's current order, joined by
            // semicolons. For example, rows tagged 3, 0 and 5 give "3;0;5", which is stored as the
            // name format order.
            string bo = "";
            foreach ( ListViewItem item in namePartList.Items )
            {
                bool inProfile = item.Checked;
                if ( item.Tag != null )
                    bo = bo + ( bo.Length > 0 ? ";" : "" ) + ( int )item.Tag;
                NamePart npc = ( NamePart )item.Tag;
                // Each known name part also stores its checked state under its own key. Tags
                // outside these six cases only affect the order string.
                switch ( npc )
                {
                    case NamePart.Numbering:
                        provider.set( Main.Preferences.EnumerateOutputFileNames.ToString(), inProfile );
                        break;

                    case NamePart.UploadDate:
                        provider.set( Defs.PN.IncludeUploadDate.ToString(), inProfile );
                        break;

                    case NamePart.ResolutionStandard:
                        provider.set( Main.Preferences.IncludeResolutionStandard.ToString(), inProfile );
                        break;

                    case NamePart.Title:
                        provider.set( Defs.PN.IncludeOriginalFileName.ToString(), inProfile );
                        break;

                    case NamePart.Author:
                        provider.set( Main.Preferences.IncludeAuthorName.ToString(), inProfile );
                        break;

                    case NamePart.DownloadDate:
                        provider.set( Defs.PN.IncludeDownloadDate.ToString(), inProfile );
                        break;
                }
            }
            provider.set( Main.Preferences.NameFormatOrder.ToString() , bo ) ;
            provider.set( Main.Preferences.SeparateEnumeration.ToString(), separateEnumerationCheck.Checked );
            provider.set( Main.Preferences.ReverseEnumeration.ToString(), reverseEnumerationCheck.Checked );
            provider.set( Main.Preferences.DateFormat.ToString(), ( string ) dateFormatCombo.SelectedItem );
            provider.set( Main.Preferences.ReplaceUmlauts.ToString(), replaceUmlautsCheck.Checked );
            // With logging unchecked the level is forced to 0. Otherwise GetLogLevelFromCombo
            // supplies it.
            provider.set( Defs.PN.LogLevel.ToString(), enableLoggingCheckBox.Checked ? GetLogLevelFromCombo() : 0 );
            // Tag options are saved only while tag editing is enabled. Otherwise their stored
            // values are not touched.
            if ( provider.getBool( Defs.PN.TagsEditingEnabled.ToString() ) )
            {
                provider.set( Defs.PN.AutoNumberTracks.ToString(), autoNumberTracksCheck.Checked );
                provider.set( Defs.PN.AutoCompleteTags.ToString(), autoCompleteTagsCheck.Checked );
                provider.set( Defs.PN.WriteCurrentYearToTags.ToString(), writeYearCheck.Checked );
                provider.set( Defs.PN.DefaultComment.ToString(), defaultCommentBox.Text );
                provider.set( Defs.PN.AddArtwork.ToString(), addArtworkCheck.Checked );
                provider.set( Main.Preferences.UseYTTitle.ToString(), useSiteTitleCheck.Checked );
            }
            provider.set( Main.Preferences.ParseDMPlaylists.ToString(), parseDMPlaylistsCheck.Checked );
            provider.set( Defs.CommonPN.CookiePolicy.ToString(), GetCookiePolicy() );
        }

        /// <summary>
        /// Maps combo positions to stored codes: 0→0, 1→100, and 2 through 5 each drop by one (2→1
        /// … 5→4). Any other index, including -1 with no selection, falls through to 0.
        /// </summary>
        private int GetCookiePolicy()
        {
            switch ( cookiePolicyCombo.SelectedIndex )
            {
                case 0:
                    return 0;
                case 1:
                    return 100;
                case 2:
                    return 1;
                case 3:
                    return 2;
                case 4:
                    return 3;
                case 5:
                    return 4;
            }
            return 0;
        }

        private void ApplyProxySettings()
        {
            // In mode 2, an invalid host name resets the mode to 0 before anything is stored, so a
            // manual proxy is never saved with a bad host.
            if ( proxyModeCombo.SelectedIndex == 2 && !FormattingFunctions.IsProxyNameValid( proxyHostBox.Text ) )
                proxyModeCombo.SelectedIndex = 0;

            // This runs after the host check, so the default port is filled in only when mode 2
            // survived that check and the port box is empty.
            if ( proxyModeCombo.SelectedIndex == 2 && string.IsNullOrEmpty( proxyPortBox.Text ) )
                proxyPortBox.Text = WebDefs.kDefaultProxyPort.ToString();

            provider.set( Defs.CommonPN.UseProxy.ToString(), proxyModeCombo.SelectedIndex );
            // The password is encoded once and the same result is written to both the proxy and
            // the system-proxy password keys. The user name is likewise copied to both user keys.
            string encodedProxyPassword = ecdc.make( proxyPasswordBox.Text , Defs.PN.ProxyPassword.ToString() , true );

            provider.set( Defs.PN.ProxyAddress.ToString(), proxyHostBox.Text );
            provider.set( Defs.PN.ProxyPort.ToString(), proxyPortBox.Text );
            provider.set( Defs.PN.ProxyUserName.ToString(), proxyUserBox.Text );
            provider.set( Defs.PN.ProxyPassword.ToString(), encodedProxyPassword );
            provider.set( Defs.PN.SystemProxyUserName.ToString(), proxyUserBox.Text );
            provider.set( Defs.PN.SystemProxyPassword.ToString(), encodedProxyPassword );
        }

        /// <summary>
        /// Overrides the cancel hook with no action, so closing by cancel stores none of the
        /// control values.
        /// </summary>
        override public void OnFormClosedByCancel()
        {
        }

        /// <summary>
        /// Walks the separators collection in enumeration order and returns the key at the given
        /// position. For example, index 2 returns the third key. A negative index or one past the
        /// end returns null.
        /// </summary>
        public static string GetSeparatorChar ( int index )
        {
            int pos = 0;
            foreach ( KeyValuePair<string, string> item in separators )
            {
                if ( pos++ == index )
                    return item.Key;
            }
            return null;
        }

        /// <summary>
        /// If no result has been stored, the default VersionIsUpToDate keeps the update button
        /// hidden. The button is shown only for UpdateIsAvailable.
        /// </summary>
        private void ShowUpdateCheckResult()
        {
            UpdateCheckResult updateCheckResult = provider.get<UpdateCheckResult>( Defs.PN.CheckUpdateResult.ToString(), UpdateCheckResult.VersionIsUpToDate );
            updateButton.Visible = updateCheckResult == UpdateCheckResult.UpdateIsAvailable;
        }

        private void PlaceNamePreview()
        {
            // Places the preview label 2 pixels to the right of the search label, so the call must
            // follow any change to that label's width or position.
            namePreviewLabel.Left = searchLabel.Right + 2;
        }
    }
}
