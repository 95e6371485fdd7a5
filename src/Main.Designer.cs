using System;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using DialogForms = DVDVideoSoft.DialogForms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Presets;
using AppFx = DVDVideoSoft.AppFx;
using VideoUtils = DVDVideoSoft.VideoUtils;
using DVDVideoSoft.Controls;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// Handlers are shared: OnPasteClick serves three items, OnPauseClick and OnResumeClick
		/// two each, so changing one affects all of them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			System.Windows.Forms.DataGridViewCellStyle statusCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.rowContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuOpenFile = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextOpenItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rowPauseItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rowSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.menuOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRename = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCopyUrl = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStart = new System.Windows.Forms.ToolStripMenuItem();
			this.progressSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.menuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.progressHideItem = new System.Windows.Forms.ToolStripMenuItem();
			this.webSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.menuPause = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRemoveFailed = new System.Windows.Forms.ToolStripMenuItem();
			this.helpSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.menuMove = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPresets = new System.Windows.Forms.ToolStripMenuItem();
			this.viewSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.maximizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFormat = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.feedbackMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.progressRemoveItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.menuChangeFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.updateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.supportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayHistoryItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.hintToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sizeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.urlColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.progressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pathColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pollTimer = new System.Windows.Forms.Timer(this.components);
			this.clearHistoryTimer = new System.Windows.Forms.Timer(this.components);
			this.closeTimer = new System.Windows.Forms.Timer(this.components);
			this.refreshTimer = new System.Windows.Forms.Timer(this.components);
			this.startButton = new DVDVideoSoft.Controls.IconButton();
			this.addButton = new DVDVideoSoft.Controls.IconButton();
			this.removeButton = new DVDVideoSoft.Controls.IconButton();
			this.bannerPanel = new System.Windows.Forms.Panel();
			this.defaultLink = new System.Windows.Forms.LinkLabel();
			this.downloadsLinkLabel = new System.Windows.Forms.LinkLabel();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.actionButton2 = new DVDVideoSoft.Controls.IconButton();
			this.titleLabel = new System.Windows.Forms.Label();
			this.emptyLabel = new System.Windows.Forms.Label();
			this.homeLinkLabel = new System.Windows.Forms.LinkLabel();
			this.ActionButton = new System.Windows.Forms.Button();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.webMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayPauseItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bannerSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.recentSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.premiumMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trashSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restoreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bannerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cancelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.queueSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.retryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.schedulerSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.logMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.logSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.toolsSubMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.convertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.popularMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewStatsItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewHistoryItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewPresetItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewTagsItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFilterItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewQueueItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.trayAboutItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayUpdateItem = new System.Windows.Forms.ToolStripMenuItem();
			this.billboardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayClearItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextEndSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.contextRenameItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextSortItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextCopyItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextResumeItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextSelectAllItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextInvertItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextReportItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextShareItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextTagItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.popularLink14Item = new System.Windows.Forms.ToolStripMenuItem();
			this.contextFilterItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayQueueItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextRetryItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextPropertiesItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextPauseItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextExportItem = new System.Windows.Forms.ToolStripMenuItem();
			this.popularLink22Item = new System.Windows.Forms.ToolStripMenuItem();
			this.popularSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.emptyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.minimizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.refreshSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.autoDownloadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.progressOpenFolderItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fullDetectionItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadSubtitlesItem = new System.Windows.Forms.ToolStripMenuItem();
			this.presetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tagsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsEndSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.languageMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.helpRootMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewThemeItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpTopSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.recentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMoveItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.closeAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updatesSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.licenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.licenseSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.accountMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.supportSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.supportPageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.supportContactItem = new System.Windows.Forms.ToolStripMenuItem();
			this.donateTrayItem = new System.Windows.Forms.ToolStripMenuItem();
			this.presetComboBox = new System.Windows.Forms.ComboBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.actionButton = new System.Windows.Forms.Button();
			this.downloadView = new DVDVideoSoft.Controls.Dl2View();
			this.bannerTimer = new System.Windows.Forms.Timer(this.components);
			this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.trayShowItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.progressContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.progressCopyItem = new System.Windows.Forms.ToolStripMenuItem();
			this.donateLinkLabel = new System.Windows.Forms.LinkLabel();
			this.installPictureBox = new System.Windows.Forms.PictureBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.progressBar = new DVDVideoSoft.Controls.AdvancedProgressBar();
			this.versionLabel = new System.Windows.Forms.Label();
			this.storeOfferTimer = new System.Windows.Forms.Timer(this.components);
			this.rowContextMenu.SuspendLayout();
			this.bannerPanel.SuspendLayout();
			this.mainMenuStrip.SuspendLayout();
			this.trayContextMenu.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.progressContextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.installPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// rowContextMenu
			// 
			this.rowContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuOpenFile,
				this.aboutSeparator,
				this.aboutMenuItem,
				this.contextOpenItem,
				this.rowPauseItem,
				this.clearMenuItem,
				this.rowSeparator,
				this.menuOpenFolder,
				this.menuRename,
				this.menuCopyUrl,
				this.menuStart,
				this.progressSeparator,
				this.menuMoveUp,
				this.progressHideItem,
				this.webSeparator,
				this.menuPause,
				this.menuRemoveFailed,
				this.helpSeparator,
				this.menuMove,
				this.menuPresets,
				this.viewSeparator,
				this.maximizeMenuItem,
				this.helpMenuItem,
				this.menuFormat,
				this.optionsSeparator,
				this.feedbackMenuItem,
				this.progressRemoveItem,
				this.exitSeparator,
				this.menuChangeFolder,
				this.updateMenuItem,
				this.supportMenuItem,
				this.trayHistoryItem});
			this.rowContextMenu.Name = PayloadLoader.DecryptText(31018);
			resources.ApplyResources(this.rowContextMenu, PayloadLoader.DecryptText(31048));
			this.rowContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnPopupOpening);
			this.rowContextMenu.Opened += new System.EventHandler(this.OnItemActionInvoked);
			// 
			// menuOpenFile
			// 
			this.menuOpenFile.Name = PayloadLoader.DecryptText(31076);
			resources.ApplyResources(this.menuOpenFile, PayloadLoader.DecryptText(31102));
			this.menuOpenFile.Click += new System.EventHandler(this.OnPasteClick);
			// 
			// aboutSeparator
			// 
			this.aboutSeparator.Name = PayloadLoader.DecryptText(31128);
			resources.ApplyResources(this.aboutSeparator, PayloadLoader.DecryptText(31158));
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Name = PayloadLoader.DecryptText(31188);
			resources.ApplyResources(this.aboutMenuItem, PayloadLoader.DecryptText(31218));
			this.aboutMenuItem.Click += new System.EventHandler(this.OnOpenSelectedUrlsClicked);
			// 
			// contextOpenItem
			// 
			this.contextOpenItem.Name = PayloadLoader.DecryptText(31248);
			resources.ApplyResources(this.contextOpenItem, PayloadLoader.DecryptText(31298));
			this.contextOpenItem.Click += new System.EventHandler(this.OnRetryClicked);
			// 
			// rowPauseItem
			// 
			this.rowPauseItem.Name = PayloadLoader.DecryptText(31348);
			resources.ApplyResources(this.rowPauseItem, PayloadLoader.DecryptText(31374));
			this.rowPauseItem.Click += new System.EventHandler(this.OnPauseClick);
			// 
			// clearMenuItem
			// 
			this.clearMenuItem.Name = PayloadLoader.DecryptText(31400);
			resources.ApplyResources(this.clearMenuItem, PayloadLoader.DecryptText(31428));
			this.clearMenuItem.Click += new System.EventHandler(this.OnResumeClick);
			// 
			// rowSeparator
			// 
			this.rowSeparator.Name = PayloadLoader.DecryptText(31456);
			resources.ApplyResources(this.rowSeparator, PayloadLoader.DecryptText(31486));
			// 
			// menuOpenFolder
			// 
			this.menuOpenFolder.Name = PayloadLoader.DecryptText(31516);
			resources.ApplyResources(this.menuOpenFolder, PayloadLoader.DecryptText(31544));
			this.menuOpenFolder.Click += new System.EventHandler(this.OnCopyTitlesClicked);
			// 
			// menuRename
			// 
			this.menuRename.Name = PayloadLoader.DecryptText(31572);
			resources.ApplyResources(this.menuRename, PayloadLoader.DecryptText(31600));
			this.menuRename.Click += new System.EventHandler(this.EditFirstItemTitle);
			// 
			// menuCopyUrl
			// 
			this.menuCopyUrl.Name = PayloadLoader.DecryptText(31628);
			resources.ApplyResources(this.menuCopyUrl, PayloadLoader.DecryptText(31652));
			this.menuCopyUrl.Click += new System.EventHandler(this.OnCopyUrlsClicked);
			// 
			// menuStart
			// 
			this.menuStart.Name = PayloadLoader.DecryptText(31676);
			resources.ApplyResources(this.menuStart, PayloadLoader.DecryptText(31700));
			this.menuStart.Click += new System.EventHandler(this.OnOpenInBrowserClicked);
			// 
			// progressSeparator
			// 
			this.progressSeparator.Name = PayloadLoader.DecryptText(31724);
			resources.ApplyResources(this.progressSeparator, PayloadLoader.DecryptText(31766));
			// 
			// menuMoveUp
			// 
			this.menuMoveUp.Name = PayloadLoader.DecryptText(31808);
			resources.ApplyResources(this.menuMoveUp, PayloadLoader.DecryptText(31830));
			this.menuMoveUp.Click += new System.EventHandler(this.MoveItemsUp);
			// 
			// progressHideItem
			// 
			this.progressHideItem.Name = PayloadLoader.DecryptText(31852);
			resources.ApplyResources(this.progressHideItem, PayloadLoader.DecryptText(31878));
			this.progressHideItem.Click += new System.EventHandler(this.MoveItemsDown);
			// 
			// webSeparator
			// 
			this.webSeparator.Name = PayloadLoader.DecryptText(31904);
			resources.ApplyResources(this.webSeparator, PayloadLoader.DecryptText(31934));
			// 
			// menuPause
			// 
			this.menuPause.Name = PayloadLoader.DecryptText(31964);
			resources.ApplyResources(this.menuPause, PayloadLoader.DecryptText(31986));
			this.menuPause.Click += new System.EventHandler(this.OnEditFocusedItem);
			// 
			// menuRemoveFailed
			// 
			this.menuRemoveFailed.Name = PayloadLoader.DecryptText(32008);
			resources.ApplyResources(this.menuRemoveFailed, PayloadLoader.DecryptText(32036));
			this.menuRemoveFailed.Click += new System.EventHandler(this.OnResetSelection);
			// 
			// helpSeparator
			// 
			this.helpSeparator.Name = PayloadLoader.DecryptText(32064);
			resources.ApplyResources(this.helpSeparator, PayloadLoader.DecryptText(32094));
			// 
			// menuMove
			// 
			this.menuMove.Name = PayloadLoader.DecryptText(32124);
			resources.ApplyResources(this.menuMove, PayloadLoader.DecryptText(32162));
			this.menuMove.Click += new System.EventHandler(this.RedetectSelectedItems);
			// 
			// menuPresets
			// 
			this.menuPresets.Name = PayloadLoader.DecryptText(32200);
			resources.ApplyResources(this.menuPresets, PayloadLoader.DecryptText(32234));
			// 
			// viewSeparator
			// 
			this.viewSeparator.Name = PayloadLoader.DecryptText(32268);
			resources.ApplyResources(this.viewSeparator, PayloadLoader.DecryptText(32298));
			// 
			// maximizeMenuItem
			// 
			this.maximizeMenuItem.Name = PayloadLoader.DecryptText(32328);
			resources.ApplyResources(this.maximizeMenuItem, PayloadLoader.DecryptText(32346));
			this.maximizeMenuItem.Click += new System.EventHandler(this.ShowConversionSettings);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Name = PayloadLoader.DecryptText(32364);
			resources.ApplyResources(this.helpMenuItem, PayloadLoader.DecryptText(32394));
			this.helpMenuItem.Click += new System.EventHandler(this.OpenOutputLocation);
			// 
			// menuFormat
			// 
			this.menuFormat.Name = PayloadLoader.DecryptText(32424);
			resources.ApplyResources(this.menuFormat, PayloadLoader.DecryptText(32462));
			this.menuFormat.Click += new System.EventHandler(this.OnOpenOutputFilesClicked);
			// 
			// optionsSeparator
			// 
			this.optionsSeparator.Name = PayloadLoader.DecryptText(32500);
			resources.ApplyResources(this.optionsSeparator, PayloadLoader.DecryptText(32530));
			// 
			// feedbackMenuItem
			// 
			this.feedbackMenuItem.Name = PayloadLoader.DecryptText(32560);
			resources.ApplyResources(this.feedbackMenuItem, PayloadLoader.DecryptText(32606));
			this.feedbackMenuItem.Click += new System.EventHandler(this.HandleNoOpEvent);
			// 
			// progressRemoveItem
			// 
			this.progressRemoveItem.Name = PayloadLoader.DecryptText(32652);
			resources.ApplyResources(this.progressRemoveItem, PayloadLoader.DecryptText(32688));
			this.progressRemoveItem.Click += new System.EventHandler(this.OnDownloadListRefresh);
			// 
			// exitSeparator
			// 
			this.exitSeparator.Name = PayloadLoader.DecryptText(32724);
			resources.ApplyResources(this.exitSeparator, PayloadLoader.DecryptText(32754));
			// 
			// menuChangeFolder
			// 
			this.menuChangeFolder.Name = PayloadLoader.DecryptText(32784);
			resources.ApplyResources(this.menuChangeFolder, PayloadLoader.DecryptText(32850));
			this.menuChangeFolder.Click += new System.EventHandler(this.ChangeOutputFolder);
			// 
			// updateMenuItem
			// 
			this.updateMenuItem.Name = PayloadLoader.DecryptText(32916);
			resources.ApplyResources(this.updateMenuItem, PayloadLoader.DecryptText(32948));
			this.updateMenuItem.Click += new System.EventHandler(this.ShowSettingsDialog);
			// 
			// supportMenuItem
			// 
			this.supportMenuItem.Name = PayloadLoader.DecryptText(32980);
			resources.ApplyResources(this.supportMenuItem, PayloadLoader.DecryptText(33012));
			this.supportMenuItem.Click += new System.EventHandler(this.OnClearListClicked);
			// 
			// trayHistoryItem
			// 
			this.trayHistoryItem.Name = PayloadLoader.DecryptText(33044);
			resources.ApplyResources(this.trayHistoryItem, PayloadLoader.DecryptText(33132));
			this.trayHistoryItem.Click += new System.EventHandler(this.OnDownloadFirstItem);
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.Name = PayloadLoader.DecryptText(33220);
			resources.ApplyResources(this.viewMenuItem, PayloadLoader.DecryptText(33238));
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = PayloadLoader.DecryptText(33256);
			resources.ApplyResources(this.saveFileDialog, PayloadLoader.DecryptText(33266));
			// 
			// openFileDialog
			// 
			resources.ApplyResources(this.openFileDialog, PayloadLoader.DecryptText(33306));
			// 
			// hintToolTip
			// 
			SetToolTipDelay(this.hintToolTip, 0);
			this.hintToolTip.IsBalloon = true;
			// 
			// contextMenu
			// 
			this.contextMenu.Name = PayloadLoader.DecryptText(33346);
			resources.ApplyResources(this.contextMenu, PayloadLoader.DecryptText(33378));
			this.contextMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.OnMenuDropDownClosing);
			// 
			// nameColumn
			// 
			resources.ApplyResources(this.nameColumn, PayloadLoader.DecryptText(33410));
			this.nameColumn.Name = PayloadLoader.DecryptText(33466);
			this.nameColumn.ReadOnly = true;
			// 
			// sizeColumn
			// 
			resources.ApplyResources(this.sizeColumn, PayloadLoader.DecryptText(33522));
			this.sizeColumn.Name = PayloadLoader.DecryptText(33578);
			this.sizeColumn.ReadOnly = true;
			// 
			// statusColumn
			// 
			statusCellStyle.Padding = new System.Windows.Forms.Padding(2);
			this.statusColumn.DefaultCellStyle = statusCellStyle;
			resources.ApplyResources(this.statusColumn, PayloadLoader.DecryptText(33634));
			this.statusColumn.Name = PayloadLoader.DecryptText(33690);
			this.statusColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// urlColumn
			// 
			resources.ApplyResources(this.urlColumn, PayloadLoader.DecryptText(33746));
			this.urlColumn.Name = PayloadLoader.DecryptText(33802);
			this.urlColumn.ReadOnly = true;
			// 
			// progressColumn
			// 
			resources.ApplyResources(this.progressColumn, PayloadLoader.DecryptText(33858));
			this.progressColumn.Name = PayloadLoader.DecryptText(33914);
			this.progressColumn.ReadOnly = true;
			// 
			// pathColumn
			// 
			resources.ApplyResources(this.pathColumn, PayloadLoader.DecryptText(33970));
			this.pathColumn.Name = PayloadLoader.DecryptText(34026);
			this.pathColumn.ReadOnly = true;
			// 
			// dateColumn
			// 
			this.dateColumn.Name = PayloadLoader.DecryptText(34082);
			resources.ApplyResources(this.dateColumn, PayloadLoader.DecryptText(34138));
			// 
			// pollTimer
			// 
			this.pollTimer.Interval = 25000;
			this.pollTimer.Tick += new System.EventHandler(this.OnPollTimerTick);
			// 
			// clearHistoryTimer
			// 
			this.clearHistoryTimer.Tick += new System.EventHandler(this.OnCleanupTimerTick);
			// 
			// closeTimer
			// 
			this.closeTimer.Interval = UpdateIntervalMs;
			this.closeTimer.Tick += new System.EventHandler(this.OnUpdateCheckTimerTick);
			// 
			// refreshTimer
			// 
			this.refreshTimer.Tick += new System.EventHandler(this.OnTimerTick);
			// 
			// startButton
			// 
			this.startButton.AlternateState = false;
			this.startButton.BackColor = System.Drawing.SystemColors.ControlDark;
			this.startButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.startButton.DrawFocusOnPressed = false;
			this.startButton.Highlighted = false;
			this.startButton.HoverColor = System.Drawing.Color.Empty;
			this.startButton.ImageSize = new System.Drawing.Size(16, 16);
			resources.ApplyResources(this.startButton, PayloadLoader.DecryptText(34194));
			this.startButton.Name = PayloadLoader.DecryptText(34214);
			this.startButton.TextHighlightColor = System.Drawing.Color.Empty;
			this.startButton.Click += new System.EventHandler(this.OnGooglePlusClicked);
			// 
			// addButton
			// 
			this.addButton.AlternateState = false;
			this.addButton.BackColor = System.Drawing.SystemColors.ControlDark;
			this.addButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.addButton.DrawFocusOnPressed = false;
			this.addButton.Highlighted = false;
			this.addButton.HoverColor = System.Drawing.Color.Empty;
			this.addButton.ImageSize = new System.Drawing.Size(16, 16);
			resources.ApplyResources(this.addButton, PayloadLoader.DecryptText(34234));
			this.addButton.Name = PayloadLoader.DecryptText(34258);
			this.addButton.TextHighlightColor = System.Drawing.Color.Empty;
			this.addButton.Click += new System.EventHandler(this.OnTwitterClicked);
			// 
			// removeButton
			// 
			this.removeButton.AlternateState = false;
			this.removeButton.BackColor = System.Drawing.SystemColors.ControlDark;
			this.removeButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeButton.DrawFocusOnPressed = false;
			this.removeButton.Highlighted = false;
			this.removeButton.HoverColor = System.Drawing.Color.Empty;
			this.removeButton.ImageSize = new System.Drawing.Size(16, 16);
			resources.ApplyResources(this.removeButton, PayloadLoader.DecryptText(34282));
			this.removeButton.Name = PayloadLoader.DecryptText(34308);
			this.removeButton.TextHighlightColor = System.Drawing.Color.Empty;
			this.removeButton.Click += new System.EventHandler(this.OnFacebookClicked);
			// 
			// bannerPanel
			// 
			this.bannerPanel.AllowDrop = true;
			this.bannerPanel.Controls.Add(this.defaultLink);
			this.bannerPanel.Controls.Add(this.downloadsLinkLabel);
			this.bannerPanel.Controls.Add(this.sizeLabel);
			this.bannerPanel.Controls.Add(this.actionButton2);
			resources.ApplyResources(this.bannerPanel, PayloadLoader.DecryptText(34334));
			this.bannerPanel.Name = PayloadLoader.DecryptText(34356);
			this.bannerPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnBannerDragDrop);
			this.bannerPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnBannerDragEnter);
			// 
			// defaultLink
			// 
			this.defaultLink.ActiveLinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
			resources.ApplyResources(this.defaultLink, PayloadLoader.DecryptText(34378));
			this.defaultLink.LinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
			this.defaultLink.Name = PayloadLoader.DecryptText(34418);
			this.defaultLink.TabStop = true;
			this.defaultLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkLabelClicked2);
			// 
			// downloadsLinkLabel
			// 
			this.downloadsLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
			resources.ApplyResources(this.downloadsLinkLabel, PayloadLoader.DecryptText(34458));
			this.downloadsLinkLabel.LinkColor = System.Drawing.Color.FromArgb(17, 88, 206);
			this.downloadsLinkLabel.Name = PayloadLoader.DecryptText(34500);
			this.downloadsLinkLabel.TabStop = true;
			this.downloadsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HandleLinkClicked);
			// 
			// sizeLabel
			// 
			resources.ApplyResources(this.sizeLabel, PayloadLoader.DecryptText(34542));
			this.sizeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.sizeLabel.Name = PayloadLoader.DecryptText(34560);
			// 
			// actionButton2
			// 
			this.actionButton2.AlternateState = false;
			this.actionButton2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.actionButton2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.actionButton2.DrawFocusOnPressed = false;
			this.actionButton2.Highlighted = false;
			this.actionButton2.HoverColor = System.Drawing.Color.Empty;
			this.actionButton2.ImageSize = new System.Drawing.Size(80, 27);
			resources.ApplyResources(this.actionButton2, PayloadLoader.DecryptText(34578));
			this.actionButton2.Name = PayloadLoader.DecryptText(34600);
			this.actionButton2.TextHighlightColor = System.Drawing.Color.Empty;
			this.actionButton2.Click += new System.EventHandler(this.OnDonateClicked);
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, PayloadLoader.DecryptText(34622));
			this.titleLabel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.titleLabel.Name = PayloadLoader.DecryptText(34654);
			// 
			// emptyLabel
			// 
			this.emptyLabel.BackColor = System.Drawing.SystemColors.ControlLight;
			resources.ApplyResources(this.emptyLabel, PayloadLoader.DecryptText(34686));
			this.emptyLabel.Name = PayloadLoader.DecryptText(34714);
			// 
			// homeLinkLabel
			// 
			resources.ApplyResources(this.homeLinkLabel, PayloadLoader.DecryptText(34742));
			this.homeLinkLabel.BackColor = System.Drawing.Color.Transparent;
			this.homeLinkLabel.ForeColor = System.Drawing.Color.Transparent;
			this.homeLinkLabel.LinkColor = System.Drawing.Color.Black;
			this.homeLinkLabel.Name = PayloadLoader.DecryptText(34784);
			this.homeLinkLabel.TabStop = true;
			this.homeLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OpenCompanySite);
			// 
			// ActionButton
			// 
			resources.ApplyResources(this.ActionButton, PayloadLoader.DecryptText(34826));
			this.ActionButton.Name = PayloadLoader.DecryptText(34846);
			this.ActionButton.UseVisualStyleBackColor = true;
			this.ActionButton.Click += new System.EventHandler(this.OnPasteClick);
			// 
			// mainMenuStrip
			// 
			this.mainMenuStrip.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.mainMenuStrip, PayloadLoader.DecryptText(34866));
			this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.webMenuItem,
				this.restoreMenuItem,
				this.popularMenuItem,
				this.closeMenuItem,
				this.helpRootMenuItem});
			this.mainMenuStrip.Name = PayloadLoader.DecryptText(34886);
			// 
			// webMenuItem
			// 
			this.webMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.openMenuItem,
				this.trayPauseItem,
				this.bannerSeparator,
				this.exportMenuItem,
				this.printSeparator,
				this.importMenuItem,
				this.clearListMenuItem,
				this.recentSeparator,
				this.settingsMenuItem,
				this.premiumMenuItem,
				this.trashSeparator,
				this.printMenuItem});
			this.webMenuItem.Name = PayloadLoader.DecryptText(34906);
			resources.ApplyResources(this.webMenuItem, PayloadLoader.DecryptText(34924));
			this.webMenuItem.DropDownOpening += new System.EventHandler(this.UpdateMenuItemStates);
			// 
			// openMenuItem
			// 
			this.openMenuItem.Name = PayloadLoader.DecryptText(34942);
			resources.ApplyResources(this.openMenuItem, PayloadLoader.DecryptText(34970));
			this.openMenuItem.Click += new System.EventHandler(this.OnPasteClick);
			// 
			// trayPauseItem
			// 
			this.trayPauseItem.Name = PayloadLoader.DecryptText(34998);
			resources.ApplyResources(this.trayPauseItem, PayloadLoader.DecryptText(35038));
			this.trayPauseItem.Click += new System.EventHandler(this.OpenSupportPage2);
			// 
			// bannerSeparator
			// 
			this.bannerSeparator.Name = PayloadLoader.DecryptText(35078);
			resources.ApplyResources(this.bannerSeparator, PayloadLoader.DecryptText(35120));
			// 
			// exportMenuItem
			// 
			this.exportMenuItem.Name = PayloadLoader.DecryptText(35162);
			resources.ApplyResources(this.exportMenuItem, PayloadLoader.DecryptText(35204));
			this.exportMenuItem.Click += new System.EventHandler(this.OpenOutputFolder);
			// 
			// printSeparator
			// 
			this.printSeparator.Name = PayloadLoader.DecryptText(35246);
			resources.ApplyResources(this.printSeparator, PayloadLoader.DecryptText(35288));
			// 
			// importMenuItem
			// 
			this.importMenuItem.Name = PayloadLoader.DecryptText(35330);
			resources.ApplyResources(this.importMenuItem, PayloadLoader.DecryptText(35360));
			this.importMenuItem.Click += new System.EventHandler(this.BrowseAndOpenFile);
			// 
			// clearListMenuItem
			// 
			this.clearListMenuItem.Name = PayloadLoader.DecryptText(35390);
			resources.ApplyResources(this.clearListMenuItem, PayloadLoader.DecryptText(35418));
			this.clearListMenuItem.Click += new System.EventHandler(this.ExportUrlList);
			// 
			// recentSeparator
			// 
			this.recentSeparator.Name = PayloadLoader.DecryptText(35446);
			resources.ApplyResources(this.recentSeparator, PayloadLoader.DecryptText(35488));
			// 
			// settingsMenuItem
			// 
			this.settingsMenuItem.Name = PayloadLoader.DecryptText(35530);
			resources.ApplyResources(this.settingsMenuItem, PayloadLoader.DecryptText(35568));
			this.settingsMenuItem.Click += new System.EventHandler(this.OpenStorePage);
			// 
			// premiumMenuItem
			// 
			this.premiumMenuItem.Name = PayloadLoader.DecryptText(35606);
			resources.ApplyResources(this.premiumMenuItem, PayloadLoader.DecryptText(35632));
			this.premiumMenuItem.Click += new System.EventHandler(this.OnPremiumLinkClicked);
			// 
			// trashSeparator
			// 
			this.trashSeparator.Name = PayloadLoader.DecryptText(35658);
			resources.ApplyResources(this.trashSeparator, PayloadLoader.DecryptText(35700));
			// 
			// printMenuItem
			// 
			this.printMenuItem.Name = PayloadLoader.DecryptText(35742);
			resources.ApplyResources(this.printMenuItem, PayloadLoader.DecryptText(35760));
			this.printMenuItem.Click += new System.EventHandler(this.OnExitClick);
			// 
			// restoreMenuItem
			// 
			this.restoreMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.bannerMenuItem,
				this.cancelMenuItem,
				this.queueSeparator,
				this.retryMenuItem,
				this.removeMenuItem2,
				this.schedulerSeparator,
				this.editMenuItem,
				this.logMenuItem,
				this.logSeparator,
				this.removeMenuItem,
				this.downloadMenuItem2,
				this.toolsSeparator,
				this.toolsSubMenuItem,
				this.downloadMenuItem,
				this.convertMenuItem});
			this.restoreMenuItem.Name = PayloadLoader.DecryptText(35778);
			resources.ApplyResources(this.restoreMenuItem, PayloadLoader.DecryptText(35806));
			this.restoreMenuItem.DropDownOpening += new System.EventHandler(this.UpdateContextMenuState);
			this.restoreMenuItem.DropDownOpened += new System.EventHandler(this.UpdateMenuStates);
			// 
			// bannerMenuItem
			// 
			this.bannerMenuItem.Name = PayloadLoader.DecryptText(35834);
			resources.ApplyResources(this.bannerMenuItem, PayloadLoader.DecryptText(35854));
			this.bannerMenuItem.Click += new System.EventHandler(this.PauseSelectedItems);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Name = PayloadLoader.DecryptText(35874);
			resources.ApplyResources(this.cancelMenuItem, PayloadLoader.DecryptText(35896));
			this.cancelMenuItem.Click += new System.EventHandler(this.ResumeSelectedItems);
			// 
			// queueSeparator
			// 
			this.queueSeparator.Name = PayloadLoader.DecryptText(35918);
			resources.ApplyResources(this.queueSeparator, PayloadLoader.DecryptText(35960));
			// 
			// retryMenuItem
			// 
			this.retryMenuItem.Name = PayloadLoader.DecryptText(36002);
			resources.ApplyResources(this.retryMenuItem, PayloadLoader.DecryptText(36030));
			this.retryMenuItem.Click += new System.EventHandler(this.OnPauseClick);
			// 
			// removeMenuItem2
			// 
			this.removeMenuItem2.Name = PayloadLoader.DecryptText(36058);
			resources.ApplyResources(this.removeMenuItem2, PayloadLoader.DecryptText(36088));
			this.removeMenuItem2.Click += new System.EventHandler(this.OnResumeClick);
			// 
			// schedulerSeparator
			// 
			this.schedulerSeparator.Name = PayloadLoader.DecryptText(36118);
			resources.ApplyResources(this.schedulerSeparator, PayloadLoader.DecryptText(36160));
			// 
			// editMenuItem
			// 
			this.editMenuItem.Name = PayloadLoader.DecryptText(36202);
			resources.ApplyResources(this.editMenuItem, PayloadLoader.DecryptText(36226));
			this.editMenuItem.Click += new System.EventHandler(this.OnEditFocusedItem);
			// 
			// logMenuItem
			// 
			this.logMenuItem.Name = PayloadLoader.DecryptText(36250);
			resources.ApplyResources(this.logMenuItem, PayloadLoader.DecryptText(36280));
			this.logMenuItem.Click += new System.EventHandler(this.OnResetSelection);
			// 
			// logSeparator
			// 
			this.logSeparator.Name = PayloadLoader.DecryptText(36310);
			resources.ApplyResources(this.logSeparator, PayloadLoader.DecryptText(36352));
			// 
			// removeMenuItem
			// 
			this.removeMenuItem.Name = PayloadLoader.DecryptText(36394);
			resources.ApplyResources(this.removeMenuItem, PayloadLoader.DecryptText(36418));
			this.removeMenuItem.Click += new System.EventHandler(this.OnShowHistoryClick);
			// 
			// downloadMenuItem2
			// 
			this.downloadMenuItem2.Name = PayloadLoader.DecryptText(36442);
			resources.ApplyResources(this.downloadMenuItem2, PayloadLoader.DecryptText(36478));
			this.downloadMenuItem2.Click += new System.EventHandler(this.OnClearHistoryRequested);
			// 
			// toolsSeparator
			// 
			this.toolsSeparator.Name = PayloadLoader.DecryptText(36514);
			resources.ApplyResources(this.toolsSeparator, PayloadLoader.DecryptText(36556));
			// 
			// toolsSubMenuItem
			// 
			this.toolsSubMenuItem.Name = PayloadLoader.DecryptText(36598);
			resources.ApplyResources(this.toolsSubMenuItem, PayloadLoader.DecryptText(36654));
			// 
			// downloadMenuItem
			// 
			this.downloadMenuItem.Name = PayloadLoader.DecryptText(36710);
			resources.ApplyResources(this.downloadMenuItem, PayloadLoader.DecryptText(36730));
			this.downloadMenuItem.Click += new System.EventHandler(this.ShowConversionSettings);
			// 
			// convertMenuItem
			// 
			this.convertMenuItem.Name = PayloadLoader.DecryptText(36750);
			resources.ApplyResources(this.convertMenuItem, PayloadLoader.DecryptText(36780));
			this.convertMenuItem.Click += new System.EventHandler(this.OnGetTagsClick);
			// 
			// popularMenuItem
			// 
			this.popularMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.viewStatsItem,
				this.viewHistoryItem,
				this.viewPresetItem,
				this.viewTagsItem,
				this.viewFilterItem,
				this.viewQueueItem,
				this.viewSeparator2,
				this.trayAboutItem,
				this.trayUpdateItem,
				this.billboardMenuItem,
				this.trayClearItem,
				this.contextEndSeparator,
				this.contextRenameItem,
				this.contextSortItem,
				this.contextCopyItem,
				this.contextResumeItem,
				this.contextSelectAllItem,
				this.contextInvertItem,
				this.contextReportItem,
				this.contextShareItem,
				this.contextTagItem,
				this.contextSeparator,
				this.popularLink14Item,
				this.contextFilterItem,
				this.contextDeleteItem,
				this.trayQueueItem,
				this.contextRetryItem,
				this.contextPropertiesItem,
				this.contextPauseItem,
				this.contextExportItem,
				this.popularLink22Item,
				this.popularSeparator,
				this.emptyMenuItem});
			this.popularMenuItem.Name = PayloadLoader.DecryptText(36810);
			resources.ApplyResources(this.popularMenuItem, PayloadLoader.DecryptText(36834));
			// 
			// viewStatsItem
			// 
			this.viewStatsItem.Name = PayloadLoader.DecryptText(36858);
			resources.ApplyResources(this.viewStatsItem, PayloadLoader.DecryptText(36872));
			this.viewStatsItem.Tag = "";
			this.viewStatsItem.Click += new System.EventHandler(this.OpenLink24);
			// 
			// viewHistoryItem
			// 
			this.viewHistoryItem.Name = PayloadLoader.DecryptText(36886);
			resources.ApplyResources(this.viewHistoryItem, PayloadLoader.DecryptText(36910));
			this.viewHistoryItem.Tag = "";
			this.viewHistoryItem.Click += new System.EventHandler(this.OpenLink25);
			// 
			// viewPresetItem
			// 
			this.viewPresetItem.Name = PayloadLoader.DecryptText(36934);
			resources.ApplyResources(this.viewPresetItem, PayloadLoader.DecryptText(36952));
			this.viewPresetItem.Click += new System.EventHandler(this.OpenLink27);
			// 
			// viewTagsItem
			// 
			this.viewTagsItem.Name = PayloadLoader.DecryptText(36970);
			resources.ApplyResources(this.viewTagsItem, PayloadLoader.DecryptText(36992));
			this.viewTagsItem.Click += new System.EventHandler(this.OpenLink28);
			// 
			// viewFilterItem
			// 
			this.viewFilterItem.Name = PayloadLoader.DecryptText(37014);
			resources.ApplyResources(this.viewFilterItem, PayloadLoader.DecryptText(37036));
			this.viewFilterItem.Click += new System.EventHandler(this.OpenLink29);
			// 
			// viewQueueItem
			// 
			this.viewQueueItem.Name = PayloadLoader.DecryptText(37058);
			resources.ApplyResources(this.viewQueueItem, PayloadLoader.DecryptText(37090));
			this.viewQueueItem.Tag = "";
			this.viewQueueItem.Click += new System.EventHandler(this.OpenLink26);
			// 
			// viewSeparator2
			// 
			this.viewSeparator2.Name = PayloadLoader.DecryptText(37122);
			resources.ApplyResources(this.viewSeparator2, PayloadLoader.DecryptText(37166));
			// 
			// trayAboutItem
			// 
			this.trayAboutItem.Name = PayloadLoader.DecryptText(37210);
			resources.ApplyResources(this.trayAboutItem, PayloadLoader.DecryptText(37240));
			this.trayAboutItem.Click += new System.EventHandler(this.OpenLink01);
			// 
			// trayUpdateItem
			// 
			this.trayUpdateItem.Name = PayloadLoader.DecryptText(37270);
			resources.ApplyResources(this.trayUpdateItem, PayloadLoader.DecryptText(37302));
			this.trayUpdateItem.Click += new System.EventHandler(this.OpenWeeklyTopListPage);
			// 
			// billboardMenuItem
			// 
			this.billboardMenuItem.Name = PayloadLoader.DecryptText(37334);
			resources.ApplyResources(this.billboardMenuItem, PayloadLoader.DecryptText(37366));
			this.billboardMenuItem.Click += new System.EventHandler(this.OpenBillboardPage);
			// 
			// trayClearItem
			// 
			this.trayClearItem.Name = PayloadLoader.DecryptText(37398);
			resources.ApplyResources(this.trayClearItem, PayloadLoader.DecryptText(37430));
			this.trayClearItem.Click += new System.EventHandler(this.OpenLink03);
			// 
			// contextEndSeparator
			// 
			this.contextEndSeparator.Name = PayloadLoader.DecryptText(37462);
			resources.ApplyResources(this.contextEndSeparator, PayloadLoader.DecryptText(37502));
			// 
			// contextRenameItem
			// 
			this.contextRenameItem.Name = PayloadLoader.DecryptText(37542);
			resources.ApplyResources(this.contextRenameItem, PayloadLoader.DecryptText(37580));
			this.contextRenameItem.Tag = PayloadLoader.DecryptText(37618);
			this.contextRenameItem.Click += new System.EventHandler(this.OpenLink05);
			// 
			// contextSortItem
			// 
			this.contextSortItem.Name = PayloadLoader.DecryptText(37624);
			resources.ApplyResources(this.contextSortItem, PayloadLoader.DecryptText(37680));
			this.contextSortItem.Tag = PayloadLoader.DecryptText(37736);
			this.contextSortItem.Click += new System.EventHandler(this.OpenLink04);
			// 
			// contextCopyItem
			// 
			this.contextCopyItem.Name = PayloadLoader.DecryptText(37742);
			resources.ApplyResources(this.contextCopyItem, PayloadLoader.DecryptText(37798));
			this.contextCopyItem.Tag = PayloadLoader.DecryptText(37854);
			this.contextCopyItem.Click += new System.EventHandler(this.OpenLink06);
			// 
			// contextResumeItem
			// 
			this.contextResumeItem.Name = PayloadLoader.DecryptText(37860);
			resources.ApplyResources(this.contextResumeItem, PayloadLoader.DecryptText(37910));
			this.contextResumeItem.Tag = PayloadLoader.DecryptText(37960);
			this.contextResumeItem.Click += new System.EventHandler(this.OpenLink08);
			// 
			// contextSelectAllItem
			// 
			this.contextSelectAllItem.Name = PayloadLoader.DecryptText(37966);
			resources.ApplyResources(this.contextSelectAllItem, PayloadLoader.DecryptText(38020));
			this.contextSelectAllItem.Tag = PayloadLoader.DecryptText(38074);
			this.contextSelectAllItem.Click += new System.EventHandler(this.OpenLink07);
			// 
			// contextInvertItem
			// 
			this.contextInvertItem.Name = PayloadLoader.DecryptText(38080);
			resources.ApplyResources(this.contextInvertItem, PayloadLoader.DecryptText(38132));
			this.contextInvertItem.Tag = PayloadLoader.DecryptText(38184);
			this.contextInvertItem.Click += new System.EventHandler(this.OpenLink09);
			// 
			// contextReportItem
			// 
			this.contextReportItem.Name = PayloadLoader.DecryptText(38190);
			resources.ApplyResources(this.contextReportItem, PayloadLoader.DecryptText(38234));
			this.contextReportItem.Tag = PayloadLoader.DecryptText(38278);
			this.contextReportItem.Click += new System.EventHandler(this.OpenLink10);
			// 
			// contextShareItem
			// 
			this.contextShareItem.Name = PayloadLoader.DecryptText(38284);
			resources.ApplyResources(this.contextShareItem, PayloadLoader.DecryptText(38322));
			this.contextShareItem.Tag = PayloadLoader.DecryptText(38360);
			this.contextShareItem.Click += new System.EventHandler(this.OpenLink11);
			// 
			// contextTagItem
			// 
			this.contextTagItem.Name = PayloadLoader.DecryptText(38366);
			resources.ApplyResources(this.contextTagItem, PayloadLoader.DecryptText(38396));
			this.contextTagItem.Tag = PayloadLoader.DecryptText(38426);
			this.contextTagItem.Click += new System.EventHandler(this.OpenLink12);
			// 
			// contextSeparator
			// 
			this.contextSeparator.Name = PayloadLoader.DecryptText(38432);
			resources.ApplyResources(this.contextSeparator, PayloadLoader.DecryptText(38506));
			// 
			// popularLink14Item
			// 
			this.popularLink14Item.Name = PayloadLoader.DecryptText(38580);
			resources.ApplyResources(this.popularLink14Item, PayloadLoader.DecryptText(38630));
			this.popularLink14Item.Tag = PayloadLoader.DecryptText(38680);
			this.popularLink14Item.Click += new System.EventHandler(this.OpenLink14);
			// 
			// contextFilterItem
			// 
			this.contextFilterItem.Name = PayloadLoader.DecryptText(38686);
			resources.ApplyResources(this.contextFilterItem, PayloadLoader.DecryptText(38740));
			this.contextFilterItem.Tag = PayloadLoader.DecryptText(38794);
			this.contextFilterItem.Click += new System.EventHandler(this.OpenLink13);
			// 
			// contextDeleteItem
			// 
			this.contextDeleteItem.Name = PayloadLoader.DecryptText(38800);
			resources.ApplyResources(this.contextDeleteItem, PayloadLoader.DecryptText(38864));
			this.contextDeleteItem.Tag = PayloadLoader.DecryptText(38928);
			this.contextDeleteItem.Click += new System.EventHandler(this.OpenLink15);
			// 
			// trayQueueItem
			// 
			this.trayQueueItem.Name = PayloadLoader.DecryptText(38934);
			resources.ApplyResources(this.trayQueueItem, PayloadLoader.DecryptText(38980));
			this.trayQueueItem.Tag = PayloadLoader.DecryptText(39026);
			this.trayQueueItem.Click += new System.EventHandler(this.OpenLink16);
			// 
			// contextRetryItem
			// 
			this.contextRetryItem.Name = PayloadLoader.DecryptText(39032);
			resources.ApplyResources(this.contextRetryItem, PayloadLoader.DecryptText(39088));
			this.contextRetryItem.Tag = PayloadLoader.DecryptText(39144);
			this.contextRetryItem.Click += new System.EventHandler(this.OpenLink17);
			// 
			// contextPropertiesItem
			// 
			this.contextPropertiesItem.Name = PayloadLoader.DecryptText(39150);
			resources.ApplyResources(this.contextPropertiesItem, PayloadLoader.DecryptText(39210));
			this.contextPropertiesItem.Tag = PayloadLoader.DecryptText(39270);
			this.contextPropertiesItem.Click += new System.EventHandler(this.OpenLink19);
			// 
			// contextPauseItem
			// 
			this.contextPauseItem.Name = PayloadLoader.DecryptText(39276);
			resources.ApplyResources(this.contextPauseItem, PayloadLoader.DecryptText(39332));
			this.contextPauseItem.Tag = PayloadLoader.DecryptText(39388);
			this.contextPauseItem.Click += new System.EventHandler(this.OpenLink20);
			// 
			// contextExportItem
			// 
			this.contextExportItem.Name = PayloadLoader.DecryptText(39394);
			resources.ApplyResources(this.contextExportItem, PayloadLoader.DecryptText(39444));
			this.contextExportItem.Tag = PayloadLoader.DecryptText(39494);
			this.contextExportItem.Click += new System.EventHandler(this.OpenLink21);
			// 
			// popularLink22Item
			// 
			this.popularLink22Item.Name = PayloadLoader.DecryptText(39500);
			resources.ApplyResources(this.popularLink22Item, PayloadLoader.DecryptText(39570));
			this.popularLink22Item.Tag = PayloadLoader.DecryptText(39640);
			this.popularLink22Item.Click += new System.EventHandler(this.OpenLink22);
			// 
			// popularSeparator
			// 
			this.popularSeparator.Name = PayloadLoader.DecryptText(39646);
			resources.ApplyResources(this.popularSeparator, PayloadLoader.DecryptText(39702));
			// 
			// emptyMenuItem
			// 
			this.emptyMenuItem.Name = PayloadLoader.DecryptText(39758);
			resources.ApplyResources(this.emptyMenuItem, PayloadLoader.DecryptText(39786));
			this.emptyMenuItem.Click += new System.EventHandler(this.OnConfigurePopularClick);
			// 
			// closeMenuItem
			// 
			this.closeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.minimizeMenuItem,
				this.refreshSeparator,
				this.autoDownloadMenuItem,
				this.progressOpenFolderItem,
				this.fullDetectionItem,
				this.downloadSubtitlesItem,
				this.presetMenuItem,
				this.tagsMenuItem,
				this.toolsEndSeparator,
				this.languageMenu});
			this.closeMenuItem.Name = PayloadLoader.DecryptText(39814);
			resources.ApplyResources(this.closeMenuItem, PayloadLoader.DecryptText(39834));
			this.closeMenuItem.DropDownOpening += new System.EventHandler(this.LoadOptionsMenuStates);
			// 
			// minimizeMenuItem
			// 
			this.minimizeMenuItem.Name = PayloadLoader.DecryptText(39854);
			resources.ApplyResources(this.minimizeMenuItem, PayloadLoader.DecryptText(39878));
			this.minimizeMenuItem.Click += new System.EventHandler(this.ShowOptionsDialog);
			// 
			// refreshSeparator
			// 
			this.refreshSeparator.Name = PayloadLoader.DecryptText(39902);
			resources.ApplyResources(this.refreshSeparator, PayloadLoader.DecryptText(39942));
			// 
			// autoDownloadMenuItem
			// 
			this.autoDownloadMenuItem.CheckOnClick = true;
			this.autoDownloadMenuItem.Name = PayloadLoader.DecryptText(39982);
			resources.ApplyResources(this.autoDownloadMenuItem, PayloadLoader.DecryptText(40016));
			this.autoDownloadMenuItem.CheckedChanged += new System.EventHandler(this.SaveAutoDownloadSetting);
			// 
			// progressOpenFolderItem
			// 
			this.progressOpenFolderItem.CheckOnClick = true;
			this.progressOpenFolderItem.Name = PayloadLoader.DecryptText(40050);
			resources.ApplyResources(this.progressOpenFolderItem, PayloadLoader.DecryptText(40090));
			this.progressOpenFolderItem.Click += new System.EventHandler(this.SaveSkipDownloadingSetting);
			// 
			// fullDetectionItem
			// 
			this.fullDetectionItem.CheckOnClick = true;
			this.fullDetectionItem.Name = PayloadLoader.DecryptText(40130);
			resources.ApplyResources(this.fullDetectionItem, PayloadLoader.DecryptText(40170));
			this.fullDetectionItem.CheckedChanged += new System.EventHandler(this.OnFullDetectionChanged);
			// 
			// downloadSubtitlesItem
			// 
			this.downloadSubtitlesItem.CheckOnClick = true;
			this.downloadSubtitlesItem.Name = PayloadLoader.DecryptText(40210);
			resources.ApplyResources(this.downloadSubtitlesItem, PayloadLoader.DecryptText(40254));
			this.downloadSubtitlesItem.CheckedChanged += new System.EventHandler(this.OnDownloadSubtitlesChanged);
			// 
			// presetMenuItem
			// 
			this.presetMenuItem.CheckOnClick = true;
			this.presetMenuItem.Name = PayloadLoader.DecryptText(40298);
			resources.ApplyResources(this.presetMenuItem, PayloadLoader.DecryptText(40338));
			this.presetMenuItem.CheckedChanged += new System.EventHandler(this.SaveShutDownSetting);
			// 
			// tagsMenuItem
			// 
			this.tagsMenuItem.Name = PayloadLoader.DecryptText(40378);
			resources.ApplyResources(this.tagsMenuItem, PayloadLoader.DecryptText(40424));
			this.tagsMenuItem.Click += new System.EventHandler(this.ChooseOutputFolder);
			// 
			// toolsEndSeparator
			// 
			this.toolsEndSeparator.Name = PayloadLoader.DecryptText(40470);
			resources.ApplyResources(this.toolsEndSeparator, PayloadLoader.DecryptText(40514));
			// 
			// languageMenu
			// 
			this.languageMenu.Name = PayloadLoader.DecryptText(40558);
			resources.ApplyResources(this.languageMenu, PayloadLoader.DecryptText(40596));
			// 
			// helpRootMenuItem
			// 
			this.helpRootMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.viewThemeItem,
				this.helpTopSeparator,
				this.recentMenuItem,
				this.trashMenuItem,
				this.contextMoveItem,
				this.closeSeparator,
				this.closeAllMenuItem,
				this.updatesSeparator,
				this.licenseMenuItem,
				this.licenseSeparator,
				this.accountMenuItem,
				this.supportSeparator,
				this.supportPageMenuItem,
				this.supportContactItem,
				this.donateTrayItem});
			this.helpRootMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
			this.helpRootMenuItem.Name = PayloadLoader.DecryptText(40634);
			resources.ApplyResources(this.helpRootMenuItem, PayloadLoader.DecryptText(40652));
			// 
			// viewThemeItem
			// 
			this.viewThemeItem.Name = PayloadLoader.DecryptText(40670);
			resources.ApplyResources(this.viewThemeItem, PayloadLoader.DecryptText(40708));
			this.viewThemeItem.Click += new System.EventHandler(this.OpenTroubleshooter);
			// 
			// helpTopSeparator
			// 
			this.helpTopSeparator.Name = PayloadLoader.DecryptText(40746);
			resources.ApplyResources(this.helpTopSeparator, PayloadLoader.DecryptText(40786));
			// 
			// recentMenuItem
			// 
			this.recentMenuItem.Name = PayloadLoader.DecryptText(40826);
			resources.ApplyResources(this.recentMenuItem, PayloadLoader.DecryptText(40866));
			this.recentMenuItem.Click += new System.EventHandler(this.OpenGuideClick);
			// 
			// trashMenuItem
			// 
			this.trashMenuItem.Name = PayloadLoader.DecryptText(40906);
			resources.ApplyResources(this.trashMenuItem, PayloadLoader.DecryptText(40932));
			this.trashMenuItem.Click += new System.EventHandler(this.OpenCompanyWebPage);
			// 
			// contextMoveItem
			// 
			this.contextMoveItem.Name = PayloadLoader.DecryptText(40958);
			resources.ApplyResources(this.contextMoveItem, PayloadLoader.DecryptText(41014));
			this.contextMoveItem.Click += new System.EventHandler(this.OnLogReportClick);
			// 
			// closeSeparator
			// 
			this.closeSeparator.Name = PayloadLoader.DecryptText(41070);
			resources.ApplyResources(this.closeSeparator, PayloadLoader.DecryptText(41110));
			// 
			// closeAllMenuItem
			// 
			this.closeAllMenuItem.Name = PayloadLoader.DecryptText(41150);
			resources.ApplyResources(this.closeAllMenuItem, PayloadLoader.DecryptText(41232));
			this.closeAllMenuItem.Click += new System.EventHandler(this.OpenWebsite);
			// 
			// updatesSeparator
			// 
			this.updatesSeparator.Name = PayloadLoader.DecryptText(41314);
			resources.ApplyResources(this.updatesSeparator, PayloadLoader.DecryptText(41358));
			// 
			// licenseMenuItem
			// 
			this.licenseMenuItem.Name = PayloadLoader.DecryptText(41402);
			resources.ApplyResources(this.licenseMenuItem, PayloadLoader.DecryptText(41432));
			this.licenseMenuItem.Click += new System.EventHandler(this.ShowStatistics);
			// 
			// licenseSeparator
			// 
			this.licenseSeparator.Name = PayloadLoader.DecryptText(41462);
			resources.ApplyResources(this.licenseSeparator, PayloadLoader.DecryptText(41506));
			// 
			// accountMenuItem
			// 
			this.accountMenuItem.Name = PayloadLoader.DecryptText(41550);
			resources.ApplyResources(this.accountMenuItem, PayloadLoader.DecryptText(41584));
			this.accountMenuItem.Click += new System.EventHandler(this.CheckForUpdates);
			// 
			// supportSeparator
			// 
			this.supportSeparator.Name = PayloadLoader.DecryptText(41618);
			resources.ApplyResources(this.supportSeparator, PayloadLoader.DecryptText(41662));
			// 
			// supportPageMenuItem
			// 
			this.supportPageMenuItem.Name = PayloadLoader.DecryptText(41706);
			resources.ApplyResources(this.supportPageMenuItem, PayloadLoader.DecryptText(41748));
			this.supportPageMenuItem.Click += new System.EventHandler(this.OpenSupportPage);
			// 
			// supportContactItem
			// 
			this.supportContactItem.Name = PayloadLoader.DecryptText(41790);
			resources.ApplyResources(this.supportContactItem, PayloadLoader.DecryptText(41846));
			this.supportContactItem.Click += new System.EventHandler(this.OnSysReportClick);
			// 
			// donateTrayItem
			// 
			this.donateTrayItem.Name = PayloadLoader.DecryptText(41902);
			resources.ApplyResources(this.donateTrayItem, PayloadLoader.DecryptText(41942));
			this.donateTrayItem.Click += new System.EventHandler(this.OnSupportClick);
			// 
			// presetComboBox
			// 
			resources.ApplyResources(this.presetComboBox, PayloadLoader.DecryptText(41982));
			this.presetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.presetComboBox.FormattingEnabled = true;
			this.presetComboBox.Name = PayloadLoader.DecryptText(42004);
			this.presetComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawPresetItem);
			this.presetComboBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MeasureItemHeight);
			this.presetComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPresetSelectionChanged);
			// 
			// browseButton
			// 
			resources.ApplyResources(this.browseButton, PayloadLoader.DecryptText(42026));
			this.browseButton.BackColor = System.Drawing.Color.Transparent;
			this.browseButton.Name = PayloadLoader.DecryptText(42058);
			this.browseButton.UseVisualStyleBackColor = false;
			this.browseButton.Click += new System.EventHandler(this.OnStartAllClick);
			// 
			// actionButton
			// 
			resources.ApplyResources(this.actionButton, PayloadLoader.DecryptText(42090));
			this.actionButton.BackColor = System.Drawing.Color.Transparent;
			this.actionButton.Name = PayloadLoader.DecryptText(42114);
			this.actionButton.UseVisualStyleBackColor = false;
			this.actionButton.Click += new System.EventHandler(this.OnStopAllClick);
			// 
			// downloadView
			// 
			this.downloadView.AllowDrop = true;
			resources.ApplyResources(this.downloadView, PayloadLoader.DecryptText(42138));
			this.downloadView.BackColor = System.Drawing.SystemColors.Window;
			this.downloadView.Blind = false;
			this.downloadView.CheckingMode = false;
			this.downloadView.ContextMenuStrip = this.rowContextMenu;
			this.downloadView.DisplayProgressInStatus = true;
			this.downloadView.HistoryMode = false;
			this.downloadView.ItemBackgroundImage = null;
			this.downloadView.Name = PayloadLoader.DecryptText(42160);
			this.downloadView.Position = 0f;
			this.downloadView.RefreshUpdateOnItemCountChanged = true;
			this.downloadView.TabStop = false;
			this.downloadView.RowAction += new System.EventHandler<DVDVideoSoft.Controls.Dl2View.RowActionEventArgs>(this.OnRowAction);
			this.downloadView.DragDrop += new System.Windows.Forms.DragEventHandler(this.HandleFileDrop);
			this.downloadView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.downloadView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnStartupMouseMove);
			// 
			// bannerTimer
			// 
			this.bannerTimer.Tick += new System.EventHandler(this.OnBannerTimerTick);
			// 
			// trayIcon
			// 
			this.trayIcon.ContextMenuStrip = this.trayContextMenu;
			this.trayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTitleMouseClick);
			// 
			// trayContextMenu
			// 
			this.trayContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.trayShowItem});
			this.trayContextMenu.Name = PayloadLoader.DecryptText(42182);
			resources.ApplyResources(this.trayContextMenu, PayloadLoader.DecryptText(42212));
			// 
			// trayShowItem
			// 
			this.trayShowItem.Name = PayloadLoader.DecryptText(42242);
			resources.ApplyResources(this.trayShowItem, PayloadLoader.DecryptText(42262));
			this.trayShowItem.Click += new System.EventHandler(this.OnTrayExitClick);
			// 
			// contentPanel
			// 
			resources.ApplyResources(this.contentPanel, PayloadLoader.DecryptText(42282));
			this.contentPanel.BackColor = System.Drawing.Color.FromArgb(85, 190, 83);
			this.contentPanel.ContextMenuStrip = this.progressContextMenu;
			this.contentPanel.Controls.Add(this.donateLinkLabel);
			this.contentPanel.Controls.Add(this.installPictureBox);
			this.contentPanel.Controls.Add(this.statusLabel);
			this.contentPanel.Controls.Add(this.progressBar);
			this.contentPanel.Name = PayloadLoader.DecryptText(42306);
			this.contentPanel.Click += new System.EventHandler(this.StartDownloadIfIdle);
			// 
			// progressContextMenu
			// 
			this.progressContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.progressCopyItem});
			this.progressContextMenu.Name = PayloadLoader.DecryptText(42330);
			resources.ApplyResources(this.progressContextMenu, PayloadLoader.DecryptText(42354));
			// 
			// progressCopyItem
			// 
			this.progressCopyItem.Name = PayloadLoader.DecryptText(42378);
			resources.ApplyResources(this.progressCopyItem, PayloadLoader.DecryptText(42400));
			this.progressCopyItem.Click += new System.EventHandler(this.OnMenuRefresh);
			// 
			// donateLinkLabel
			// 
			this.donateLinkLabel.ActiveLinkColor = System.Drawing.Color.White;
			resources.ApplyResources(this.donateLinkLabel, PayloadLoader.DecryptText(42422));
			this.donateLinkLabel.LinkColor = System.Drawing.Color.White;
			this.donateLinkLabel.Name = PayloadLoader.DecryptText(42454);
			this.donateLinkLabel.TabStop = true;
			this.donateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkLabelClicked);
			// 
			// installPictureBox
			// 
			resources.ApplyResources(this.installPictureBox, PayloadLoader.DecryptText(42486));
			this.installPictureBox.Name = PayloadLoader.DecryptText(42520);
			this.installPictureBox.TabStop = false;
			this.installPictureBox.Click += new System.EventHandler(this.OnInstallTimerTick);
			// 
			// statusLabel
			// 
			resources.ApplyResources(this.statusLabel, PayloadLoader.DecryptText(42554));
			this.statusLabel.ForeColor = System.Drawing.Color.White;
			this.statusLabel.Name = PayloadLoader.DecryptText(42602);
			this.statusLabel.Click += new System.EventHandler(this.StartDownloadIfIdle);
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, PayloadLoader.DecryptText(42650));
			this.progressBar.BackColor = System.Drawing.Color.Transparent;
			this.progressBar.BorderColor = System.Drawing.Color.White;
			this.progressBar.BorderDisplay = true;
			this.progressBar.BorderSize = 1;
			this.progressBar.Color1 = System.Drawing.Color.FromArgb(200, 200, 200);
			this.progressBar.Color2 = System.Drawing.Color.FromArgb(200, 200, 200);
			this.progressBar.FillingMethod = DVDVideoSoft.Controls.AdvancedProgressBar.FillingType.Normal;
			this.progressBar.ForeColor = System.Drawing.Color.Transparent;
			this.progressBar.GradientMethod = DVDVideoSoft.Controls.AdvancedProgressBar.FillDirection.Horizontal;
			this.progressBar.Name = PayloadLoader.DecryptText(42678);
			this.progressBar.PercentDisplay = false;
			this.progressBar.Position = 0;
			this.progressBar.ProgressBarBackColor = System.Drawing.Color.White;
			this.progressBar.Shape = DVDVideoSoft.Controls.AdvancedProgressBar.ProgressBarShape.RoundedRectangle;
			// 
			// versionLabel
			// 
			this.versionLabel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.versionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.versionLabel, PayloadLoader.DecryptText(42706));
			this.versionLabel.Name = PayloadLoader.DecryptText(42742);
			// 
			// storeOfferTimer
			// 
			this.storeOfferTimer.Tick += new System.EventHandler(this.OnStoreOfferTimerTick);
			// 
			// Main
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this, PayloadLoader.DecryptText(42778));
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.bannerPanel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.emptyLabel);
			this.Controls.Add(this.homeLinkLabel);
			this.Controls.Add(this.ActionButton);
			this.Controls.Add(this.mainMenuStrip);
			this.Controls.Add(this.presetComboBox);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.actionButton);
			this.Controls.Add(this.downloadView);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = PayloadLoader.DecryptText(42792);
			this.Activated += new System.EventHandler(this.OnFormActivated);
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.Shown += new System.EventHandler(this.OnMainFormShown);
			this.LocationChanged += new System.EventHandler(this.OnFormLocationChanged);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequest);
			this.Resize += new System.EventHandler(this.OnFormResize);
			this.rowContextMenu.ResumeLayout(false);
			this.bannerPanel.ResumeLayout(false);
			this.bannerPanel.PerformLayout();
			this.mainMenuStrip.ResumeLayout(false);
			this.mainMenuStrip.PerformLayout();
			this.trayContextMenu.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.progressContextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.installPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	#region class FYTMCTmpDataForFinishedPage
	public class FYTMCTmpDataForFinishedPage {
		public string recodeStatusCode = null;//if equals null - is ok        
		public DateTime dtFrozen = DateTime.Now;
	}
	#endregion

	#region class DataForRecodePage
	public class DataForRecodePage {

		/// <summary>
		/// Set at construction, so elapsed time counts from when this object was created.
		/// </summary>
		public DateTime timeStart = DateTime.Now;
		public int percents = 0;
		public TimeSpan timeElapced = new TimeSpan (0), timeRemain = new TimeSpan (0), timeTotal = new TimeSpan (0);
		public long currFileInList = 0, totalFilesInList = 0;
		public int progressFromRecode = 0,progressFromDownload = 0;
		public long progressLenthFromRecode = 0, progressLengthFromDownload = 0;
        

        public bool reached79percentInRecode = false;
    }
    #endregion
}
