/*
 * Keeps the main window's preset list, buttons, menus and empty-list panels in step with the
 * download items and program settings. InitializePresetCombo rebuilds the preset list through
 * AddPresetComboItems and then SelectDesiredPreset. SetControlsState, SetControlsVisibility and
 * UpdateEmptyState first move to the UI thread when needed, then scan downloadView.Items to decide
 * what is shown or enabled. SetControlsState holds lockObject while it reads and resets
 * downloadRunStarted and currentRunItems. GetTagsWriter creates the tag writer once and hands it
 * out only when initialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.RockIdHelper;
using DVDVideoSoft.TagAdapter;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.YouTubeResources;
using Localization;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializePresetCombo()
        {
            if (Log.IsTraceEnabled)
                Log.Trace(PayloadLoader.DecryptText(3118));

            // This program builds its list through LoadDetectModeList and skips everything below.
            if (Programs.ID.FreeInstagramDownload == Programs.GetProgramID(this.Id))
            {
                LoadDetectModeList();
                return;
            }

            // Read before Clear, because clearing the items resets SelectedIndex to -1 and the
            // previous choice would be lost.
            int index = this.presetComboBox.SelectedIndex;
            string actionDescr = null;

            this.presetComboBox.Items.Clear();

            if (Programs.ID.FreeYTVDownloaderClassic == Programs.GetProgramID(this.Id) ||
                Programs.ID.FreeDailymotionDownload == Programs.GetProgramID(this.Id) ||
                Programs.ID.FreeCoubDownload == Programs.GetProgramID(this.Id))
            {
                // For these three programs the first entry has no preset; SelectDesiredPreset may
                // fill its value later.
                actionDescr = (string)GetDownloadOnlyText();
                presetComboBox.Items.Add(new ComboBoxItem<Preset>(null, actionDescr));
            }

            AddPresetComboItems(customPresetCollection.Presets);

            if (index == -1)
            {
                // With nothing selected, the stored last index is used; the default is
                // SelectedIndex, which is -1 after Clear.
                index = GetProvider().@get(Defs.PN.LastPresetIndex.ToString(), this.presetComboBox.SelectedIndex);
            }

            // With no items the index becomes -1; with 3 items a stored 5 or -1 becomes 0, while 2
            // is kept.
            if (this.presetComboBox.Items.Count <= 0)
                index = -1;
            else if (index == -1 || index > this.presetComboBox.Items.Count - 1)
                index = 0;

            this.presetComboBox.SelectedIndex = (index);

            SelectDesiredPreset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectDesiredPreset()
        {
            Preset newQPreset = null;

            // Only item 0 can be the download-only entry, and only for the programs checked below.
            if (this.presetComboBox.SelectedIndex != 0)
                return;

            if (Programs.ID.FreeYTVDownloaderClassic != Programs.GetProgramID(this.Id) &&
                Programs.ID.FreeDailymotionDownload != Programs.GetProgramID(this.Id))
                return;

            // This index points into presetCollection, not the combo's custom presets. With 5
            // presets, 2 picks Presets[2], while -1 or 5 leaves item 0 with a null preset.
            int qualityIdx = GetProvider().getInt(Defs.PN.DesiredVideoQuality.ToString());

            if (qualityIdx >= 0 && qualityIdx < presetCollection.Presets.Count)
                newQPreset = presetCollection.Presets[qualityIdx];

            ((ComboBoxItem<Preset>)this.presetComboBox.Items[0]).Value = newQPreset;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPresetComboItems(IList<Preset> presets)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("setActionComboItems(): Entered");

            // Detached while items are added so filling the list does not raise
            // OnPresetSelectionChanged for each item; reattached after the loop.
            presetComboBox.SelectedIndexChanged -= OnPresetSelectionChanged;
            // GetString returns null for a missing key, which the fallback below covers.
            ResourceManager strResource = new ResourceManager("DVDVideoSoft.Resources.CommonData", typeof(DVDVideoSoft.Resources.CommonData).Assembly);
            foreach (Preset preset in presets)
            {
                // The fallback label is Category directly followed by Name, as the first
                // placeholder gets an empty string.
                string defaultString = string.Format("{0}{1}{2}", "", preset.Category, preset.Name);
                string additionString = preset.Name.Contains(Defs.VIDEO_CONVERSION_PRESET_PREFIX) ? "video" : "common";
                // The key is format.<Category>.video when the name contains the video conversion
                // prefix, else format.<Category>.common, e.g. format.mp4.common.
                string stringId = string.Format("format.{0}.{1}", preset.Category, additionString);
                string descr = strResource.GetString(stringId);
                presetComboBox.Items.Add(new ComboBoxItem<Preset>(preset, string.IsNullOrEmpty(descr) ? defaultString : descr));
            }
            presetComboBox.SelectedIndexChanged += OnPresetSelectionChanged;
            if (Log.IsTraceEnabled)
                Log.Trace("setActionComboItems(): Exited");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetControlsState()
        {
            // From a worker thread the call is re-posted to the control's thread and this
            // invocation returns at once.
            if (InvokeRequired)
            {
                InvokeOnControl(this, new Callback(SetControlsState), null);
                return;
            }

            object lockObject = this.lockObject;

            // Held so downloadRunStarted and currentRunItems are read and reset as one step.
            Monitor.Enter(lockObject);
            try
            {
                // Visibility before this update, passed to UpdateProgress so it can compare with
                // the new state.
                bool actionVisible = actionButton.Visible;
                bool canStart = false;
                bool processing = false;
                bool opening = false;

                foreach (DliItem item in downloadView.Items)
                {
                    if (CanStartItem(item, false))
                        canStart = true;

                    if (IsItemActive(item))
                        processing = true;

                    if (item.State == DliItem.ItemState.Opening)
                        opening = true;

                    // The flags only ever turn true, so the scan stops once all three are set.
                    if (canStart && processing && opening)
                        break;
                }

                // && binds tighter than ||, so this is processing || (opening &&
                // downloadRunStarted).
                bool showAction = processing || opening && downloadRunStarted;
                // Example: one Opening item and no active one gives showAction false while
                // downloadRunStarted is false, so browse is shown; once a run has started the same
                // item keeps the action button up.
                if (showAction)
                {
                    actionButton.Visible = true;
                    browseButton.Visible = false;
                }
                else
                {
                    browseButton.Visible = true;
                    actionButton.Visible = false;
                }

                // An empty list leaves browse disabled.
                browseButton.Enabled = canStart;

                // Once the browse button is back, the run-started flag and the run's items are
                // reset for the next run.
                if (browseButton.Visible)
                {
                    downloadRunStarted = false;
                }

                if (browseButton.Visible)
                    currentRunItems.Clear();

                // Options are editable only while the action button is hidden.
                SetOptionsEnabled(!actionButton.Visible);
                appExtender.DoAction(Defs.ACT.UpdateSize, this, GetEstimatedSizeMb(), null, null);

                UpdateProgress(actionVisible);
            }
            finally
            {
                Monitor.Exit(lockObject);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetControlsVisibility()
        {
            if (this.InvokeRequired)
            {
                InvokeOnControl(this, new ViewRefreshHandler(this.SetControlsVisibility), null);
                return;
            }

            if (Log != null && Log.IsTraceEnabled)
                Log.Trace(PayloadLoader.DecryptText(3590));

            // While browse is hidden its enabled state is left to SetControlsState.
            if (!browseButton.Visible)
                return;

            foreach (DliItem item in downloadView.Items)
            {
                // An Opening item counts once its title is known; the first match enables the
                // button and ends the scan.
                if (CanStartItem(item, false) ||
                    (item.State == DliItem.ItemState.Opening && !string.IsNullOrEmpty(item.Title)))
                {
                    browseButton.Enabled = true;
                    return;
                }
            }

            browseButton.Enabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateMenuItems()
        {
            if (Log.IsTraceEnabled)
                Log.Trace(PayloadLoader.DecryptText(3646));

            // Downloading, Processing and Enqueued count as active and Paused is tracked apart;
            // other states count as neither.
            bool hasActive = false;
            bool hasPaused = false;
            foreach (DliItem item in downloadView.Items)
            {
                if (item.State == DliItem.ItemState.Downloading ||
                    item.State == DliItem.ItemState.Processing ||
                    item.State == DliItem.ItemState.Enqueued)
                {
                    hasActive = true;
                }
                else if (item.State == DliItem.ItemState.Paused)
                {
                    hasPaused = true;
                }

                if (hasActive && hasPaused)
                    break;
            }

            // These four follow the whole list; the two set after the second loop follow only the
            // selection.
            rowPauseItem.Enabled = hasActive;
            retryMenuItem.Enabled = hasActive;
            clearMenuItem.Enabled = hasPaused;
            removeMenuItem2.Enabled = hasPaused;

            hasActive = false;
            hasPaused = false;
            foreach (DliItem item in downloadView.SelectedItems)
            {
                if (item.State == DliItem.ItemState.Downloading ||
                    item.State == DliItem.ItemState.Processing ||
                    item.State == DliItem.ItemState.Enqueued)
                {
                    hasActive = true;
                }
                else if (item.State == DliItem.ItemState.Paused)
                {
                    hasPaused = true;
                }

                if (hasActive && hasPaused)
                    break;
            }

            bannerMenuItem.Enabled = hasActive;
            cancelMenuItem.Enabled = hasPaused;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateEmptyState()
        {
            if (InvokeRequired)
            {
                InvokeOnControl(this, new ItemsStateHandler(UpdateEmptyState), null);
                return;
            }

            if (Log != null)
                Log.Trace(PayloadLoader.DecryptText(3728));

            // The startup control is only hidden here, never shown again when the list empties.
            if (downloadView.Items.Count != 0)
                startupControl.Visible = false;

            // Must come after the startup control update, since it reads startupControl.Visible.
            bannerPanel.Visible = downloadView.Items.Count == 0 && OptionsForm.IsControlVisible(this) &&
                !startupControl.Visible &&
                (pleaseWaitForm == null || !pleaseWaitForm.Visible);

            UpdateProgramUi();
            LayoutControls();

            // Same test as the banner, but without the startup control or wait form conditions.
            emptyLabel.Visible = downloadView.Items.Count == 0 && OptionsForm.IsControlVisible(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IMediaTagsWriter GetTagsWriter()
        {
            if (tagsWriter == null)
            {
                try
                {
                    // A failing constructor is swallowed and leaves tagsWriter null, so the next
                    // call tries again.
                    tagsWriter = new MediaTagsWriter();
                }
                catch
                {
                }

                // Init runs only right after creation; a writer that exists but is not Initialized
                // is kept and not initialized again.
                if (tagsWriter != null)
                    tagsWriter.Init(InstallFolder);
            }

            // Callers get null unless the writer is initialized, so they must check the result.
            if (tagsWriter != null && tagsWriter.Initialized)
                return tagsWriter;

            return null;
        }
    }
}
