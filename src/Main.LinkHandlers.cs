/*
 * Handles actions of the main download window: assigning an output folder to download items,
 * placing toolbar controls after preset setup, confirming removal while downloads run, and
 * reacting to link clicks that open web pages, the options dialog or a local program. Handlers
 * that open a URL all treat a zero result from NetUtils.OpenUrlInBrowser as success and log any
 * other result as an error with the URL. BuildMessageLayout shows an information box whose OK
 * button goes through OnButtonClicked, which opens the browser, cleans up and exits.
 * OnFinishClicked takes the same cleanup and exit steps without opening the browser.
 */
namespace FreeAllDownload
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using DVDVideoSoft.Controls;
    using DVDVideoSoft.AppFx;
    using DVDVideoSoft.AppFxApi;
    using DVDVideoSoft.DialogForms;
    using DVDVideoSoft.Presets;
    using DVDVideoSoft.Resources;
    using DVDVideoSoft.Utils;
    using Localization;

    public partial class Main : DvsMain
    {
        /// <summary>
        /// Calls SetItemOutputFolder with folder e on each given item, or on every item in the
        /// download view when items is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessItems(
            IEnumerable<DliItem> items, string e)
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug("Try rename all items in " + e);
            }

            // Typed as non-generic IEnumerable so it can hold either source; the foreach then
            // casts each element to DliItem, so any element of another type throws
            // InvalidCastException.
            System.Collections.IEnumerable enumerable = items;
            if (items == null)
            {
                enumerable = downloadView.Items;
            }

            foreach (DliItem dliItem in enumerable)
            {
                SetItemOutputFolder(dliItem, e);
            }

            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug("End rename all items ");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutControls2()
        {
            if (DvsMain.Log.IsDebugEnabled)
            {
                DvsMain.Log.Debug(PayloadLoader.DecryptText(15608));
            }

            // With a real extender, preset setup is handed to it as an OnPresetChanged action with
            // the custom preset collection; with DummyExtender the preset combo is filled here
            // instead.
            if (!(appExtender is DummyExtender))
            {
                appExtender.DoAction(Defs.ACT.OnPresetChanged, this, customPresetCollection, null, null);
            }
            else
            {
                InitializePresetCombo();
            }

            actionButton.Location = browseButton.Location;
            new ResourceManager(PayloadLoader.DecryptText(15640), typeof(CommonData).Assembly);
            // Controls are placed right to left from the form's right edge, 17px gaps after the
            // home link and start button and 6px gaps after that; for example, width 800 and home
            // width 100 give home.Left 683, then a 90px start button gets 576 and an 80px add
            // button 490.
            homeLinkLabel.Left = ClientSize.Width - homeLinkLabel.Width - 17;
            startButton.Left = homeLinkLabel.Left - startButton.Width - 17;
            addButton.Left = startButton.Left - addButton.Width - 6;
            removeButton.Left = addButton.Left - removeButton.Width - 6;
            defaultLink.Top = downloadsLinkLabel.Top;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PauseProgress()
        {
            changeProgressState(UIProgressState.Paused);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenCompanySite(
            object e, LinkLabelLinkClickedEventArgs m)
        {
            string locSite = PayloadLoader.DecryptText(15710);
            // The locale part is added only for cultures the site supports; the check uses
            // locMgr's culture while the part is formatted with the current thread's UI culture
            // name.
            if (LocaleUtils.CulturesSupportedOnSite.Contains(locMgr.CurrentCulture))
            {
                locSite = locSite + LocaleUtils.FormatDvsStringWithCultureID(PayloadLoader.DecryptText(15716), Thread.CurrentThread.CurrentUICulture.Name, false, 0, false);
            }

            // The URL is the company root, then the optional locale part, then the part marking
            // the visit as coming from the app.
            string url = DvsUrls.CompanyWwwRoot + locSite + DvsUrls.FromDvsAppPart;
            if (NetUtils.OpenUrlInBrowser(url) == 0)
            {
                return;
            }

            DvsMain.Log.Error(PayloadLoader.DecryptText(15728) + url + PayloadLoader.DecryptText(15770));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ConfirmRemoveItems()
        {
            // The scan stops at the first active item; if none is active the method returns true
            // without asking.
            bool hasActive = false;
            foreach (DliItem item in downloadView.Items)
            {
                if (IsItemActive(item))
                {
                    hasActive = true;
                    break;
                }
            }

            if (!hasActive)
            {
                return true;
            }

            string msg = string.Format(PayloadLoader.DecryptText(15798), GetDownloadInProgressText(), GetStopDownloadQuestionText());
            DialogResult result = MessageBoxEx.Show(this, msg, (string)GetConfirmText(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // Any result other than Yes, including closing the box, returns false and leaves the
            // items alone.
            if (result != DialogResult.Yes)
            {
                return false;
            }

            // Only after the user agrees is CleanupCompletedItems called with null, before
            // reporting that removal may go ahead.
            CleanupCompletedItems(null);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildMessageLayout()
        {
            List<Control> controls = new List<Control>();
            Label signInLabel = new Label();
            Label restartLabel = new Label();
            Label hintLabel = new Label();
            Label rePasteLabel = new Label();
            Label closeLabel = new Label();
            // maxWidth holds the widest measured label text and sets the width of the message box;
            // the first label sets it directly, and each later one replaces it only if wider.
            float maxWidth = 0f;
            float width = 0f;
            SizeF size;

            signInLabel.AutoSize = true;
            // The labels are stacked at x 12 with tops 15, 41, 67, 93 and 125, so the last one
            // sits a bit further from the one above.
            signInLabel.Location = new Point(12, 15);
            signInLabel.Name = PayloadLoader.DecryptText(15818);
            signInLabel.Size = new Size(353, 17);
            signInLabel.TabStop = true;
            signInLabel.Text = PayloadLoader.DecryptText(15854) + GetSignInYouTubeText();
            controls.Add(signInLabel);
            // The text is measured with the label's own font, so the width matches what the label
            // will draw.
            size = this.GetGraphics().MeasureString(signInLabel.Text, signInLabel.Font);
            maxWidth = size.Width;

            restartLabel.AutoSize = true;
            restartLabel.Location = new Point(12, 41);
            restartLabel.Name = PayloadLoader.DecryptText(15864);
            restartLabel.Size = new Size(389, 17);
            restartLabel.TabStop = true;
            restartLabel.Text = PayloadLoader.DecryptText(15902) + GetRestartBrowserText();
            size = this.GetGraphics().MeasureString(restartLabel.Text, restartLabel.Font);
            width = size.Width;
            if (width > maxWidth)
            {
                maxWidth = width;
            }
            controls.Add(restartLabel);

            hintLabel.AutoSize = true;
            hintLabel.Location = new Point(12, 67);
            hintLabel.Name = PayloadLoader.DecryptText(15912);
            hintLabel.Size = new Size(388, 13);
            hintLabel.Text = PayloadLoader.DecryptText(15950) + GetBrowserHintText();
            size = this.GetGraphics().MeasureString(hintLabel.Text, hintLabel.Font);
            width = size.Width;
            if (width > maxWidth)
            {
                maxWidth = width;
            }
            hintLabel.TabStop = true;
            controls.Add(hintLabel);

            rePasteLabel.AutoSize = true;
            rePasteLabel.Location = new Point(12, 93);
            rePasteLabel.Name = PayloadLoader.DecryptText(15960);
            rePasteLabel.Size = new Size(420, 17);
            rePasteLabel.TabStop = true;
            rePasteLabel.Text = PayloadLoader.DecryptText(15992) + GetRePasteLinkText();
            size = this.GetGraphics().MeasureString(rePasteLabel.Text, rePasteLabel.Font);
            width = size.Width;
            if (width > maxWidth)
            {
                maxWidth = width;
            }
            controls.Add(rePasteLabel);

            closeLabel.AutoSize = true;
            closeLabel.Location = new Point(12, 125);
            closeLabel.Name = PayloadLoader.DecryptText(16002);
            closeLabel.Size = new Size(420, 17);
            closeLabel.TabStop = true;
            closeLabel.Text = (string)GetCloseBrowserQuestionText();
            size = this.GetGraphics().MeasureString(closeLabel.Text, closeLabel.Font);
            width = size.Width;
            if (width > maxWidth)
            {
                maxWidth = width;
            }
            controls.Add(closeLabel);

            CommonLinkedMsgBox commonMsg = new CommonLinkedMsgBox(this);
            // The width is the widest text plus 50, truncated to int; a widest text of 380.4 gives
            // 430. The height stays fixed at 235 whatever the texts are.
            commonMsg.Size = new Size((int)maxWidth + 50, 235);
            commonMsg.Text = (string)GetInformationText();
            // Only the OK button is wired here, so choosing OK leads to opening the browser and
            // then closing the app.
            commonMsg.onBtnOkClicked += new EventHandler(OnButtonClicked);
            // The labels are passed in the order they were added, top to bottom.
            commonMsg.Show(controls, CommonLinkedMsgBox.Buttons.OkLater);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonClicked(
            object e, EventArgs m)
        {
            // The browser is opened first, then cleanup runs, and exiting the application comes
            // last.
            OnOpenInBrowserClicked(e, m);
            CleanupOnExit();
            ExitApplication();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFinishClicked(
            object e, EventArgs m)
        {
            // Same cleanup and exit order as OnButtonClicked, without opening a browser.
            CleanupOnExit();
            ExitApplication();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSupportLinkClicked(
            object e, LinkLabelLinkClickedEventArgs m)
        {
            string url = DvsUrls.SupportUrl;
            if (NetUtils.OpenUrlInBrowser(url) == 0)
            {
                return;
            }

            // On a nonzero result from OpenUrlInBrowser the support URL is written to the error
            // log and nothing is shown to the user.
            DvsMain.Log.Error(PayloadLoader.DecryptText(16036) + url + PayloadLoader.DecryptText(16078));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProxyLinkClicked(
            object e, LinkLabelLinkClickedEventArgs m)
        {
            // The tab and focus are set before ShowOptionsDialog runs, so they are already in
            // place.
            GetOptionsForm().SetNecessaryTab(OptionsForm.TabType.Proxy);
            GetOptionsForm().SetFocusToProxyOptions();
            ShowOptionsDialog(this, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTagLinkClicked(
            object e, LinkLabelLinkClickedEventArgs m)
        {
            // The target comes from the LinkData of the clicked link; the 'as' cast yields null
            // when that data is not a string, and the value is passed on unchecked.
            string url = m.Link.LinkData as string;
            if (NetUtils.OpenUrlInBrowser(url) == 0)
            {
                return;
            }

            DvsMain.Log.Error(PayloadLoader.DecryptText(16106) + url + PayloadLoader.DecryptText(16148));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTryLiteLinkClicked(
            object e, LinkLabelLinkClickedEventArgs m)
        {
            // The program is looked up in the shared common bin folder.
            string url = FileUtils.GetDvsPath(FileUtils.DvsFolderType.CommonBin, PayloadLoader.DecryptText(16176));
            if (!File.Exists(url))
            {
                // If the file is absent the click does nothing, with no log entry or message.
                return;
            }

            // The path alone is given, so the shell opens it with its default handler.
            ProcessStartInfo si = new ProcessStartInfo(url);
            ProcUtils.OpenWithShell(si.FileName);
        }
    }
}
