/*
 * Runs the main form's start-up and fills preference defaults. Init calls the base initialization
 * and registers ad callbacks. It then reads preferences from the provider and the registry, and
 * sets up the tray icon, window, banner, statistics flags and debug/test log files. Last, it
 * creates the download list store and fills the language menu. OnAdsParamsReceived handles
 * AdsHelper results on the UI thread, setting banner rotation and the startup control's mode and
 * visibility. InitProperties and SetDefaultOutputFolder fill in the iTunes-playlist and
 * output-folder defaults. All methods share the preference provider from GetProvider(), keyed by
 * preference-name strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

// Модуль: Вспомогательные утилиты.
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

// Модуль Общие файлы.
using DVDVideoSoft.YouTubeResources;

// Other
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using DownloadQueue;
using Localization;

using Defs = DVDVideoSoft.AppFxApi.Defs;
using ViewMode = DVDVideoSoft.Controls.StartupControl.ViewMode;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init( bool configurationRequired, bool needToCreateDirs = true )
        {
            // The base is always given true for needToCreateDirs, whatever the caller passed.
            base.Init(configurationRequired, true);
            InitCpuCounter();
            // CheckTranscoderAvailability stays false while the extender is set up, and is set
            // back to true afterwards even if InitializeExtender throws, because the catch lets
            // execution continue.
            this.GetProvider().set(Defs.PN.CheckTranscoderAvailability.ToString(), false);
            this.SystemThemeChangedEvent += new LocalizableForm.SystemThemeChangedHandler(this.RestoreWindowState);

            // Реклама.
            AdsHelper.AdsParamsRecieved = new AdsHelper.VoidDelegate(this.OnAdsParamsReceived);
            // AdsHelper reports back through these delegates, possibly from another thread, which
            // OnAdsParamsReceived handles by re-invoking itself.
            AdsHelper.SetLogger(DvsMain.Log);
            AdsHelper.SendWebBrowserErrorLog = new AdsHelper.VoidStringDelegate(this.ReportAdsShowError);

            try
            {
                // A failure here is only logged, so start-up goes on without the extender.
                this.InitializeExtender();
            }
            catch(Exception ex)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(684) + ex.ToString());
            }
            this.GetProvider().set(Defs.PN.CheckTranscoderAvailability.ToString(), true);

            this.Icon = Properties.Resources.main_icon;
            this.trayIcon.Icon = Properties.Resources.main_icon;
            this.trayIcon.Text = this.getAppTitleWithVersion();
            // The same MinimizeToSystemTray preference also sets minimizeToTrayOnClose below.
            this.trayIcon.Visible = this.GetProvider().getBool(Main.Preferences.MinimizeToSystemTray.ToString());

            // The 'as string' cast leaves the field null when the object is missing or is not a
            // string.
            this.cachedPropertyValue = propman.GetObject(PayloadLoader.DecryptText(742)) as string;
            this.cachedPropertyValueTwo = propman.GetObject(PayloadLoader.DecryptText(788)) as string;

            // The registry value, defaulting to 1 when absent, overrides the provider; any nonzero
            // value means true, so only a stored 0 turns playlist parsing off.
            bool bParseDMPlaylists = Regedit.ReadInt(false, Programs.GetRegKey(Programs.ID.FreeStudio), Main.Preferences.ParseDMPlaylists.ToString(), 1) != 0;
            this.GetProvider().set(Main.Preferences.ParseDMPlaylists.ToString(), bParseDMPlaylists);

            this.minimizeToTrayOnClose = this.GetProvider().getBool(Main.Preferences.MinimizeToSystemTray.ToString());
            this.panelHost.SetFrameHeightTieBreak(true);
            this.panelHost.SetSizeTieBreak(true);
            this.InitializeMainWindow();
            this.InitializeBanner();

            // Сбор статистики.
            {
                // A flag keeps its current value when its key is absent. Writing both back below
                // guarantees both keys exist in the provider afterwards.
                if (this.GetProvider().containsKey(Main.Preferences.CollectStatistics.ToString()))
                {
                    this.IsReady = this.GetProvider().getBool(Main.Preferences.CollectStatistics.ToString());
                }

                if (this.GetProvider().containsKey(Main.Preferences.CollectStatisticsExtMethod.ToString()))
                {
                    this.IsLoaded = this.GetProvider().getBool(Main.Preferences.CollectStatisticsExtMethod.ToString());
                }

                this.GetProvider().set(Main.Preferences.CollectStatistics.ToString(), this.IsReady);
                this.GetProvider().set(Main.Preferences.CollectStatisticsExtMethod.ToString(), this.IsLoaded);
            }

            // LogLevel is always copied from the registry Logger key, defaulting to 5.
            this.GetProvider().set(Defs.PN.LogLevel.ToString(), Regedit.ReadInt(false, Programs.DVS_REG_ROOT + Defs.PN.Logger.ToString(), Defs.PN.LogLevel.ToString(), 5));

            // A stored value of 2 or more is kept as set. Lower values are recomputed from
            // LogLevel: for example, the default level 5 turns a stored 0 into 1.
            if(this.GetProvider().get<int>(Main.Preferences.EnableExtraDebugLogs.ToString(), 0) < 2)
            {
                this.GetProvider().set(Main.Preferences.EnableExtraDebugLogs.ToString(), this.GetProvider().getInt(Defs.PN.LogLevel.ToString()) > 0 ? 1 : 0);
            }

            // Both log paths sit in the AppData logs subfolder and are prefixed with Id; they are
            // static, so every instance shares them.
            Main.s_sExtraDebugFileName = Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, Programs.LogsSubDirName), this.Id.ToString() + PayloadLoader.DecryptText(832));
            Main.s_sTestLogFileName = Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, Programs.LogsSubDirName), this.Id.ToString() + PayloadLoader.DecryptText(868));

            if(this.GetProvider().get<int>(Main.Preferences.EnableExtraDebugLogs.ToString(), 0) > 0)
            {
                try
                {
                    // The extra debug log starts fresh on each launch: the old file is deleted
                    // before the first entry is written, and any I/O error is ignored.
                    if(File.Exists(Main.s_sExtraDebugFileName) == true)
                    {
                        File.Delete(Main.s_sExtraDebugFileName);
                    }
                    WriteExtraDebugLog(PayloadLoader.DecryptText(890), 1);
                }
                catch
                {
                }
            }

            if(this.GetProvider().get<int>(Main.Preferences.EnableTestLogs.ToString(), 0) > 0)
            {
                try
                {
                    // Unlike the debug log, the test log is never deleted; its first entry is
                    // written only when the file does not exist yet.
                    if(File.Exists(Main.s_sTestLogFileName) == false)
                    {
                        WriteTestLog(PayloadLoader.DecryptText(1136));
                    }
                }
                catch
                {
                }
            }

            if(this.IsReady)
            {
                // The statistics manager is created only when collection is enabled.
                this.InitializeStatManager();
            }

            // The download store is built over the list view's items and the roaming path, after
            // the window and preferences are ready.
            this.downloadQueue = new DownloadListStore(this.downloadView.Items, this.appRoamingPath);
            this.InitLanguageMenu();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAdsParamsReceived()
        {
            // Invoke blocks until the UI-thread call finishes; the return keeps the body from
            // running twice.
            if(this.InvokeRequired)
            {
                this.Invoke(new DVDVideoSoft.AppFxApi.VoidDelegate(this.OnAdsParamsReceived));
                return;
            }

            // Реклама.
            if(AdsHelper.LastError != null)
            {
                // On an ad error the banner and startup control are left untouched.
                DvsMain.Log.Debug(PayloadLoader.DecryptText(1374) + AdsHelper.LastError.Message);
                return;
            }

            // For example, a rotation period of 30 seconds gives a 30000 ms timer interval.
            this.bannerTimer.Interval = AdsHelper.rotationPeriodInSec * 1000;
            this.webBanner.AddRangeToBlackList(AdsHelper.blackListPatterns);

            bool bShowStartupControl;
            // The startup control is suppressed for the Dailymotion, NicoVideo and Instagram
            // program IDs, and allowed for all others.
            var progId = Programs.GetProgramID(Id);
            // Не показываем рекламу для Free Nicovideo Downloader.
            if(progId == Programs.ID.FreeDailymotionDownload || progId == Programs.ID.FreeNicoVideoDownload)
            {
                bShowStartupControl = false;
            }
            else
            {
                // не показываем рекламу для Инстаграма
                bShowStartupControl = progId != Programs.ID.FreeInstagramDownload;
            }

            ViewMode m = (ViewMode)this.GetProvider().getInt(Main.Preferences.StartViewMode.ToString());

            // The mode is OnlyPremium when no VPN offer is shown. Otherwise it alternates per run:
            // a stored PremiumAndVpn yields VpnAndPremium, and a stored VpnAndPremium yields
            // PremiumAndVpn.
            if(AdsHelper.vpnOfferVisible == false)
            {
                this.startupControl.Mode = ViewMode.OnlyPremium;
            }
            else if(m != ViewMode.VpnAndPremium)
            {
                this.startupControl.Mode = ViewMode.VpnAndPremium;
            }
            else
            {
                this.startupControl.Mode = ViewMode.PremiumAndVpn;
            }

            // OnlyPremium is not saved, so the alternation resumes from the last VPN mode.
            if(this.startupControl.Mode != ViewMode.OnlyPremium)
            {
                this.GetProvider().set(Main.Preferences.StartViewMode.ToString(), (int)this.startupControl.Mode);
            }

            // The control stays hidden when downloads exist, the form is not visible, this is the
            // first run after installation, or the app is activated; otherwise the program-ID rule
            // decides.
            this.startupControl.Visible =
                (this.downloadView.Items.Count != 0 ||
                 OptionsForm.IsControlVisible(this) == false ||
                 this.m_bRunningFirstTimeAfterInstallation ||
                 this.m_bActivated) ? false : bShowStartupControl;

            // The banner panel and the startup control are not shown together.
            if(OptionsForm.IsControlVisible(this.startupControl))
            {
                this.bannerPanel.Visible = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitProperties()
        {
            DvsMain.Log.Debug(PayloadLoader.DecryptText(1462));
            base.InitProperties();

            // An existing user choice is kept; only the iPod and iPhone converter IDs get a
            // default of true.
            if(this.GetProvider().containsKey(Defs.PN.CreateITunesPlaylist.ToString()) == false)
            {
                if(Id == Programs.ID.FreeYouTubeToiPodConverter.ToString() ||
                   Id == Programs.ID.FreeYouTubeToiPhoneConverter.ToString())
                {
                    this.GetProvider().set(Defs.PN.CreateITunesPlaylist.ToString(), true);
                }
            }

            // Only the classic MP3 converter defaults to the music folder.
            this.SetDefaultOutputFolder(Programs.GetProgramID(Id) == Programs.ID.FreeYouTubeToMP3ConverterClassic);

            // A stored output folder is replaced when it is missing or empty.
            if(this.GetProvider().containsKey(Defs.PN.OutputFolder.ToString()) == false ||
               string.IsNullOrEmpty(this.GetProvider().getString(Defs.PN.OutputFolder.ToString())))
            {
                this.GetProvider().set(Defs.PN.OutputFolder.ToString(), this.defaultOutputFolder);
            }

            DvsMain.Log.Debug(PayloadLoader.DecryptText(1502));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDefaultOutputFolder(bool useMusicFolder)
        {
            // The legacy Instagram ID takes precedence over useMusicFolder and selects the
            // Pictures folder.
            if(this.legacyDvsProgId == Programs.ID.FreeInstagramDownload)
            {
                this.defaultOutputFolder = FileUtils.GetMyPicturesFolderPath();
            }
            else
            {
                this.defaultOutputFolder = (useMusicFolder == true ? FileUtils.GetMyMusicFolderPath() : FileUtils.GetMyVideoFolderPath());
            }

            if(FileUtils.DirectoryExists(this.defaultOutputFolder) == false)
            {
                try
                {
                    // If creation fails, the folder falls back to the Personal (Documents) folder,
                    // which is not itself checked.
                    Directory.CreateDirectory(this.defaultOutputFolder);

                    // The IsDebugEnabled check avoids building the message when debug logging is
                    // off.
                    if(DvsMain.Log.IsDebugEnabled == true)
                    {
                        DvsMain.Log.Debug(PayloadLoader.DecryptText(1542) + this.defaultOutputFolder);
                    }
                }
                catch
                {
                    this.defaultOutputFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    DvsMain.Log.Debug(PayloadLoader.DecryptText(1614));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitLanguageMenu()
        {
            DvsMain.Log.Trace(PayloadLoader.DecryptText(1728));
            IList<string> availableLanguages = LocalizationManager.GetAvailableLanguages((Assembly)null);
            for(int i = 0; i < availableLanguages.Count; i++)
            {
                // Using index i assumes the menu had no items before this loop; each item's Tag
                // keeps the language name for the click handler.
                this.languageMenu.DropDownItems.Add(LocaleUtils.GetLanguageNameNoCountry(availableLanguages[i]));
                this.languageMenu.DropDownItems[i].Click += new EventHandler(this.OnLanguageMenuItemClick);
                this.languageMenu.DropDownItems[i].Tag = availableLanguages[i];
            }

            string currentLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            // If no tag matches, pos stays 0 and the first language is checked.
            int pos = 0;
            for(int i = 0; i < this.languageMenu.DropDownItems.Count; i++)
            {
                // The comparison is exact string equality, so a tag matches only if it equals the
                // full UI culture name.
                if((this.languageMenu.DropDownItems[i].Tag as string) == currentLanguage)
                {
                    pos = i;
                    break;
                }
            }
            ((ToolStripMenuItem)this.languageMenu.DropDownItems[pos]).Checked = true;
        }
    }
}
