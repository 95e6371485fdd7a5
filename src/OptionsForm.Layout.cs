/*
 * Builds and refreshes the options dialog: it loads button images, sets up a list framed by four
 * labels whose colours are reset on focus changes, lines controls up beside their labels, and
 * fills the separator, date format, quality and video preset combos. Almost all work goes through
 * helper wrappers on the form rather than direct control properties. The preset combo keeps a
 * parallel presetIndexes list so each combo position maps back to an index in presets, the form
 * the stored preference uses. The base class reaches the language and log level combos through the
 * two overrides.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public partial class OptionsForm: OptionsFormBase
    {
        /// <summary>
        /// Creates six list items, each titled by a column-title getter, named with text from
        /// Localization.PayloadLoader.DecryptText and tagged with a number. The tags do not follow
        /// creation order: Startup 0, Downloads 1, DownloadDate 2, Proxy 3, Author 4, Other 5. Code
        /// reading an item's tag gets these numbers, not the order in which the items were built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeLayout()
        {
            moveDownButton.ImageNorm = (Image)GetResourceImage(Localization.PayloadLoader.DecryptText(48650));
            moveDownButton.ImageOver = (Image)GetResourceImage(Localization.PayloadLoader.DecryptText(48662));
            moveUpButton.ImageNorm = (Image)GetResourceImage(Localization.PayloadLoader.DecryptText(48684));
            moveUpButton.ImageOver = (Image)GetResourceImage(Localization.PayloadLoader.DecryptText(48692));
            updateButton.ImageNorm = (Image)GetResourceImage(Localization.PayloadLoader.DecryptText(48710));

            ClearListViewItems(GetListViewItems(namePartList));
            // Both focus events call the same handler, and it sets fixed colours whatever the
            // focus state, so the labels look the same before and after a focus change.
            AddGotFocusHandler(namePartList, new EventHandler(UpdateLabelColors));
            AddLostFocusHandler(namePartList, new EventHandler(UpdateLabelColors));

            ListItemStartup = new ListViewItem((string)GetNumberingColumnTitle());
            SetListViewItemName(ListItemStartup, Localization.PayloadLoader.DecryptText(48742));
            ListItemDownloads = new ListViewItem((string)GetOriginalTitleColumnTitle());
            SetListViewItemName(ListItemDownloads, Localization.PayloadLoader.DecryptText(48768));
            AuthorItem = new ListViewItem((string)GetAuthorColumnTitle());
            SetListViewItemName(AuthorItem, Localization.PayloadLoader.DecryptText(48786));
            ListItemOther = new ListViewItem((string)GetResolutionColumnTitle());
            SetListViewItemName(ListItemOther, Localization.PayloadLoader.DecryptText(48806));
            DownloadDateItem = new ListViewItem((string)GetDownloadDateColumnTitle());
            SetListViewItemName(DownloadDateItem, Localization.PayloadLoader.DecryptText(48850));
            ListItemProxy = new ListViewItem((string)GetUploadDateColumnTitle());
            SetListViewItemName(ListItemProxy, Localization.PayloadLoader.DecryptText(48882));

            SetListViewItemTag(ListItemStartup, 0);
            SetListViewItemTag(ListItemDownloads, 1);
            SetListViewItemTag(AuthorItem, 4);
            SetListViewItemTag(ListItemOther, 5);
            SetListViewItemTag(DownloadDateItem, 2);
            SetListViewItemTag(ListItemProxy, 3);

            SetControlLocation(pluginLabel, GetControlLocation(namePartList));
            // The labels sit on the list's edges, with the -1 putting them on its last pixel row
            // or column. With the list at (10,20) and size 200x100, bottomLeftLabel goes to
            // (10,119) and cacheSizeLabel to (209,20).
            SetControlLocation(bottomLeftLabel, new Point(GetControlLeft(namePartList), GetControlTop(namePartList) + GetControlHeight(namePartList) - 1));
            SetControlLocation(bottomRightLabel, GetControlLocation(namePartList));
            SetControlLocation(cacheSizeLabel, new Point(GetControlLeft(namePartList) + GetControlWidth(namePartList) - 1, GetControlTop(namePartList)));
            // Called once by hand so the labels are coloured before any focus event fires.
            UpdateLabelColors(namePartList, null);

            SetControlToolTip(toolTip, useCookiesCheck, GetUseCookiesTooltip());
            // Raising the maximum to decimal.MaxValue leaves the speed limit with no practical
            // upper bound.
            SetNumericMaximum(maxSpeedUpDown, decimal.MaxValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLabelColors(object sender, EventArgs e)
        {
            SetControlBackColor(pluginLabel, grayBorderColor);
            SetControlBackColor(bottomLeftLabel, accentColor);
            SetControlBackColor(bottomRightLabel, defaultLabelColor);
            SetControlBackColor(cacheSizeLabel, defaultLabelColor);
        }

        /// <summary>
        /// Places each control to the right of its label, using the label's left plus its width
        /// plus a fixed gap of 10 to 30 pixels. A label at left 12 and width 100 puts its box at
        /// 132. This keeps boxes clear of labels whose width changes with the text. The state
        /// refresh runs last, after all positions are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutNumericControls()
        {
            SetControlLeft(firefoxMenuCheck, GetControlLeft(ieMenuCheck) + GetControlWidth(ieMenuCheck) + 30);
            SetControlLeft(accelerationConnectionsBox, GetControlLeft(accelerationInfoLabel) + GetControlWidth(accelerationInfoLabel) + 20);
            SetControlLeft(proxyConnectionsBox, GetControlLeft(proxyConnectionsLabel) + GetControlWidth(proxyConnectionsLabel) + 20);
            SetControlLeft(maxTitleLengthUpDown, GetControlLeft(limitTitleCheck) + GetControlWidth(limitTitleCheck) + 20);
            SetControlLeft(clearHistoryCombo, GetControlLeft(clearHistoryLabel) + GetControlWidth(clearHistoryLabel) + 10);
            SetControlWidth(bottomButton, 186);
            SetControlWidth(reportLogButton, 186);
            SetControlLeft(maxPlaylistVideosUpDown, GetControlLeft(maxPlaylistVideosLabel) + GetControlWidth(maxPlaylistVideosLabel) + 24);
            RefreshActivationState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillSeparators()
        {
            // The selection is saved before the items are cleared, because clearing drops it.
            int selectedIndex = GetSelectedIndex(separatorCombo);
            ClearComboItems(GetComboItems(separatorCombo));

            foreach (KeyValuePair<string, string> pair in separators)
            {
                // Each item keeps the key as its value and shows the key and value joined with two
                // fixed pieces of text.
                AddComboItem(GetComboItems(separatorCombo), new NamedStr(pair.Key, (string)ConcatFourStrings(pair.Key, Localization.PayloadLoader.DecryptText(48910), pair.Value, Localization.PayloadLoader.DecryptText(48918))));
            }

            // The old index is kept only when it is above 0 and still in range. Otherwise the
            // first item is picked, or -1 when the list is empty. With 5 items, an old index of 3
            // stays 3, and 7 becomes 0.
            SetSelectedIndex(separatorCombo, selectedIndex > 0 && GetComboItemCount(GetComboItems(separatorCombo)) > selectedIndex ? selectedIndex : GetComboItemCount(GetComboItems(separatorCombo)) > 0 ? 0 : -1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadDateFormat()
        {
            // The stored format falls back to Main.DEFAULT_DATE_FORMAT when no value is saved.
            string dateFormat = provider.get<string>(Main.Preferences.DateFormat.ToString(), Main.DEFAULT_DATE_FORMAT);
            ClearComboItems(GetComboItems(dateFormatCombo));
            AddComboItems(GetComboItems(dateFormatCombo), dateFormatItems);

            int index = FindComboItemIndex(GetComboItems(dateFormatCombo), dateFormat);
            // A stored format not among dateFormatItems falls back to the default format's
            // position. If that is missing too, the negative index is passed on as it is.
            if (index < 0)
            {
                index = FindComboItemIndex(GetComboItems(dateFormatCombo), Main.DEFAULT_DATE_FORMAT);
            }
            SetSelectedIndex(dateFormatCombo, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatPresetName(Preset preset)
        {
            string name = preset.Name;
            // Builds the display text from a fixed pattern with the preset's name and description.
            string result = (string)FormatThreeArgs(Localization.PayloadLoader.DecryptText(48924), name, preset.Description);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillQualityOptions()
        {
            ClearComboItems(GetComboItems(qualityCombo));
            AddComboItem(GetComboItems(qualityCombo), GetBestQualityOption());
            AddComboItem(GetComboItems(qualityCombo), GetStandardQualityOption());
            AddComboItem(GetComboItems(qualityCombo), GetAdvancedQualityOption());
            // Index 2 is the third option added, the advanced one. The combo is then disabled, so
            // this choice cannot be changed here.
            SetSelectedIndex(qualityCombo, 2);
            SetControlEnabled(qualityCombo, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillAdvancedVideoPresets()
        {
            // With no presets or no provider, the combo and presetIndexes are left untouched.
            if (presets == null || provider == null)
                return;

            ClearComboItems(GetComboItems(presetCombo));
            presetIndexes.Clear();
            ResourceManager resources = new ResourceManager(Localization.PayloadLoader.DecryptText(48948), typeof(DVDVideoSoft.Resources.CommonData).Assembly);

            foreach (Preset preset in presets)
            {
                // Presets whose lower-cased category matches the fixed text are skipped only while
                // the stored LastPresetIndex is above 0.
                if (EqualsText(ToLowerText(preset.Category), Localization.PayloadLoader.DecryptText(49018))
                    && provider.getInt(Defs.PN.LastPresetIndex.ToString()) > 0)
                {
                    continue;
                }

                // When the resource lookup gives nothing, the preset's own name is shown.
                string localizedName = (string)GetResourceString(resources, preset.Name);
                AddComboItem(GetComboItems(presetCombo), IsNullOrEmptyText(localizedName) ? preset.Name : localizedName);
                // If presets 0 and 2 are the ones listed, presetIndexes becomes [0, 2], and a
                // stored value of 2 selects combo item 1.
                presetIndexes.Add(presets.IndexOf(preset));
            }

            // The stored value is an index into the full preset list, as Main reads it, so it is
            // turned into its position in the filtered combo. A preset that is not listed selects
            // 0, or -1 when there are no items.
            int index = presetIndexes.IndexOf(provider.getInt(Defs.PN.DesiredVideoQuality.ToString()));
            SetSelectedIndex(presetCombo, GetComboItemCount(GetComboItems(presetCombo)) > 0 && index >= 0 ? index : GetComboItemCount(GetComboItems(presetCombo)) > 0 ? 0 : -1);
        }

        /// <summary>
        /// Gives the base class this form's language combo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override ComboBox GetLanguageCombo()
        {
            return languageCombo;
        }

        /// <summary>
        /// Gives the base class this form's log level combo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override ComboBox GetLogLevelCombo()
        {
            return logLevelCombo;
        }
    }
}
