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
            switch ((int)e.Item.Tag)
            {
                case 0:
                    this.TrayCheckBox.Enabled = e.Item.Checked;
                    this.StartupCheckBox.Enabled = e.Item.Checked;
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
            OnSettingsChanged(
                sender,
                e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormShown(
            object sender,
            EventArgs e)
        {
            ApplyLicenseFeatureStates();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenExternalLink(
            object sender,
            EventArgs e)
        {
            try
            {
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
        private void SyncThreadCountEnabled(
            object sender,
            EventArgs e)
        {
            this.ThreadCountUpDown.Enabled =
                this.ThreadLimitCheckBox.Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSettingsChanged(
            object sender,
            EventArgs e)
        {
            UpdateLanguageLabel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLanguageIndexChanged(
            object sender,
            EventArgs e)
        {
            this.ThemeComboBox.Enabled =
                this.LanguageComboBox.SelectedIndex ==
                this.LanguageComboBox.Items.Count - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProxyAuthToggled(
            object sender,
            EventArgs e)
        {
            if (this.ProxyCheckBox.Checked)
                if (this.ProxyAuthCheckBox.Checked)
                    this.ProxyAuthCheckBox.Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProxyToggled(
            object sender,
            EventArgs e)
        {
            if (this.ProxyAuthCheckBox.Checked)
                if (this.ProxyCheckBox.Checked)
                    this.ProxyCheckBox.Checked = false;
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
            if (disposing && (this.Components != null))
            {
                this.Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
