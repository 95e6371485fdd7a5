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
            itemContextMenu = new System.Windows.Forms.ContextMenuStrip(Components);
            removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            cancelButton = new System.Windows.Forms.Button();
            closeButton = new System.Windows.Forms.Button();
            helpLink = new System.Windows.Forms.LinkLabel();
            infoLabel = new System.Windows.Forms.Label();
            addFolderButton = new DVDVideoSoft.Controls.IconButton();
            generalTab = new System.Windows.Forms.TabPage();
            browseButton = new System.Windows.Forms.Button();
            connectionsBox = new System.Windows.Forms.NumericUpDown();
            delayLabel = new System.Windows.Forms.Label();
            downloadFolderBox = new System.Windows.Forms.TextBox();
            tempFolderBox = new System.Windows.Forms.TextBox();
            proxyHostBox = new System.Windows.Forms.TextBox();
            proxyPortBox = new System.Windows.Forms.TextBox();
            languageCombo = new System.Windows.Forms.ComboBox();
            websiteLink = new System.Windows.Forms.LinkLabel();
            generalInfoLabel = new System.Windows.Forms.Label();
            tempFolderLabel = new System.Windows.Forms.Label();
            proxyHostLabel = new System.Windows.Forms.Label();
            proxyPortLabel = new System.Windows.Forms.Label();
            downloadsTab = new System.Windows.Forms.TabPage();
            checkUpdatesCheck = new System.Windows.Forms.CheckBox();
            beepCheck = new System.Windows.Forms.CheckBox();
            downloadsCombo = new System.Windows.Forms.ComboBox();
            outputFormatLabel = new System.Windows.Forms.Label();
            dnsCheck = new System.Windows.Forms.CheckBox();
            startupCheck = new System.Windows.Forms.CheckBox();
            autoStartCheck = new System.Windows.Forms.CheckBox();
            languageCombo2 = new System.Windows.Forms.ComboBox();
            qualityLabel = new System.Windows.Forms.Label();
            formatLabel = new System.Windows.Forms.Label();
            resetButton = new System.Windows.Forms.Button();
            keepOriginalCheck = new System.Windows.Forms.CheckBox();
            editButton = new System.Windows.Forms.Button();
            bottomButton = new System.Windows.Forms.Button();
            overwriteCheck = new System.Windows.Forms.CheckBox();
            testButton = new System.Windows.Forms.Button();
            bitrateLabel = new System.Windows.Forms.Label();
            threadsLabel = new System.Windows.Forms.Label();
            logLevelCombo = new System.Windows.Forms.ComboBox();
            logLevelLabel = new System.Windows.Forms.Label();
            enableLoggingCheckBox = new System.Windows.Forms.CheckBox();
            notifyCheck = new System.Windows.Forms.CheckBox();
            soundCheck = new System.Windows.Forms.CheckBox();
            minimizeCheck = new System.Windows.Forms.CheckBox();
            advancedTab = new System.Windows.Forms.TabPage();
            userAgentBox = new System.Windows.Forms.TextBox();
            userAgentLabel = new System.Windows.Forms.Label();
            cookiesCheck = new System.Windows.Forms.CheckBox();
            certificateCheck = new System.Windows.Forms.CheckBox();
            redirectCheck = new System.Windows.Forms.CheckBox();
            compressCheck = new System.Windows.Forms.CheckBox();
            http2Check = new System.Windows.Forms.CheckBox();
            toolsTab = new System.Windows.Forms.TabPage();
            dateFormatCombo = new System.Windows.Forms.ComboBox();
            toolsInfoLabel = new System.Windows.Forms.Label();
            clearCacheButton = new DVDVideoSoft.Controls.IconButton();
            openLogButton = new DVDVideoSoft.Controls.IconButton();
            cacheSizeLabel = new System.Windows.Forms.Label();
            bottomRightLabel = new System.Windows.Forms.Label();
            bottomLeftLabel = new System.Windows.Forms.Label();
            fileList = new System.Windows.Forms.ListView();
            nameHeader = new System.Windows.Forms.ColumnHeader();
            pluginLabel = new System.Windows.Forms.Label();
            versionLabel = new System.Windows.Forms.Label();
            searchBox = new System.Windows.Forms.TextBox();
            pathBox = new System.Windows.Forms.TextBox();
            pathLabel = new System.Windows.Forms.Label();
            enablePluginCheck = new System.Windows.Forms.CheckBox();
            StartupCheckBox = new System.Windows.Forms.CheckBox();
            TrayCheckBox = new System.Windows.Forms.CheckBox();
            searchLabel = new System.Windows.Forms.Label();
            languageLabel = new System.Windows.Forms.Label();
            namedValueCombo = new System.Windows.Forms.ComboBox();
            themeLabel = new System.Windows.Forms.Label();
            updateLabel = new System.Windows.Forms.Label();
            pluginHintLabel = new System.Windows.Forms.Label();
            networkTab = new System.Windows.Forms.TabPage();
            loopCheck = new System.Windows.Forms.CheckBox();
            roundCheck = new System.Windows.Forms.CheckBox();
            networkOptionCheck = new System.Windows.Forms.CheckBox();
            LanguageComboBox = new System.Windows.Forms.ComboBox();
            ThreadCountUpDown = new System.Windows.Forms.NumericUpDown();
            ThreadLimitCheckBox = new System.Windows.Forms.CheckBox();
            formatCheckBox = new System.Windows.Forms.CheckBox();
            proxyAuthCheck = new System.Windows.Forms.CheckBox();
            ThemeComboBox = new System.Windows.Forms.ComboBox();
            ProxyCheckBox = new System.Windows.Forms.CheckBox();
            keepAliveCheck = new System.Windows.Forms.CheckBox();
            outputFolderTextBox = new System.Windows.Forms.TextBox();
            timeoutLabel = new System.Windows.Forms.Label();
            ProxyAuthCheckBox = new System.Windows.Forms.CheckBox();
            bandwidthCheck = new System.Windows.Forms.CheckBox();
            portLabel = new System.Windows.Forms.Label();
            hostLabel = new System.Windows.Forms.Label();
            saveSplitButton = new DVDVideoSoft.Controls.SplitButton();
            presetsTab = new System.Windows.Forms.TabPage();
            limitCheck = new System.Windows.Forms.CheckBox();
            shadowCheck = new System.Windows.Forms.CheckBox();
            autoCloseCheck = new System.Windows.Forms.CheckBox();
            shutdownCheck = new System.Windows.Forms.CheckBox();
            trayCheck = new System.Windows.Forms.CheckBox();
            presetEnabledCheck = new System.Windows.Forms.CheckBox();
            threadsUpDown = new System.Windows.Forms.NumericUpDown();
            presetLabel = new System.Windows.Forms.Label();
            sortCheck = new System.Windows.Forms.CheckBox();
            filterCheck = new System.Windows.Forms.CheckBox();
            previewCheck = new System.Windows.Forms.CheckBox();
            confirmCheck = new System.Windows.Forms.CheckBox();
            autoUpdateCheckBox = new System.Windows.Forms.CheckBox();
            keepOpenCheckBox = new System.Windows.Forms.CheckBox();
            hideCheck = new System.Windows.Forms.CheckBox();
            pinCheck = new System.Windows.Forms.CheckBox();
            registrationTab = new System.Windows.Forms.TabPage();
            maxItemsUpDown = new System.Windows.Forms.NumericUpDown();
            maxSpeedLabel = new System.Windows.Forms.Label();
            buttonPanel = new System.Windows.Forms.Panel();
            sizeCombo = new System.Windows.Forms.ComboBox();
            sizeLabel = new System.Windows.Forms.Label();
            emailCheck = new System.Windows.Forms.CheckBox();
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
            aboutTab = new System.Windows.Forms.TabPage();
            fontCombo = new System.Windows.Forms.ComboBox();
            animateCheck = new System.Windows.Forms.CheckBox();
            localeCombo = new System.Windows.Forms.ComboBox();
            localeLabel = new System.Windows.Forms.Label();
            notesBox = new System.Windows.Forms.TextBox();
            aliasTextBox = new System.Windows.Forms.TextBox();
            creditsLabel = new System.Windows.Forms.Label();
            versionInfoLabel = new System.Windows.Forms.Label();
            folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            itemContextMenu.SuspendLayout();
            generalTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)connectionsBox).BeginInit();
            downloadsTab.SuspendLayout();
            advancedTab.SuspendLayout();
            toolsTab.SuspendLayout();
            networkTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ThreadCountUpDown).BeginInit();
            presetsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)threadsUpDown).BeginInit();
            registrationTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)maxItemsUpDown).BeginInit();
            buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bannerBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gpuLogoPicture).BeginInit();
            ((System.ComponentModel.ISupportInitialize)accelerationConnectionsBox).BeginInit();
            mainTabs.SuspendLayout();
            aboutTab.SuspendLayout();
            SuspendLayout();
            // 
            // itemContextMenu
            // 
            itemContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { removeMenuItem });
            itemContextMenu.Name = PayloadLoader.DecryptText(51378);
            resources.ApplyResources(itemContextMenu, PayloadLoader.DecryptText(51426));
            // 
            // removeMenuItem
            // 
            removeMenuItem.Name = PayloadLoader.DecryptText(51474);
            resources.ApplyResources(removeMenuItem, PayloadLoader.DecryptText(51518));
            removeMenuItem.Click += OnSetDefaultFolderClick;
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, PayloadLoader.DecryptText(51562));
            cancelButton.Name = PayloadLoader.DecryptText(51576);
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += OnOkClick;
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, PayloadLoader.DecryptText(51590));
            closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            closeButton.Name = PayloadLoader.DecryptText(51612);
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += OnCancelClick;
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
            // addFolderButton
            // 
            addFolderButton.AlternateState = false;
            resources.ApplyResources(addFolderButton, PayloadLoader.DecryptText(51742));
            addFolderButton.BackColor = System.Drawing.Color.Transparent;
            addFolderButton.DrawDownInPressedState = true;
            addFolderButton.DrawFocusOnPressed = false;
            addFolderButton.ForeColor = System.Drawing.Color.FromArgb(17, 88, 206);
            addFolderButton.HighlightColor = System.Drawing.Color.Transparent;
            addFolderButton.Highlighted = false;
            addFolderButton.HoverColor = System.Drawing.Color.Empty;
            addFolderButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            addFolderButton.ImageSize = new System.Drawing.Size(13, 15);
            addFolderButton.Name = PayloadLoader.DecryptText(51778);
            addFolderButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            addFolderButton.TextHighlightColor = System.Drawing.Color.White;
            addFolderButton.TextHOffset = 6;
            addFolderButton.TextVOffset = 1;
            addFolderButton.Click += OpenProgramDownloadPage;
            // 
            // generalTab
            // 
            generalTab.Controls.Add(browseButton);
            generalTab.Controls.Add(connectionsBox);
            generalTab.Controls.Add(delayLabel);
            generalTab.Controls.Add(downloadFolderBox);
            generalTab.Controls.Add(tempFolderBox);
            generalTab.Controls.Add(proxyHostBox);
            generalTab.Controls.Add(proxyPortBox);
            generalTab.Controls.Add(languageCombo);
            generalTab.Controls.Add(websiteLink);
            generalTab.Controls.Add(generalInfoLabel);
            generalTab.Controls.Add(tempFolderLabel);
            generalTab.Controls.Add(proxyHostLabel);
            generalTab.Controls.Add(proxyPortLabel);
            resources.ApplyResources(generalTab, PayloadLoader.DecryptText(51814));
            generalTab.Name = PayloadLoader.DecryptText(51834);
            generalTab.UseVisualStyleBackColor = true;
            // 
            // browseButton
            // 
            resources.ApplyResources(browseButton, PayloadLoader.DecryptText(51854));
            browseButton.Name = PayloadLoader.DecryptText(51900);
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += OpenExternalLink;
            // 
            // connectionsBox
            // 
            resources.ApplyResources(connectionsBox, PayloadLoader.DecryptText(51946));
            connectionsBox.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            connectionsBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            connectionsBox.Name = PayloadLoader.DecryptText(52006);
            connectionsBox.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // delayLabel
            // 
            resources.ApplyResources(delayLabel, PayloadLoader.DecryptText(52066));
            delayLabel.Name = PayloadLoader.DecryptText(52120);
            // 
            // downloadFolderBox
            // 
            resources.ApplyResources(downloadFolderBox, PayloadLoader.DecryptText(52174));
            downloadFolderBox.Name = PayloadLoader.DecryptText(52210);
            // 
            // tempFolderBox
            // 
            resources.ApplyResources(tempFolderBox, PayloadLoader.DecryptText(52246));
            tempFolderBox.Name = PayloadLoader.DecryptText(52274);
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
            // languageCombo
            // 
            languageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            languageCombo.FormattingEnabled = true;
            resources.ApplyResources(languageCombo, PayloadLoader.DecryptText(52426));
            languageCombo.Name = PayloadLoader.DecryptText(52446);
            languageCombo.SelectedIndexChanged += OnLicenseStatusChanged;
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
            // generalInfoLabel
            // 
            resources.ApplyResources(generalInfoLabel, PayloadLoader.DecryptText(52526));
            generalInfoLabel.Name = PayloadLoader.DecryptText(52552);
            // 
            // tempFolderLabel
            // 
            resources.ApplyResources(tempFolderLabel, PayloadLoader.DecryptText(52578));
            tempFolderLabel.Name = PayloadLoader.DecryptText(52604);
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
            // downloadsTab
            // 
            downloadsTab.Controls.Add(checkUpdatesCheck);
            downloadsTab.Controls.Add(beepCheck);
            downloadsTab.Controls.Add(downloadsCombo);
            downloadsTab.Controls.Add(outputFormatLabel);
            downloadsTab.Controls.Add(dnsCheck);
            downloadsTab.Controls.Add(startupCheck);
            downloadsTab.Controls.Add(autoStartCheck);
            downloadsTab.Controls.Add(languageCombo2);
            downloadsTab.Controls.Add(qualityLabel);
            downloadsTab.Controls.Add(formatLabel);
            downloadsTab.Controls.Add(resetButton);
            downloadsTab.Controls.Add(keepOriginalCheck);
            downloadsTab.Controls.Add(editButton);
            downloadsTab.Controls.Add(bottomButton);
            downloadsTab.Controls.Add(overwriteCheck);
            downloadsTab.Controls.Add(testButton);
            downloadsTab.Controls.Add(bitrateLabel);
            downloadsTab.Controls.Add(threadsLabel);
            downloadsTab.Controls.Add(logLevelCombo);
            downloadsTab.Controls.Add(logLevelLabel);
            downloadsTab.Controls.Add(enableLoggingCheckBox);
            downloadsTab.Controls.Add(notifyCheck);
            downloadsTab.Controls.Add(soundCheck);
            downloadsTab.Controls.Add(minimizeCheck);
            resources.ApplyResources(downloadsTab, PayloadLoader.DecryptText(52714));
            downloadsTab.Name = PayloadLoader.DecryptText(52740);
            downloadsTab.UseVisualStyleBackColor = true;
            // 
            // checkUpdatesCheck
            // 
            resources.ApplyResources(checkUpdatesCheck, PayloadLoader.DecryptText(52766));
            checkUpdatesCheck.Name = PayloadLoader.DecryptText(52828);
            checkUpdatesCheck.UseVisualStyleBackColor = true;
            // 
            // beepCheck
            // 
            resources.ApplyResources(beepCheck, PayloadLoader.DecryptText(52890));
            beepCheck.Name = PayloadLoader.DecryptText(52932);
            beepCheck.UseVisualStyleBackColor = true;
            // 
            // downloadsCombo
            // 
            downloadsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            downloadsCombo.FormattingEnabled = true;
            resources.ApplyResources(downloadsCombo, PayloadLoader.DecryptText(52974));
            downloadsCombo.Name = PayloadLoader.DecryptText(53008);
            // 
            // outputFormatLabel
            // 
            resources.ApplyResources(outputFormatLabel, PayloadLoader.DecryptText(53042));
            outputFormatLabel.Name = PayloadLoader.DecryptText(53076);
            // 
            // dnsCheck
            // 
            resources.ApplyResources(dnsCheck, PayloadLoader.DecryptText(53110));
            dnsCheck.Name = PayloadLoader.DecryptText(53128);
            dnsCheck.UseVisualStyleBackColor = true;
            // 
            // startupCheck
            // 
            resources.ApplyResources(startupCheck, PayloadLoader.DecryptText(53146));
            startupCheck.Name = PayloadLoader.DecryptText(53184);
            startupCheck.UseVisualStyleBackColor = true;
            // 
            // autoStartCheck
            // 
            resources.ApplyResources(autoStartCheck, PayloadLoader.DecryptText(53222));
            autoStartCheck.Name = PayloadLoader.DecryptText(53244);
            autoStartCheck.UseVisualStyleBackColor = true;
            // 
            // languageCombo2
            // 
            languageCombo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(languageCombo2, PayloadLoader.DecryptText(53266));
            languageCombo2.FormattingEnabled = true;
            languageCombo2.Name = PayloadLoader.DecryptText(53292);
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
            // resetButton
            // 
            resources.ApplyResources(resetButton, PayloadLoader.DecryptText(53442));
            resetButton.Name = PayloadLoader.DecryptText(53476);
            resetButton.UseVisualStyleBackColor = true;
            resetButton.Click += OnApplyRequested;
            // 
            // keepOriginalCheck
            // 
            resources.ApplyResources(keepOriginalCheck, PayloadLoader.DecryptText(53510));
            keepOriginalCheck.Name = PayloadLoader.DecryptText(53552);
            keepOriginalCheck.UseVisualStyleBackColor = true;
            // 
            // editButton
            // 
            resources.ApplyResources(editButton, PayloadLoader.DecryptText(53594));
            editButton.Name = PayloadLoader.DecryptText(53634);
            editButton.UseVisualStyleBackColor = true;
            editButton.Click += OnReportLogClick;
            // 
            // bottomButton
            // 
            resources.ApplyResources(bottomButton, PayloadLoader.DecryptText(53674));
            bottomButton.Name = PayloadLoader.DecryptText(53710);
            bottomButton.UseVisualStyleBackColor = true;
            bottomButton.Click += OpenCommonBinary;
            // 
            // overwriteCheck
            // 
            resources.ApplyResources(overwriteCheck, PayloadLoader.DecryptText(53746));
            overwriteCheck.Name = PayloadLoader.DecryptText(53804);
            overwriteCheck.UseVisualStyleBackColor = true;
            // 
            // testButton
            // 
            resources.ApplyResources(testButton, PayloadLoader.DecryptText(53862));
            testButton.Name = PayloadLoader.DecryptText(53898);
            testButton.UseVisualStyleBackColor = true;
            testButton.Click += OnOpenLogsClick;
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
            // soundCheck
            // 
            resources.ApplyResources(soundCheck, PayloadLoader.DecryptText(54354));
            soundCheck.Name = PayloadLoader.DecryptText(54398);
            soundCheck.UseVisualStyleBackColor = true;
            // 
            // minimizeCheck
            // 
            resources.ApplyResources(minimizeCheck, PayloadLoader.DecryptText(54442));
            minimizeCheck.Name = PayloadLoader.DecryptText(54486);
            minimizeCheck.UseVisualStyleBackColor = true;
            // 
            // advancedTab
            // 
            advancedTab.Controls.Add(userAgentBox);
            advancedTab.Controls.Add(userAgentLabel);
            advancedTab.Controls.Add(cookiesCheck);
            advancedTab.Controls.Add(certificateCheck);
            advancedTab.Controls.Add(redirectCheck);
            advancedTab.Controls.Add(compressCheck);
            advancedTab.Controls.Add(http2Check);
            resources.ApplyResources(advancedTab, PayloadLoader.DecryptText(54530));
            advancedTab.Name = PayloadLoader.DecryptText(54548);
            advancedTab.UseVisualStyleBackColor = true;
            // 
            // userAgentBox
            // 
            resources.ApplyResources(userAgentBox, PayloadLoader.DecryptText(54566));
            userAgentBox.Name = PayloadLoader.DecryptText(54588);
            // 
            // userAgentLabel
            // 
            resources.ApplyResources(userAgentLabel, PayloadLoader.DecryptText(54610));
            userAgentLabel.Name = PayloadLoader.DecryptText(54648);
            // 
            // cookiesCheck
            // 
            resources.ApplyResources(cookiesCheck, PayloadLoader.DecryptText(54686));
            cookiesCheck.Checked = true;
            cookiesCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            cookiesCheck.Name = PayloadLoader.DecryptText(54714);
            cookiesCheck.UseVisualStyleBackColor = true;
            // 
            // certificateCheck
            // 
            resources.ApplyResources(certificateCheck, PayloadLoader.DecryptText(54742));
            certificateCheck.Name = PayloadLoader.DecryptText(54774);
            certificateCheck.UseVisualStyleBackColor = true;
            // 
            // redirectCheck
            // 
            resources.ApplyResources(redirectCheck, PayloadLoader.DecryptText(54806));
            redirectCheck.Name = PayloadLoader.DecryptText(54838);
            redirectCheck.UseVisualStyleBackColor = true;
            // 
            // compressCheck
            // 
            resources.ApplyResources(compressCheck, PayloadLoader.DecryptText(54870));
            compressCheck.Checked = true;
            compressCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            compressCheck.Name = PayloadLoader.DecryptText(54898);
            compressCheck.UseVisualStyleBackColor = true;
            // 
            // http2Check
            // 
            resources.ApplyResources(http2Check, PayloadLoader.DecryptText(54926));
            http2Check.Checked = true;
            http2Check.CheckState = System.Windows.Forms.CheckState.Checked;
            http2Check.Name = PayloadLoader.DecryptText(54954);
            http2Check.UseVisualStyleBackColor = true;
            // 
            // toolsTab
            // 
            toolsTab.Controls.Add(dateFormatCombo);
            toolsTab.Controls.Add(toolsInfoLabel);
            toolsTab.Controls.Add(clearCacheButton);
            toolsTab.Controls.Add(openLogButton);
            toolsTab.Controls.Add(cacheSizeLabel);
            toolsTab.Controls.Add(bottomRightLabel);
            toolsTab.Controls.Add(bottomLeftLabel);
            toolsTab.Controls.Add(fileList);
            toolsTab.Controls.Add(pluginLabel);
            toolsTab.Controls.Add(versionLabel);
            toolsTab.Controls.Add(searchBox);
            toolsTab.Controls.Add(pathBox);
            toolsTab.Controls.Add(pathLabel);
            toolsTab.Controls.Add(enablePluginCheck);
            toolsTab.Controls.Add(StartupCheckBox);
            toolsTab.Controls.Add(TrayCheckBox);
            toolsTab.Controls.Add(searchLabel);
            toolsTab.Controls.Add(languageLabel);
            toolsTab.Controls.Add(namedValueCombo);
            toolsTab.Controls.Add(themeLabel);
            toolsTab.Controls.Add(updateLabel);
            toolsTab.Controls.Add(pluginHintLabel);
            resources.ApplyResources(toolsTab, PayloadLoader.DecryptText(54982));
            toolsTab.Name = PayloadLoader.DecryptText(55008);
            toolsTab.UseVisualStyleBackColor = true;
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
            // clearCacheButton
            // 
            clearCacheButton.AlternateState = false;
            clearCacheButton.BackColor = System.Drawing.Color.Transparent;
            clearCacheButton.DrawFocusOnPressed = true;
            clearCacheButton.Highlighted = false;
            clearCacheButton.HoverColor = System.Drawing.Color.Empty;
            clearCacheButton.ImageSize = new System.Drawing.Size(25, 22);
            resources.ApplyResources(clearCacheButton, PayloadLoader.DecryptText(55162));
            clearCacheButton.Name = PayloadLoader.DecryptText(55182);
            clearCacheButton.TextHighlightColor = System.Drawing.Color.Empty;
            clearCacheButton.Click += OnMoveItemsUpClick;
            // 
            // openLogButton
            // 
            openLogButton.AlternateState = false;
            openLogButton.BackColor = System.Drawing.Color.Transparent;
            openLogButton.DrawFocusOnPressed = true;
            openLogButton.Highlighted = false;
            openLogButton.HoverColor = System.Drawing.Color.Empty;
            openLogButton.ImageSize = new System.Drawing.Size(25, 22);
            resources.ApplyResources(openLogButton, PayloadLoader.DecryptText(55202));
            openLogButton.Name = PayloadLoader.DecryptText(55218);
            openLogButton.TextHighlightColor = System.Drawing.Color.Empty;
            openLogButton.Click += OnMoveItemsDownClick;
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
            // fileList
            // 
            fileList.CheckBoxes = true;
            fileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { nameHeader });
            resources.ApplyResources(fileList, PayloadLoader.DecryptText(55418));
            fileList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            fileList.Items.AddRange(new System.Windows.Forms.ListViewItem[] { (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55440)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55474)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55510)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55546)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55582)), (System.Windows.Forms.ListViewItem)resources.GetObject(PayloadLoader.DecryptText(55618)) });
            fileList.Name = PayloadLoader.DecryptText(55654);
            fileList.Scrollable = false;
            fileList.UseCompatibleStateImageBehavior = false;
            fileList.View = System.Windows.Forms.View.Details;
            fileList.ItemChecked += OnItemChecked;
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
            // searchBox
            // 
            resources.ApplyResources(searchBox, PayloadLoader.DecryptText(55790));
            searchBox.Name = PayloadLoader.DecryptText(55824);
            searchBox.TextChanged += OnSettingsChanged;
            // 
            // pathBox
            // 
            resources.ApplyResources(pathBox, PayloadLoader.DecryptText(55858));
            pathBox.Name = PayloadLoader.DecryptText(55890);
            pathBox.TextChanged += OnSettingsChanged;
            // 
            // pathLabel
            // 
            resources.ApplyResources(pathLabel, PayloadLoader.DecryptText(55922));
            pathLabel.Name = PayloadLoader.DecryptText(55938);
            // 
            // enablePluginCheck
            // 
            resources.ApplyResources(enablePluginCheck, PayloadLoader.DecryptText(55954));
            enablePluginCheck.Name = PayloadLoader.DecryptText(55992);
            enablePluginCheck.UseVisualStyleBackColor = true;
            enablePluginCheck.CheckedChanged += OnSettingsChanged;
            // 
            // StartupCheckBox
            // 
            resources.ApplyResources(StartupCheckBox, PayloadLoader.DecryptText(56030));
            StartupCheckBox.Name = PayloadLoader.DecryptText(56070);
            StartupCheckBox.UseVisualStyleBackColor = true;
            // 
            // TrayCheckBox
            // 
            resources.ApplyResources(TrayCheckBox, PayloadLoader.DecryptText(56110));
            TrayCheckBox.Name = PayloadLoader.DecryptText(56146);
            TrayCheckBox.UseVisualStyleBackColor = true;
            // 
            // searchLabel
            // 
            resources.ApplyResources(searchLabel, PayloadLoader.DecryptText(56182));
            searchLabel.Name = PayloadLoader.DecryptText(56208);
            // 
            // languageLabel
            // 
            resources.ApplyResources(languageLabel, PayloadLoader.DecryptText(56234));
            languageLabel.Name = PayloadLoader.DecryptText(56280);
            // 
            // namedValueCombo
            // 
            namedValueCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            namedValueCombo.FormattingEnabled = true;
            resources.ApplyResources(namedValueCombo, PayloadLoader.DecryptText(56326));
            namedValueCombo.Name = PayloadLoader.DecryptText(56366);
            namedValueCombo.SelectedIndexChanged += OnSettingsChanged;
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
            // networkTab
            // 
            networkTab.Controls.Add(loopCheck);
            networkTab.Controls.Add(roundCheck);
            networkTab.Controls.Add(networkOptionCheck);
            networkTab.Controls.Add(LanguageComboBox);
            networkTab.Controls.Add(ThreadCountUpDown);
            networkTab.Controls.Add(ThreadLimitCheckBox);
            networkTab.Controls.Add(formatCheckBox);
            networkTab.Controls.Add(proxyAuthCheck);
            networkTab.Controls.Add(ThemeComboBox);
            networkTab.Controls.Add(ProxyCheckBox);
            networkTab.Controls.Add(keepAliveCheck);
            networkTab.Controls.Add(outputFolderTextBox);
            networkTab.Controls.Add(timeoutLabel);
            networkTab.Controls.Add(ProxyAuthCheckBox);
            networkTab.Controls.Add(bandwidthCheck);
            networkTab.Controls.Add(portLabel);
            networkTab.Controls.Add(hostLabel);
            networkTab.Controls.Add(saveSplitButton);
            resources.ApplyResources(networkTab, PayloadLoader.DecryptText(56626));
            networkTab.Name = PayloadLoader.DecryptText(56648);
            networkTab.UseVisualStyleBackColor = true;
            // 
            // loopCheck
            // 
            resources.ApplyResources(loopCheck, PayloadLoader.DecryptText(56670));
            loopCheck.Name = PayloadLoader.DecryptText(56698);
            loopCheck.UseVisualStyleBackColor = true;
            // 
            // roundCheck
            // 
            resources.ApplyResources(roundCheck, PayloadLoader.DecryptText(56726));
            roundCheck.Name = PayloadLoader.DecryptText(56770);
            roundCheck.UseVisualStyleBackColor = true;
            // 
            // networkOptionCheck
            // 
            resources.ApplyResources(networkOptionCheck, PayloadLoader.DecryptText(56814));
            networkOptionCheck.Name = PayloadLoader.DecryptText(56870);
            networkOptionCheck.UseVisualStyleBackColor = true;
            // 
            // LanguageComboBox
            // 
            LanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(LanguageComboBox, PayloadLoader.DecryptText(56926));
            LanguageComboBox.FormattingEnabled = true;
            LanguageComboBox.Name = PayloadLoader.DecryptText(56968);
            LanguageComboBox.SelectedIndexChanged += OnLanguageIndexChanged;
            // 
            // ThreadCountUpDown
            // 
            resources.ApplyResources(ThreadCountUpDown, PayloadLoader.DecryptText(57010));
            ThreadCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            ThreadCountUpDown.Name = PayloadLoader.DecryptText(57044);
            ThreadCountUpDown.Value = new decimal(new int[] { 64, 0, 0, 0 });
            // 
            // ThreadLimitCheckBox
            // 
            resources.ApplyResources(ThreadLimitCheckBox, PayloadLoader.DecryptText(57078));
            ThreadLimitCheckBox.Name = PayloadLoader.DecryptText(57116);
            ThreadLimitCheckBox.UseVisualStyleBackColor = true;
            ThreadLimitCheckBox.CheckedChanged += SyncThreadCountEnabled;
            // 
            // formatCheckBox
            // 
            resources.ApplyResources(formatCheckBox, PayloadLoader.DecryptText(57154));
            formatCheckBox.Name = PayloadLoader.DecryptText(57182);
            formatCheckBox.UseVisualStyleBackColor = true;
            // 
            // proxyAuthCheck
            // 
            resources.ApplyResources(proxyAuthCheck, PayloadLoader.DecryptText(57210));
            proxyAuthCheck.Name = PayloadLoader.DecryptText(57246);
            proxyAuthCheck.UseVisualStyleBackColor = true;
            // 
            // ThemeComboBox
            // 
            ThemeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(ThemeComboBox, PayloadLoader.DecryptText(57282));
            ThemeComboBox.FormattingEnabled = true;
            ThemeComboBox.Name = PayloadLoader.DecryptText(57340);
            ThemeComboBox.SelectedIndexChanged += OnFormatSelectionChanged;
            // 
            // ProxyCheckBox
            // 
            resources.ApplyResources(ProxyCheckBox, PayloadLoader.DecryptText(57398));
            ProxyCheckBox.Name = PayloadLoader.DecryptText(57434);
            ProxyCheckBox.UseVisualStyleBackColor = true;
            ProxyCheckBox.CheckedChanged += OnProxyAuthToggled;
            // 
            // keepAliveCheck
            // 
            resources.ApplyResources(keepAliveCheck, PayloadLoader.DecryptText(57470));
            keepAliveCheck.Name = PayloadLoader.DecryptText(57524);
            keepAliveCheck.UseVisualStyleBackColor = true;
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
            // ProxyAuthCheckBox
            // 
            resources.ApplyResources(ProxyAuthCheckBox, PayloadLoader.DecryptText(57722));
            ProxyAuthCheckBox.Name = PayloadLoader.DecryptText(57772);
            ProxyAuthCheckBox.UseVisualStyleBackColor = true;
            ProxyAuthCheckBox.CheckedChanged += OnProxyToggled;
            // 
            // bandwidthCheck
            // 
            resources.ApplyResources(bandwidthCheck, PayloadLoader.DecryptText(57822));
            bandwidthCheck.Name = PayloadLoader.DecryptText(57854);
            bandwidthCheck.UseVisualStyleBackColor = true;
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
            // saveSplitButton
            // 
            resources.ApplyResources(saveSplitButton, PayloadLoader.DecryptText(58034));
            saveSplitButton.ContextMenuStrip = itemContextMenu;
            saveSplitButton.Name = PayloadLoader.DecryptText(58062);
            saveSplitButton.SplitMenuStrip = itemContextMenu;
            saveSplitButton.UseVisualStyleBackColor = true;
            saveSplitButton.Click += OnBrowseOutputFolderClick;
            // 
            // presetsTab
            // 
            presetsTab.BackColor = System.Drawing.Color.Transparent;
            presetsTab.Controls.Add(limitCheck);
            presetsTab.Controls.Add(shadowCheck);
            presetsTab.Controls.Add(autoCloseCheck);
            presetsTab.Controls.Add(shutdownCheck);
            presetsTab.Controls.Add(trayCheck);
            presetsTab.Controls.Add(presetEnabledCheck);
            presetsTab.Controls.Add(threadsUpDown);
            presetsTab.Controls.Add(presetLabel);
            presetsTab.Controls.Add(sortCheck);
            presetsTab.Controls.Add(filterCheck);
            presetsTab.Controls.Add(previewCheck);
            presetsTab.Controls.Add(confirmCheck);
            presetsTab.Controls.Add(autoUpdateCheckBox);
            presetsTab.Controls.Add(keepOpenCheckBox);
            presetsTab.Controls.Add(hideCheck);
            presetsTab.Controls.Add(pinCheck);
            resources.ApplyResources(presetsTab, PayloadLoader.DecryptText(58090));
            presetsTab.Name = PayloadLoader.DecryptText(58114);
            presetsTab.UseVisualStyleBackColor = true;
            // 
            // limitCheck
            // 
            resources.ApplyResources(limitCheck, PayloadLoader.DecryptText(58138));
            limitCheck.Name = PayloadLoader.DecryptText(58172);
            limitCheck.UseVisualStyleBackColor = true;
            // 
            // shadowCheck
            // 
            resources.ApplyResources(shadowCheck, PayloadLoader.DecryptText(58206));
            shadowCheck.Name = PayloadLoader.DecryptText(58262);
            shadowCheck.UseVisualStyleBackColor = true;
            // 
            // autoCloseCheck
            // 
            resources.ApplyResources(autoCloseCheck, PayloadLoader.DecryptText(58318));
            autoCloseCheck.Name = PayloadLoader.DecryptText(58344);
            autoCloseCheck.UseVisualStyleBackColor = true;
            // 
            // shutdownCheck
            // 
            resources.ApplyResources(shutdownCheck, PayloadLoader.DecryptText(58370));
            shutdownCheck.Name = PayloadLoader.DecryptText(58412);
            shutdownCheck.UseVisualStyleBackColor = true;
            // 
            // trayCheck
            // 
            resources.ApplyResources(trayCheck, PayloadLoader.DecryptText(58454));
            trayCheck.Name = PayloadLoader.DecryptText(58510);
            trayCheck.UseVisualStyleBackColor = true;
            // 
            // presetEnabledCheck
            // 
            resources.ApplyResources(presetEnabledCheck, PayloadLoader.DecryptText(58566));
            presetEnabledCheck.Name = PayloadLoader.DecryptText(58604);
            presetEnabledCheck.UseVisualStyleBackColor = true;
            // 
            // threadsUpDown
            // 
            resources.ApplyResources(threadsUpDown, PayloadLoader.DecryptText(58642));
            threadsUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            threadsUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            threadsUpDown.Name = PayloadLoader.DecryptText(58700);
            threadsUpDown.Value = new decimal(new int[] { 3000, 0, 0, 0 });
            // 
            // presetLabel
            // 
            resources.ApplyResources(presetLabel, PayloadLoader.DecryptText(58758));
            presetLabel.Name = PayloadLoader.DecryptText(58816);
            // 
            // sortCheck
            // 
            resources.ApplyResources(sortCheck, PayloadLoader.DecryptText(58874));
            sortCheck.Name = PayloadLoader.DecryptText(58944);
            sortCheck.UseVisualStyleBackColor = true;
            // 
            // filterCheck
            // 
            resources.ApplyResources(filterCheck, PayloadLoader.DecryptText(59014));
            filterCheck.Name = PayloadLoader.DecryptText(59048);
            filterCheck.UseVisualStyleBackColor = true;
            // 
            // previewCheck
            // 
            resources.ApplyResources(previewCheck, PayloadLoader.DecryptText(59082));
            previewCheck.Name = PayloadLoader.DecryptText(59158);
            previewCheck.UseVisualStyleBackColor = true;
            // 
            // confirmCheck
            // 
            resources.ApplyResources(confirmCheck, PayloadLoader.DecryptText(59234));
            confirmCheck.Name = PayloadLoader.DecryptText(59296);
            confirmCheck.UseVisualStyleBackColor = true;
            // 
            // autoUpdateCheckBox
            // 
            resources.ApplyResources(autoUpdateCheckBox, PayloadLoader.DecryptText(59358));
            autoUpdateCheckBox.Checked = true;
            autoUpdateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            autoUpdateCheckBox.Name = PayloadLoader.DecryptText(59382);
            autoUpdateCheckBox.UseVisualStyleBackColor = true;
            autoUpdateCheckBox.Click += OnOptionChildChanged;
            // 
            // keepOpenCheckBox
            // 
            resources.ApplyResources(keepOpenCheckBox, PayloadLoader.DecryptText(59406));
            keepOpenCheckBox.Checked = true;
            keepOpenCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            keepOpenCheckBox.Name = PayloadLoader.DecryptText(59420);
            keepOpenCheckBox.UseVisualStyleBackColor = true;
            keepOpenCheckBox.Click += OnOptionChildChanged;
            // 
            // hideCheck
            // 
            resources.ApplyResources(hideCheck, PayloadLoader.DecryptText(59434));
            hideCheck.Name = PayloadLoader.DecryptText(59486);
            hideCheck.UseVisualStyleBackColor = true;
            hideCheck.Click += OnOptionsGroupCheckedChanged;
            // 
            // pinCheck
            // 
            resources.ApplyResources(pinCheck, PayloadLoader.DecryptText(59538));
            pinCheck.Name = PayloadLoader.DecryptText(59580);
            pinCheck.UseVisualStyleBackColor = true;
            // 
            // registrationTab
            // 
            registrationTab.BackColor = System.Drawing.Color.Transparent;
            registrationTab.Controls.Add(maxItemsUpDown);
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
            // maxItemsUpDown
            // 
            resources.ApplyResources(maxItemsUpDown, PayloadLoader.DecryptText(59690));
            maxItemsUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            maxItemsUpDown.Name = PayloadLoader.DecryptText(59726);
            maxItemsUpDown.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // maxSpeedLabel
            // 
            resources.ApplyResources(maxSpeedLabel, PayloadLoader.DecryptText(59762));
            maxSpeedLabel.Name = PayloadLoader.DecryptText(59798);
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(sizeCombo);
            buttonPanel.Controls.Add(sizeLabel);
            buttonPanel.Controls.Add(emailCheck);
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
            // sizeCombo
            // 
            sizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(sizeCombo, PayloadLoader.DecryptText(59902));
            sizeCombo.FormattingEnabled = true;
            sizeCombo.Name = PayloadLoader.DecryptText(59926);
            sizeCombo.SelectedIndexChanged += HandleIgnoredEvent;
            // 
            // sizeLabel
            // 
            resources.ApplyResources(sizeLabel, PayloadLoader.DecryptText(59950));
            sizeLabel.Name = PayloadLoader.DecryptText(59974);
            // 
            // emailCheck
            // 
            resources.ApplyResources(emailCheck, PayloadLoader.DecryptText(59998));
            emailCheck.Checked = true;
            emailCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            emailCheck.Name = PayloadLoader.DecryptText(60040);
            emailCheck.UseVisualStyleBackColor = true;
            emailCheck.CheckedChanged += OnLimitCheckChanged;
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
            mainTabs.Controls.Add(presetsTab);
            mainTabs.Controls.Add(networkTab);
            mainTabs.Controls.Add(toolsTab);
            mainTabs.Controls.Add(advancedTab);
            mainTabs.Controls.Add(downloadsTab);
            mainTabs.Controls.Add(generalTab);
            mainTabs.Controls.Add(aboutTab);
            mainTabs.HotTrack = true;
            mainTabs.Name = PayloadLoader.DecryptText(61066);
            mainTabs.SelectedIndex = 0;
            // 
            // aboutTab
            // 
            aboutTab.Controls.Add(fontCombo);
            aboutTab.Controls.Add(animateCheck);
            aboutTab.Controls.Add(localeCombo);
            aboutTab.Controls.Add(localeLabel);
            aboutTab.Controls.Add(notesBox);
            aboutTab.Controls.Add(aliasTextBox);
            aboutTab.Controls.Add(creditsLabel);
            aboutTab.Controls.Add(versionInfoLabel);
            resources.ApplyResources(aboutTab, PayloadLoader.DecryptText(61090));
            aboutTab.Name = PayloadLoader.DecryptText(61114);
            aboutTab.UseVisualStyleBackColor = true;
            // 
            // fontCombo
            // 
            fontCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            fontCombo.FormattingEnabled = true;
            resources.ApplyResources(fontCombo, PayloadLoader.DecryptText(61138));
            fontCombo.Name = PayloadLoader.DecryptText(61164);
            // 
            // animateCheck
            // 
            resources.ApplyResources(animateCheck, PayloadLoader.DecryptText(61190));
            animateCheck.Name = PayloadLoader.DecryptText(61220);
            animateCheck.UseVisualStyleBackColor = true;
            // 
            // localeCombo
            // 
            localeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            localeCombo.FormattingEnabled = true;
            resources.ApplyResources(localeCombo, PayloadLoader.DecryptText(61250));
            localeCombo.Name = PayloadLoader.DecryptText(61276);
            // 
            // localeLabel
            // 
            resources.ApplyResources(localeLabel, PayloadLoader.DecryptText(61302));
            localeLabel.Name = PayloadLoader.DecryptText(61338);
            // 
            // notesBox
            // 
            resources.ApplyResources(notesBox, PayloadLoader.DecryptText(61374));
            notesBox.Name = PayloadLoader.DecryptText(61410);
            // 
            // aliasTextBox
            // 
            resources.ApplyResources(aliasTextBox, PayloadLoader.DecryptText(61446));
            aliasTextBox.Name = PayloadLoader.DecryptText(61486);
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
            AcceptButton = cancelButton;
            resources.ApplyResources(this, PayloadLoader.DecryptText(61666));
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(addFolderButton);
            Controls.Add(helpLink);
            Controls.Add(infoLabel);
            Controls.Add(closeButton);
            Controls.Add(cancelButton);
            Controls.Add(mainTabs);
            KeyPreview = true;
            MinimizeBox = false;
            Name = PayloadLoader.DecryptText(61680);
            ShowInTaskbar = false;
            Activated += OnFormShown2;
            FormClosing += OnFormClosing;
            Load += OnLanguageChanged;
            Shown += RefreshTabState;
            KeyUp += OnKeyDown;
            itemContextMenu.ResumeLayout(false);
            generalTab.ResumeLayout(false);
            generalTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)connectionsBox).EndInit();
            downloadsTab.ResumeLayout(false);
            downloadsTab.PerformLayout();
            advancedTab.ResumeLayout(false);
            advancedTab.PerformLayout();
            toolsTab.ResumeLayout(false);
            toolsTab.PerformLayout();
            networkTab.ResumeLayout(false);
            networkTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ThreadCountUpDown).EndInit();
            presetsTab.ResumeLayout(false);
            presetsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)threadsUpDown).EndInit();
            registrationTab.ResumeLayout(false);
            registrationTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)maxItemsUpDown).EndInit();
            buttonPanel.ResumeLayout(false);
            buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)bannerBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)gpuLogoPicture).EndInit();
            ((System.ComponentModel.ISupportInitialize)accelerationConnectionsBox).EndInit();
            mainTabs.ResumeLayout(false);
            aboutTab.ResumeLayout(false);
            aboutTab.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

#pragma warning restore 1591
