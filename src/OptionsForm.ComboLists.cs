/*
 * Fills the options dialog's combo boxes and handles a background activation request and its
 * result. Each Load method keeps the combo's current selection if there is one, otherwise reads
 * the stored preference from provider, rebuilds the items, and resets an out-of-range index to 0,
 * so the methods can be re-run without losing the user's choice. OnActivationWork has the DoWork
 * handler signature and turns the registration delegate's outcome, or any exception, into an
 * ActivationResult. AfterPerformRegistration moves itself onto the UI thread, then updates the
 * controls and connection limits from that result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DVDVideoSoft.DialogForms;
using DVDVideoSoft.SubscriptionMgr2;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {
        private static void BuildSeparatorItems()
        {
            // Clearing first lets the static map be rebuilt on every call instead of adding
            // entries on top of earlier ones.
            separators.Clear();

            separators.Add(StringResourcesBase.Underline, StringResources.Underline);
            separators.Add(StringResourcesBase.Dot, StringResources.Dot);
            separators.Add(StringResourcesBase.Comma, StringResources.Comma);
            separators.Add(StringResourcesBase.Dash, StringResources.Dash);
            separators.Add(StringResourcesBase.Space, StringResources.Space);
            separators.Add(StringResourcesBase.None, StringResources.None);
        }

        private void LoadVideoSiteSettings()
        {
            videoSiteCombo.Items.Clear();
            videoSiteCombo.Items.Add(VideoSite.NicoVideo.ToString());

            // Only one site is added, so index 0 is always valid here.
            videoSiteCombo.SelectedIndex = 0;
        }

        private void LoadUpdateSettings()
        {
            // A SelectedIndex of -1 means nothing is selected yet, so only then is the stored
            // preference read; otherwise the on-screen choice survives the rebuild.
            int index = updateCheckCombo.SelectedIndex;

            if(index == -1)
            {
                index = provider.get(DVDVideoSoft.AppFxApi.Defs.PN.CheckForUpdatesIndex.ToString(), 0);
            }

            updateCheckCombo.Items.Clear();
            updateCheckCombo.Items.Add(GetCheckForUpdatesAutomatically());
            updateCheckCombo.Items.Add(GetCheckForUpdatesOnceAMonth());

            // Guards against stale stored values: a stored 5 with two items falls back to 0.
            updateCheckCombo.SelectedIndex = (index >= 0 && index < updateCheckCombo.Items.Count ? index : 0);

            // The combo stays usable only when activated; a successful activation in
            // AfterPerformRegistration enables it.
            updateCheckCombo.Enabled = provider.get(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
        }

        /// <summary>
        /// Translates a stored cookie-policy value into a combo position, and the order is not
        /// monotonic: stored 100 gives position 1, stored 3 gives 2, and any unlisted value such as
        /// 7 gives 0.
        /// </summary>
        private int MapCookiePolicy(int index)
        {
            switch(index)
            {
                case 0:
                    return 0;
                case 1:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 4;
                case 4:
                    return 5;
                case 100:
                    return 1;
                default:
                    return 0;
            }
        }

        private void LoadCookiePolicies()
        {
            int index = cookiePolicyCombo.SelectedIndex;

            if(index == -1)
            {
                // Only the stored value goes through MapCookiePolicy, because an existing
                // SelectedIndex is already a combo position.
                index = MapCookiePolicy(provider.get(DVDVideoSoft.AppFxApi.Defs.CommonPN.CookiePolicy.ToString(), 0));
            }

            cookiePolicyCombo.Items.Clear();
            // Six entries, whose order must match the positions MapCookiePolicy returns (0 to 5).
            cookiePolicyCombo.Items.Add(Localization.PayloadLoader.DecryptText(48264));
            cookiePolicyCombo.Items.Add(Localization.PayloadLoader.DecryptText(48298));
            cookiePolicyCombo.Items.Add(Localization.PayloadLoader.DecryptText(48340));
            cookiePolicyCombo.Items.Add(Localization.PayloadLoader.DecryptText(48358));
            cookiePolicyCombo.Items.Add(Localization.PayloadLoader.DecryptText(48374));
            cookiePolicyCombo.Items.Add(Localization.PayloadLoader.DecryptText(48382));

            cookiePolicyCombo.SelectedIndex = (index >= 0 && index < cookiePolicyCombo.Items.Count ? index : 0);
        }

        private void LoadProxyOptions()
        {
            int index = proxyModeCombo.SelectedIndex;

            if(index == -1)
            {
                // The stored value is used directly as the position, matching the add order below:
                // 0 no proxy, 1 system, 2 manual.
                index = provider.get(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseProxy.ToString(), 0);
            }

            proxyModeCombo.Items.Clear();
            proxyModeCombo.Items.Add(GetNoProxyOption());
            proxyModeCombo.Items.Add(GetSystemProxyOption());
            proxyModeCombo.Items.Add(GetManualProxyOption());

            proxyModeCombo.SelectedIndex = (index >= 0 && index < proxyModeCombo.Items.Count ? index : 0);
        }

        private void LoadHistoryOptions()
        {
            int index = clearHistoryCombo.SelectedIndex;

            if(index == -1)
            {
                // The default of 1 selects the weekly entry.
                index = provider.get(Main.Preferences.ClearHistoryIndex.ToString(), 1);
            }

            clearHistoryCombo.Items.Clear();
            clearHistoryCombo.Items.Add(GetDailyText());
            clearHistoryCombo.Items.Add(GetWeeklyText());
            clearHistoryCombo.Items.Add(GetMonthlyText());

            clearHistoryCombo.SelectedIndex = (index >= 0 && index < clearHistoryCombo.Items.Count ? index : 0);
        }

        private void OnActivationWork(object reg, DoWorkEventArgs e)
        {
            ActivationData data;

            // A missing or wrong-typed argument returns early and leaves e.Result null, as does a
            // null delegate below.
            if(e.Argument is ActivationData)
            {
                data = (ActivationData)e.Argument;
            }
            else
            {
                return;
            }

            try
            {
                if(performRegistrationDelegate != null)
                {
                    e.Result = performRegistrationDelegate(data);
                }
            }
            catch(DVDVideoSoft.SubscriptionMgr2.SubscriptionMgrException ex)
            {
                // Subscription errors keep their own system and custom codes, so the completion
                // side always receives an ActivationResult rather than an exception.
                DVDVideoSoft.SubscriptionMgr2.ActivationResult result = new DVDVideoSoft.SubscriptionMgr2.ActivationResult();
                
                result.ErrorCode = ex.SystemError;
                result.ExtendedErrorCode = ex.CustomError;
                
                e.Result = result;
                
                logger.Debug("Acceleration act:(" + 
                    ex.SystemError + ":" + ex.CustomError + ") " +
                    ex.ToString());
            }
            catch(Exception ex)
            {
                DVDVideoSoft.SubscriptionMgr2.ActivationResult result = new DVDVideoSoft.SubscriptionMgr2.ActivationResult();
                
                // Any other failure reports the fixed code 100001 in both fields.
                result.ErrorCode = 100001;
                result.ExtendedErrorCode = 100001;
                
                e.Result = result;
               
                logger.Debug("Acceleration act exception:" + ex.ToString());
            }
        }
        
        public void AfterPerformRegistration(DVDVideoSoft.SubscriptionMgr2.ActivationResult res)
        {
            if(this.InvokeRequired)
            {
                // When called from a worker thread, it re-posts itself to the UI thread and
                // returns, so everything below touches controls only on that thread.
                this.BeginInvoke(new ActivationCallback(AfterPerformRegistration), new object[]{res});
                return;
            }

            SetControlValues();

            logger.Debug(Localization.PayloadLoader.DecryptText(48602) + res.WebServerActivationInfo);

            // ErrorCode takes precedence, and ExtendedErrorCode is consulted only when ErrorCode
            // is 0. For example, ErrorCode 0 with ExtendedErrorCode 12 gives 12, which is not
            // success.
            int acceleration = res.ErrorCode;

            if(acceleration == 0)
            {
               acceleration = res.ExtendedErrorCode;
            }

            InvokeExternalAction(res, this);

            DVDVideoSoft.SubscriptionMgr2.SubscriptionHelper.GetRegistrationResultString(acceleration);

            // Success needs both codes to be zero and WebServerActivationState to be 1. Only then
            // are the connection maximums raised and the default connection count stored.
            if(acceleration == 0 && res.WebServerActivationState == 1)
            {
                updateCheckCombo.Enabled = true;

                accelerationConnectionsBox.Maximum = Main.MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION;
                accelerationConnectionsBox.Value = Main.DEFAULT_NR_OF_CONNECTIONS_WITH_ACCELERATION;

                provider.set(Main.Preferences.NumberOfConnections.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS_WITH_ACCELERATION);

                proxyConnectionsBox.Maximum = Main.MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION;
                proxyConnectionsBox.Value = Main.DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY;
            }

            // These are re-enabled whatever the outcome, so the user can try again.
            activationKeyBox.Enabled = true;
            activateButton.Enabled = true;
        }
    }
}
