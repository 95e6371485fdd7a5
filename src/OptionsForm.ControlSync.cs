/*
 * Event handlers of the options dialog that keep its controls consistent with one another and
 * refresh the file-name preview and the proxy controls. Checking a list item mirrors its state
 * onto a related item chosen by the item's integer tag. The overwrite and skip-existing boxes are
 * kept mutually exclusive, and some boxes enable the controls that depend on them.
 */
namespace FreeAllDownload
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class OptionsForm : DVDVideoSoft.DialogForms.OptionsFormBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemChecked(
            object sender,
            ItemCheckedEventArgs e)
        {
            // Tag must hold a boxed int: a null tag throws NullReferenceException, and a tag of
            // another type throws InvalidCastException. Tags outside 0 to 5 change nothing here
            // but still refresh the preview below.
            switch ((int)e.Item.Tag)
            {
                case 0:
                    // Tag 0 also enables or disables the two enumeration options, so they can be
                    // changed only while this item is checked.
                    this.separateEnumerationCheck.Enabled = e.Item.Checked;
                    this.reverseEnumerationCheck.Enabled = e.Item.Checked;
                    this.ListItemStartup.Checked = e.Item.Checked;
                    break;
                case 1:
                    this.ListItemDownloads.Checked = e.Item.Checked;
                    break;
                case 2:
                    this.DownloadDateItem.Checked = e.Item.Checked;
                    break;
                case 3:
                    this.ListItemProxy.Checked = e.Item.Checked;
                    break;
                case 4:
                    this.AuthorItem.Checked = e.Item.Checked;
                    break;
                case 5:
                    this.ListItemOther.Checked = e.Item.Checked;
                    break;
            }
            // Runs for every tag, so any checked or unchecked item updates the name preview.
            OnSettingsChanged(
                sender,
                e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormShown(
            object sender,
            EventArgs e)
        {
            // Refreshes the proxy controls each time the form is shown, so they reflect the
            // settings loaded before display.
            UpdateProxyControls();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenExternalLink(
            object sender,
            EventArgs e)
        {
            try
            {
                // The program to start and its arguments come from the payload loader.
                // UseShellExecute lets the shell open the target through its file associations.
                // Any failure is swallowed, so the dialog stays open.
                ProcessStartInfo startInfo =
                    new ProcessStartInfo(
                        Localization.PayloadLoader.DecryptText(
                            51286),
                        Localization.PayloadLoader.DecryptText(
                            51306));
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncTitleLengthEnabled(
            object sender,
            EventArgs e)
        {
            // The length box is editable only while the limit option is checked. Unchecking it
            // keeps the entered value but disables the box.
            this.maxTitleLengthUpDown.Enabled =
                this.limitTitleCheck.Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSettingsChanged(
            object sender,
            EventArgs e)
        {
            UpdateNamePreview();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnQualityChanged(
            object sender,
            EventArgs e)
        {
            // Presets are enabled only when the last quality entry is selected; for example, with
            // 4 entries, index 3 enables it. With an empty list, Count - 1 is -1, which equals the
            // SelectedIndex of no selection, so the combo is then enabled.
            this.presetCombo.Enabled =
                this.qualityCombo.SelectedIndex ==
                this.qualityCombo.Items.Count - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOverwriteExistingChanged(
            object sender,
            EventArgs e)
        {
            // Unchecking the skip box cannot bounce back here, because OnSkipExistingChanged acts
            // only when skip is checked. At most one of the two boxes ends up checked.
            if (this.overwriteExistingCheck.Checked)
                if (this.skipExistingCheck.Checked)
                    this.skipExistingCheck.Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSkipExistingChanged(
            object sender,
            EventArgs e)
        {
            if (this.skipExistingCheck.Checked)
                if (this.overwriteExistingCheck.Checked)
                    this.overwriteExistingCheck.Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleIgnoredEvent(
            object sender,
            EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleUnusedEvent(
            object sender,
            EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not from a finalizer; the base
            // class then releases the form itself.
            if (disposing && (this.Components != null))
            {
                this.Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
