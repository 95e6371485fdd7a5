#pragma warning disable 1591

using Localization;

namespace FreeAllDownload
{
    partial class OptionsForm
    {
        /// <summary>
        /// Sets up the graphical elements of the form before the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            Components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            toolTip = new System.Windows.Forms.ToolTip(Components);
            folderMenu = new System.Windows.Forms.ContextMenuStrip(Components);
            defaultFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            helpLink = new System.Windows.Forms.LinkLabel();
            infoLabel = new System.Windows.Forms.Label();
            updateButton = new DVDVideoSoft.Controls.IconButton();
            proxyTab = new System.Windows.Forms.TabPage();
            browseButton = new System.Windows.Forms.Button();
            proxyConnectionsBox = new System.Windows.Forms.NumericUpDown();
            proxyConnectionsLabel = new System.Windows.Forms.Label();
            proxyPasswordBox = new System.Windows.Forms.TextBox();
            proxyUserBox = new System.Windows.Forms.TextBox();
            proxyHostBox = new System.Windows.Forms.TextBox();
            proxyPortBox = new System.Windows.Forms.TextBox();
            proxyModeCombo = new System.Windows.Forms.ComboBox();
            websiteLink = new System.Windows.Forms.LinkLabel();
            proxyPasswordLabel = new System.Windows.Forms.Label();
            proxyUserLabel = new System.Windows.Forms.Label();
            proxyHostLabel = new System.Windows.Forms.Label();
            proxyPortLabel = new System.Windows.Forms.Label();
            advancedTab = new System.Windows.Forms.TabPage();
            autoRedownloadCheck = new System.Windows.Forms.CheckBox();
            beepCheck = new System.Windows.Forms.CheckBox();
            clearHistoryCombo = new System.Windows.Forms.ComboBox();
            clearHistoryLabel = new System.Windows.Forms.Label();
            fifoCheck = new System.Windows.Forms.CheckBox();
            simplifiedPlaylistCheck = new System.Windows.Forms.CheckBox();
            show3DFormatsCheck = new System.Windows.Forms.CheckBox();
            languageCombo = new System.Windows.Forms.ComboBox();
            qualityLabel = new System.Windows.Forms.Label();
            formatLabel = new System.Windows.Forms.Label();
            clearHistoryButton = new System.Windows.Forms.Button();
            saveHistoryCheck = new System.Windows.Forms.CheckBox();
            reportLogButton = new System.Windows.Forms.Button();
            bottomButton = new System.Windows.Forms.Button();
            accessibilityCheck = new System.Windows.Forms.CheckBox();
            openLogsButton = new System.Windows.Forms.Button();
            bitrateLabel = new System.Windows.Forms.Label();
            threadsLabel = new System.Windows.Forms.Label();
            logLevelCombo = new System.Windows.Forms.ComboBox();
            logLevelLabel = new System.Windows.Forms.Label();
            enableLoggingCheckBox = new System.Windows.Forms.CheckBox();
            notifyCheck = new System.Windows.Forms.CheckBox();
            autoDownloadCheck = new System.Windows.Forms.CheckBox();
            autoPasteCheck = new System.Windows.Forms.CheckBox();
            tagsTab = new System.Windows.Forms.TabPage();
            defaultCommentBox = new System.Windows.Forms.TextBox();
            userAgentLabel = new System.Windows.Forms.Label();
            addArtworkCheck = new System.Windows.Forms.CheckBox();
            writeYearCheck = new System.Windows.Forms.CheckBox();
            autoCompleteTagsCheck = new System.Windows.Forms.CheckBox();
            useSiteTitleCheck = new System.Windows.Forms.CheckBox();
            autoNumberTracksCheck = new System.Windows.Forms.CheckBox();
            filenameTab = new System.Windows.Forms.TabPage();
            dateFormatCombo = new System.Windows.Forms.ComboBox();
            toolsInfoLabel = new System.Windows.Forms.Label();
            moveDownButton = new DVDVideoSoft.Controls.IconButton();
            moveUpButton = new DVDVideoSoft.Controls.IconButton();
            cacheSizeLabel = new System.Windows.Forms.Label();
            bottomRightLabel = new System.Windows.Forms.Label();
            bottomLeftLabel = new System.Windows.Forms.Label();
            namePartList = new System.Windows.Forms.ListView();
            nameHeader = new System.Windows.Forms.ColumnHeader();
            pluginLabel = new System.Windows.Forms.Label();
            versionLabel = new System.Windows.Forms.Label();
            nameSuffixBox = new System.Windows.Forms.TextBox();
            namePrefixBox = new System.Windows.Forms.TextBox();
            pathLabel = new System.Windows.Forms.Label();
            replaceUmlautsCheck = new System.Windows.Forms.CheckBox();
            reverseEnumerationCheck = new System.Windows.Forms.CheckBox();
            separateEnumerationCheck = new System.Windows.Forms.CheckBox();
            searchLabel = new System.Windows.Forms.Label();
            namePreviewLabel = new System.Windows.Forms.Label();
            separatorCombo = new System.Windows.Forms.ComboBox();
            themeLabel = new System.Windows.Forms.Label();
            updateLabel = new System.Windows.Forms.Label();
            pluginHintLabel = new System.Windows.Forms.Label();
            outputTab = new System.Windows.Forms.TabPage();
            saveCoverCheck = new System.Windows.Forms.CheckBox();
            subtitlesCheck = new System.Windows.Forms.CheckBox();
            playlistFolderCheck = new System.Windows.Forms.CheckBox();
            qualityCombo = new System.Windows.Forms.ComboBox();
            maxTitleLengthUpDown = new System.Windows.Forms.NumericUpDown();
            limitTitleCheck = new System.Windows.Forms.CheckBox();
            formatCheckBox = new System.Windows.Forms.CheckBox();
            m3uPlaylistCheck = new System.Windows.Forms.CheckBox();
            presetCombo = new System.Windows.Forms.ComboBox();
            overwriteExistingCheck = new System.Windows.Forms.CheckBox();
            keepOriginalCheck = new System.Windows.Forms.CheckBox();
            outputFolderTextBox = new System.Windows.Forms.TextBox();
            timeoutLabel = new System.Windows.Forms.Label();
            skipExistingCheck = new System.Windows.Forms.CheckBox();
            itunesPlaylistCheck = new System.Windows.Forms.CheckBox();
            portLabel = new System.Windows.Forms.Label();
            hostLabel = new System.Windows.Forms.Label();
            browseFolderButton = new DVDVideoSoft.Controls.SplitButton();
            generalTab = new System.Windows.Forms.TabPage();
            conversionPriorityCheck = new System.Windows.Forms.CheckBox();
            convertAfterDownloadCheck = new System.Windows.Forms.CheckBox();
            minimizeToTrayCheck = new System.Windows.Forms.CheckBox();
            parseDMPlaylistsCheck = new System.Windows.Forms.CheckBox();
            limit3ThreadsCheck = new System.Windows.Forms.CheckBox();
            fullDetectionCheck = new System.Windows.Forms.CheckBox();
            maxPlaylistVideosUpDown = new System.Windows.Forms.NumericUpDown();
            maxPlaylistVideosLabel = new System.Windows.Forms.Label();
            askItunesUnsupportedCheck = new System.Windows.Forms.CheckBox();
            enableSoundsCheck = new System.Windows.Forms.CheckBox();
            askPasteUrlsCheck = new System.Windows.Forms.CheckBox();
            askPastePlaylistCheck = new System.Windows.Forms.CheckBox();
            firefoxMenuCheck = new System.Windows.Forms.CheckBox();
            ieMenuCheck = new System.Windows.Forms.CheckBox();
            browserMenuCheck = new System.Windows.Forms.CheckBox();
            shutDownCheck = new System.Windows.Forms.CheckBox();
            registrationTab = new System.Windows.Forms.TabPage();
            maxSpeedUpDown = new System.Windows.Forms.NumericUpDown();
            maxSpeedLabel = new System.Windows.Forms.Label();
            buttonPanel = new System.Windows.Forms.Panel();
            updateCheckCombo = new System.Windows.Forms.ComboBox();
            sizeLabel = new System.Windows.Forms.Label();
            acceleratedDownloadCheck = new System.Windows.Forms.CheckBox();
            accelerationLabel = new System.Windows.Forms.Label();
            accelerationCheck = new System.Windows.Forms.CheckBox();
            bannerBox = new System.Windows.Forms.PictureBox();
            accelerationHelpLink = new System.Windows.Forms.LinkLabel();
            gpuLogoPicture = new System.Windows.Forms.PictureBox();
            accelerationConnectionsBox = new System.Windows.Forms.NumericUpDown();
            accelerationInfoLabel = new System.Windows.Forms.Label();
            activateButton = new System.Windows.Forms.Button();
            activationKeyBox = new System.Windows.Forms.TextBox();
            licenseLabel = new System.Windows.Forms.Label();
            buyLink = new System.Windows.Forms.LinkLabel();
            trialLabel = new System.Windows.Forms.Label();
            mainTabs = new System.Windows.Forms.TabControl();
            accountsTab = new System.Windows.Forms.TabPage();
            cookiePolicyCombo = new System.Windows.Forms.ComboBox();
            useCookiesCheck = new System.Windows.Forms.CheckBox();
            videoSiteCombo = new System.Windows.Forms.ComboBox();
            localeLabel = new System.Windows.Forms.Label();
            nicoPasswordBox = new System.Windows.Forms.TextBox();
            nicoLoginBox = new System.Windows.Forms.TextBox();
            creditsLabel = new System.Windows.Forms.Label();
            versionInfoLabel = new System.Windows.Forms.Label();
            folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderMenu.SuspendLayout();
            proxyTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)proxyConnectionsBox).BeginInit();
            advancedTab.SuspendLayout();
            tagsTab.SuspendLayout();
            filenameTab.SuspendLayout();
            outputTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)maxTitleLengthUpDown).BeginInit();
            generalTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)maxPlaylistVideosUpDown).BeginInit();
            registrationTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)maxSpeedUpDown).BeginInit();
            buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bannerBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gpuLogoPicture).BeginInit();
            ((System.ComponentModel.ISupportInitialize)accelerationConnectionsBox).BeginInit();
            mainTabs.SuspendLayout();
            accountsTab.SuspendLayout();
            SuspendLayout();
            // 
            // folderMenu
            // 
            folderMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { defaultFolderMenuItem });
            folderMenu.Name = PayloadLoader.DecryptText(51378);
            resources.ApplyResources(folderMenu, PayloadLoader.DecryptText(51426));
            // 
            // defaultFolderMenuItem
            // 
            defaultFolderMenuItem.Name = PayloadLoader.DecryptText(51474);
            resources.ApplyResources(defaultFolderMenuItem, PayloadLoader.DecryptText(51518));
            defaultFolderMenuItem.Click += OnSetDefaultFolderClick;
            // 
            // okButton
            // 
            resources.ApplyResources(okButton, PayloadLoader.DecryptText(51562));
            okButton.Name = PayloadLoader.DecryptText(51576);
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OnOkClick;
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, PayloadLoader.DecryptText(51590));
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = PayloadLoader.DecryptText(51612);
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += OnCancelClick;
            // 
            // helpLink
            // 
            helpLink.ActiveLinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            resources.ApplyResources(helpLink, PayloadLoader.DecryptText(51634));
            helpLink.LinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            helpLink.Name = PayloadLoader.DecryptText(51654);
            helpLink.TabStop = true;
            helpLink.LinkClicked += OnSupportLinkClicked;
            // 
            // infoLabel
            // 
            resources.ApplyResources(infoLabel, PayloadLoader.DecryptText(51674));
            infoLabel.Name = PayloadLoader.DecryptText(51708);
            // 
            // updateButton
            // 
            updateButton.AlternateState = false;
            resources.ApplyResources(updateButton, PayloadLoader.DecryptText(51742));
            updateButton.BackColor = System.Drawing.Color.Transparent;
            updateButton.DrawDownInPressedState = true;
            updateButton.DrawFocusOnPressed = false;
            updateButton.ForeColor = System.Drawing.Color.FromArgb(17, 88, 206);
            updateButton.HighlightColor = System.Drawing.Color.Transparent;
            updateButton.Highlighted = false;
            updateButton.HoverColor = System.Drawing.Color.Empty;
            updateButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            updateButton.ImageSize = new System.Drawing.Size(13, 15);
            updateButton.Name = PayloadLoader.DecryptText(51778);
            updateButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            updateButton.TextHighlightColor = System.Drawing.Color.White;
            updateButton.TextHOffset = 6;
            updateButton.TextVOffset = 1;
            updateButton.Click += OpenProgramDownloadPage;
            // 
            // proxyTab
            // 
            proxyTab.Controls.Add(browseButton);
            proxyTab.Controls.Add(proxyConnectionsBox);
            proxyTab.Controls.Add(proxyConnectionsLabel);
            proxyTab.Controls.Add(proxyPasswordBox);
            proxyTab.Controls.Add(proxyUserBox);
            proxyTab.Controls.Add(proxyHostBox);
            proxyTab.Controls.Add(proxyPortBox);
            proxyTab.Controls.Add(proxyModeCombo);
            proxyTab.Controls.Add(websiteLink);
            proxyTab.Controls.Add(proxyPasswordLabel);
            proxyTab.Controls.Add(proxyUserLabel);
            proxyTab.Controls.Add(proxyHostLabel);
            proxyTab.Controls.Add(proxyPortLabel);
            resources.ApplyResources(proxyTab, PayloadLoader.DecryptText(51814));
            proxyTab.Name = PayloadLoader.DecryptText(51834);
            proxyTab.UseVisualStyleBackColor = true;
            // 
            // browseButton
            // 
            resources.ApplyResources(browseButton, PayloadLoader.DecryptText(51854));
            browseButton.Name = PayloadLoader.DecryptText(51900);
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += OpenExternalLink;
            // 
            // proxyConnectionsBox
            // 
            resources.ApplyResources(proxyConnectionsBox, PayloadLoader.DecryptText(51946));
            proxyConnectionsBox.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            proxyConnectionsBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            proxyConnectionsBox.Name = PayloadLoader.DecryptText(52006);
            proxyConnectionsBox.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // proxyConnectionsLabel
            // 
            resources.ApplyResources(proxyConnectionsLabel, PayloadLoader.DecryptText(52066));
            proxyConnectionsLabel.Name = PayloadLoader.DecryptText(52120);
            // 
            // proxyPasswordBox
            // 
            resources.ApplyResources(proxyPasswordBox, PayloadLoader.DecryptText(52174));
            proxyPasswordBox.Name = PayloadLoader.DecryptText(52210);
            // 
            // proxyUserBox
            // 
            resources.ApplyResources(proxyUserBox, PayloadLoader.DecryptText(52246));
            proxyUserBox.Name = PayloadLoader.DecryptText(52274);
            // 
            // proxyHostBox
            // 
            resources.ApplyResources(proxyHostBox, PayloadLoader.DecryptText(52302));
            proxyHostBox.Name = PayloadLoader.DecryptText(52336);
            // 
            // proxyPortBox
            // 
            resources.ApplyResources(proxyPortBox, PayloadLoader.DecryptText(52370));
            proxyPortBox.Name = PayloadLoader.DecryptText(52398);
            proxyPortBox.Validating += OnProxyPortValidating;
            // 
            // proxyModeCombo
            // 
            proxyModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            proxyModeCombo.FormattingEnabled = true;
            resources.ApplyResources(proxyModeCombo, PayloadLoader.DecryptText(52426));
            proxyModeCombo.Name = PayloadLoader.DecryptText(52446);
            proxyModeCombo.SelectedIndexChanged += OnProxyModeChanged;
            // 
            // websiteLink
            // 
            websiteLink.ActiveLinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            resources.ApplyResources(websiteLink, PayloadLoader.DecryptText(52466));
            websiteLink.LinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            websiteLink.Name = PayloadLoader.DecryptText(52496);
            websiteLink.TabStop = true;
            websiteLink.UseCompatibleTextRendering = true;
            websiteLink.LinkClicked += OnHomepageLinkClicked;
            // 
            // proxyPasswordLabel
            // 
            resources.ApplyResources(proxyPasswordLabel, PayloadLoader.DecryptText(52526));
            proxyPasswordLabel.Name = PayloadLoader.DecryptText(52552);
            // 
            // proxyUserLabel
            // 
            resources.ApplyResources(proxyUserLabel, PayloadLoader.DecryptText(52578));
            proxyUserLabel.Name = PayloadLoader.DecryptText(52604);
            // 
            // proxyHostLabel
            // 
            resources.ApplyResources(proxyHostLabel, PayloadLoader.DecryptText(52630));
            proxyHostLabel.Name = PayloadLoader.DecryptText(52654);
            // 
            // proxyPortLabel
            // 
            resources.ApplyResources(proxyPortLabel, PayloadLoader.DecryptText(52678));
            proxyPortLabel.Name = PayloadLoader.DecryptText(52696);
            // 
            // advancedTab
            // 
            advancedTab.Controls.Add(autoRedownloadCheck);
            advancedTab.Controls.Add(beepCheck);
            advancedTab.Controls.Add(clearHistoryCombo);
            advancedTab.Controls.Add(clearHistoryLabel);
            advancedTab.Controls.Add(fifoCheck);
            advancedTab.Controls.Add(simplifiedPlaylistCheck);
            advancedTab.Controls.Add(show3DFormatsCheck);
            advancedTab.Controls.Add(languageCombo);
            advancedTab.Controls.Add(qualityLabel);
            advancedTab.Controls.Add(formatLabel);
            advancedTab.Controls.Add(clearHistoryButton);
            advancedTab.Controls.Add(saveHistoryCheck);
            advancedTab.Controls.Add(reportLogButton);
            advancedTab.Controls.Add(bottomButton);
            advancedTab.Controls.Add(accessibilityCheck);
            advancedTab.Controls.Add(openLogsButton);
            advancedTab.Controls.Add(bitrateLabel);
            advancedTab.Controls.Add(threadsLabel);
            advancedTab.Controls.Add(logLevelCombo);
            advancedTab.Controls.Add(logLevelLabel);
            advancedTab.Controls.Add(enableLoggingCheckBox);
            advancedTab.Controls.Add(notifyCheck);
            advancedTab.Controls.Add(autoDownloadCheck);
            advancedTab.Controls.Add(autoPasteCheck);
            resources.ApplyResources(advancedTab, PayloadLoader.DecryptText(52714));
            advancedTab.Name = PayloadLoader.DecryptText(52740);
            advancedTab.UseVisualStyleBackColor = true;
            // 
            // autoRedownloadCheck
            // 
            resources.ApplyResources(autoRedownloadCheck, PayloadLoader.DecryptText(52766));
            autoRedownloadCheck.Name = PayloadLoader.DecryptText(52828);
            autoRedownloadCheck.UseVisualStyleBackColor = true;
            // 
            // beepCheck
            // 
            resources.ApplyResources(beepCheck, PayloadLoader.DecryptText(52890));
            beepCheck.Name = PayloadLoader.DecryptText(52932);
            beepCheck.UseVisualStyleBackColor = true;
            // 
            // clearHistoryCombo
            // 
            clearHistoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            clearHistoryCombo.FormattingEnabled = true;
            resources.ApplyResources(clearHistoryCombo, PayloadLoader.DecryptText(52974));
            clearHistoryCombo.Name = PayloadLoader.DecryptText(53008);
            // 
            // clearHistoryLabel
            // 
            resources.ApplyResources(clearHistoryLabel, PayloadLoader.DecryptText(53042));
            clearHistoryLabel.Name = PayloadLoader.DecryptText(53076);
            // 
            // fifoCheck
            // 
            resources.ApplyResources(fifoCheck, PayloadLoader.DecryptText(53110));
            fifoCheck.Name = PayloadLoader.DecryptText(53128);
            fifoCheck.UseVisualStyleBackColor = true;
            // 
            // simplifiedPlaylistCheck
            // 
            resources.ApplyResources(simplifiedPlaylistCheck, PayloadLoader.DecryptText(53146));
            simplifiedPlaylistCheck.Name = PayloadLoader.DecryptText(53184);
            simplifiedPlaylistCheck.UseVisualStyleBackColor = true;
            // 
            // show3DFormatsCheck
            // 
            resources.ApplyResources(show3DFormatsCheck, PayloadLoader.DecryptText(53222));
            show3DFormatsCheck.Name = PayloadLoader.DecryptText(53244);
            show3DFormatsCheck.UseVisualStyleBackColor = true;
            // 
            // languageCombo
            // 
            languageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(languageCombo, PayloadLoader.DecryptText(53266));
            languageCombo.FormattingEnabled = true;
            languageCombo.Name = PayloadLoader.DecryptText(53292);
            // 
            // qualityLabel
            // 
            resources.ApplyResources(qualityLabel, PayloadLoader.DecryptText(53318));
            qualityLabel.Name = PayloadLoader.DecryptText(53348);
            // 
            // formatLabel
            // 
            formatLabel.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(formatLabel, PayloadLoader.DecryptText(53378));
            formatLabel.Name = PayloadLoader.DecryptText(53410);
            // 
            // clearHistoryButton
            // 
            resources.ApplyResources(clearHistoryButton, PayloadLoader.DecryptText(53442));
            clearHistoryButton.Name = PayloadLoader.DecryptText(53476);
            clearHistoryButton.UseVisualStyleBackColor = true;
            clearHistoryButton.Click += OnClearHistoryClick;
            // 
            // saveHistoryCheck
            // 
            resources.ApplyResources(saveHistoryCheck, PayloadLoader.DecryptText(53510));
            saveHistoryCheck.Name = PayloadLoader.DecryptText(53552);
            saveHistoryCheck.UseVisualStyleBackColor = true;
            // 
            // reportLogButton
            // 
            resources.ApplyResources(reportLogButton, PayloadLoader.DecryptText(53594));
            reportLogButton.Name = PayloadLoader.DecryptText(53634);
            reportLogButton.UseVisualStyleBackColor = true;
            reportLogButton.Click += OnReportLogClick;
            // 
            // bottomButton
            // 
            resources.ApplyResources(bottomButton, PayloadLoader.DecryptText(53674));
            bottomButton.Name = PayloadLoader.DecryptText(53710);
            bottomButton.UseVisualStyleBackColor = true;
            bottomButton.Click += OpenCommonBinary;
            // 
            // accessibilityCheck
            // 
            resources.ApplyResources(accessibilityCheck, PayloadLoader.DecryptText(53746));
            accessibilityCheck.Name = PayloadLoader.DecryptText(53804);
            accessibilityCheck.UseVisualStyleBackColor = true;
            // 
            // openLogsButton
            // 
            resources.ApplyResources(openLogsButton, PayloadLoader.DecryptText(53862));
            openLogsButton.Name = PayloadLoader.DecryptText(53898);
            openLogsButton.UseVisualStyleBackColor = true;
            openLogsButton.Click += OnOpenLogsClick;
            // 
            // bitrateLabel
            // 
            bitrateLabel.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(bitrateLabel, PayloadLoader.DecryptText(53934));
            bitrateLabel.Name = PayloadLoader.DecryptText(53950);
            // 
            // threadsLabel
            // 
            threadsLabel.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(threadsLabel, PayloadLoader.DecryptText(53966));
            threadsLabel.Name = PayloadLoader.DecryptText(53998);
            // 
            // logLevelCombo
            // 
            logLevelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            logLevelCombo.FormattingEnabled = true;
            resources.ApplyResources(logLevelCombo, PayloadLoader.DecryptText(54030));
            logLevelCombo.Name = PayloadLoader.DecryptText(54056);
            // 
            // logLevelLabel
            // 
            resources.ApplyResources(logLevelLabel, PayloadLoader.DecryptText(54082));
            logLevelLabel.Name = PayloadLoader.DecryptText(54112);
            // 
            // enableLoggingCheckBox
            // 
            resources.ApplyResources(enableLoggingCheckBox, PayloadLoader.DecryptText(54142));
            enableLoggingCheckBox.Checked = true;
            enableLoggingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            enableLoggingCheckBox.Name = PayloadLoader.DecryptText(54186);
            enableLoggingCheckBox.UseVisualStyleBackColor = true;
            enableLoggingCheckBox.CheckedChanged += RefreshLogLevelControls;
            // 
            // notifyCheck
            // 
            resources.ApplyResources(notifyCheck, PayloadLoader.DecryptText(54230));
            notifyCheck.Name = PayloadLoader.DecryptText(54292);
            notifyCheck.UseVisualStyleBackColor = true;
            // 
            // autoDownloadCheck
            // 
            resources.ApplyResources(autoDownloadCheck, PayloadLoader.DecryptText(54354));
            autoDownloadCheck.Name = PayloadLoader.DecryptText(54398);
            autoDownloadCheck.UseVisualStyleBackColor = true;
            // 
            // autoPasteCheck
            // 
            resources.ApplyResources(autoPasteCheck, PayloadLoader.DecryptText(54442));
            autoPasteCheck.Name = PayloadLoader.DecryptText(54486);
            autoPasteCheck.UseVisualStyleBackColor = true;
            // 
            // tagsTab
            // 
            tagsTab.Controls.Add(defaultCommentBox);
            tagsTab.Controls.Add(userAgentLabel);
            tagsTab.Controls.Add(addArtworkCheck);
            tagsTab.Controls.Add(writeYearCheck);
            tagsTab.Controls.Add(autoCompleteTagsCheck);
            tagsTab.Controls.Add(useSiteTitleCheck);
            tagsTab.Controls.Add(autoNumberTracksCheck);
            resources.ApplyResources(tagsTab, PayloadLoader.DecryptText(54530));
            tagsTab.Name = PayloadLoader.DecryptText(54548);
            tagsTab.UseVisualStyleBackColor = true;
            // 
            // defaultCommentBox
            // 
            resources.ApplyResources(defaultCommentBox, PayloadLoader.DecryptText(54566));
            defaultCommentBox.Name = PayloadLoader.DecryptText(54588);
            // 
            // userAgentLabel
            // 
            resources.ApplyResources(userAgentLabel, PayloadLoader.DecryptText(54610));
            userAgentLabel.Name = PayloadLoader.DecryptText(54648);
            // 
            // addArtworkCheck
            // 
            resources.ApplyResources(addArtworkCheck, PayloadLoader.DecryptText(54686));
            addArtworkCheck.Checked = true;
            addArtworkCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            addArtworkCheck.Name = PayloadLoader.DecryptText(54714);
            addArtworkCheck.UseVisualStyleBackColor = true;
            // 
            // writeYearCheck
            // 
            resources.ApplyResources(writeYearCheck, PayloadLoader.DecryptText(54742));
            writeYearCheck.Name = PayloadLoader.DecryptText(54774);
            writeYearCheck.UseVisualStyleBackColor = true;
            // 
            // autoCompleteTagsCheck
            // 
            resources.ApplyResources(autoCompleteTagsCheck, PayloadLoader.DecryptText(54806));
            autoCompleteTagsCheck.Name = PayloadLoader.DecryptText(54838);
            autoCompleteTagsCheck.UseVisualStyleBackColor = true;
            // 
            // useSiteTitleCheck
            // 
            resources.ApplyResources(useSiteTitleCheck, PayloadLoader.DecryptText(54870));
            useSiteTitleCheck.Checked = true;
            useSiteTitleCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            useSiteTitleCheck.Name = PayloadLoader.DecryptText(54898);
            useSiteTitleCheck.UseVisualStyleBackColor = true;
            // 
            // autoNumberTracksCheck
            // 
            resources.ApplyResources(autoNumberTracksCheck, PayloadLoader.DecryptText(54926));
            autoNumberTracksCheck.Checked = true;
            autoNumberTracksCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            autoNumberTracksCheck.Name = PayloadLoader.DecryptText(54954);
            autoNumberTracksCheck.UseVisualStyleBackColor = true;
            // 
            // filenameTab
            // 
            filenameTab.Controls.Add(dateFormatCombo);
            filenameTab.Controls.Add(toolsInfoLabel);
            filenameTab.Controls.Add(moveDownButton);
            filenameTab.Controls.Add(moveUpButton);
            filenameTab.Controls.Add(cacheSizeLabel);
            filenameTab.Controls.Add(bottomRightLabel);
            filenameTab.Controls.Add(bottomLeftLabel);
            filenameTab.Controls.Add(namePartList);
            filenameTab.Controls.Add(pluginLabel);
            filenameTab.Controls.Add(versionLabel);
            filenameTab.Controls.Add(nameSuffixBox);
            filenameTab.Controls.Add(namePrefixBox);
            filenameTab.Controls.Add(pathLabel);
            filenameTab.Controls.Add(replaceUmlautsCheck);
            filenameTab.Controls.Add(reverseEnumerationCheck);
            filenameTab.Controls.Add(separateEnumerationCheck);
            filenameTab.Controls.Add(searchLabel);
            filenameTab.Controls.Add(namePreviewLabel);
            filenameTab.Controls.Add(separatorCombo);
            filenameTab.Controls.Add(themeLabel);
            filenameTab.Controls.Add(updateLabel);
            filenameTab.Controls.Add(pluginHintLabel);
            resources.ApplyResources(filenameTab, PayloadLoader.DecryptText(54982));
            filenameTab.Name = PayloadLoader.DecryptText(55008);
            filenameTab.UseVisualStyleBackColor = true;
            // 
            // dateFormatCombo
            // 
            dateFormatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            dateFormatCombo.FormattingEnabled = true;
            resources.ApplyResources(dateFormatCombo, PayloadLoader.DecryptText(55034));
            dateFormatCombo.Name = PayloadLoader.DecryptText(55068);
            dateFormatCombo.SelectedIndexChanged += OnSettingsChanged;
            // 
            // toolsInfoLabel
            // 
            resources.ApplyResources(toolsInfoLabel, PayloadLoader.DecryptText(55102));
            toolsInfoLabel.Name = PayloadLoader.DecryptText(55132);
            // 
            // moveDownButton
            // 
            moveDownButton.AlternateState = false;
            moveDownButton.BackColor = System.Drawing.Color.Transparent;
            moveDownButton.DrawFocusOnPressed = true;
            moveDownButton.Highlighted = false;
            moveDownButton.HoverColor = System.Drawing.Color.Empty;
            moveDownButton.ImageSize = new System.Drawing.Size(25, 22);
            resources.ApplyResources(moveDownButton, PayloadLoader.DecryptText(55162));
            moveDownButton.Name = PayloadLoader.DecryptText(55182);
            moveDownButton.TextHighlightColor = System.Drawing.Color.Empty;
            moveDownButton.Click += OnMoveItemsDownClick;
            // 
            // moveUpButton
            // 
            moveUpButton.AlternateState = false;
            moveUpButton.BackColor = System.Drawing.Color.Transparent;
            moveUpButton.DrawFocusOnPressed = true;
            moveUpButton.Highlighted = false;
            moveUpButton.HoverColor = System.Drawing.Color.Empty;
            moveUpButton.ImageSize = new System.Drawing.Size(25, 22);
            resources.ApplyResources(moveUpButton, PayloadLoader.DecryptText(55202));
            moveUpButton.Name = PayloadLoader.DecryptText(55218);
            moveUpButton.TextHighlightColor = System.Drawing.Color.Empty;
            moveUpButton.Click += OnMoveItemsUpClick;
            // 
            // cacheSizeLabel
            // 
            cacheSizeLabel.BackColor = System.Drawing.Color.FromArgb(226, 227, 234);
            resources.ApplyResources(cacheSizeLabel, PayloadLoader.DecryptText(55234));
            cacheSizeLabel.Name = PayloadLoader.DecryptText(55266);
            // 
            // bottomRightLabel
            // 
            bottomRightLabel.BackColor = System.Drawing.Color.FromArgb(226, 227, 234);
            resources.ApplyResources(bottomRightLabel, PayloadLoader.DecryptText(55298));
            bottomRightLabel.Name = PayloadLoader.DecryptText(55328);
            // 
            // bottomLeftLabel
            // 
            bottomLeftLabel.BackColor = System.Drawing.Color.FromArgb(227, 233, 239);
            resources.ApplyResources(bottomLeftLabel, PayloadLoader.DecryptText(55358));
            bottomLeftLabel.Name = PayloadLoader.DecryptText(55388);
            // 
            // namePartList
            // 
            namePartList.CheckBoxes = true;
            namePartList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { nameHeader });
            resources.ApplyResources(namePartList, PayloadLoader.DecryptText(55418));
            namePartList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            namePartList.Items.AddRange(new System.Windows.Forms.ListViewItem[] { (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55440)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55474)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55510)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55546)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55582)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55618)) });
            namePartList.Name = PayloadLoader.DecryptText(55654);
            namePartList.Scrollable = false;
            namePartList.UseCompatibleStateImageBehavior = false;
            namePartList.View = System.Windows.Forms.View.Details;
            namePartList.ItemChecked += OnItemChecked;
            // 
            // nameHeader
            // 
            resources.ApplyResources(nameHeader, PayloadLoader.DecryptText(55676));
            // 
            // pluginLabel
            // 
            pluginLabel.BackColor = System.Drawing.Color.FromArgb(171, 173, 179);
            resources.ApplyResources(pluginLabel, PayloadLoader.DecryptText(55706));
            pluginLabel.Name = PayloadLoader.DecryptText(55732);
            // 
            // versionLabel
            // 
            versionLabel.BackColor = System.Drawing.Color.LightGray;
            versionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(versionLabel, PayloadLoader.DecryptText(55758));
            versionLabel.Name = PayloadLoader.DecryptText(55774);
            // 
            // nameSuffixBox
            // 
            resources.ApplyResources(nameSuffixBox, PayloadLoader.DecryptText(55790));
            nameSuffixBox.Name = PayloadLoader.DecryptText(55824);
            nameSuffixBox.TextChanged += OnSettingsChanged;
            // 
            // namePrefixBox
            // 
            resources.ApplyResources(namePrefixBox, PayloadLoader.DecryptText(55858));
            namePrefixBox.Name = PayloadLoader.DecryptText(55890);
            namePrefixBox.TextChanged += OnSettingsChanged;
            // 
            // pathLabel
            // 
            resources.ApplyResources(pathLabel, PayloadLoader.DecryptText(55922));
            pathLabel.Name = PayloadLoader.DecryptText(55938);
            // 
            // replaceUmlautsCheck
            // 
            resources.ApplyResources(replaceUmlautsCheck, PayloadLoader.DecryptText(55954));
            replaceUmlautsCheck.Name = PayloadLoader.DecryptText(55992);
            replaceUmlautsCheck.UseVisualStyleBackColor = true;
            replaceUmlautsCheck.CheckedChanged += OnSettingsChanged;
            // 
            // reverseEnumerationCheck
            // 
            resources.ApplyResources(reverseEnumerationCheck, PayloadLoader.DecryptText(56030));
            reverseEnumerationCheck.Name = PayloadLoader.DecryptText(56070);
            reverseEnumerationCheck.UseVisualStyleBackColor = true;
            // 
            // separateEnumerationCheck
            // 
            resources.ApplyResources(separateEnumerationCheck, PayloadLoader.DecryptText(56110));
            separateEnumerationCheck.Name = PayloadLoader.DecryptText(56146);
            separateEnumerationCheck.UseVisualStyleBackColor = true;
            // 
            // searchLabel
            // 
            resources.ApplyResources(searchLabel, PayloadLoader.DecryptText(56182));
            searchLabel.Name = PayloadLoader.DecryptText(56208);
            // 
            // namePreviewLabel
            // 
            resources.ApplyResources(namePreviewLabel, PayloadLoader.DecryptText(56234));
            namePreviewLabel.Name = PayloadLoader.DecryptText(56280);
            // 
            // separatorCombo
            // 
            separatorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            separatorCombo.FormattingEnabled = true;
            resources.ApplyResources(separatorCombo, PayloadLoader.DecryptText(56326));
            separatorCombo.Name = PayloadLoader.DecryptText(56366);
            separatorCombo.SelectedIndexChanged += OnSettingsChanged;
            // 
            // themeLabel
            // 
            resources.ApplyResources(themeLabel, PayloadLoader.DecryptText(56406));
            themeLabel.Name = PayloadLoader.DecryptText(56442);
            // 
            // updateLabel
            // 
            resources.ApplyResources(updateLabel, PayloadLoader.DecryptText(56478));
            updateLabel.Name = PayloadLoader.DecryptText(56512);
            // 
            // pluginHintLabel
            // 
            resources.ApplyResources(pluginHintLabel, PayloadLoader.DecryptText(56546));
            pluginHintLabel.Name = PayloadLoader.DecryptText(56586);
            // 
            // outputTab
            // 
            outputTab.Controls.Add(saveCoverCheck);
            outputTab.Controls.Add(subtitlesCheck);
            outputTab.Controls.Add(playlistFolderCheck);
            outputTab.Controls.Add(qualityCombo);
            outputTab.Controls.Add(maxTitleLengthUpDown);
            outputTab.Controls.Add(limitTitleCheck);
            outputTab.Controls.Add(formatCheckBox);
            outputTab.Controls.Add(m3uPlaylistCheck);
            outputTab.Controls.Add(presetCombo);
            outputTab.Controls.Add(overwriteExistingCheck);
            outputTab.Controls.Add(keepOriginalCheck);
            outputTab.Controls.Add(outputFolderTextBox);
            outputTab.Controls.Add(timeoutLabel);
            outputTab.Controls.Add(skipExistingCheck);
            outputTab.Controls.Add(itunesPlaylistCheck);
            outputTab.Controls.Add(portLabel);
            outputTab.Controls.Add(hostLabel);
            outputTab.Controls.Add(browseFolderButton);
            resources.ApplyResources(outputTab, PayloadLoader.DecryptText(56626));
            outputTab.Name = PayloadLoader.DecryptText(56648);
            outputTab.UseVisualStyleBackColor = true;
            // 
            // saveCoverCheck
            // 
            resources.ApplyResources(saveCoverCheck, PayloadLoader.DecryptText(56670));
            saveCoverCheck.Name = PayloadLoader.DecryptText(56698);
            saveCoverCheck.UseVisualStyleBackColor = true;
            // 
            // subtitlesCheck
            // 
            resources.ApplyResources(subtitlesCheck, PayloadLoader.DecryptText(56726));
            subtitlesCheck.Name = PayloadLoader.DecryptText(56770);
            subtitlesCheck.UseVisualStyleBackColor = true;
            // 
            // playlistFolderCheck
            // 
            resources.ApplyResources(playlistFolderCheck, PayloadLoader.DecryptText(56814));
            playlistFolderCheck.Name = PayloadLoader.DecryptText(56870);
            playlistFolderCheck.UseVisualStyleBackColor = true;
            // 
            // qualityCombo
            // 
            qualityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(qualityCombo, PayloadLoader.DecryptText(56926));
            qualityCombo.FormattingEnabled = true;
            qualityCombo.Name = PayloadLoader.DecryptText(56968);
            qualityCombo.SelectedIndexChanged += OnQualityChanged;
            // 
            // maxTitleLengthUpDown
            // 
            resources.ApplyResources(maxTitleLengthUpDown, PayloadLoader.DecryptText(57010));
            maxTitleLengthUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            maxTitleLengthUpDown.Name = PayloadLoader.DecryptText(57044);
            maxTitleLengthUpDown.Value = new decimal(new int[] { 64, 0, 0, 0 });
            // 
            // limitTitleCheck
            // 
            resources.ApplyResources(limitTitleCheck, PayloadLoader.DecryptText(57078));
            limitTitleCheck.Name = PayloadLoader.DecryptText(57116);
            limitTitleCheck.UseVisualStyleBackColor = true;
            limitTitleCheck.CheckedChanged += SyncTitleLengthEnabled;
            // 
            // formatCheckBox
            // 
            resources.ApplyResources(formatCheckBox, PayloadLoader.DecryptText(57154));
            formatCheckBox.Name = PayloadLoader.DecryptText(57182);
            formatCheckBox.UseVisualStyleBackColor = true;
            // 
            // m3uPlaylistCheck
            // 
            resources.ApplyResources(m3uPlaylistCheck, PayloadLoader.DecryptText(57210));
            m3uPlaylistCheck.Name = PayloadLoader.DecryptText(57246);
            m3uPlaylistCheck.UseVisualStyleBackColor = true;
            // 
            // presetCombo
            // 
            presetCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(presetCombo, PayloadLoader.DecryptText(57282));
            presetCombo.FormattingEnabled = true;
            presetCombo.Name = PayloadLoader.DecryptText(57340);
            presetCombo.SelectedIndexChanged += OnFormatSelectionChanged;
            // 
            // overwriteExistingCheck
            // 
            resources.ApplyResources(overwriteExistingCheck, PayloadLoader.DecryptText(57398));
            overwriteExistingCheck.Name = PayloadLoader.DecryptText(57434);
            overwriteExistingCheck.UseVisualStyleBackColor = true;
            overwriteExistingCheck.CheckedChanged += OnOverwriteExistingChanged;
            // 
            // keepOriginalCheck
            // 
            resources.ApplyResources(keepOriginalCheck, PayloadLoader.DecryptText(57470));
            keepOriginalCheck.Name = PayloadLoader.DecryptText(57524);
            keepOriginalCheck.UseVisualStyleBackColor = true;
            // 
            // outputFolderTextBox
            // 
            resources.ApplyResources(outputFolderTextBox, PayloadLoader.DecryptText(57578));
            outputFolderTextBox.Name = PayloadLoader.DecryptText(57612);
            // 
            // timeoutLabel
            // 
            resources.ApplyResources(timeoutLabel, PayloadLoader.DecryptText(57646));
            timeoutLabel.Name = PayloadLoader.DecryptText(57684);
            // 
            // skipExistingCheck
            // 
            resources.ApplyResources(skipExistingCheck, PayloadLoader.DecryptText(57722));
            skipExistingCheck.Name = PayloadLoader.DecryptText(57772);
            skipExistingCheck.UseVisualStyleBackColor = true;
            skipExistingCheck.CheckedChanged += OnSkipExistingChanged;
            // 
            // itunesPlaylistCheck
            // 
            resources.ApplyResources(itunesPlaylistCheck, PayloadLoader.DecryptText(57822));
            itunesPlaylistCheck.Name = PayloadLoader.DecryptText(57854);
            itunesPlaylistCheck.UseVisualStyleBackColor = true;
            // 
            // portLabel
            // 
            portLabel.BackColor = System.Drawing.Color.LightGray;
            portLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(portLabel, PayloadLoader.DecryptText(57886));
            portLabel.Name = PayloadLoader.DecryptText(57918);
            // 
            // hostLabel
            // 
            resources.ApplyResources(hostLabel, PayloadLoader.DecryptText(57950));
            hostLabel.Name = PayloadLoader.DecryptText(57992);
            // 
            // browseFolderButton
            // 
            resources.ApplyResources(browseFolderButton, PayloadLoader.DecryptText(58034));
            browseFolderButton.ContextMenuStrip = folderMenu;
            browseFolderButton.Name = PayloadLoader.DecryptText(58062);
            browseFolderButton.SplitMenuStrip = folderMenu;
            browseFolderButton.UseVisualStyleBackColor = true;
            browseFolderButton.Click += OnBrowseOutputFolderClick;
            // 
            // generalTab
            // 
            generalTab.BackColor = System.Drawing.Color.Transparent;
            generalTab.Controls.Add(conversionPriorityCheck);
            generalTab.Controls.Add(convertAfterDownloadCheck);
            generalTab.Controls.Add(minimizeToTrayCheck);
            generalTab.Controls.Add(parseDMPlaylistsCheck);
            generalTab.Controls.Add(limit3ThreadsCheck);
            generalTab.Controls.Add(fullDetectionCheck);
            generalTab.Controls.Add(maxPlaylistVideosUpDown);
            generalTab.Controls.Add(maxPlaylistVideosLabel);
            generalTab.Controls.Add(askItunesUnsupportedCheck);
            generalTab.Controls.Add(enableSoundsCheck);
            generalTab.Controls.Add(askPasteUrlsCheck);
            generalTab.Controls.Add(askPastePlaylistCheck);
            generalTab.Controls.Add(firefoxMenuCheck);
            generalTab.Controls.Add(ieMenuCheck);
            generalTab.Controls.Add(browserMenuCheck);
            generalTab.Controls.Add(shutDownCheck);
            resources.ApplyResources(generalTab, PayloadLoader.DecryptText(58090));
            generalTab.Name = PayloadLoader.DecryptText(58114);
            generalTab.UseVisualStyleBackColor = true;
            // 
            // conversionPriorityCheck
            // 
            resources.ApplyResources(conversionPriorityCheck, PayloadLoader.DecryptText(58138));
            conversionPriorityCheck.Name = PayloadLoader.DecryptText(58172);
            conversionPriorityCheck.UseVisualStyleBackColor = true;
            // 
            // convertAfterDownloadCheck
            // 
            resources.ApplyResources(convertAfterDownloadCheck, PayloadLoader.DecryptText(58206));
            convertAfterDownloadCheck.Name = PayloadLoader.DecryptText(58262);
            convertAfterDownloadCheck.UseVisualStyleBackColor = true;
            // 
            // minimizeToTrayCheck
            // 
            resources.ApplyResources(minimizeToTrayCheck, PayloadLoader.DecryptText(58318));
            minimizeToTrayCheck.Name = PayloadLoader.DecryptText(58344);
            minimizeToTrayCheck.UseVisualStyleBackColor = true;
            // 
            // parseDMPlaylistsCheck
            // 
            resources.ApplyResources(parseDMPlaylistsCheck, PayloadLoader.DecryptText(58370));
            parseDMPlaylistsCheck.Name = PayloadLoader.DecryptText(58412);
            parseDMPlaylistsCheck.UseVisualStyleBackColor = true;
            // 
            // limit3ThreadsCheck
            // 
            resources.ApplyResources(limit3ThreadsCheck, PayloadLoader.DecryptText(58454));
            limit3ThreadsCheck.Name = PayloadLoader.DecryptText(58510);
            limit3ThreadsCheck.UseVisualStyleBackColor = true;
            // 
            // fullDetectionCheck
            // 
            resources.ApplyResources(fullDetectionCheck, PayloadLoader.DecryptText(58566));
            fullDetectionCheck.Name = PayloadLoader.DecryptText(58604);
            fullDetectionCheck.UseVisualStyleBackColor = true;
            // 
            // maxPlaylistVideosUpDown
            // 
            resources.ApplyResources(maxPlaylistVideosUpDown, PayloadLoader.DecryptText(58642));
            maxPlaylistVideosUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            maxPlaylistVideosUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            maxPlaylistVideosUpDown.Name = PayloadLoader.DecryptText(58700);
            maxPlaylistVideosUpDown.Value = new decimal(new int[] { 3000, 0, 0, 0 });
            // 
            // maxPlaylistVideosLabel
            // 
            resources.ApplyResources(maxPlaylistVideosLabel, PayloadLoader.DecryptText(58758));
            maxPlaylistVideosLabel.Name = PayloadLoader.DecryptText(58816);
            // 
            // askItunesUnsupportedCheck
            // 
            resources.ApplyResources(askItunesUnsupportedCheck, PayloadLoader.DecryptText(58874));
            askItunesUnsupportedCheck.Name = PayloadLoader.DecryptText(58944);
            askItunesUnsupportedCheck.UseVisualStyleBackColor = true;
            // 
            // enableSoundsCheck
            // 
            resources.ApplyResources(enableSoundsCheck, PayloadLoader.DecryptText(59014));
            enableSoundsCheck.Name = PayloadLoader.DecryptText(59048);
            enableSoundsCheck.UseVisualStyleBackColor = true;
            // 
            // askPasteUrlsCheck
            // 
            resources.ApplyResources(askPasteUrlsCheck, PayloadLoader.DecryptText(59082));
            askPasteUrlsCheck.Name = PayloadLoader.DecryptText(59158);
            askPasteUrlsCheck.UseVisualStyleBackColor = true;
            // 
            // askPastePlaylistCheck
            // 
            resources.ApplyResources(askPastePlaylistCheck, PayloadLoader.DecryptText(59234));
            askPastePlaylistCheck.Name = PayloadLoader.DecryptText(59296);
            askPastePlaylistCheck.UseVisualStyleBackColor = true;
            // 
            // firefoxMenuCheck
            // 
            resources.ApplyResources(firefoxMenuCheck, PayloadLoader.DecryptText(59358));
            firefoxMenuCheck.Checked = true;
            firefoxMenuCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            firefoxMenuCheck.Name = PayloadLoader.DecryptText(59382);
            firefoxMenuCheck.UseVisualStyleBackColor = true;
            firefoxMenuCheck.Click += OnBrowserSubmenuClick;
            // 
            // ieMenuCheck
            // 
            resources.ApplyResources(ieMenuCheck, PayloadLoader.DecryptText(59406));
            ieMenuCheck.Checked = true;
            ieMenuCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            ieMenuCheck.Name = PayloadLoader.DecryptText(59420);
            ieMenuCheck.UseVisualStyleBackColor = true;
            ieMenuCheck.Click += OnBrowserSubmenuClick;
            // 
            // browserMenuCheck
            // 
            resources.ApplyResources(browserMenuCheck, PayloadLoader.DecryptText(59434));
            browserMenuCheck.Name = PayloadLoader.DecryptText(59486);
            browserMenuCheck.UseVisualStyleBackColor = true;
            browserMenuCheck.Click += OnBrowserMenuClick;
            // 
            // shutDownCheck
            // 
            resources.ApplyResources(shutDownCheck, PayloadLoader.DecryptText(59538));
            shutDownCheck.Name = PayloadLoader.DecryptText(59580);
            shutDownCheck.UseVisualStyleBackColor = true;
            // 
            // registrationTab
            // 
            registrationTab.BackColor = System.Drawing.Color.Transparent;
            registrationTab.Controls.Add(maxSpeedUpDown);
            registrationTab.Controls.Add(maxSpeedLabel);
            registrationTab.Controls.Add(buttonPanel);
            registrationTab.Controls.Add(activateButton);
            registrationTab.Controls.Add(activationKeyBox);
            registrationTab.Controls.Add(licenseLabel);
            registrationTab.Controls.Add(buyLink);
            registrationTab.Controls.Add(trialLabel);
            resources.ApplyResources(registrationTab, PayloadLoader.DecryptText(59622));
            registrationTab.Name = PayloadLoader.DecryptText(59656);
            registrationTab.UseVisualStyleBackColor = true;
            // 
            // maxSpeedUpDown
            // 
            resources.ApplyResources(maxSpeedUpDown, PayloadLoader.DecryptText(59690));
            maxSpeedUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            maxSpeedUpDown.Name = PayloadLoader.DecryptText(59726);
            maxSpeedUpDown.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // maxSpeedLabel
            // 
            resources.ApplyResources(maxSpeedLabel, PayloadLoader.DecryptText(59762));
            maxSpeedLabel.Name = PayloadLoader.DecryptText(59798);
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(updateCheckCombo);
            buttonPanel.Controls.Add(sizeLabel);
            buttonPanel.Controls.Add(acceleratedDownloadCheck);
            buttonPanel.Controls.Add(accelerationLabel);
            buttonPanel.Controls.Add(accelerationCheck);
            buttonPanel.Controls.Add(bannerBox);
            buttonPanel.Controls.Add(accelerationHelpLink);
            buttonPanel.Controls.Add(gpuLogoPicture);
            buttonPanel.Controls.Add(accelerationConnectionsBox);
            buttonPanel.Controls.Add(accelerationInfoLabel);
            resources.ApplyResources(buttonPanel, PayloadLoader.DecryptText(59834));
            buttonPanel.Name = PayloadLoader.DecryptText(59868);
            // 
            // updateCheckCombo
            // 
            updateCheckCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(updateCheckCombo, PayloadLoader.DecryptText(59902));
            updateCheckCombo.FormattingEnabled = true;
            updateCheckCombo.Name = PayloadLoader.DecryptText(59926);
            updateCheckCombo.SelectedIndexChanged += HandleIgnoredEvent;
            // 
            // sizeLabel
            // 
            resources.ApplyResources(sizeLabel, PayloadLoader.DecryptText(59950));
            sizeLabel.Name = PayloadLoader.DecryptText(59974);
            // 
            // acceleratedDownloadCheck
            // 
            resources.ApplyResources(acceleratedDownloadCheck, PayloadLoader.DecryptText(59998));
            acceleratedDownloadCheck.Checked = true;
            acceleratedDownloadCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            acceleratedDownloadCheck.Name = PayloadLoader.DecryptText(60040);
            acceleratedDownloadCheck.UseVisualStyleBackColor = true;
            acceleratedDownloadCheck.CheckedChanged += OnAcceleratedDownloadChanged;
            // 
            // accelerationLabel
            // 
            accelerationLabel.BackColor = System.Drawing.Color.LightGray;
            accelerationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(accelerationLabel, PayloadLoader.DecryptText(60082));
            accelerationLabel.Name = PayloadLoader.DecryptText(60098);
            // 
            // accelerationCheck
            // 
            resources.ApplyResources(accelerationCheck, PayloadLoader.DecryptText(60114));
            accelerationCheck.Checked = true;
            accelerationCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            accelerationCheck.Name = PayloadLoader.DecryptText(60160);
            accelerationCheck.UseVisualStyleBackColor = true;
            // 
            // bannerBox
            // 
            resources.ApplyResources(bannerBox, PayloadLoader.DecryptText(60206));
            bannerBox.Cursor = System.Windows.Forms.Cursors.Hand;
            bannerBox.Name = PayloadLoader.DecryptText(60240);
            bannerBox.TabStop = false;
            bannerBox.Click += OnAboutGpuLinkClick;
            // 
            // accelerationHelpLink
            // 
            accelerationHelpLink.ActiveLinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            resources.ApplyResources(accelerationHelpLink, PayloadLoader.DecryptText(60274));
            accelerationHelpLink.LinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            accelerationHelpLink.Name = PayloadLoader.DecryptText(60296);
            accelerationHelpLink.TabStop = true;
            accelerationHelpLink.LinkClicked += OnLaunchAppLinkClicked;
            // 
            // gpuLogoPicture
            // 
            resources.ApplyResources(gpuLogoPicture, PayloadLoader.DecryptText(60318));
            gpuLogoPicture.Name = PayloadLoader.DecryptText(60362);
            gpuLogoPicture.TabStop = false;
            // 
            // accelerationConnectionsBox
            // 
            resources.ApplyResources(accelerationConnectionsBox, PayloadLoader.DecryptText(60406));
            accelerationConnectionsBox.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            accelerationConnectionsBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            accelerationConnectionsBox.Name = PayloadLoader.DecryptText(60454);
            accelerationConnectionsBox.Value = new decimal(new int[] { 1, 0, 0, 0 });
            accelerationConnectionsBox.ValueChanged += HandleUnusedEvent;
            // 
            // accelerationInfoLabel
            // 
            resources.ApplyResources(accelerationInfoLabel, PayloadLoader.DecryptText(60502));
            accelerationInfoLabel.Name = PayloadLoader.DecryptText(60550);
            // 
            // activateButton
            // 
            resources.ApplyResources(activateButton, PayloadLoader.DecryptText(60598));
            activateButton.Name = PayloadLoader.DecryptText(60646);
            activateButton.UseVisualStyleBackColor = true;
            activateButton.Click += OnActivateClick;
            // 
            // activationKeyBox
            // 
            resources.ApplyResources(activationKeyBox, PayloadLoader.DecryptText(60694));
            activationKeyBox.Name = PayloadLoader.DecryptText(60734);
            // 
            // licenseLabel
            // 
            resources.ApplyResources(licenseLabel, PayloadLoader.DecryptText(60774));
            licenseLabel.BackColor = System.Drawing.Color.Transparent;
            licenseLabel.Name = PayloadLoader.DecryptText(60804);
            // 
            // buyLink
            // 
            buyLink.ActiveLinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            resources.ApplyResources(buyLink, PayloadLoader.DecryptText(60834));
            buyLink.LinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
            buyLink.Name = PayloadLoader.DecryptText(60876);
            buyLink.TabStop = true;
            buyLink.LinkClicked += OnLinkClicked;
            // 
            // trialLabel
            // 
            resources.ApplyResources(trialLabel, PayloadLoader.DecryptText(60918));
            trialLabel.Name = PayloadLoader.DecryptText(60980);
            // 
            // mainTabs
            // 
            resources.ApplyResources(mainTabs, PayloadLoader.DecryptText(61042));
            mainTabs.Controls.Add(registrationTab);
            mainTabs.Controls.Add(generalTab);
            mainTabs.Controls.Add(outputTab);
            mainTabs.Controls.Add(filenameTab);
            mainTabs.Controls.Add(tagsTab);
            mainTabs.Controls.Add(advancedTab);
            mainTabs.Controls.Add(proxyTab);
            mainTabs.Controls.Add(accountsTab);
            mainTabs.HotTrack = true;
            mainTabs.Name = PayloadLoader.DecryptText(61066);
            mainTabs.SelectedIndex = 0;
            // 
            // accountsTab
            // 
            accountsTab.Controls.Add(cookiePolicyCombo);
            accountsTab.Controls.Add(useCookiesCheck);
            accountsTab.Controls.Add(videoSiteCombo);
            accountsTab.Controls.Add(localeLabel);
            accountsTab.Controls.Add(nicoPasswordBox);
            accountsTab.Controls.Add(nicoLoginBox);
            accountsTab.Controls.Add(creditsLabel);
            accountsTab.Controls.Add(versionInfoLabel);
            resources.ApplyResources(accountsTab, PayloadLoader.DecryptText(61090));
            accountsTab.Name = PayloadLoader.DecryptText(61114);
            accountsTab.UseVisualStyleBackColor = true;
            // 
            // cookiePolicyCombo
            // 
            cookiePolicyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cookiePolicyCombo.FormattingEnabled = true;
            resources.ApplyResources(cookiePolicyCombo, PayloadLoader.DecryptText(61138));
            cookiePolicyCombo.Name = PayloadLoader.DecryptText(61164);
            // 
            // useCookiesCheck
            // 
            resources.ApplyResources(useCookiesCheck, PayloadLoader.DecryptText(61190));
            useCookiesCheck.Name = PayloadLoader.DecryptText(61220);
            useCookiesCheck.UseVisualStyleBackColor = true;
            // 
            // videoSiteCombo
            // 
            videoSiteCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            videoSiteCombo.FormattingEnabled = true;
            resources.ApplyResources(videoSiteCombo, PayloadLoader.DecryptText(61250));
            videoSiteCombo.Name = PayloadLoader.DecryptText(61276);
            // 
            // localeLabel
            // 
            resources.ApplyResources(localeLabel, PayloadLoader.DecryptText(61302));
            localeLabel.Name = PayloadLoader.DecryptText(61338);
            // 
            // nicoPasswordBox
            // 
            resources.ApplyResources(nicoPasswordBox, PayloadLoader.DecryptText(61374));
            nicoPasswordBox.Name = PayloadLoader.DecryptText(61410);
            // 
            // nicoLoginBox
            // 
            resources.ApplyResources(nicoLoginBox, PayloadLoader.DecryptText(61446));
            nicoLoginBox.Name = PayloadLoader.DecryptText(61486);
            // 
            // creditsLabel
            // 
            resources.ApplyResources(creditsLabel, PayloadLoader.DecryptText(61526));
            creditsLabel.Name = PayloadLoader.DecryptText(61562);
            // 
            // versionInfoLabel
            // 
            resources.ApplyResources(versionInfoLabel, PayloadLoader.DecryptText(61598));
            versionInfoLabel.Name = PayloadLoader.DecryptText(61632);
            // 
            // OptionsForm
            // 
            AcceptButton = okButton;
            resources.ApplyResources(this, PayloadLoader.DecryptText(61666));
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(updateButton);
            Controls.Add(helpLink);
            Controls.Add(infoLabel);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(mainTabs);
            KeyPreview = true;
            MinimizeBox = false;
            Name = PayloadLoader.DecryptText(61680);
            ShowInTaskbar = false;
            Activated += OnFormActivated;
            FormClosing += OnFormClosing;
            Load += OnFormLoad;
            Shown += RefreshTabState;
            KeyUp += OnKeyDown;
            folderMenu.ResumeLayout(false);
            proxyTab.ResumeLayout(false);
            proxyTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)proxyConnectionsBox).EndInit();
            advancedTab.ResumeLayout(false);
            advancedTab.PerformLayout();
            tagsTab.ResumeLayout(false);
            tagsTab.PerformLayout();
            filenameTab.ResumeLayout(false);
            filenameTab.PerformLayout();
            outputTab.ResumeLayout(false);
            outputTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)maxTitleLengthUpDown).EndInit();
            generalTab.ResumeLayout(false);
            generalTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)maxPlaylistVideosUpDown).EndInit();
            registrationTab.ResumeLayout(false);
            registrationTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)maxSpeedUpDown).EndInit();
            buttonPanel.ResumeLayout(false);
            buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)bannerBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)gpuLogoPicture).EndInit();
            ((System.ComponentModel.ISupportInitialize)accelerationConnectionsBox).EndInit();
            mainTabs.ResumeLayout(false);
            accountsTab.ResumeLayout(false);
            accountsTab.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

#pragma warning restore 1591
