/*
 * Handles the main window's download progress, per-item status updates, stream choice, registry
 * sync and web banner. Queue progress is weighted by each item's share of the total duration.
 * Items are marked failed or stamped with a download date on the UI thread, and several methods
 * re-post themselves there through InvokeOnControl before touching controls. InitializeBanner
 * creates and wires the banner. showBanner makes it visible and starts bannerTimer, OnBannerReady
 * shrinks downloadView by the banner height, and OnCloseBanner either gives that height back or
 * starts storeOfferTimer.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Controls;
using DVDVideoSoft.SlibPinv;
using DVDVideoSoft.YouTubeResources;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.SubscriptionMgr2;
using Core;
using Localization;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// Sums each counted item's progress (0..100) times its duration as a fraction of
        /// GetTotalDuration, so the result stays within 0..100 when the counted durations add up to
        /// the total. Example: items of 60 s and 40 s out of 100 s, at 50% and 100%, give 50 * 0.6
        /// + 100 * 0.4 = 70. Any exception is logged and the sum gathered so far is returned.
        /// </summary>
        private float ComputeWeightedProgress()
        {
            float totalItemProgress = 0.0f;

            try
            {
                float totalTime = (float)GetTotalDuration();

                foreach (DliItem item in downloadView.Items)
                {
                    double itemDuration;

                    float itemProgress = 0.0f;

                    // Only items with the helper flag or still in currentRunItems count; every other
                    // item adds nothing.
                    if (!IsItemActive(item) && !currentRunItems.Contains(item))
                    {
                        continue;
                    }

                    // A multi item is weighted by the summed duration of its selected videos,
                    // taken from its DliItemInfo; a single item is weighted by its own duration.
                    if (item.IsMultiItem)
                    {
                        itemDuration = (item.UserData as DliItemInfo).SelectedVideosDuration;
                    }
                    else
                    {
                        itemDuration = item.Duration;
                    }
                    itemDuration /= totalTime;

                    // An item without the flag that is still in currentRunItems counts as complete.
                    if (!IsItemActive(item))
                    {
                        itemProgress = 100.0f;
                    }
                    else if (item.IsMultiItem)
                    {
                        itemProgress = item.Progress;
                    }
                    else
                    {
                        // With conversion enabled, a single item's run is split into halves:
                        // download progress maps to 0..50 and the Converting state adds 50. So an
                        // item converting at 40% gives 50 * (1 + 0.4) = 70. Without conversion the
                        // raw progress is used.
                        itemProgress = GetProvider().getBool(Preferences.ConversionNeeded.ToString()) ? 50.0f * ((item.State == DliItem.ItemState.Converting ? 1 : 0) + item.Progress / 100.0f) : item.Progress;
                    }

                    totalItemProgress += (float)(itemProgress * itemDuration);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Unable to get qUeueItem's progress. " + ex.Message);
            }

            return totalItemProgress;
        }

        /// <summary>
        /// Off the UI thread it re-posts itself with the same arguments. On the UI thread it sets
        /// the error status from the item's last error, using the no-video message when extra is
        /// null or empty, and then sets the state to Failed.
        /// </summary>
        private void MarkItemFailed(DliItem item, string extra)
        {
            if (!InvokeRequired)
            {
                SetItemErrorStatus(item, (item.UserData as DliItemInfo).LastError, string.IsNullOrEmpty(extra) ? GetNoVideoToDownloadMessage() : extra);
                item.State = DliItem.ItemState.Failed;
                return;
            }

            InvokeOnControl(this, new Action<DliItem, string>(MarkItemFailed), new object[] { item, extra });
        }

        private void SetDownloadDate(DliItem item, DateTime dt)
        {
            (item.UserData as DliItemInfo).DownloadDate = dt;
        }

        /// <summary>
        /// Records the current local time as the download date and shows it in the status text in
        /// the short general date/time pattern ("g").
        /// </summary>
        private void StampDownloadDate(DliItem item)
        {
            (item.UserData as DliItemInfo).DownloadDate = DateTime.Now;
            item.Status = (item.UserData as DliItemInfo).DownloadDate.ToString("g");
        }

        /// <summary>
        /// Reads the DesiredVideoQuality and PreferMP4 preferences and hands them, with the loaded
        /// presets, to DownloadItemHelper.SelectBestStream, which picks the item's stream.
        /// </summary>
        private void EnqueueForConversion(DliItem item)
        {
            int quality;

            if (Log.IsDebugEnabled)
            {
                Log.Debug("VideoQuality set to: ");
            }

            quality = GetProvider().getInt(Defs.PN.DesiredVideoQuality.ToString());

            DownloadItemHelper.SelectBestStream(presetCollection.Presets, quality, item, GetProvider().getBool(Preferences.PreferMP4.ToString()));
        }

        /// <summary>
        /// A flag is written only when the provider's value differs from the stored one. A missing
        /// registry value reads as 1 and a missing provider value defaults to true, so with neither
        /// set nothing is written.
        /// </summary>
        protected override void WriteProviderValues()
        {
            bool currVal;
            bool currParseDmPlaylists;
            bool parseDmPlaylists;
            bool useCookies;

            // Read params
            currVal = Regedit.ReadInt(false, Programs.DVS_REG_ROOT + Programs.ID.FreeStudio.ToString(), Defs.CommonPN.UseCookies.ToString(), 1) > 0;
            currParseDmPlaylists = Regedit.ReadInt(false, Programs.DVS_REG_ROOT + Programs.ID.FreeStudio.ToString(), Preferences.ParseDMPlaylists.ToString(), 1) > 0;

            // Write params
            useCookies = GetProvider().get<bool>(Defs.CommonPN.UseCookies.ToString(), true);
            if (currVal != useCookies)
            {
                Regedit.WriteValue(false, Programs.GetRegKey(Programs.ID.FreeStudio), Defs.CommonPN.UseCookies.ToString(), useCookies ? 1 : 0);
            }
            parseDmPlaylists = GetProvider().get<bool>(Preferences.ParseDMPlaylists.ToString(), true);
            if (currParseDmPlaylists != parseDmPlaylists)
                Regedit.WriteValue(false, Programs.GetRegKey(Programs.ID.FreeStudio), Preferences.ParseDMPlaylists.ToString(), parseDmPlaylists ? 1 : 0);

            // Write proxy settings
            WriteProxySettingsToRegistry();

            // Call base function
            base.WriteProviderValues();

            // Cleared only after the preference, proxy and base writes have all been issued.
            Regedit.WriteValue(false, Programs.GetRegKey(Programs.ID.FreeStudio), Defs.PN.ProgramTerminatedUnexpectedly.ToString(), 0);
        }

        /// <summary>
        /// Creates the banner hidden and subscribes the handlers for link clicks, closing,
        /// readiness, page loads and blocked-link navigation. It must run before showBanner, which
        /// returns early while webBanner is null.
        /// </summary>
        void InitializeBanner()
        {
            webBanner = new WebBanner(DvsMain.Log);
            webBanner.Parent = this;
            webBanner.Visible = false;
            webBanner.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
            webBanner.onLinkClicked += OnLinkClicked;
            webBanner.onCloseBanner += OnCloseBanner;
            webBanner.onBannerReady += OnBannerReady;
            webBanner.onPageLoaded += OnPageLoaded;
            webBanner.onBlackLinkNavigation += HandleBlackLinkNavigation;
        }

        /// <summary>
        /// Stops bannerTimer while UpdateBannerAd refreshes the ad, then restarts it so the next
        /// timed refresh counts from now.
        /// </summary>
        void HandleBlackLinkNavigation()
        {
            bannerTimer.Stop();
            UpdateBannerAd(true, false);
            bannerTimer.Start();
        }


        /// <summary>
        /// An ads error is reported only when the loaded URL lacks expectedPageUrl as a substring;
        /// a matching page does nothing.
        /// </summary>
        void OnPageLoaded(string pageUrl)
        {
            if (!pageUrl.Contains(expectedPageUrl))
            {
                ReportAdsShowError(PayloadLoader.DecryptText(9554));
            }
        }

        /// <summary>
        /// Shows the premium offer dialog in the current UI language, and only results 4 and 5 go
        /// on to the store. The store URL is localized, its HTTP prefix is removed and put back in
        /// front, one substring is replaced, and a suffix is appended for the better offer.
        /// </summary>
        void OpenStorePage(bool betterOffer = false)
        {
            string storeUrl;
            int value;
            string cultureName;

            cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            value = -1;

            // Try to show Premium Offer dialog...
            try
            {
                value = dlforms.showPremiumOfferForm((uint)Handle.ToInt32(), LocaleUtils.csharpLangToQtLang(cultureName));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            if (value != 4 && value != 5)
            {
                return;
            }

            storeUrl = DvsUrls.kHttpPrefix + LocaleUtils.FormatDvsStringWithCultureID(DvsUrls.StoreUrl, false, 0, false).Replace(DvsUrls.kHttpPrefix, "").Replace(PayloadLoader.DecryptText(9566), PayloadLoader.DecryptText(9574));
            if (betterOffer)
            {
                storeUrl += PayloadLoader.DecryptText(9580);
            }

            // The store page is handed to the browser opener, as the store menu's is
            // (OpenStorePage(sender, e)). The analytics event is sent only when the page opened.
            if (NetUtils.OpenUrlInBrowser(storeUrl) == 0 && betterOffer)
            {
                sendDvsAnalyticsEvent(new List<string>() { PayloadLoader.DecryptText(9604), PayloadLoader.DecryptText(9622), PayloadLoader.DecryptText(9634) });
            }

        }



        /// <summary>
        /// Link clicks are passed to the two-argument OpenStorePage overload, with null event args.
        /// </summary>
        void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenStorePage(sender, null);
        }

        /// <summary>
        /// Places the banner directly above titleLabel and shrinks downloadView by the banner
        /// height; OnCloseBanner gives that height back when m_bActivated is set.
        /// </summary>
        void OnBannerReady(object sender, EventArgs e)
        {
            webBanner.Location = new Point(0, titleLabel.Location.Y - webBanner.Height);
            downloadView.Height -= webBanner.Height;
        }

        #region Banner Management
        /// <summary>
        /// Re-invokes itself on the UI thread when needed. It does nothing if the banner is
        /// missing, already visible or lnk is null. Otherwise it fills the link text with the
        /// subscription price, shows the banner after delayInMs, starts bannerTimer and lays the
        /// controls out again.
        /// </summary>
        protected override void showBanner(DVDVideoSoft.Utils.AdsHelper.CommonAdsUrl lnk, int delayInMs = 100)
        {
            if (InvokeRequired)
            {
                InvokeOnControl(this, new Action<DVDVideoSoft.Utils.AdsHelper.CommonAdsUrl, int>(showBanner), new object[] { lnk, delayInMs });
                return;
            }

            if (webBanner == null)
            {
                return;
            }
            if (webBanner.Visible)
            {
                return;
            }
            if (lnk == null)
            {
                return;
            }
            webBanner.LinkText = string.Format((string)GetBuyJustForTemplate(), SUBSCRIPTION_PRICE);
            webBanner.Parent = this;
            webBanner.Visible = true;
            webBanner.showBanner(lnk, delayInMs, 0);
            bannerTimer.Start();
            LayoutControls();
        }

        /// <summary>
        /// With m_bActivated set, stops the refresh timer and returns the banner's height to
        /// downloadView. Otherwise it resets storeOfferTimer's Tag to 0 and starts that timer,
        /// leaving the layout unchanged.
        /// </summary>
        void OnCloseBanner(object arg1, EventArgs arg2)
        {
            if (InvokeRequired)
            {
                InvokeOnControl(this, new EventHandler<EventArgs>(OnCloseBanner), new object[] { arg1, arg2 });
                return;
            }
            if (m_bActivated)
            {
                bannerTimer.Stop();
                downloadView.Height += webBanner.Height;
                LayoutControls();
            }
            else
            {
                storeOfferTimer.Tag = 0;
                storeOfferTimer.Start();
            }
        }
        #endregion

        /// <summary>
        /// With exactly one item selected, opens that item's location. Otherwise it creates the
        /// configured output folder if needed and opens it, and any exception on that path is
        /// swallowed.
        /// </summary>
        void OpenOutputFolder()
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug("Sending cancel download event to GA: " + 1);
            }

            if (downloadView.SelectedItems.Count == 1)
            {
                OpenOutputLocation(null, null);
                return;
            }

            try
            {
                Directory.CreateDirectory(GetProvider().getString(Defs.PN.OutputFolder.ToString()));

                if(Directory.Exists(GetProvider().getString(Defs.PN.OutputFolder.ToString())))
                {
                    // Only the FileName of this ProcessStartInfo is used, passed to
                    // FileUtils.OpenDirectory.
                    var pi = new ProcessStartInfo(GetProvider().getString(Defs.PN.OutputFolder.ToString()));
                    FileUtils.OpenDirectory(pi.FileName);
                }
            }
            catch { }
        }
    }
}
