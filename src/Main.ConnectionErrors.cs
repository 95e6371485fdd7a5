/*
 * Reports connection and proxy failures to the user from the main window. HandleProxyError shows
 * an error form built from the code's message and, depending on which result the form returns,
 * opens the options dialog on its proxy tab or runs a log report. ShowLinkedMessageDialog builds a
 * column of labels and link labels, sizes the dialog to the widest measured line, and hands the
 * controls to a linked message box whose links route back to click handlers on this class. The two
 * notice methods show a message owned by this window, and one of them calls RemoveItems first.
 */
using DVDVideoSoft.AppFx;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using Localization;

using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        #region Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleProxyError(uint errorCode, string textMessage)
        {
            int returnCode;
            string text;

            // GetErrorMessage returns an object that is cast to string; a null or empty result
            // falls back to the decimal error code, so 12002 would be shown as the text 12002.
            text = (string)GetErrorMessage(errorCode);
            if (string.IsNullOrEmpty(text))
                text = errorCode.ToString();

            // The form's language comes from the current culture converted by LocaleUtils. Its
            // integer result picks the follow-up action, and any value other than 13 or 8 ends the
            // method with nothing more done.
            returnCode = dlforms.showInfoErrorForm(LocaleUtils.csharpLangToQtLang(locMgr.CurrentCulture), text, textMessage);
            if (returnCode == 13)
            {
                // The tab and the focus are set on the options form before ShowOptionsDialog runs,
                // so those settings are in place when the dialog appears.
                GetOptionsForm().SetNecessaryTab(OptionsForm.TabType.Proxy);
                GetOptionsForm().SetFocusToProxyOptions();
                ShowOptionsDialog(this, null);
            }
            else if (returnCode == 8)
            {
                // A return code of 8 runs the log report instead of opening the options.
                Functions.RunLogReport();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowLinkedMessageDialog(uint errorCode, string textMessage)
        {
            // Holds the controls in the order they are created, and that order is the order handed
            // to the message box in Show.
            IList<Control> controls = new List<Control>();
            string errorText = "";
            // Fetched once and appended to the description label below, after a separator piece.
            string helperText = (string)GetErrorMessage(errorCode);

            // Only the listed codes set the heading text. For any other code errorText stays
            // empty, so the first label shows nothing.
            switch (errorCode)
            {
                case VssErrCodes.ERROR_INTERNET_TIMEOUT:
                case 103007:
                    errorText = GetInternetConnectionErrorText() + PayloadLoader.DecryptText(42804);
                    break;

                case VssErrCodes.ERROR_INTERNET_LOGIN_FAILURE:
                case VssErrCodes.ERROR_INTERNET_CONNECTION_ABORTED:
                case 103006:
                    errorText = GetNetworkConnectionRefusedText() + PayloadLoader.DecryptText(42810);
                    break;
            }

            Label errorLabel = new Label();
            Label descriptionLabel = new Label();
            Label resolutionLabel = new Label();
            LinkLabel tryLiteLinkLabel = new LinkLabel();
            LinkLabel browserLinkLabel = new LinkLabel();
            Label disableSoftwareLabel = new Label();
            LinkLabel proxyLinkLabel = new LinkLabel();
            Label providerLabel = new Label();
            LinkLabel supportLinkLabel = new LinkLabel();
            // maxWidth tracks the widest measured text among the try, browser, disable and proxy
            // lines. It later sets both the provider label width and the dialog width.
            float maxWidth = 0f;
            float width = 0f;

            errorLabel.AutoSize = true;
            errorLabel.Location = new Point(12, 15);
            errorLabel.Name = PayloadLoader.DecryptText(42816);
            errorLabel.Size = new Size(126, 13);
            errorLabel.TabIndex = 0;
            errorLabel.Text = errorText;
            controls.Add(errorLabel);

            descriptionLabel.AutoSize = true;
            descriptionLabel.Location = new Point(12, 41);
            descriptionLabel.Name = PayloadLoader.DecryptText(42836);
            descriptionLabel.Size = new Size(278, 13);
            descriptionLabel.TabIndex = 1;
            descriptionLabel.Text = GetDescriptionText() + PayloadLoader.DecryptText(42868) + helperText;
            controls.Add(descriptionLabel);

            resolutionLabel.AutoSize = true;
            resolutionLabel.Location = new Point(12, 80);
            resolutionLabel.Name = PayloadLoader.DecryptText(42874);
            resolutionLabel.Size = new Size(60, 13);
            resolutionLabel.TabIndex = 2;
            resolutionLabel.Text = (string)GetResolutionText();
            controls.Add(resolutionLabel);

            tryLiteLinkLabel.AutoSize = true;
            // The clickable range begins at character 3 of the full label text and spans the
            // length of the try text. Changing the text placed in front of it shifts the link out
            // of line with the words.
            tryLiteLinkLabel.LinkArea = new LinkArea(3, ((string)GetTryYTDownloaderLiteText()).Length);
            tryLiteLinkLabel.Location = new Point(12, 96);
            tryLiteLinkLabel.Name = PayloadLoader.DecryptText(42904);
            tryLiteLinkLabel.Size = new Size(353, 17);
            tryLiteLinkLabel.TabIndex = 3;
            tryLiteLinkLabel.TabStop = true;
            tryLiteLinkLabel.Text = PayloadLoader.DecryptText(42960) + GetTryYTDownloaderLiteText() + PayloadLoader.DecryptText(42970) + GetToDownloadSingleLinkText();
            tryLiteLinkLabel.UseCompatibleTextRendering = true;
            tryLiteLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnTryLiteLinkClicked);
            controls.Add(tryLiteLinkLabel);
            // Measured with the window's graphics and the label's own font; this first width seeds
            // maxWidth.
            maxWidth = this.GetGraphics().MeasureString(tryLiteLinkLabel.Text, tryLiteLinkLabel.Font).Width;

            browserLinkLabel.AutoSize = true;
            browserLinkLabel.Location = new Point(12, 122);
            browserLinkLabel.Name = PayloadLoader.DecryptText(42976);
            browserLinkLabel.Size = new Size(389, 17);
            browserLinkLabel.TabIndex = 4;
            browserLinkLabel.TabStop = true;
            browserLinkLabel.Text = string.Concat(new string[] { PayloadLoader.DecryptText(43036), (string)GetMakeSureYouCanSuccessfullyText(), PayloadLoader.DecryptText(43046), (string)GetAccessVideoWithBrowserText(), PayloadLoader.DecryptText(43052) });
            browserLinkLabel.UseCompatibleTextRendering = true;
            // The link starts 4 characters past the length of the make-sure text and covers the
            // browser text. textMessage is stored as this link's data for OnTagLinkClicked.
            browserLinkLabel.Links.Add(4 + ((string)GetMakeSureYouCanSuccessfullyText()).Length, ((string)GetAccessVideoWithBrowserText()).Length, textMessage);
            browserLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnTagLinkClicked);
            width = this.GetGraphics().MeasureString(browserLinkLabel.Text, browserLinkLabel.Font).Width;
            // Keeps the larger width: if the first line measured 310 and this one 340, maxWidth
            // becomes 340.
            if (width > maxWidth)
                maxWidth = width;
            controls.Add(browserLinkLabel);

            disableSoftwareLabel.AutoSize = true;
            disableSoftwareLabel.Location = new Point(12, 148);
            disableSoftwareLabel.Name = PayloadLoader.DecryptText(43062);
            disableSoftwareLabel.Size = new Size(388, 13);
            disableSoftwareLabel.TabIndex = 5;
            disableSoftwareLabel.Text = PayloadLoader.DecryptText(43102) + GetTemporarilyDisableSoftwareText();
            width = this.GetGraphics().MeasureString(disableSoftwareLabel.Text, disableSoftwareLabel.Font).Width;
            if (width > maxWidth)
                maxWidth = width;
            controls.Add(disableSoftwareLabel);

            proxyLinkLabel.AutoSize = true;
            // The start offset is 4 plus the length of the proxy-question text, so only the
            // configure text is clickable; a click goes to OnProxyLinkClicked.
            proxyLinkLabel.LinkArea = new LinkArea(4 + ((string)GetIfNetworkBehindProxyText()).Length, ((string)GetConfigureOurSoftwareText()).Length);
            proxyLinkLabel.Location = new Point(12, 174);
            proxyLinkLabel.Name = PayloadLoader.DecryptText(43112);
            proxyLinkLabel.Size = new Size(420, 17);
            proxyLinkLabel.TabIndex = 6;
            proxyLinkLabel.TabStop = true;
            proxyLinkLabel.Text = string.Concat(new string[] { PayloadLoader.DecryptText(43164), (string)GetIfNetworkBehindProxyText(), PayloadLoader.DecryptText(43174), (string)GetConfigureOurSoftwareText(), PayloadLoader.DecryptText(43180), (string)GetToUseProxyText() });
            width = this.GetGraphics().MeasureString(proxyLinkLabel.Text, proxyLinkLabel.Font).Width;
            if (width > maxWidth)
                maxWidth = width;
            proxyLinkLabel.UseCompatibleTextRendering = true;
            proxyLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnProxyLinkClicked);
            controls.Add(proxyLinkLabel);

            // This line is not measured, so a wider support text does not widen the dialog.
            supportLinkLabel.AutoSize = true;
            supportLinkLabel.LinkArea = new LinkArea(0, ((string)GetContactSupportTeamText()).Length);
            supportLinkLabel.Location = new Point(12, 200);
            supportLinkLabel.Name = PayloadLoader.DecryptText(43186);
            supportLinkLabel.Size = new Size(265, 17);
            supportLinkLabel.TabIndex = 8;
            supportLinkLabel.TabStop = true;
            supportLinkLabel.Text = GetContactSupportTeamText() + PayloadLoader.DecryptText(43232) + GetDescribeProblemText();
            supportLinkLabel.UseCompatibleTextRendering = true;
            supportLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnSupportLinkClicked);
            controls.Add(supportLinkLabel);

            // The label is not auto-sized. Its width is the measured maximum and its height is 28,
            // so long provider text wraps inside the column instead of widening the dialog.
            providerLabel.Location = new Point(12, 226);
            providerLabel.Name = PayloadLoader.DecryptText(43238);
            providerLabel.Size = new Size((int)maxWidth, 28);
            providerLabel.TabIndex = 7;
            providerLabel.Text = (string)GetContactInternetProviderText();
            controls.Add(providerLabel);

            CommonLinkedMsgBox messageBox = new CommonLinkedMsgBox(this);
            // The width adds 30 to the widest line, so 340 gives 370. The height is fixed at 347
            // whatever the content.
            messageBox.Size = new Size((int)maxWidth + 30, 347);
            messageBox.Text = (string)GetInformationText();
            messageBox.Show(controls);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowNoticeAndReset()
        {
            // RemoveItems is called with null before the notice is shown, so its effect is already
            // applied when the message appears.
            RemoveItems(null);
            ShowMessageWithOwner(this, PayloadLoader.DecryptText(43294), PayloadLoader.DecryptText(43516));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowNotice()
        {
            // Takes the same message path as ShowNoticeAndReset but does not call RemoveItems
            // first.
            ShowMessageWithOwner(this, PayloadLoader.DecryptText(43550), PayloadLoader.DecryptText(43788));
        }
        #endregion
    }
}
