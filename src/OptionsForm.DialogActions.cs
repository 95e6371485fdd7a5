/*
 * Handles the options dialog's user actions: it builds a preview output name from the naming
 * controls, checks input, opens links, logs and helper programs, and closes the dialog with OK or
 * Cancel. Settings are read from the shared provider. Outside work such as clearing history or
 * resetting defaults is passed to handler delegates that are invoked here. OK closes the dialog
 * only after any pending activation key has been submitted and the output folder has passed
 * verification, while Cancel first restores the language selection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace FreeAllDownload
{
    using Exception = System.Exception;
    public partial class OptionsForm : DVDVideoSoft.DialogForms.OptionsFormBase
    {
        /// <summary>
        /// Builds the output name from namePrefixBox text plus each checked part in list order, joined by
        /// the selected separator. Example: prefix "a", separator "_", Title "Song" then Numbering
        /// gives "a_Song_#". Returns empty when no separator is selected.
        /// </summary>
        public string MakeName(string title, bool addExtension)
        {
            // A negative index means no separator is selected, so no name can be built.
            if (separatorCombo.SelectedIndex < 0 || separatorCombo.SelectedIndex > separatorCombo.Items.Count)
            {
                return string.Empty;
            }

            string separator = ((NamedStr)separatorCombo.SelectedItem).Value;
            string name = namePrefixBox.Text;
            // Parts are added in the list's current order. Each part is preceded by the separator
            // only once the name already has text, so the prefix is joined to the first part but
            // an empty prefix gets no leading separator.
            foreach (var item in namePartList.Items)
            {
                if (item != null && ((ListViewItem)item).Checked)
                {
                    if (name.Length > 0)
                    {
                        name += separator;
                    }
                    switch ((NamePart)((ListViewItem)item).Tag)
                    {
                        case NamePart.DownloadDate:
                            // If formatting with the selected pattern throws, the date is
                            // formatted with Main.DEFAULT_DATE_FORMAT instead, so a bad pattern
                            // does not abort building the name.
                            try
                            {
                                name += DateTime.Now.ToString((string)dateFormatCombo.SelectedItem);
                            }
                            catch (Exception)
                            {
                                name += DateTime.Now.ToString(Main.DEFAULT_DATE_FORMAT);
                            }
                            break;

                        case NamePart.Title:
                            // An empty or null title adds no text for this part.
                            if(string.IsNullOrEmpty(title))
                            {
                                break;
                            }

                            name += title;
                            break;
                        // Numbering, Author and ResolutionStandard add the fixed markers "#", "@"
                        // and "format".
                        case NamePart.Numbering:
                            name += "#";
                            break;
                        // Formats the fixed date 1 January 2000 with the same pattern and fallback
                        // as the download date.
                        case NamePart.UploadDate:
                            try
                            {
                                name += new System.DateTime(2000, 1, 1).ToString((string)dateFormatCombo.SelectedItem);
                            }
                            catch (Exception)
                            {
                                name += new System.DateTime(2000, 1, 1).ToString(Main.DEFAULT_DATE_FORMAT);
                            }

                            break;
                        case NamePart.Author:
                            name += "@";
                            break;
                        case NamePart.ResolutionStandard:
                            name += "format";
                            break;
                    }
                }
            }

            // The suffix is added last and gets a separator only when something comes before it;
            // for example, name "a_Song" with suffix "x" gives "a_Song_x".
            if(!string.IsNullOrEmpty(nameSuffixBox.Text))
            {
                if (!string.IsNullOrEmpty(name))
                {
                    name += separator;
                }
                name += nameSuffixBox.Text;
            }
            // When there is no prefix, no checked part and no suffix, the title itself is used,
            // and it may be null or empty.
            if(string.IsNullOrEmpty(name))
            { 
                name = title;
            }

            // Before returning, every occurrence of one string fetched from PayloadLoader is
            // replaced with another.
            return name.Replace(Localization.PayloadLoader.DecryptText(50350), Localization.PayloadLoader.DecryptText(50356));
        }

        private void OnFormLoad(object sender, System.EventArgs e)
        {
            // Applies the current UI thread's culture to the dialog when it loads.
            SetCulture(Thread.CurrentThread.CurrentUICulture.Name);
        }

        private void RefreshTabState(object sender, System.EventArgs e)
        {
            // Each refresh clears any typed activation key, shows the app title with version and
            // opens the tab chosen by GetTabPageForType.
            activationKeyBox.Text = "";
            infoLabel.Text = provider.getString(Defs.PN.AppTitleWithVersion.ToString());
            mainTabs.SelectedTab = GetTabPageForType();

            // Focuses the main field of the output or accounts tab; after that, focus moves to the
            // tab control itself.
            if(mainTabs.SelectedTab.Equals(outputTab))
            {
                outputFolderTextBox.Focus();
            }
            else if(mainTabs.SelectedTab.Equals(accountsTab))
            {
                nicoLoginBox.Focus();
            }

            mainTabs.Focus();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+N and Ctrl+E return at once, as do all other keys, so no key is acted on here.
            if(e.Control == true)
            {
                var key = e.KeyCode;

                if(key == Keys.N)
                {
                    return;
                }

                if(key == Keys.E)
                {
                    return;
                }
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        private void OpenCommonBinary(object sender, System.EventArgs e)
        {
            var path = FileUtils.GetDvsPath(FileUtils.DvsFolderType.CommonBin, "NotePad.exe");

            // The program starts only if it exists in the common binaries folder; a missing file
            // is ignored without any message.
            if(File.Exists(path))
            {
                var s = new ProcessStartInfo(path);
                Process.Start(s);
            }
        }

        private void OnReportLogClick(object sender, System.EventArgs e)
        {
            Functions.RunLogReport();
        }

        private void OnProxyPortValidating(object sender, CancelEventArgs e)
        {
            // An empty box is accepted. Any other text must parse as an int, otherwise setting
            // e.Cancel keeps focus in the box.
            if(proxyPortBox.Text == "")
            {
                return;
            }

            int tmpValue = 0;
            if(!int.TryParse(proxyPortBox.Text, out tmpValue))
            {
                e.Cancel = true;
                return;
            }
        }

        private void OnGalleryClick(object sender, System.EventArgs e)
        {
            // Passes null event args, which OnLaunchAppLinkClicked does not read.
            OnLaunchAppLinkClicked(sender, null);
        }

        private void OnHomepageLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = e.Link.LinkData as string;

            // A nonzero result from OpenUrlInBrowser counts as a failure and is only logged; the
            // user sees no message.
            if(DVDVideoSoft.Utils.NetUtils.OpenUrlInBrowser(url) != 0)
            { 
                logger.Error("Couldn't open '" + url + "' link for purchase");
            }
        }

        private void OnSupportLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = e.Link.LinkData as string;

            if(DVDVideoSoft.Utils.NetUtils.OpenUrlInBrowser(url) != 0)
            {
                logger.Error("Couldn't open '" + url + "' link for purchase");
            }
        }

        private void OnLaunchAppLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var path = FileUtils.GetDvsPath(FileUtils.DvsFolderType.CommonBin, "DvdVideoSoftGallery.exe");

            var processes = Process.GetProcessesByName("DvdVideoSoftGallery");

            // If an instance is already running, the first one's main window is brought to the
            // front and no new process is started.
            if(processes.Length > 0)
            {
                var hWnd = processes[0].MainWindowHandle;

                DVDVideoSoft.Utils.WinApi.SetForegroundWindow(hWnd);

                return;
            }

            // Nothing happens when the executable is absent.
            if(File.Exists(path) == false)
            {
                return;
            }
            var s = new ProcessStartInfo(path);
            Process.Start(s);
        }

        private void OnClearHistoryClick(object sender, System.EventArgs e)
        {
            // Invokes every subscribed handler; with no subscribers, nothing happens.
            if(clearHistoryHandlers != null)
            {
                clearHistoryHandlers();
            }
        }

        private void OnSaveRequested(object sender, System.EventArgs e)
        {
            // Subscribers reset the settings first, and SetControlValues runs afterwards so the
            // controls show the values the subscribers left.
            if(resetToDefaultsHandlers != null)
            {
                resetToDefaultsHandlers();
            }

            SetControlValues();
        }

        private void OpenProgramDownloadPage(object sender, System.EventArgs e)
        {
            // A missing AppId setting reads as -1 before the cast.
            var companyId = (Programs.ID)provider.@get<int>(Defs.PN.AppId.ToString(), -1);

            if(companyId == Programs.ID.Unknown)
            {
                logger.Error("ERROR: Unknown company id");

                return;
            }

            string name;

            // This one program uses a fixed lowercase identifier, while every other program uses
            // its enum member name in the URL.
            if(companyId == Programs.ID.FreeYTVDownloaderClassic)
            {
                name = "com.freeytvdownloaderclassic";
            }
            else
            {
                name = companyId.ToString();
            }

            // The URL is built from the apps download base, then the name, then a suffix fetched
            // from PayloadLoader.
            string url = DVDVideoSoft.Utils.DvsUrls.DownloadUrlForApps + name + Localization.PayloadLoader.DecryptText(50716);

            NetUtils.OpenUrlInBrowser(url);
        }

        private void SetOutputFolder(string folder)
        {
            outputFolderTextBox.Text = folder;
        }

        private void OnFormActivated(object sender, System.EventArgs e)
        {
            
        }

        private void OnOkClick(object sender, System.EventArgs e)
        {
            // A key that was typed but not yet submitted is activated before the folder check, so
            // OK also acts as Activate.
            if(!provider.@get<bool>(Defs.PN.IsActivated.ToString(), false))
            {
                if(!string.IsNullOrEmpty(activationKeyBox.Text))
                {
                    OnActivateClick(activateButton, new EventArgs());
                }
            }

            // VerifyOutputFolder receives the typed folder and the saved one from the provider; a
            // result that differs from the typed text is treated as a rejection.
            var folder = FileUtils.VerifyOutputFolder(outputFolderTextBox.Text, provider.getString(Defs.PN.OutputFolder.ToString()));

            // The comparison ignores case and trailing backslashes, so "C:\Out\" and "c:\out"
            // count as the same folder.
            if(string.Compare(folder.TrimEnd('\\'), outputFolderTextBox.Text.TrimEnd('\\'), true) != 0)
            { 
                // The returned folder is filled in and the output tab is focused. Returning
                // without setting DialogResult keeps the dialog open.
                ShowMessage(GetDirectoryNotWritableMessage(), GetInformationText());
                outputFolderTextBox.Text = folder;
                mainTabs.SelectedTab = outputTab;
                outputFolderTextBox.Focus();

                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void OnOpenLogsClick(object sender, System.EventArgs e)
        {
            var folder = FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, Programs.LogsSubDirName);

            // The logs folder is created first, so a folder that does not exist yet can still be
            // opened.
            EnsureDirectory(folder);

            FileUtils.OpenDirectory(folder);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // Puts the language selection back to savedLanguageIndex before closing.
            if(savedLanguageIndex != languageCombo.SelectedIndex)
            {
                languageCombo.SelectedIndex = savedLanguageIndex;
            }

            // Closes the dialog as cancelled.
            DialogResult = DialogResult.Cancel;
        }

        private void OnCheckUpdatesRequested(object sender, System.EventArgs e)
        {
            OnCheckUpdatesClick();
        }
    }
}
