/*
 * Lays out and refreshes the options dialog of a Windows Forms app. It places controls whose
 * positions depend on other controls' sizes, switches the registration tab between an activated
 * and a not-activated look, fills link labels with built URLs, enables proxy fields by the
 * selected mode and picks which tab page to show. Settings are read from the shared provider
 * object under keys made from Defs.PN names. RefreshActivationState keeps buyLink's first Top in
 * formCounter, so each later call positions buyLink from that base.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {
        /// <summary>
        /// When adjustAccelerationBox is true, accelerationConnectionsBox moves to the smaller of
        /// two x values: 16 px past the info label, or 18 px left of the banner minus the box's own
        /// width. For example, with label right 300, banner left 500 and box width 60, the result
        /// is min(316, 422) = 316.
        /// </summary>
        private void LayoutOptionControls(bool adjustAccelerationBox = false)
        {
            UpdateGpuIcon();
            UpdateNamePreview();
            updateButton.Left = mainTabs.Right - updateButton.Width;

            if (adjustAccelerationBox)
            {
                int labelRight = accelerationInfoLabel.Right + 16;
                int bannerLeft = bannerBox.Left - accelerationConnectionsBox.Width - 18;
                accelerationConnectionsBox.Location = new Point(Math.Min(labelRight, bannerLeft), accelerationConnectionsBox.Top);
            }

            LayoutNumericControls();
            // Passes presetCombo as sender with null event args, so the format handler runs as if
            // the selection had just changed.
            OnFormatSelectionChanged(presetCombo, null);

            // When the EnableM3UOption setting is false, the title-length controls move up into
            // m3uPlaylistCheck's row. The up-down box sits 3 px higher than the check box.
            if (!provider.get<bool>(Defs.PN.EnableM3UOption.ToString()))
            {
                limitTitleCheck.Top = m3uPlaylistCheck.Top;
                maxTitleLengthUpDown.Top = m3uPlaylistCheck.Top - 3;
            }

            bool isActivated = provider.getBool(Defs.PN.IsActivated.ToString());
            if (isActivated)
            {
                // When activated, buyLink's height becomes the measured height of its text plus 2.
                Graphics graphics = registrationTab.CreateGraphics();
                buyLink.Height = (int)graphics.MeasureString(buyLink.Text, buyLink.Font).Height + 2;
            }

            // buttonPanel goes 10 px below buyLink when activated, or 14 px below activationKeyBox
            // otherwise. RefreshActivationState repeats this same rule.
            buttonPanel.Top = isActivated
                ? buyLink.Top + buyLink.Height + 10
                : activationKeyBox.Top + activationKeyBox.Height + 14;
        }

        private int GetDaysUntilExpiry()
        {
            // If the provider returns the default DateTime (year 1), the result is a large
            // negative day count.
            DateTime expiryDate = provider.get<DateTime>(Defs.PN.ExpiryDate.ToString(), default(DateTime));
            TimeSpan remaining = expiryDate - DateTime.Now;
            // Days is the whole-day part, truncated toward zero. For example, 2 days 23 hours
            // gives 2, and an expiry 12 hours in the past gives 0, not -1.
            return remaining.Days;
        }

        private void RefreshActivationState()
        {
            // formCounter captures buyLink's original Top on the first call, while it is still 0.
            // Later calls offset from that value, so repeated calls don't move the link further
            // each time.
            if (formCounter == 0)
                formCounter = buyLink.Top;

            bool isActivated = provider.getBool(Defs.PN.IsActivated.ToString());
            int daysLeft = GetDaysUntilExpiry();

            if (isActivated)
            {
                // A daysLeft of 0 or less shows the expired message. A positive count is inserted
                // into the valid-subscription format string.
                if (daysLeft > 0)
                    trialLabel.Text = string.Format((string)GetSubscriptionValidMessage(), daysLeft);
                else
                    trialLabel.Text = (string)GetLicenseExpiredMessage();
            }

            // offset stays 3 when activated. When not activated it becomes -9 for buy texts of 137
            // characters or more, and -3 otherwise.
            int offset = 3;
            // Above 96 DPI, buyLink takes accelerationInfoLabel's font.
            if (dpiX > 96f)
                buyLink.Font = accelerationInfoLabel.Font;

            if (!isActivated)
            {
                int textLength = buyLink.Text.Length;
                offset = textLength >= 137 ? -9 : -3;
            }

            buyLink.Top = formCounter + offset;
            // When activated, trialLabel is the only one of these five controls shown. When not
            // activated, the buy link, activate button, key box and license label are shown
            // instead.
            trialLabel.Visible = isActivated;
            buyLink.Visible = !isActivated;
            activateButton.Visible = !isActivated;
            activationKeyBox.Visible = !isActivated;
            licenseLabel.Visible = !isActivated;

            if (isActivated)
            {
                Graphics graphics = registrationTab.CreateGraphics();
                buyLink.Height = (int)graphics.MeasureString(buyLink.Text, buyLink.Font).Height + 2;
            }

            buttonPanel.Top = isActivated
                ? buyLink.Top + buyLink.Height + 10
                : activationKeyBox.Top + activationKeyBox.Height + 14;

            // Only the activated case changes the connection maximum; this method never lowers it.
            if (isActivated)
                accelerationConnectionsBox.Maximum = Main.MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION;
        }

        private void SetupPurchaseLinks()
        {
            websiteLink.Links.Clear();
            string siteUrl = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.CompanyWwwRootUrlLangTemplate, false, 0);
            // A text is appended when the site URL's last character is not '/'.
            if (siteUrl[siteUrl.Length - 1] != '/')
                siteUrl = siteUrl + Localization.PayloadLoader.DecryptText(50090);
            string guidesUrl = siteUrl + DvsUrls.GuidesUrlPart + Localization.PayloadLoader.DecryptText(50096);
            // The link covers the label from index 0 for the URL's length and carries the URL as
            // its link data.
            websiteLink.Links.Add(0, guidesUrl.Length, guidesUrl);

            helpLink.Links.Clear();
            string helpUrl = LocaleUtils.FormatDvsStringWithCultureID(DvsUrls.CompanyWwwRootUrlLangTemplate, Thread.CurrentThread.CurrentUICulture.Name, false, 0, false);
            if (!helpUrl.EndsWith(Localization.PayloadLoader.DecryptText(50218)))
                helpUrl = helpUrl + Localization.PayloadLoader.DecryptText(50224);
            // After GuidesUrlPart, the help URL gets the app title with a text replacement
            // applied, followed by one more appended text.
            helpUrl = helpUrl + DvsUrls.GuidesUrlPart
                + provider.getString(Defs.PN.AppTitle.ToString()).Replace(Localization.PayloadLoader.DecryptText(50230), Localization.PayloadLoader.DecryptText(50236))
                + Localization.PayloadLoader.DecryptText(50242);
            helpLink.Links.Add(0, helpUrl.Length, helpUrl);

            accelerationHelpLink.Links.Clear();
            // accelerationHelpLink reuses the same help URL as helpLink.
            accelerationHelpLink.Links.Add(0, helpUrl.Length, helpUrl);

            buyLink.Links.Clear();
            string linkSeparator = Localization.PayloadLoader.DecryptText(50254);
            string buyText = string.Format((string)GetBuyJustForTemplate(), Main.SUBSCRIPTION_PRICE)
                .Replace(Localization.PayloadLoader.DecryptText(50260), Localization.PayloadLoader.DecryptText(50268));
            // The formatted buy text is split at '|': the part before it is plain text and the
            // part after is the clickable link. Without a '|', the method returns with buyLink's
            // links cleared and its text unchanged.
            int splitIndex = buyText.IndexOf('|');
            if (splitIndex == -1)
                return;

            string leadingText = buyText.Substring(0, splitIndex).TrimEnd();
            string linkText = buyText.Substring(splitIndex + 1);
            buyLink.Text = leadingText + linkSeparator + linkText;
            // The link starts right after the trimmed leading text and the separator. For example,
            // a 3-character leading text and a 1-character separator put the link at index 4,
            // spanning linkText's length.
            buyLink.Links.Add(leadingText.Length + linkSeparator.Length, linkText.Length, OptionsForm.LinkType.BuySubscription);
        }

        private void UpdateProxyControls()
        {
            // Index 0 leaves every proxy field disabled.
            bool credentialsEnabled = proxyModeCombo.SelectedIndex > 0;
            // Index 1 enables only the user and password fields. Index 2 enables both them and
            // the proxy address fields.
            bool manualProxyEnabled = proxyModeCombo.SelectedIndex == 2;

            proxyPortLabel.Enabled = manualProxyEnabled;
            proxyPortBox.Enabled = manualProxyEnabled;
            proxyHostLabel.Enabled = manualProxyEnabled;
            proxyHostBox.Enabled = manualProxyEnabled;

            proxyPasswordLabel.Enabled = credentialsEnabled;
            proxyPasswordBox.Enabled = credentialsEnabled;
            proxyUserLabel.Enabled = credentialsEnabled;
            proxyUserBox.Enabled = credentialsEnabled;
        }

        private void UpdateNamePreview()
        {
            string originalName = DVDVideoSoft.DialogForms.StringResources.OriginalName;
            // The preview shows the name built from OriginalName, shortened to fit the label.
            string displayName = TruncateTextToWidth(MakeName(originalName, true));
            namePreviewLabel.Text = string.Format(Localization.PayloadLoader.DecryptText(50274), displayName);
            PlaceNamePreview();
            // The tool tip repeats the label text, including any shortened name, with a text
            // replacement applied.
            toolTip.SetToolTip(namePreviewLabel, namePreviewLabel.Text.Replace(Localization.PayloadLoader.DecryptText(50288), Localization.PayloadLoader.DecryptText(50296)));
        }

        private string TruncateTextToWidth(string text)
        {
            string result = text;
            // The target width is the label's MaximumSize width less 40 px.
            int maxWidth = namePreviewLabel.MaximumSize.Width - 40;
            int removed = 0;
            int width = (int)GetGraphics().MeasureString(result, namePreviewLabel.Font).Width;
            // Each pass cuts one more trailing character from the original text, appends a suffix
            // and measures again. For a 20-character text, pass 1 keeps 19 characters and pass 2
            // keeps 18.
            while (width > maxWidth)
            {
                result = text.Substring(0, text.Length - removed++ - 1) + Localization.PayloadLoader.DecryptText(50302);
                width = (int)GetGraphics().MeasureString(result, namePreviewLabel.Font).Width;
            }
            return result;
        }

        private TabPage GetTabPageForType()
        {
            // currentTab, set through SetNecessaryTab, picks the page; any value not listed gives
            // generalTab.
            switch (currentTab)
            {
                case OptionsForm.TabType.Tags:
                    // Tags falls back to generalTab when tagsTab has been removed from
                    // mainTabs.
                    return mainTabs.TabPages.Contains(tagsTab) ? tagsTab : generalTab;
                case OptionsForm.TabType.Proxy:
                    return proxyTab;
                case OptionsForm.TabType.General:
                    return generalTab;
                case OptionsForm.TabType.Filename:
                    return filenameTab;
                case OptionsForm.TabType.Accounts:
                    return accountsTab;
                case OptionsForm.TabType.Advanced:
                    return advancedTab;
                case OptionsForm.TabType.Output:
                    return outputTab;
                case OptionsForm.TabType.Premium:
                    return registrationTab;
                default:
                    return generalTab;
            }
        }

        public void SetNecessaryTab(OptionsForm.TabType tab)
        {
            // Only stores the choice; GetTabPageForType reads it later to pick the page.
            this.currentTab = tab;
        }

        public void SetFocusToProxyOptions()
        {
                   
        }
    }
}
