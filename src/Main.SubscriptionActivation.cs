/*
 * Builds and fills the Popular lists menu, handles subscription activation, and applies its
 * result. BuildPopularItems turns six parallel lists into PopularListItem objects, skipping some
 * entries by program type, and FillPopularMenu turns those items into menu entries whose clicks
 * queue the item URL for download. ActivateSubscription runs on the UI thread, sends the key to
 * the server using the configured proxy, and on success sets a RecentlyActivated registry flag.
 * HandleActivationResult then reads that flag, applies the subscription settings, clears the flag
 * and closes banners, so the flag must be written before it is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.Utils;
using DVDVideoSoft.YouTubeResources;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
        /// <summary>
        /// The four lists popularIds, sListFavIconUrls, imageResourceNames and groupIds, plus
        /// categoryTypes, are parallel and all indexed by t, so each must keep six entries in the
        /// same order; a skipped index simply drops that whole column.
        /// </summary>
        List<MediaFormatHelper.PopularListItem> BuildPopularItems()
        {
            List<string> popularIds = new List<string>{Localization.PayloadLoader.DecryptText(18630), Localization.PayloadLoader.DecryptText(18648), Localization.PayloadLoader.DecryptText(18678), Localization.PayloadLoader.DecryptText(18690), Localization.PayloadLoader.DecryptText(18706), Localization.PayloadLoader.DecryptText(18722)};

            YouTubeHelper.GetYouTubeTopListsDateString(YouTubeHelper.YoutubeTopListType.WeeklyTop);
            YouTubeHelper.GetYouTubeTopListsDateString(YouTubeHelper.YoutubeTopListType.Billboard20);

            List<string> sListFavIconUrls = new List<string>{Localization.PayloadLoader.DecryptText(18926), Localization.PayloadLoader.DecryptText(18974), Localization.PayloadLoader.DecryptText(19034), Localization.PayloadLoader.DecryptText(19092), Localization.PayloadLoader.DecryptText(19154), Localization.PayloadLoader.DecryptText(19216)};

            List<string> imageResourceNames = new List<string>{Localization.PayloadLoader.DecryptText(19278), Localization.PayloadLoader.DecryptText(19302), Localization.PayloadLoader.DecryptText(19332), Localization.PayloadLoader.DecryptText(19360), Localization.PayloadLoader.DecryptText(19392), Localization.PayloadLoader.DecryptText(19424)};
            // All group ids are 0, so FillPopularMenu inserts no separators between these items.
            List<uint> groupIds = new List<uint> { 0, 0, 0, 0, 0, 0 };
            // Each 0 is cast to PopularListCategory below; the menu text changes only for the
            // Latest and LatestFunny categories.
            List<int> categoryTypes = new List<int> { 0, 0, 0, 0, 0, 0 };
            List<MediaFormatHelper.PopularListItem> liList = new List<MediaFormatHelper.PopularListItem>();

            // Selects which of the two filters below applies; exactly one of them runs for any
            // program id.
            bool bYouTubeToMp3Converter = Programs.GetProgramID(this.Id) == Programs.ID.FreeYouTubeToMP3ConverterClassic;

            for (int t = 0; t < popularIds.Count; t++)
            {
                // These two ids are skipped for every program, before the program-specific checks.
                if (popularIds[t] == Localization.PayloadLoader.DecryptText(19456) || popularIds[t] == Localization.PayloadLoader.DecryptText(19484))
                    continue;

                // For the classic converter program, any id matching one of these fourteen strings
                // is left out of the menu.
                if (bYouTubeToMp3Converter && (       popularIds[t] == Localization.PayloadLoader.DecryptText(19522) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19540)) ||
                    popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19552)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19568)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19584)) ||
                    popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19618)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19648)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19690)) ||
                    popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19710)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19738)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19758)) ||
                    popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19790)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19818)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19856))))
                    continue;

                // For every other program, a different set of four ids is left out instead.
                if (!bYouTubeToMp3Converter && (popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19884)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19914)) ||
                    popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19942)) || popularIds[t].Equals(Localization.PayloadLoader.DecryptText(19974))))
                    continue;

                MediaFormatHelper.PopularListItem li;
                // Built from the same index t in every list, which keeps icon, id, group, category
                // and image aligned for each item.
                li = new MediaFormatHelper.PopularListItem(sListFavIconUrls[t], popularIds[t], groupIds[t], (MediaFormatHelper.PopularListCategory)categoryTypes[t], imageResourceNames[t]);
                liList.Add(li);
            }
            
            return liList;
        }

        private void FillPopularMenu(IList<MediaFormatHelper.PopularListItem> items)
        {
            // Reinitialize popular lists menu

            popularMenuItem.DropDownItems.Clear();

            // An empty or null list still leaves one entry, emptyMenuItem, so the dropdown is
            // never blank.
            if (items == null || items.Count == 0)
            {
                popularMenuItem.DropDownItems.Add(emptyMenuItem);
                return;
            }

            // The first item's group is the starting point, so no separator appears before the
            // first entry.
            uint nGroupId = items[0].GroupId;

            try
            {
                foreach (MediaFormatHelper.PopularListItem li in items)
                {
                    ToolStripMenuItem mi = new ToolStripMenuItem();
                    // Latest and LatestFunny items get their title formatted into a localized
                    // pattern; any other category shows the title as is.
                    mi.Text = li.Category == MediaFormatHelper.PopularListCategory.Latest ? string.Format(Strings.LatestFrom, li.Title) :
                        (li.Category == MediaFormatHelper.PopularListCategory.LatestFunny ? string.Format(Strings.LatestFunnyFrom, li.Title) : li.Title);

                    // The item is kept in Tag so OnPopularItemClick can recover its Url without a
                    // lookup.
                    mi.Tag = li;
                    if (!string.IsNullOrEmpty(li.ImageResourceName))
                    {
                        mi.Image = Core.DownloadItemHelper.GetResourceImage(li.ImageResourceName);
                    }
                    mi.Click += new System.EventHandler(this.OnPopularItemClick);
                    // A separator is added only when the group id rises above the last one seen;
                    // for groups 0, 0, 1, 1, 2 it yields separators before the third and fifth
                    // entries. A lower id later adds none.
                    if (nGroupId < li.GroupId)
                    {
                        popularMenuItem.DropDownItems.Add(new ToolStripSeparator());
                        nGroupId = li.GroupId;
                    }
                    popularMenuItem.DropDownItems.Add(mi);
                }
            }
            catch (System.Exception)
            {
            }
            
            // Runs even if an item throws, since the catch above swallows it, so the trailing
            // separator and emptyMenuItem always end the list.
            popularMenuItem.DropDownItems.Add(popularSeparator);
            popularMenuItem.DropDownItems.Add(emptyMenuItem);
        }

        private void OnPopularItemClick(object sender, EventArgs e)
        {
            MediaFormatHelper.PopularListItem popularListInfo = null;
            // Senders that are not ToolStripMenuItem throw on the cast; a Tag that is not a
            // PopularListItem gives null and the click does nothing.
            popularListInfo = ((ToolStripMenuItem)sender).Tag as MediaFormatHelper.PopularListItem;
            if (popularListInfo != null)
                QueueUrlsForDownload(popularListInfo.Url, false, false, false, false, false);
            
        }
        
        private void ToggleRunningAvgNotice()
        {
            AVGDialogForm adlg = GetAvgDialog();
            // The dialog works with the negation of the stored preference: it is inverted going in
            // and inverted again before being saved.
            bool value = !GetProvider().getBool(Preferences.NotifyAboutRunningAvg.ToString());

            // ShowModal can change value through ref, and that possibly changed value is what gets
            // stored.
            adlg.ShowModal(ref value);

            GetProvider().set(Preferences.NotifyAboutRunningAvg.ToString(), !value);
        }
        
        private void HandleActivationResult(ActivationResult ar)
        {
            // Once activated, later results are ignored, so the registry flag below is neither
            // read nor cleared.
            if (m_bActivated)
            {
                return;
            }

            if (Log.IsDebugEnabled)
            {
                Log.Debug(Localization.PayloadLoader.DecryptText(20000));
            }

            try
            {
                // Opens the current user's program key; the flag checked here is the one
                // ActivateSubscription writes just before calling this method.
                Regedit reg = new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, Programs.DVS_REG_KEY, true);

                reg.Open(true);

                if (reg.IsValueExists(Defs.PN.RecentlyActivated.ToString()))
                {
                    ReadSubscriptionInfo();

                    // These settings are applied only once per activation, because the flag is
                    // deleted right after.
                    GetProvider().set(Preferences.EnableAcceleratedDownload.ToString(), true);

                    GetProvider().set(Preferences.NumberOfConnectionsThroughProxy.ToString(), DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY);

                    reg.DeleteValue(Defs.PN.RecentlyActivated.ToString(), false);

                    // CloseBanners acts only if m_bActivated is true by this point.
                    CloseBanners();
                }
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Closes the web banner and the startup control when the subscription is active and they
        /// are visible; hidden or null controls are left alone.
        /// </summary>
        private void CloseBanners()
        {
            if (m_bActivated && webBanner != null)
            {
                if (OptionsForm.IsControlVisible(webBanner))
                {
                    webBanner.CloseBanner();
                }
            }

            if (m_bActivated && startupControl != null)
            {
                if (OptionsForm.IsControlVisible(startupControl))
                {
                    // The startup control is removed through the same path used when it is
                    // closed.
                    OnStartupControlClosed();
                }
            }
        }
        
        private ActivationResult ActivateSubscription(ActivationData ad)
        {
            // Calls from worker threads re-enter this method on the UI thread and return its
            // result, so all work below runs on the UI thread.
            if (OptionsForm.IsInvokeRequired(this))
            {
                ActivationCallback callback = new ActivationCallback(ActivateSubscription);
                return (ActivationResult)InvokeOnControl(this, callback, new object[] { ad });
            }

			int nCurProxyConfiguration = GetProvider().getInt(Defs.CommonPN.UseProxy.ToString());

            string sFileName = (string)CombinePaths(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData), SubscriptionHelper.NewSubscriptionFileName);

            string sProxyUser = "";
            string sProxyPwd = "";
            string sProxyIP = "";
            string sProxyPort = "";
            // With no proxy all four values stay empty; otherwise they come from either the system
            // or the manual proxy keys, chosen as a set.
            if (nCurProxyConfiguration != (int)NetUtils.ProxyConfiguration.NoProxy)
            {
                bool bSystemProxy = nCurProxyConfiguration == (int)NetUtils.ProxyConfiguration.SystemProxy;

                sProxyUser = GetProvider().getString(bSystemProxy ?
                    Defs.PN.SystemProxyUserName.ToString() : Defs.PN.ProxyUserName.ToString());

                sProxyPwd = GetProvider().getString(bSystemProxy ?
                    Defs.PN.SystemProxyPassword.ToString() : Defs.PN.ProxyPassword.ToString());

                sProxyIP = GetProvider().getString(bSystemProxy ?
                    Defs.PN.SystemProxyAddress.ToString() : Defs.PN.ProxyAddress.ToString());

                sProxyPort = GetProvider().getString(bSystemProxy ?
                    Defs.PN.SystemProxyPort.ToString() : Defs.PN.ProxyPort.ToString());
            }

            int nProxyPort = 80;
            int.TryParse(sProxyPort, out nProxyPort);

            // The server writes subscription data to sFileName, the same path deleted below on a
            // hardware-id limit.
            ActivationResult ar = getSSManager().activateSubscriptionOnServer(SubscriptionHelper.ActivationAddress, ad.sActivationKey, "",
                ad.sHardwareId, ad.sProductId, "", sFileName, sProxyIP, nProxyPort,
                sProxyUser, sProxyPwd);

            int nFinalErrorCode;
            // The main error code wins when set; for example ErrorCode 0 with ExtendedErrorCode 5
            // gives 5, and ErrorCode 3 gives 3 whatever the extended code is.
            nFinalErrorCode = (ar.ErrorCode == 0) ? ar.ExtendedErrorCode : ar.ErrorCode;
            if (nFinalErrorCode == 0 && ar.WebServerActivationState == 1)
            {
                try
                {
                    // The flag must be written before HandleActivationResult, which applies
                    // settings only if it finds this value.
                    Regedit.WriteValue(false, Programs.DVS_REG_KEY, Defs.PN.RecentlyActivated.ToString(), 1);

                    HandleActivationResult(ar);
                }
                catch (System.Exception)
                {
                }
            }
            else if (nFinalErrorCode == 0 && ar.WebServerActivationState == 0)
            {
                SubscriptionMgrDefs.SActivationInfo ai = (SubscriptionMgrDefs.SActivationInfo)ar.WebServerActivationInfo;

                // On a hardware-id limit the new subscription file is deleted; any failure doing
                // so is ignored.
                if (ai == SubscriptionMgrDefs.SActivationInfo.HidLimit)
                {
                    try
                    {
                        string fileName = (string)CombinePaths(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData), SubscriptionHelper.NewSubscriptionFileName);
                        Core.DownloadItemHelper.DeleteFile(fileName);
                    }
                    catch {};
                }
            }

            // When the options form is visible the result is not shown here; the caller receives
            // it as the return value.
            if (!OptionsForm.IsControlVisible(GetOptionsForm()))
            {
                ShowActivationResult(ar, this);
            }

            Log.Info((string)FormatStringWithArray(Localization.PayloadLoader.DecryptText(20046), new object[] { ar.ErrorCode, ar.ExtendedErrorCode,
                ar.WebServerActivationState, ar.WebServerActivationInfo, ar.WebServerErrorCode }));

            // Logs a second message for any outcome that is not full success, including a server
            // state of 0 with no error code.
            if (nFinalErrorCode != 0 || ar.WebServerActivationState != 1)
            {
                Log.Info(Localization.PayloadLoader.DecryptText(20344));
            }

            return ar;
        }

		/// <summary>
		/// Returns the stored default output folder unchanged.
		/// </summary>
		public string GetDefaultOutputFolder()
		{
			return defaultOutputFolder;
		}
	}
}
