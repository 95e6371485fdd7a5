using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.AppSkin;
using DVDVideoSoft.Presets;
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Base of a program's main window: it owns the program's identity (Id, registry key, roaming
    /// folder), the stored preferences (provider), the program properties (propman), the
    /// localization manager, presets, proxy settings, the splash and the hand-over to the update,
    /// subscription, banner and analytics services.
    /// </summary>
    public class DvsMain : LocalizableForm
    {
        /// <summary>
        /// State of the progress shown on the taskbar button.
        /// </summary>
        public enum UIProgressState { NoProgress, Indeterminate, Normal, Error, Paused }

        protected enum FinishSound { Success }

        protected delegate bool AskAboutProxyLoginDelegate(ref bool bRememberPasswd, ref string userName, ref string passwd, string proxyServer);

        /// <summary>Property that holds the program title.</summary>
        public const string App_Title_PN = "App_Title";
        /// <summary>Property that switches the tag editing menu items on.</summary>
        public const string App_TagsEditingEnabled_EN = "App_TagsEditingEnabled";

        public static ILogWriter Log = Logger.GetLogger(typeof(DvsMain).FullName);

        protected PropsProvider provider;
        protected PropertyManager propman;
        protected LocalizationManager locMgr;
        protected ThemeLoader themeLoader;
        protected UpdateChecker updateChecker;
        protected PresetCollection customPresetCollection;

        /// <summary>Program id, the name of a Programs.ID value.</summary>
        protected string Id;
        protected Programs.ID legacyDvsProgId;
        protected string appAsmName;
        protected string appRegKey;
        protected string appRoamingPath;
        protected string defaultOutputFolder;

        protected bool m_bActivated;
        protected bool m_bShowOfferScreen;
        protected bool m_bRunningFirstTimeAfterInstallation;

        protected bool m_bProxyIsChanged;
        protected bool bAuthRequired;
        protected bool bRememberPasswd;
        protected object setSystemProxyLocker = new object();

        /// <summary>Set once the program is asked to exit; worker loops poll it.</summary>
        protected ManualResetEvent appExitRequestedEvent = new ManualResetEvent(false);

        private Form splash;
        private SubscriptionManager ssManager;

        public DvsMain()
        {
            this.appAsmName = GetType().Assembly.GetName().Name;
            this.Id = this.appAsmName;
            this.legacyDvsProgId = Programs.GetProgramID(this.Id);
            this.appRegKey = Programs.GetRegKey(this.legacyDvsProgId);
            this.appRoamingPath = FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, this.appAsmName);

            // The stored culture is made current here, before the derived window creates its
            // controls from the resources.
            this.locMgr = new LocalizationManager(this.appRegKey);
            this.propman = new PropertyManager(
                AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar,
                Programs.GetHumanName(this.Id));

            this.Load += new EventHandler(this.OnBaseFormLoad);
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.Shown += new EventHandler(this.OnBaseFormShown);
        }

        public PropsProvider GetProvider()
        {
            return this.provider;
        }

        /// <summary>
        /// Loads the program properties and the stored preferences, applies the stored culture,
        /// loads the presets and the subscription state, and prepares the update checker. The
        /// derived window calls it once its controls exist.
        /// </summary>
        public virtual void Init(bool configurationRequired, bool needToCreateDirs = true)
        {
            Log.Debug("DvsMain.Init: " + this.Id);

            // A program started for the first time has no stored preferences under its key yet.
            this.m_bRunningFirstTimeAfterInstallation = !Regedit.KeyExists(false, this.appRegKey);
            this.provider = new PropsProvider(new RegistryPropsReader(this.appRegKey));

            if (needToCreateDirs && !Directory.Exists(this.appRoamingPath))
            {
                Directory.CreateDirectory(this.appRoamingPath);
            }

            this.themeLoader = new ThemeLoader(this);

            this.ReadSubscriptionInfo();

            if (configurationRequired)
            {
                this.LoadPresets();
            }

            this.updateChecker = new UpdateChecker(Log, this.legacyDvsProgId, this.GetType().Assembly.GetName().Version.ToString());
            this.updateChecker.checkCompleted += new UpdateChecker.CheckCompletedHandler(this.OnUpdateCheckerCompleteInvoker);

            this.CheckForPrerequisites();
        }

        /// <summary>
        /// Puts the program's identity and licence state into the preferences, where the
        /// download helpers and the options dialog read them.
        /// </summary>
        protected virtual void InitProperties()
        {
            this.provider.set(Defs.PN.AppId.ToString(), (int)this.legacyDvsProgId);
            this.provider.set(Defs.PN.IsActivated.ToString(), this.m_bActivated);
        }

        /// <summary>
        /// The derived window loads its own preset files; the base has none.
        /// </summary>
        protected virtual bool LoadPresets()
        {
            return true;
        }

        /// <summary>
        /// Writes the stored preferences back under the program's registry key, and the log level
        /// to the logger (which keeps it under its own key).
        /// </summary>
        protected virtual void WriteProviderValues()
        {
            if (this.provider == null)
            {
                return;
            }
            foreach (string key in this.provider.StorableKeys)
            {
                Regedit.WriteValue(false, this.appRegKey, key, this.provider.getAsString(key));
            }
            Logger.LogLevel = this.provider.getInt(Defs.PN.LogLevel.ToString());
        }

        protected virtual bool CheckForPrerequisites()
        {
            return true;
        }

        /// <summary>
        /// Start-up checks that the derived window runs once it is shown.
        /// </summary>
        protected virtual void doStartupCheck()
        {
        }

        protected virtual string GetLocalizedString(string id)
        {
            return id;
        }

        protected virtual void StartWaitForSomeActions()
        {
        }

        protected virtual void FinishWaitForSomeActions()
        {
        }

        #region Form
        public void SetSplash(Form splash)
        {
            this.splash = splash;
        }

        protected void CloseSplash()
        {
            Form s = this.splash;
            this.splash = null;
            if (s == null || s.IsDisposed)
            {
                return;
            }
            if (s.InvokeRequired)
            {
                s.BeginInvoke(new MethodInvoker(s.Close));
            }
            else
            {
                s.Close();
            }
        }

        /// <summary>
        /// The window takes its texts once the derived window has initialized.
        /// </summary>
        private void OnBaseFormLoad(object sender, EventArgs e)
        {
            this.locMgr.Add(this);
            this.BeforeSetCulture();
            this.SetCulture(this.locMgr.CurrentCulture);
        }

        private void OnBaseFormShown(object sender, EventArgs e)
        {
            this.CloseSplash();
            this.doStartupCheck();
        }

        /// <summary>
        /// Hooked to FormClosing: asks the workers to stop and writes the preferences.
        /// </summary>
        protected virtual void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }
            this.appExitRequestedEvent.Set();
            this.WriteProviderValues();
        }

        /// <summary>
        /// Applies the current culture's resources to the window's controls; a window without
        /// resources keeps its texts.
        /// </summary>
        protected void ApplyCultureToControls()
        {
            if (GetType().Assembly.GetManifestResourceInfo(GetType().FullName + ".resources") == null)
            {
                return;
            }
            ApplyResourcesToControls(new System.ComponentModel.ComponentResourceManager(GetType()), Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// A program whose prerequisites need telling the user shows them here; the base has none.
        /// </summary>
        protected virtual void ShowPrerequisiteForm()
        {
        }

        /// <summary>
        /// Shows progress on the taskbar button: done of total items, percent of the whole.
        /// </summary>
        protected void displayProgress(float percent, int done, int total)
        {
            this.changeProgressState(percent > 0f ? UIProgressState.Normal : UIProgressState.NoProgress);
            TaskbarProgress.SetValue(this, (ulong)Math.Max(0f, percent), 100UL);
        }

        protected void changeProgressState(UIProgressState state)
        {
            TaskbarProgress.SetState(this, (int)state);
        }

        /// <summary>
        /// Plays the sound for the end of a batch when sounds are switched on.
        /// </summary>
        protected void PlayFinishSound(FinishSound sound)
        {
            if (this.provider.getBool(Defs.PN.EnableSounds.ToString()))
            {
                System.Media.SystemSounds.Asterisk.Play();
            }
        }
        #endregion

        #region Titles, folders, presets
        public string getAppTitleWithVersion()
        {
            Version v = GetType().Assembly.GetName().Version;
            return this.GetAppTitle() + " " + v.ToString();
        }

        public string getAppTitleWithShortVersion()
        {
            Version v = GetType().Assembly.GetName().Version;
            return this.GetAppTitle() + " " + v.Major + "." + v.Minor;
        }

        private string GetAppTitle()
        {
            string title = this.propman != null && this.propman.ContainsKey(App_Title_PN) ? this.propman[App_Title_PN] : null;
            return string.IsNullOrEmpty(title) ? Programs.GetHumanName(this.legacyDvsProgId) : title;
        }

        /// <summary>
        /// The stored output folder, or the default one when none is stored.
        /// </summary>
        protected string getOutputFolder()
        {
            string folder = this.provider != null ? this.provider.getString(Defs.PN.OutputFolder.ToString()) : null;
            return string.IsNullOrEmpty(folder) ? this.defaultOutputFolder : folder;
        }

        /// <summary>
        /// Name of the program's preset file: the program id with the xml extension.
        /// </summary>
        protected string GetProfileXmlFileName()
        {
            return this.Id + ".xml";
        }

        protected IPropsSaveToHelper GetPropsSaver()
        {
            return (IPropsSaveToHelper)this.provider;
        }
        #endregion

        #region Proxy
        /// <summary>
        /// Reads the proxy settings kept for all programs under the common key into the provider.
        /// </summary>
        protected void ReadProxySettingsFromRegistry()
        {
            string key = Programs.GetRegKey(Programs.ID.FreeStudio);
            this.provider.set(Defs.CommonPN.UseProxy.ToString(), Regedit.ReadInt(false, key, Defs.CommonPN.UseProxy.ToString(), (int)NetUtils.ProxyConfiguration.SystemProxy));
            this.provider.set(Defs.PN.ProxyAddress.ToString(), Regedit.ReadString(false, key, Defs.PN.ProxyAddress.ToString(), ""));
            this.provider.set(Defs.PN.ProxyPort.ToString(), Regedit.ReadString(false, key, Defs.PN.ProxyPort.ToString(), ""));
            this.provider.set(Defs.PN.ProxyUserName.ToString(), Regedit.ReadString(false, key, Defs.PN.ProxyUserName.ToString(), ""));
            this.provider.set(Defs.PN.ProxyPassword.ToString(), Regedit.ReadString(false, key, Defs.PN.ProxyPassword.ToString(), ""));
        }

        /// <summary>
        /// Writes the proxy settings back under the common key; a change marks m_bProxyIsChanged.
        /// </summary>
        protected void WriteProxySettingsToRegistry()
        {
            string key = Programs.GetRegKey(Programs.ID.FreeStudio);
            int useProxy = this.provider.getInt(Defs.CommonPN.UseProxy.ToString());
            if (Regedit.ReadInt(false, key, Defs.CommonPN.UseProxy.ToString(), (int)NetUtils.ProxyConfiguration.SystemProxy) != useProxy
                || Regedit.ReadString(false, key, Defs.PN.ProxyAddress.ToString(), "") != this.provider.getString(Defs.PN.ProxyAddress.ToString())
                || Regedit.ReadString(false, key, Defs.PN.ProxyPort.ToString(), "") != this.provider.getString(Defs.PN.ProxyPort.ToString()))
            {
                this.m_bProxyIsChanged = true;
            }
            Regedit.WriteValue(false, key, Defs.CommonPN.UseProxy.ToString(), useProxy);
            Regedit.WriteValue(false, key, Defs.PN.ProxyAddress.ToString(), this.provider.getString(Defs.PN.ProxyAddress.ToString()) ?? "");
            Regedit.WriteValue(false, key, Defs.PN.ProxyPort.ToString(), this.provider.getString(Defs.PN.ProxyPort.ToString()) ?? "");
            Regedit.WriteValue(false, key, Defs.PN.ProxyUserName.ToString(), this.provider.getString(Defs.PN.ProxyUserName.ToString()) ?? "");
            Regedit.WriteValue(false, key, Defs.PN.ProxyPassword.ToString(), this.bRememberPasswd ? (this.provider.getString(Defs.PN.ProxyPassword.ToString()) ?? "") : "");
        }

        /// <summary>
        /// Checks that the proxy in use lets a request through. When it asks for credentials,
        /// bAuthRequired is set and, if askUser, the user is asked for them; the answer is stored
        /// in the provider. Returns false while the proxy still refuses.
        /// </summary>
        protected bool CheckProxy(bool askUser)
        {
            lock (this.setSystemProxyLocker)
            {
                WebProxy proxy = this.GetWebProxy();
                if (proxy == null)
                {
                    this.bAuthRequired = false;
                    return true;
                }
                this.bAuthRequired = IsProxyAuthRequired(proxy);
                if (!this.bAuthRequired)
                {
                    return true;
                }
                if (!askUser)
                {
                    return false;
                }
                string userName = this.provider.getString(Defs.PN.ProxyUserName.ToString());
                string passwd = this.provider.getString(Defs.PN.ProxyPassword.ToString());
                if (!this.AskAboutProxyLogin(ref this.bRememberPasswd, ref userName, ref passwd, proxy.Address.ToString()))
                {
                    return false;
                }
                this.provider.set(Defs.PN.ProxyUserName.ToString(), userName);
                this.provider.set(Defs.PN.ProxyPassword.ToString(), passwd);
                this.m_bProxyIsChanged = true;
                this.bAuthRequired = IsProxyAuthRequired(this.GetWebProxy());
                return !this.bAuthRequired;
            }
        }

        /// <summary>
        /// Sends one request through the proxy; true when the proxy answers 407.
        /// </summary>
        private static bool IsProxyAuthRequired(WebProxy proxy)
        {
            if (proxy == null)
            {
                return false;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(DvsUrls.CompanyRootUrl);
                request.Proxy = proxy;
                request.Method = "HEAD";
                request.Timeout = 10000;
                using (request.GetResponse())
                {
                }
                return false;
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                return response != null && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired;
            }
        }

        protected virtual bool AskAboutProxyLogin(ref bool bRememberPasswd, ref string userName, ref string passwd, string proxyServer)
        {
            return false;
        }

        protected virtual WebProxy GetWebProxy()
        {
            return null;
        }

        protected virtual void UpdateProxySettings()
        {
        }
        #endregion

        #region Services
        /// <summary>
        /// Reads the stored subscription through the subscription manager.
        /// </summary>
        protected void ReadSubscriptionInfo()
        {
            string fileName = Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData), SubscriptionHelper.NewSubscriptionFileName);
            this.m_bActivated = this.getSSManager().isSubscriptionActive(fileName, this.Id);
            this.provider.set(Defs.PN.IsActivated.ToString(), this.m_bActivated);
        }

        protected SubscriptionManager getSSManager()
        {
            if (this.ssManager == null)
            {
                this.ssManager = new SubscriptionManager(Log);
            }
            return this.ssManager;
        }

        /// <summary>
        /// Checks for a newer version in the background; a silent check reports only an available
        /// update.
        /// </summary>
        protected void doStartupCheckForUpdates(bool silent)
        {
            this.updateChecker.checkForUpdate(!silent, true);
        }

        /// <summary>
        /// When an update is known to be available, offers it; handled tells whether the offer
        /// was shown, taking over the action the user started.
        /// </summary>
        protected void checkVersionAndShowDialog(out bool handled)
        {
            handled = this.updateChecker != null && this.updateChecker.Result == UpdateCheckResult.UpdateIsAvailable;
            if (handled)
            {
                this.OnUpdateCheckerComplete(this.updateChecker.Result, this.updateChecker.sNewVersion);
            }
        }

        private void OnUpdateCheckerCompleteInvoker(UpdateCheckResult result, string sNewVersion)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateChecker.CheckCompletedHandler(this.OnUpdateCheckerCompleteInvoker), result, sNewVersion);
                return;
            }
            this.OnUpdateCheckerComplete(result, sNewVersion);
        }

        protected virtual void OnUpdateCheckerComplete(UpdateCheckResult result, string sNewVersion)
        {
        }

        /// <summary>
        /// Asks the ads service for a banner on a worker thread and shows it after delayInMs.
        /// </summary>
        protected void getBannerParamsAndShowBannerInThread(int delayInMs)
        {
            if (this.m_bActivated)
            {
                return;
            }
            Thread thread = new Thread(delegate ()
            {
                DVDVideoSoft.Utils.AdsHelper.CommonAdsUrl lnk = DVDVideoSoft.Utils.AdsHelper.getRandomBannerLink();
                this.showBanner(lnk, delayInMs);
            });
            thread.IsBackground = true;
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thread.Start();
        }

        protected virtual void showBanner(DVDVideoSoft.Utils.AdsHelper.CommonAdsUrl lnk, int delayInMs = 100)
        {
        }

        protected void sendDvsAnalyticsEvent(IList<string> eventParams)
        {
            DvsAnalytics.SendEvent(this.Id, eventParams);
        }
        #endregion
    }
}
