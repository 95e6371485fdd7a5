/*
 * Handles user actions from the download list and the playlist window: explaining a failed item,
 * showing the playlist dialog, editing tags, cancelling, redownloading and opening context menus.
 * HandleItemError checks an item's last error code through a chain of early returns and falls back
 * to a localized FAQ page or a linked message box. GetPlaylistForm creates the playlist form on
 * first use, caches it in a field and attaches its action events to handlers here.
 * ShowPlaylistDialog disposes that cached form after it closes, so a later call builds and wires a
 * fresh one.
 */
using Core;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;
using Localization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace FreeAllDownload
{
    using PN = DVDVideoSoft.AppFxApi.Defs.PN;

    public partial class Main : DvsMain
    {
        /// <summary>
        /// Each error branch returns early, so the order of checks decides which one handles a
        /// code.
        /// </summary>
        private void HandleItemError(DliItem e)
        {
            // These defaults stay in place when no item info is available, and the item's status
            // text then drives the fallback below.
            uint errorCode = 1;
            string errorMessage = "";
            bool isKnownError = false;
            LinkedMessageBox linkedMessageBox = new LinkedMessageBox(this);
            DliItemInfo info;
            Log.Debug(PayloadLoader.DecryptText(16206) + errorCode);
            if (DownloadItemHelper.TryGetItemInfo(e, out info))
            {
                errorMessage = info.LastErrorMessage;
                errorCode = info.LastError;
                // Known errors show their own message without a support link and never take the
                // direct FAQ redirect below.
                isKnownError = info.LastError == VssErrCodes.NotAvailableInYourCountry || info.LastError == VssErrCodes.AgeRestrictedContent;
            }

            if (errorCode == VssErrCodes.AdobePluginMissed)
            {
                // Only OK starts the external process, with DefaultFilterText as its argument; a
                // failure to start it is only logged.
                if (MessageBox.Show((string)GetInstallFlashPlayerText(), (string)GetInformationText(), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    try
                    {
                        Process.Start(PayloadLoader.DecryptText(16226), DownloadItemHelper.DefaultFilterText);
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(PayloadLoader.DecryptText(16254) + ex.Message);
                    }
                }
                return;
            }
            // Any code at or above the WinInet base goes to proxy handling before the equality
            // checks that follow are reached.
            if (errorCode >= VssErrCodes.WinInetErrorCodeBase)
            {
                HandleProxyError(errorCode, e.Url);
                return;
            }
            if (errorCode == VssErrCodes.MustBeLoggedInToGetVideo)
            {
                BuildMessageLayout();
                return;
            }
            if (errorCode == VssErrCodes.RtmpNotSupported)
            {
                // The timer is tagged with 1 before it starts, and an analytics event made of
                // three strings is sent.
                storeOfferTimer.Tag = 1;
                storeOfferTimer.Start();
                sendDvsAnalyticsEvent(new List<string>
                {
                    PayloadLoader.DecryptText(16302),
                    PayloadLoader.DecryptText(16320),
                    PayloadLoader.DecryptText(16332)
                });
                return;
            }

            // The UI culture's name is used unless it matches one of three listed names, in which
            // case a single replacement culture builds the site URL.
            string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            string currentCulture = Thread.CurrentThread.CurrentUICulture.Name;
            if (currentCulture != null &&
                (currentCulture == PayloadLoader.DecryptText(16354) ||
                 currentCulture == PayloadLoader.DecryptText(16368) ||
                 currentCulture == PayloadLoader.DecryptText(16382)))
            {
                cultureName = PayloadLoader.DecryptText(16396);
            }
            string siteUrl = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.CompanyWwwRootUrlLangTemplate, cultureName, false, 0);
            // The suffix is added only when the URL does not already end with the checked text, so
            // FaqErrDldPart can be appended directly.
            if (!siteUrl.EndsWith(PayloadLoader.DecryptText(16410)))
                siteUrl = siteUrl + PayloadLoader.DecryptText(16416);
            string faqUrl = siteUrl + DvsUrls.FaqErrDldPart;

            if (errorCode == VssErrCodes.ProbablyMustBeLoggedInToGetRtmpVideo)
            {
                MessageBox.Show(this, PayloadLoader.DecryptText(16422), (string)GetInformationText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (errorCode == VssErrCodes.AgeRestrictedContent)
            {
                // Yes opens the item's own URL in the browser; a nonzero return from
                // OpenUrlInBrowser is logged as an error.
                if (MessageBox.Show(this, errorMessage, (string)GetInformationText(), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    string url = e.Url;
                    if (NetUtils.OpenUrlInBrowser(url) != 0)
                        Log.Error(PayloadLoader.DecryptText(16560) + url + PayloadLoader.DecryptText(16602));
                }
                return;
            }
            if (errorCode == VssErrCodes.EnterVerificationCode)
            {
                // Only after confirmation, the item's URL is stored on pollTimer.Tag for its tick
                // handler, the item is removed from the list, and a wait form is shown.
                if (ConfirmAndOpenLink())
                {
                    pollTimer.Tag = e.Url;
                    pollTimer.Start();
                    RemoveItems(new List<DliItem> { e });
                    ShowWaitForm();
                }
                return;
            }

            // A null status is treated as empty.
            string status = e.Status ?? "";
            // For an unknown error whose status is empty or one of three generic localized
            // messages, the FAQ page opens with no dialog.
            if (!isKnownError)
            {
                if (string.IsNullOrEmpty(status) ||
                    status == (string)GetNoVideoToDownloadMessage() ||
                    status == (string)GetDownloadingErrorMessage() ||
                    status == (string)GetConversionErrorText())
                {
                    NetUtils.OpenUrlInBrowser(faqUrl);
                    return;
                }
            }

            string supportText = (string)GetContactSupportText();
            // The item's error message takes priority over its status text.
            string text = string.IsNullOrEmpty(errorMessage) ? status : errorMessage;
            DialogResult result;
            if (isKnownError)
                result = linkedMessageBox.Show((string)GetInformationText(), text, true);
            else
                result = linkedMessageBox.Show((string)GetInformationText(), text, supportText, faqUrl);

            // Code 2005 always opens the Options dialog on the Output tab; code 10003 does so only
            // when the user answered OK.
            if (errorCode == 2005u || (errorCode == 10003u && result == DialogResult.OK))
            {
                GetOptionsForm().SetNecessaryTab(OptionsForm.TabType.Output);
                ShowOptionsDialog(this, null);
            }
        }

        /// <summary>
        /// The first call creates the form and attaches each handler once; later calls return the
        /// cached instance until ShowPlaylistDialog clears it.
        /// </summary>
        private IPlaylist GetPlaylistForm()
        {
            if (playlistForm != null)
                return playlistForm;

            playlistForm = new PlaylistForm(GetProvider());
            playlistForm.Blind = GetProvider().getBool(Preferences.NonVisualAccessSupport.ToString());
            playlistForm.Icon = Icon;
            playlistForm.RedownloadActionClick += new VoidStringDelegate(OnRedownloadClick);
            playlistForm.PauseActionClick += new TaskActionClickDelegate(PauseItemsForSpace);
            playlistForm.ResumeActionClick += new TaskActionClickDelegate(ResumeItems);
            playlistForm.CancelActionClick += new TaskActionClickDelegate(OnCancelActionClick);
            playlistForm.LearnMoreActionClick += new TaskActionClickDelegate(OnLearnMoreClick);
            playlistForm.TagsButtonClick += new TagsClickDelegate(OnTagsButtonClick);
            playlistForm.showAllFormatsClick += new TaskActionClickDelegate(OnShowAllFormatsClick);
            playlistForm.setDefaultFormatClick += new VoidDelegate(OnSetDefaultFormatClick);
            return playlistForm;
        }

        private void OnSetDefaultFormatClick()
        {
            SelectDesiredPreset();
            CollectDownloadItems();
        }

        /// <summary>
        /// Only multi-item entries are searched, matching a sub-item by its Id; with no match,
        /// nothing is queued.
        /// </summary>
        private void OnShowAllFormatsClick(DliItem e, ulong id)
        {
            DliItem target = null;
            if (e.IsMultiItem)
            {
                foreach (DliItem subItem in (e.UserData as DliItemInfo).SubItems)
                {
                    if ((subItem.UserData as DliItemInfo).Id == id)
                    {
                        target = subItem;
                        break;
                    }
                }
            }
            if (target != null)
                GetDownloadHelper2().AddTask(target, VideoDownloadHelper.Mode.ReDetect, 0);
        }

        /// <summary>
        /// Tags can be edited only when every item is completed; an empty list passes this check.
        /// </summary>
        private void OnTagsButtonClick(IList<DliItem> items)
        {
            bool allCompleted = true;
            foreach (DliItem item in items)
            {
                if (item.State != DliItem.ItemState.Completed)
                {
                    allCompleted = false;
                    break;
                }
            }
            if (!allCompleted)
            {
                MessageBox.Show(CommonData.BeAbleSetTagsAfterDownloadComplete, CommonData.Information, MessageBoxButtons.OK);
                return;
            }

            TagsFormStateData initialState, resultState;
            // initialState is filled from the items; when the dialog is confirmed, the edited
            // state is assigned to the infos and the items are processed on a new thread.
            IList<ConversionInfo> infos = GetConversionInfos(items, out initialState);
            if (GetAdvancedTagsDialog().ShowModal(this, infos, out resultState, initialState, true))
            {
                AssignConversionInfos(infos, resultState);
                Thread worker = new Thread(new ParameterizedThreadStart(ProcessItemsInBackground));
                worker.Start(items);
            }
        }

        /// <summary>
        /// The dialog receives the output folder preference, all presets and the selected preset.
        /// </summary>
        private void ShowPlaylistDialog(DliItem e)
        {
            if (GetPlaylistForm().ShowDialog(e, GetProvider().getString(PN.OutputFolder.ToString()), presetCollection.Presets, GetSelectedPreset()) == DialogResult.OK)
            {
                DliItemInfo info;
                if (!DownloadItemHelper.TryGetItemInfo(e, out info))
                    return;
                e.Duration = (int)info.SelectedVideosDuration;
                if (info.SubItems == null)
                    return;
                // With 10 sub-items and 3 checked, VideoCount becomes 10 and CheckedVideoCount 3;
                // a null checked list counts as 0.
                int checkedCount = info.CheckedSubItems != null ? info.CheckedSubItems.Count : 0;
                e.VideoCount = info.SubItems.Count;
                e.CheckedVideoCount = checkedCount;
                downloadView.Refresh();
            }
            // Clearing the field makes the next GetPlaylistForm call build and wire a new form.
            playlistForm.Dispose();
            playlistForm = null;
        }

        /// <summary>
        /// The menu appears only when the item has info and at least one stream definition.
        /// </summary>
        private void ShowRowContextMenu(DliItem e)
        {
            DliItemInfo info;
            if (!DownloadItemHelper.TryGetItemInfo(e, out info))
                return;
            if (info.StreamDefs == null)
                return;
            if (GetStreamDefCount(info.StreamDefs) == 0)
                return;
            BuildStreamMenu(info);
            contextMenu.Show(downloadView.GetRowSpecialPoint(e));
        }

        /// <summary>
        /// Learn More reuses the same error explanation as the error handler.
        /// </summary>
        private void OnLearnMoreClick(DliItem e, ulong id)
        {
            HandleItemError(e);
        }

        private void OnCancelActionClick(DliItem e, ulong id)
        {
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(16630) + id);
            // The id is used only for logging; cancellation goes through ProcessItem with false.
            ProcessItem(e, false);
        }

        private void OnRedownloadClick(string url)
        {
            if (Log.IsDebugEnabled)
                Log.Debug(PayloadLoader.DecryptText(16742));
            QueueUrlsForDownload(url, false, true, false, false, false);
        }

        private void OnCheckForUpdateClick(object sender, EventArgs args)
        {
            updateChecker.checkForUpdate(true, true);
        }

        private void OnClearHistoryRequested()
        {
            ClearHistory();
        }

        private void LookUpTagsForSelectedItem()
        {
            // Uses the first selected video in the playlist form when it is visible, otherwise the
            // first selected download row, so at least one selection must exist. GetPlaylistForm
            // creates the form if none is cached.
            ConversionItem item = (GetPlaylistForm() as PlaylistForm).Visible
                ? ((GetPlaylistForm() as PlaylistForm).GetSelectedVideoItems()[0].UserData as DliItemInfo).ConvItem
                : (downloadView.SelectedItems[0].UserData as DliItemInfo).ConvItem;
            StartTagLookup(item);
        }

        private void OnPremiumMembershipClick()
        {
            OpenStorePage();
        }
    }
}
