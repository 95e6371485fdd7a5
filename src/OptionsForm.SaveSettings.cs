using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.DialogForms;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {
        override public void RememberControlValues()
        {
            provider.set( Defs.PN.OutputFolder.ToString(), outputFolderTextBox.Text );
            provider.set( Defs.PN.AutoPasteUrl.ToString(), minimizeCheck.Checked );
            provider.set( Main.Preferences.AskToPastePlaylist.ToString(), confirmCheck.Checked );
            provider.set( Main.Preferences.AskToPasteAddedUrls.ToString(), previewCheck.Checked );
            provider.set( Main.Preferences.AskAboutItunesUnsupportedFiles.ToString(), sortCheck.Checked );
            provider.set( Main.Preferences.FullDetection.ToString(), presetEnabledCheck.Checked );
            provider.set( Defs.PN.ShutDown.ToString(), pinCheck.Checked );
            provider.set( Main.Preferences.AutoDownload.ToString(), soundCheck.Checked );
            provider.set( Main.Preferences.ConversionAfterDownload.ToString(), shadowCheck.Checked );
            provider.set( Main.Preferences.ClearHistoryIndex.ToString(), downloadsCombo.SelectedIndex );
            provider.set( Main.Preferences.NonVisualAccessSupport.ToString(), overwriteCheck.Checked );
            provider.set( Main.Preferences.SaveCover.ToString(), loopCheck.Checked );
            provider.set( Defs.PN.SaveOriginalFiles.ToString(), keepAliveCheck.Checked );
            provider.set( Main.Preferences.OverrideExistingFiles.ToString(), ProxyCheckBox.Checked );
            provider.set( Main.Preferences.SaveHistory.ToString(), keepOriginalCheck.Checked );
            provider.set( Defs.PN.DesiredVideoQuality.ToString(), ThemeComboBox.SelectedIndex < 0 ? ThemeComboBox.SelectedIndex : presetIndexes[ ThemeComboBox.SelectedIndex ] );
            provider.set( Main.Preferences.MinimizeToSystemTray.ToString(), autoCloseCheck.Checked );
            provider.set ( Main.Preferences.AutoRedownloadFailedVideos.ToString () , checkUpdatesCheck.Checked );
            provider.set( Main.Preferences.CreateFolderForPlaylist.ToString(), networkOptionCheck.Checked );
            provider.set( Main.Preferences.DownloadSubtitles.ToString(), roundCheck.Checked );
            provider.set( Defs.PN.CheckForUpdatesIndex.ToString(), sizeCombo.SelectedIndex );
            provider.set( Main.Preferences.ConversionPriority.ToString(), limitCheck.Checked ? 1 : 0 );
            // A stored value of 2 or more is never overwritten here, whatever the checkbox shows;
            // only 0 and 1 follow the checkbox.
            if ( provider.get<int>( Main.Preferences.EnableExtraDebugLogs.ToString(), 0 ) < 2 )
                provider.set( Main.Preferences.EnableExtraDebugLogs.ToString(), enableLoggingCheckBox.Checked ? 1 : 0 );
            provider.set( Defs.PN.CreateITunesPlaylist.ToString(), bandwidthCheck.Checked );
            provider.set( Defs.PN.CreateM3UPlaylist.ToString(), proxyAuthCheck.Checked );
            provider.set( Defs.PN.EnableSounds.ToString(), filterCheck.Checked );
            provider.set ( Main.Preferences.Show3DFormats.ToString () , autoStartCheck.Checked );
            provider.set( Defs.CommonPN.UseCookies.ToString(), animateCheck.Checked );
            provider.set( Defs.PN.AccelerateEncoding.ToString(), accelerationCheck.Checked );
            provider.set( Main.Preferences.EnableAcceleratedDownload.ToString(), emailCheck.Checked );
            provider.set( Main.Preferences.SkipDownloading.ToString(), ProxyAuthCheckBox.Checked );
            provider.set( Main.Preferences.SimplifiedPlaylist.ToString(), startupCheck.Checked );
            // The cast drops any fractional part of the up-down value.
            provider.set( Main.Preferences.NumberOfConnections.ToString(), ( int ) accelerationConnectionsBox.Value );
            provider.set( Main.Preferences.DownloadMaxSpeed.ToString(), ( int ) maxItemsUpDown.Value );
            provider.set (Main.Preferences.NumberOfConnectionsThroughProxy.ToString(), (int)connectionsBox.Value);
            provider.set( Main.Preferences.MaxVideoCountForPlaylist.ToString(), ( int ) threadsUpDown.Value );
            provider.set( Programs.RVN.ShowInBrowserCtxMenu.ToString(), hideCheck.Checked );
            provider.set( Main.Preferences.AddToIECtxMenu.ToString(), keepOpenCheckBox.Checked );
            provider.set( Main.Preferences.AddToFFCtxMenu.ToString(), autoUpdateCheckBox.Checked );
            provider.set( Main.Preferences.PreferMP4.ToString() , formatCheckBox.Checked );
            provider.set( Main.Preferences.LimitTitleSize.ToString(), ThreadLimitCheckBox.Checked );
            provider.set( Main.Preferences.MaxTitleLength.ToString(), (int)ThreadCountUpDown.Value );
            provider.set( Main.Preferences.FIFOProcessing.ToString(), dnsCheck.Checked );
            // This may change the proxy mode selection and fill the port box before anything is
            // saved, so the form can show corrected values afterwards.
            ApplyProxySettings();
			// The password is encoded with its preference name as the key, but it and the login
			// are stored only when NicoVideo is the selected site. Otherwise the previously saved
			// credentials stay as they were.
			string e = ecdc.make( notesBox.Text , Main.Preferences.NicoVideoPasswd.ToString() , true );
            if ( ( localeCombo.SelectedItem as string ) == VideoSite.NicoVideo.ToString() )
            {
                provider.set( Main.Preferences.NicoVideoPasswd.ToString() , e );
                provider.set( Main.Preferences.NicoVideoLogin.ToString(), aliasTextBox.Text );
            }
            provider.set( Defs.PN.SeparatorIndex.ToString(), namedValueCombo.SelectedIndex );
            provider.set( Defs.PN.NamePrefix.ToString(), pathBox.Text );
            provider.set( Defs.PN.NamePostfix.ToString(), searchBox.Text );
            provider.set( Main.Preferences.LimitDownloadTo3threads.ToString(), trayCheck.Checked );
            // Builds the name order from the item tags as integers joined by ";", in list order.
            // For example, tags 3, 0 and 5 give "3;0;5". An empty list stores an empty string.
            string bo = "";
            foreach ( ListViewItem item in fileList.Items )
            {
                // Each item's checked state decides whether that name part is included. The list
                // position decides only its place in the order string.
                bool inProfile = item.Checked;
                if ( item.Tag != null )
                    bo = bo + ( bo.Length > 0 ? ";" : "" ) + ( int )item.Tag;
                NamePart npc = ( NamePart )item.Tag;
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
            provider.set( Main.Preferences.SeparateEnumeration.ToString(), TrayCheckBox.Checked );
            provider.set( Main.Preferences.ReverseEnumeration.ToString(), StartupCheckBox.Checked );
            provider.set( Main.Preferences.DateFormat.ToString(), ( string ) dateFormatCombo.SelectedItem );
            provider.set( Main.Preferences.ReplaceUmlauts.ToString(), enablePluginCheck.Checked );
            // When logging is off, the log level is stored as 0, whatever the combo shows.
            provider.set( Defs.PN.LogLevel.ToString(), enableLoggingCheckBox.Checked ? GetLogLevelFromCombo() : 0 );
            // Tag options are written only while tag editing is enabled. Otherwise their stored
            // values are left untouched.
            if ( provider.getBool( Defs.PN.TagsEditingEnabled.ToString() ) )
            {
                provider.set( Defs.PN.AutoNumberTracks.ToString(), http2Check.Checked );
                provider.set( Defs.PN.AutoCompleteTags.ToString(), redirectCheck.Checked );
                provider.set( Defs.PN.WriteCurrentYearToTags.ToString(), certificateCheck.Checked );
                provider.set( Defs.PN.DefaultComment.ToString(), userAgentBox.Text );
                provider.set( Defs.PN.AddArtwork.ToString(), cookiesCheck.Checked );
                provider.set( Main.Preferences.UseYTTitle.ToString(), compressCheck.Checked );
            }
            provider.set( Main.Preferences.ParseDMPlaylists.ToString(), shutdownCheck.Checked );
            provider.set( Defs.CommonPN.CookiePolicy.ToString(), GetCookiePolicy() );
        }

        /// <summary>
        /// Maps the combo position to the stored policy value, which does not follow the index.
        /// Index 1 stores 100, and indices 2 to 5 store 1 to 4. Index 0, no selection (-1) or any
        /// other index stores 0.
        /// </summary>
        private int GetCookiePolicy()
        {
            switch ( fontCombo.SelectedIndex )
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

        /// <summary>
        /// Proxy mode 2 with an invalid host name falls back to mode 0 before saving. Mode 2 with
        /// an empty port gets the default port.
        /// </summary>
        private void ApplyProxySettings()
        {
            if ( languageCombo.SelectedIndex == 2 && !FormattingFunctions.IsProxyNameValid( proxyHostBox.Text ) )
                languageCombo.SelectedIndex = 0;

            if ( languageCombo.SelectedIndex == 2 && string.IsNullOrEmpty( proxyPortBox.Text ) )
                proxyPortBox.Text = WebDefs.kDefaultProxyPort.ToString();

            provider.set( Defs.CommonPN.UseProxy.ToString(), languageCombo.SelectedIndex );
            // The same user name and encoded password go to both the manual and the system proxy
            // keys, so both always hold identical credentials.
            string encodedProxyPassword = ecdc.make( downloadFolderBox.Text , Defs.PN.ProxyPassword.ToString() , true );

            provider.set( Defs.PN.ProxyAddress.ToString(), proxyHostBox.Text );
            provider.set( Defs.PN.ProxyPort.ToString(), proxyPortBox.Text );
            provider.set( Defs.PN.ProxyUserName.ToString(), tempFolderBox.Text );
            provider.set( Defs.PN.ProxyPassword.ToString(), encodedProxyPassword );
            provider.set( Defs.PN.SystemProxyUserName.ToString(), tempFolderBox.Text );
            provider.set( Defs.PN.SystemProxyPassword.ToString(), encodedProxyPassword );
        }

        override public void OnFormClosedByCancel()
        {
        }

        /// <summary>
        /// Returns the key at position index in the collection's enumeration order. A negative or
        /// too large index returns null.
        /// </summary>
        public static string GetSeparatorChar ( int index )
        {
            int pos = 0;
            foreach ( KeyValuePair<string, string> item in localizedStrings )
            {
                if ( pos++ == index )
                    return item.Key;
            }
            return null;
        }

        private void ShowUpdateCheckResult()
        {
            // With no stored result the default is "up to date", so the button stays hidden.
            UpdateCheckResult updateCheckResult = provider.get<UpdateCheckResult>( Defs.PN.CheckUpdateResult.ToString(), UpdateCheckResult.VersionIsUpToDate );
            addFolderButton.Visible = updateCheckResult == UpdateCheckResult.UpdateIsAvailable;
        }

        private void ApplyIndexOffset()
        {
            // Places the label 2 pixels right of searchLabel. This must run after searchLabel has
            // its final position and width.
            languageLabel.Left = searchLabel.Right + 2;
        }
    }
}
