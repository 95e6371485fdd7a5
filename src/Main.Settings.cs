/*
 * Registers the application's stored preferences, reads a few runtime settings from the propman
 * lookup, and works out which preset the preset combo box holds. RegisterSettingDefaults writes to
 * two stores: the props saver, which gets a name and an initial value for each storable setting,
 * and the provider, which is set directly for values that are not registered as storable, such as
 * flags read from propman. LoadSettings fills the slot counts, connection count and Strategy from
 * propman, using fixed values when m_bActivated is false. GetSelectedPreset tries two item wrapper
 * types in turn and returns null when neither fits.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using System.Security.Policy;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.SlibPinv;
using DVDVideoSoft.Presets;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.AppFxApi;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        private void RegisterSettingDefaults()
        {
            // The application title is copied from propman into the provider, keyed by
            // Defs.PN.AppTitle, rather than registered as a storable value.
            GetProvider().set(Defs.PN.AppTitle.ToString(), propman[DvsMain.App_Title_PN.ToString()]);

            // Every addStorableValue call below passes a setting name built from an enum member's
            // ToString and the value paired with it; the value's type (bool, int, string or long)
            // follows the literal or field passed.
            IPropsSaveToHelper propsProvider = GetPropsSaver();
            propsProvider.addStorableValue(Defs.PN.DontShowSubscriptionExpiredMsg.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.AutoPasteUrl.ToString(), false);
            propsProvider.addStorableValue(Preferences.AutoDownload.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.AutoStart.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.OutputFolder.ToString(), "");
            propsProvider.addStorableValue(Defs.PN.ShutDown.ToString(), false);
            propsProvider.addStorableValue(Preferences.ConversionAfterDownload.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.CheckForUpdatesIndex.ToString(), 0);
            propsProvider.addStorableValue(Preferences.StartViewMode.ToString(), 0);
            propsProvider.addStorableValue(Preferences.ConversionPriority.ToString(), 1);
            propsProvider.addStorableValue(Preferences.NameFormatOrder.ToString(), "");
            propsProvider.addStorableValue(Preferences.PreferMP4.ToString(), true);
            propsProvider.addStorableValue(Preferences.MaxVideoCountForPlaylist.ToString(), DEFAULT_MAX_VIDEO_COUNT_FOR_PLAYLIST);
            propsProvider.addStorableValue(Preferences.FullDetection.ToString(), false);
            propsProvider.addStorableValue(Preferences.MaxTitleLength.ToString(), DEFAULT_MAX_TITLE_SIZE);
            propsProvider.addStorableValue(Preferences.LimitTitleSize.ToString(), false);
            propsProvider.addStorableValue(Preferences.FIFOProcessing.ToString(), false);
            propsProvider.addStorableValue(Preferences.DownloadMaxSpeed.ToString(), 0);
            propsProvider.addStorableValue(Defs.PN.SaveOriginalFiles.ToString(), false);
            propsProvider.addStorableValue(Preferences.OverrideExistingFiles.ToString(), false);
            propsProvider.addStorableValue(Preferences.AddArtWork.ToString(), true);
            propsProvider.addStorableValue(Preferences.NonVisualAccessSupport.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.EnableSounds.ToString(), true);
            propsProvider.addStorableValue(Preferences.AddToIECtxMenu.ToString(), true);
            propsProvider.addStorableValue(Preferences.AddToFFCtxMenu.ToString(), true);
            propsProvider.addStorableValue(Preferences.SaveCover.ToString(), false);
            propsProvider.addStorableValue(Preferences.SaveDownloadList.ToString(), false);
            propsProvider.addStorableValue(Preferences.SaveHistory.ToString(), true);
            propsProvider.addStorableValue(Preferences.ClearHistoryIndex.ToString(), 1);
            // The initial value is the current time in ticks at the moment this method runs, not a
            // fixed constant.
            propsProvider.addStorableValue(Preferences.LastClearHistoryTme.ToString(), OptionsForm.GetCurrentTime().Ticks);
            propsProvider.addStorableValue(Preferences.Show3DFormats.ToString(), false);
            propsProvider.addStorableValue(Preferences.NotifyAboutRunningAvg.ToString(), true);
            propsProvider.addStorableValue(Preferences.SimplifiedPlaylist.ToString(), false);
            propsProvider.addStorableValue(Preferences.EnableAcceleratedDownload.ToString(), true);
            // ContentDownloadSlots and ConnectionCount (two lines below) are fields that
            // LoadSettings assigns, so the value passed here depends on whether LoadSettings has
            // already run.
            propsProvider.addStorableValue(Preferences.SlotsForContentDownload.ToString(), ContentDownloadSlots);
            propsProvider.addStorableValue(Preferences.LimitDownloadTo3threads.ToString(), true);
            propsProvider.addStorableValue(Preferences.NumberOfConnections.ToString(), ConnectionCount);
            propsProvider.addStorableValue(Preferences.NumberOfConnectionsThroughProxy.ToString(), DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY);
            propsProvider.addStorableValue(Preferences.CreateFolderForPlaylist.ToString(), true);
            propsProvider.addStorableValue(Preferences.DownloadSubtitles.ToString(), false);
            propsProvider.addStorableValue(Preferences.EnableExtraDebugLogs.ToString(), 0);
            propsProvider.addStorableValue(Preferences.AskToPastePlaylist.ToString(), true);
            propsProvider.addStorableValue(Preferences.AskToPasteAddedUrls.ToString(), true);
            propsProvider.addStorableValue(Preferences.PasteAddedUrls.ToString(), false);
            propsProvider.addStorableValue(Preferences.PasteVideoAsPlaylist.ToString(), false);
            propsProvider.addStorableValue(Preferences.SkipDownloading.ToString(), false);
            propsProvider.addStorableValue(Preferences.DontShow3rdPartyWarning.ToString(), false);
            propsProvider.addStorableValue(Preferences.ShowPopularMenu.ToString(), true);
            propsProvider.addStorableValue(Preferences.MinimizeToSystemTray.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.AutoNumberTracks.ToString(), true);
            propsProvider.addStorableValue(Defs.PN.AutoCompleteTags.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.WriteCurrentYearToTags.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.DefaultComment.ToString(), DvsUrls.CompanyWwwRoot);
            propsProvider.addStorableValue(Defs.PN.AddArtwork.ToString(), true);
            propsProvider.addStorableValue(Preferences.UseYTTitle.ToString(), true);
            propsProvider.addStorableValue(Preferences.AskAboutItunesUnsupportedFiles.ToString(), true);
            propsProvider.addStorableValue(Preferences.AutoRedownloadFailedVideos.ToString(), true);
            propsProvider.addStorableValue(Defs.PN.AccelerateEncoding.ToString(), false);
            propsProvider.addStorableValue(Defs.CommonPN.CookiePolicy.ToString(), 0);

            // Each of the four flag blocks below follows one pattern: the flag starts false and
            // becomes true only when propman has the key formed by concatenating a DecryptText
            // result with the option name and IsTrueValue accepts its value; a missing key leaves
            // it false.
            bool bForbidITunesOption = false;
            string asOptionName = (string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1770), Defs.PN.ForbidITunesOption.ToString());
            if (propman.ContainsKey(asOptionName) && FormattingFunctions.IsTrueValue(propman[asOptionName]))
            {
                bForbidITunesOption = true;
            }
            // The resolved flag is set on the provider rather than registered as storable.
            GetProvider().set(Defs.PN.ForbidITunesOption.ToString(), bForbidITunesOption);

            bool bNeedAccount = false;
            asOptionName = (string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1782), Preferences.NeedAccount.ToString());
            if (propman.ContainsKey(asOptionName) && FormattingFunctions.IsTrueValue(propman[asOptionName]))
            {
                bNeedAccount = true;
            }
            GetProvider().set(Preferences.NeedAccount.ToString(), bNeedAccount);

            // The initial iTunes playlist value is the inverse of the forbid flag, so forbidding
            // the option makes playlist creation start off.
            propsProvider.addStorableValue(Defs.PN.CreateITunesPlaylist.ToString(), !bForbidITunesOption);

            bool bEnableM3UOption = false;
            asOptionName = (string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1794), Defs.PN.EnableM3UOption.ToString());
            if (propman.ContainsKey(asOptionName) && FormattingFunctions.IsTrueValue(propman[asOptionName]))
            {
                bEnableM3UOption = true;
            }
            GetProvider().set(Defs.PN.EnableM3UOption.ToString(), bEnableM3UOption);

            // The M3U playlist setting starts false whatever bEnableM3UOption resolved to; the
            // enable flag only reaches the provider.
            propsProvider.addStorableValue(Defs.PN.CreateM3UPlaylist.ToString(), false);

            bool bTagsEditingEnabled = false;
            asOptionName = (string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1806), Defs.PN.TagsEditingEnabled.ToString());
            if (propman.ContainsKey(asOptionName) && FormattingFunctions.IsTrueValue(propman[asOptionName]))
            {
                bTagsEditingEnabled = true;
            }
            GetProvider().set(Defs.PN.TagsEditingEnabled.ToString(), bTagsEditingEnabled);

            propsProvider.addStorableValue(Preferences.NicoVideoLogin.ToString(), "");
            propsProvider.addStorableValue(Preferences.NicoVideoPasswd.ToString(), "");

            // IndexOf returns -1 when the default category is not in the list; the clamp below
            // turns that into 0, while a found index such as 3 passes through unchanged.
            int nCategoryIndex = customPresetCollection.Categories.IndexOf(customPresetCollection.DefaultCategory);
            propsProvider.addStorableValue(Defs.PN.LastCategoryIndex.ToString(), nCategoryIndex < 0 ? 0 : nCategoryIndex);
            propsProvider.addStorableValue(Defs.PN.LastPresetIndex.ToString(), customPresetCollection.DefaultPreset);
            propsProvider.addStorableValue(Defs.PN.DesiredVideoQuality.ToString(), presetCollection.DefaultPreset);

            // After DesiredVideoQuality is registered, a negative value held by the provider, for
            // example -1, is replaced with presetCollection.DefaultPreset; zero and positive
            // values are kept.
            if (GetProvider().containsKey(Defs.PN.DesiredVideoQuality.ToString()))
            {
                int nDesiredQuality = GetProvider().get<int>(Defs.PN.DesiredVideoQuality.ToString());
                if (nDesiredQuality < 0)
                {
                    GetProvider().set(Defs.PN.DesiredVideoQuality.ToString(), presetCollection.DefaultPreset);
                }
            }

            // The naming settings from here on all start off or empty, except
            // IncludeOriginalFileName, which starts true, and DateFormat, which takes
            // DEFAULT_DATE_FORMAT.
            propsProvider.addStorableValue(Defs.PN.IncludeDownloadDate.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.IncludeUploadDate.ToString(), false);
            propsProvider.addStorableValue(Preferences.IncludeAuthorName.ToString(), false);
            propsProvider.addStorableValue(Preferences.IncludeResolutionStandard.ToString(), false);
            propsProvider.addStorableValue(Preferences.EnumerateOutputFileNames.ToString(), false);
            propsProvider.addStorableValue(Preferences.SeparateEnumeration.ToString(), false);
            propsProvider.addStorableValue(Preferences.DateFormat.ToString(), DEFAULT_DATE_FORMAT);
            propsProvider.addStorableValue(Preferences.ReverseEnumeration.ToString(), false);
            propsProvider.addStorableValue(Preferences.ReplaceUmlauts.ToString(), false);
            propsProvider.addStorableValue(Defs.PN.IncludeOriginalFileName.ToString(), true);
            propsProvider.addStorableValue(Defs.PN.NamePrefix.ToString(), "");
            propsProvider.addStorableValue(Defs.PN.NamePostfix.ToString(), "");
            propsProvider.addStorableValue(Defs.PN.SeparatorIndex.ToString(), 0);
            // The form size value is a string made of a DecryptText prefix followed by the height
            // returned by GetControlHeight2 for this form, so it reflects the form's height when
            // registration runs.
            propsProvider.addStorableValue(Defs.PN.FormSize.ToString(), Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1818), GetControlHeight2(this).ToString()));
            // -1 is passed as the initial history form height.
            propsProvider.addStorableValue(Preferences.HistoryFormHeight.ToString(), -1);
            // Both statistics settings take the current values of IsLoaded and IsReady at the
            // moment of registration.
            propsProvider.addStorableValue(Preferences.CollectStatisticsExtMethod.ToString(), IsLoaded);
            propsProvider.addStorableValue(Preferences.CollectStatistics.ToString(), IsReady);
        }

        private void LoadSettings()
        {
            // This read converts with as, so a value that is not a string reaches ParseInt as
            // null; the reads below use a direct cast instead.
            InfoDownloadSlots = Core.DownloadItemHelper.ParseInt(propman.GetObject((string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1826), Preferences.SlotsForInfoDownload.ToString())) as string);
            // ConcatObjectArray receives the enum member itself rather than its ToString result,
            // unlike the neighbouring reads.
            ConversionSlots = Core.DownloadItemHelper.ParseInt((string)propman.GetObject((string)ConcatObjectArray(new object[] { Localization.PayloadLoader.DecryptText(1848), Preferences.SlotsForConversion })));

            // When m_bActivated is false, content download slots are fixed at 1 and propman is not
            // consulted.
            if (m_bActivated)
            {
                ContentDownloadSlots = Core.DownloadItemHelper.ParseInt((string)propman.GetObject((string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1870), Preferences.SlotsForContentDownload.ToString())));
            }
            else
            {
                ContentDownloadSlots = 1;
            }

            // The provider is set to false first so the key exists even when propman lacks the
            // setting; the block below overwrites it only when the key is present.
            GetProvider().set(Preferences.AudioOnlyOptimizedDetection.ToString(), false);
            string asSettingName = (string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(1892), Preferences.AudioOnlyOptimizedDetection.ToString());
            if (propman.ContainsKey(asSettingName))
            {
                string asSettingValue = propman.GetObject(asSettingName) as string;
                // IsTrueValue decides the stored bool from the string; when the stored object is
                // not a string, the as conversion passes null to it.
                GetProvider().set(Preferences.AudioOnlyOptimizedDetection.ToString(), FormattingFunctions.IsTrueValue(asSettingValue));
            }

            // As with the slots above, the connection count comes from propman only when
            // m_bActivated is true; otherwise DEFAULT_NR_OF_CONNECTIONS is used.
            if (m_bActivated)
            {
                ConnectionCount = Core.DownloadItemHelper.ParseInt((string)propman.GetObject((string)ConcatObjectArray(new object[] { Localization.PayloadLoader.DecryptText(1914), Preferences.NumberOfConnections })));
            }
            else
            {
                ConnectionCount = DEFAULT_NR_OF_CONNECTIONS;
            }

            // The parsed integer is cast straight to AppModels.DownloadState; C# does not check
            // enum casts, so a number with no matching member is still stored in Strategy.
            Strategy = (AppModels.DownloadState)Core.DownloadItemHelper.ParseInt((string)propman.GetObject(Localization.PayloadLoader.DecryptText(1936)));
        }

        private Preset GetSelectedPreset()
        {
            Preset preset = null;

            // With nothing selected, the method skips both attempts and returns null.
            if (this.presetComboBox.SelectedItem != null)
            {
                try
                {
                    // The selected item is first treated as a ComboBoxItem<Preset>; if that cast
                    // throws, control moves to the second form below.
                    preset = ((ComboBoxItem<Preset>)this.presetComboBox.SelectedItem).Value;
                }
                catch
                {
                    try
                    {
                        // The second form unwraps a ComboBoxItem holding a CustomListItem and
                        // converts its Object with as, so an object that is not a Preset yields
                        // null; any exception here is swallowed and preset stays null.
                        preset = ((ComboBoxItem<CustomListItem<CustomListItemRow>>)this.presetComboBox.SelectedItem).Value.Object as Preset;
                    }
                    catch
                    {
                    }
                }
            }
            // The result is null whenever the selection is empty or neither wrapper form yields a
            // Preset, so callers must handle null.
            return preset;
        }
    }
}
