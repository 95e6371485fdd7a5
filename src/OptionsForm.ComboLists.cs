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
            // Clearing first lets a repeat call add the same keys again.
            localizedStrings.Clear();

            localizedStrings.Add(StringResourcesBase.Underline, StringResources.Underline);
            localizedStrings.Add(StringResourcesBase.Dot, StringResources.Dot);
            localizedStrings.Add(StringResourcesBase.Comma, StringResources.Comma);
            localizedStrings.Add(StringResourcesBase.Dash, StringResources.Dash);
            localizedStrings.Add(StringResourcesBase.Space, StringResources.Space);
            localizedStrings.Add(StringResourcesBase.None, StringResources.None);
        }

        private void LoadVideoSiteSettings()
        {
            localeCombo.Items.Clear();
            localeCombo.Items.Add(VideoSite.NicoVideo.ToString());

            localeCombo.SelectedIndex = 0;
        }

        private void LoadUpdateSettings()
        {
            // SelectedIndex is read before Clear, which resets it to -1; -1 means the first load,
            // so the stored value is used instead.
            int index = sizeCombo.SelectedIndex;

            if(index == -1)
            {
                index = provider.get(DVDVideoSoft.AppFxApi.Defs.PN.CheckForUpdatesIndex.ToString(), 0);
            }

            sizeCombo.Items.Clear();
            sizeCombo.Items.Add(GetCheckForUpdatesAutomatically());
            sizeCombo.Items.Add(GetCheckForUpdatesOnceAMonth());

            // An out-of-range index falls back to the first item.
            sizeCombo.SelectedIndex = (index >= 0 && index < sizeCombo.Items.Count ? index : 0);

            // Update choice can only be changed once the product is activated; the default is not
            // activated.
            sizeCombo.Enabled = provider.get(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString(), false);
        }

        /// <summary>
        /// Converts a stored cookie-policy value to a list position: stored 100 becomes 1, stored 1
        /// to 4 shift up by one (for example, stored 2 becomes 3), and any other value falls back
        /// to 0.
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

        private void LoadServerOptions()
        {
            int index = fontCombo.SelectedIndex;

            if(index == -1)
            {
                index = MapCookiePolicy(provider.get(DVDVideoSoft.AppFxApi.Defs.CommonPN.CookiePolicy.ToString(), 0));
            }

            fontCombo.Items.Clear();
            fontCombo.Items.Add(Localization.PayloadLoader.DecryptText(48264));
            fontCombo.Items.Add(Localization.PayloadLoader.DecryptText(48298));
            fontCombo.Items.Add(Localization.PayloadLoader.DecryptText(48340));
            fontCombo.Items.Add(Localization.PayloadLoader.DecryptText(48358));
            fontCombo.Items.Add(Localization.PayloadLoader.DecryptText(48374));
            fontCombo.Items.Add(Localization.PayloadLoader.DecryptText(48382));

            fontCombo.SelectedIndex = (index >= 0 && index < fontCombo.Items.Count ? index : 0);
        }

        private void LoadProxyOptions()
        {
            int index = languageCombo.SelectedIndex;

            if(index == -1)
            {
                index = provider.get(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseProxy.ToString(), 0);
            }

            languageCombo.Items.Clear();
            languageCombo.Items.Add(GetNoProxyOption());
            languageCombo.Items.Add(GetSystemProxyOption());
            languageCombo.Items.Add(GetManualProxyOption());

            languageCombo.SelectedIndex = (index >= 0 && index < languageCombo.Items.Count ? index : 0);
        }

        private void LoadHistoryOptions()
        {
            int index = downloadsCombo.SelectedIndex;

            if(index == -1)
            {
                // With nothing stored, the second item is selected.
                index = provider.get(Main.Preferences.ClearHistoryIndex.ToString(), 1);
            }

            downloadsCombo.Items.Clear();
            downloadsCombo.Items.Add(GetDailyText());
            downloadsCombo.Items.Add(GetWeeklyText());
            downloadsCombo.Items.Add(GetMonthlyText());

            downloadsCombo.SelectedIndex = (index >= 0 && index < downloadsCombo.Items.Count ? index : 0);
        }

        private void OnActivationWork(object reg, DoWorkEventArgs e)
        {
            ActivationData data;

            if(e.Argument is ActivationData)
            {
                data = (ActivationData)e.Argument;
            }
            else
            {
                // Any other argument leaves e.Result null, as does a null delegate.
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
                
                // Non-subscription exceptions report 100001 in both code fields.
                result.ErrorCode = 100001;
                result.ExtendedErrorCode = 100001;
                
                e.Result = result;
               
                logger.Debug("Acceleration act exception:" + ex.ToString());
            }
        }
        
        public void AfterPerformRegistration(DVDVideoSoft.SubscriptionMgr2.ActivationResult res)
        {
            // Completion can arrive on a worker thread, so the call is re-posted to the UI thread
            // and returns before any control is touched.
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new ActivationCallback(AfterPerformRegistration), new object[]{res});
                return;
            }

            SetControlValues();

            logger.Debug(Localization.PayloadLoader.DecryptText(48602) + res.WebServerActivationInfo);

            int acceleration = res.ErrorCode;

            // The system error code wins; the extended code is only consulted when the system code
            // is 0.
            if(acceleration == 0)
            {
               acceleration = res.ExtendedErrorCode;
            }

            InvokeExternalAction(res, this);

            DVDVideoSoft.SubscriptionMgr2.SubscriptionHelper.GetRegistrationResultString(acceleration);

            // Success needs both a zero code and a web activation state of 1.
            if(acceleration == 0 && res.WebServerActivationState == 1)
            {
                sizeCombo.Enabled = true;

                // Maximum is raised before Value is set, because NumericUpDown rejects a Value
                // above the current Maximum.
                accelerationConnectionsBox.Maximum = Main.MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION;
                accelerationConnectionsBox.Value = Main.DEFAULT_NR_OF_CONNECTIONS_WITH_ACCELERATION;

                provider.set(Main.Preferences.NumberOfConnections.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS_WITH_ACCELERATION);

                connectionsBox.Maximum = Main.MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION;
                connectionsBox.Value = Main.DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY;
            }

            // The activation controls come back whatever the outcome, so the user can try again.
            activationKeyBox.Enabled = true;
            activateButton.Enabled = true;
        }
    }
}
