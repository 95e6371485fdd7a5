namespace FreeAllDownload
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Localization;

    public partial class PlaylistForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlaylistForm));
            this.itemContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCopyLinks = new System.Windows.Forms.ToolStripMenuItem();
            this.copyLinkMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterDelete = new System.Windows.Forms.ToolStripSeparator();
            this.importMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.pinMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByDurationMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterSort = new System.Windows.Forms.ToolStripSeparator();
            this.logMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterLog = new System.Windows.Forms.ToolStripSeparator();
            this.exportMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterMove = new System.Windows.Forms.ToolStripSeparator();
            this.invertSelectionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterSelection = new System.Windows.Forms.ToolStripSeparator();
            this.menuOpenContainingFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterReset = new System.Windows.Forms.ToolStripSeparator();
            this.menuClearCompleted = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterClear = new System.Windows.Forms.ToolStripSeparator();
            this.menuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.clearSelectionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterProperties = new System.Windows.Forms.ToolStripSeparator();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterFilter = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
            this.infoLabel2 = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.downloadListView = new DVDVideoSoft.Controls.Dl2View();
            this.searchBox = new DVDVideoSoft.Controls.SearchTextBox();
            this.itemListView = new DVDVideoSoft.Controls.SkinListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.sizeColumn = new System.Windows.Forms.ColumnHeader();
            this.statusColumn = new System.Windows.Forms.ColumnHeader();
            this.dateColumn = new System.Windows.Forms.ColumnHeader();
            this.itemContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemContextMenu
            // 
            this.itemContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCopyLinks,
            this.copyLinkMenu,
            this.deleteMenu,
            this.separatorAfterDelete,
            this.importMenu,
            this.separatorAfterSort,
            this.logMenu,
            this.separatorAfterLog,
            this.exportMenu,
            this.menuConvert,
            this.menuPlay,
            this.menuDelete,
            this.separatorAfterMove,
            this.invertSelectionMenu,
            this.separatorAfterSelection,
            this.menuOpenContainingFolder,
            this.separatorAfterReset,
            this.menuClearCompleted,
            this.separatorAfterClear,
            this.menuMoveUp,
            this.filterMenu,
            this.menuFilter,
            this.clearSelectionMenu,
            this.separatorAfterProperties,
            this.helpMenu,
            this.aboutMenu,
            this.separatorAfterFilter,
            this.exitMenu});
            this.itemContextMenu.Name = PayloadLoader.DecryptText(44594);
            resources.ApplyResources(this.itemContextMenu, PayloadLoader.DecryptText(44624));
            this.itemContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UpdateMenuState);
            // 
            // menuCopyLinks
            // 
            this.menuCopyLinks.Name = PayloadLoader.DecryptText(44654);
            resources.ApplyResources(this.menuCopyLinks, PayloadLoader.DecryptText(44682));
            this.menuCopyLinks.Click += new System.EventHandler(this.CopyTitlesToClipboard);
            // 
            // copyLinkMenu
            // 
            this.copyLinkMenu.Name = PayloadLoader.DecryptText(44710);
            resources.ApplyResources(this.copyLinkMenu, PayloadLoader.DecryptText(44734));
            this.copyLinkMenu.Click += new System.EventHandler(this.CopyUrlsToClipboard);
            // 
            // deleteMenu
            // 
            this.deleteMenu.Name = PayloadLoader.DecryptText(44758);
            resources.ApplyResources(this.deleteMenu, PayloadLoader.DecryptText(44782));
            this.deleteMenu.Click += new System.EventHandler(this.OpenItemUrls);
            // 
            // separatorAfterDelete
            // 
            this.separatorAfterDelete.Name = PayloadLoader.DecryptText(44806);
            resources.ApplyResources(this.separatorAfterDelete, PayloadLoader.DecryptText(44846));
            // 
            // importMenu
            // 
            this.importMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pinMenu,
            this.propertiesMenu,
            this.sortByDurationMenu,
            this.downloadMenuItem,
            this.settingsMenu});
            this.importMenu.Name = PayloadLoader.DecryptText(44886);
            resources.ApplyResources(this.importMenu, PayloadLoader.DecryptText(44908));
            this.importMenu.DropDownOpening += new System.EventHandler(this.UpdateMenuState);
            // 
            // pinMenu
            // 
            this.pinMenu.Name = PayloadLoader.DecryptText(44930);
            resources.ApplyResources(this.pinMenu, PayloadLoader.DecryptText(44970));
            this.pinMenu.Click += new System.EventHandler(this.OnSortById);
            // 
            // propertiesMenu
            // 
            this.propertiesMenu.Name = PayloadLoader.DecryptText(45010);
            resources.ApplyResources(this.propertiesMenu, PayloadLoader.DecryptText(45052));
            this.propertiesMenu.Click += new System.EventHandler(this.OnSortByTitle);
            // 
            // sortByDurationMenu
            // 
            this.sortByDurationMenu.Name = PayloadLoader.DecryptText(45094);
            resources.ApplyResources(this.sortByDurationMenu, PayloadLoader.DecryptText(45142));
            this.sortByDurationMenu.Click += new System.EventHandler(this.OnSortByDuration);
            // 
            // downloadMenuItem
            // 
            this.downloadMenuItem.Name = PayloadLoader.DecryptText(45190);
            resources.ApplyResources(this.downloadMenuItem, PayloadLoader.DecryptText(45230));
            this.downloadMenuItem.Click += new System.EventHandler(this.OnSortBySize);
            // 
            // settingsMenu
            // 
            this.settingsMenu.Name = PayloadLoader.DecryptText(45270);
            resources.ApplyResources(this.settingsMenu, PayloadLoader.DecryptText(45310));
            this.settingsMenu.Click += new System.EventHandler(this.OnSortByUploadDate);
            // 
            // separatorAfterSort
            // 
            this.separatorAfterSort.Name = PayloadLoader.DecryptText(45350);
            resources.ApplyResources(this.separatorAfterSort, PayloadLoader.DecryptText(45398));
            // 
            // logMenu
            // 
            this.logMenu.Name = PayloadLoader.DecryptText(45446);
            resources.ApplyResources(this.logMenu, PayloadLoader.DecryptText(45464));
            this.logMenu.Click += new System.EventHandler(this.OnJumpToCurrentClick);
            // 
            // separatorAfterLog
            // 
            this.separatorAfterLog.Name = PayloadLoader.DecryptText(45482);
            resources.ApplyResources(this.separatorAfterLog, PayloadLoader.DecryptText(45524));
            // 
            // exportMenu
            // 
            this.exportMenu.Name = PayloadLoader.DecryptText(45566);
            resources.ApplyResources(this.exportMenu, PayloadLoader.DecryptText(45596));
            this.exportMenu.Click += new System.EventHandler(this.ForEachSelectedUrl);
            // 
            // menuConvert
            // 
            this.menuConvert.Name = PayloadLoader.DecryptText(45626);
            resources.ApplyResources(this.menuConvert, PayloadLoader.DecryptText(45676));
            this.menuConvert.Click += new System.EventHandler(this.InvokeUrlForItems);
            // 
            // menuPlay
            // 
            resources.ApplyResources(this.menuPlay, PayloadLoader.DecryptText(45726));
            this.menuPlay.Name = PayloadLoader.DecryptText(45748);
            this.menuPlay.Click += new System.EventHandler(this.RemoveSelectedItems);
            // 
            // menuDelete
            // 
            resources.ApplyResources(this.menuDelete, PayloadLoader.DecryptText(45770));
            this.menuDelete.Name = PayloadLoader.DecryptText(45798);
            this.menuDelete.Click += new System.EventHandler(this.RemoveAllItems);
            // 
            // separatorAfterMove
            // 
            this.separatorAfterMove.Name = PayloadLoader.DecryptText(45826);
            resources.ApplyResources(this.separatorAfterMove, PayloadLoader.DecryptText(45874));
            // 
            // invertSelectionMenu
            // 
            this.invertSelectionMenu.Name = PayloadLoader.DecryptText(45922);
            resources.ApplyResources(this.invertSelectionMenu, PayloadLoader.DecryptText(45952));
            this.invertSelectionMenu.Click += new System.EventHandler(this.OpenOutputLocation);
            // 
            // separatorAfterSelection
            // 
            this.separatorAfterSelection.Name = PayloadLoader.DecryptText(45982);
            resources.ApplyResources(this.separatorAfterSelection, PayloadLoader.DecryptText(46026));
            // 
            // menuOpenContainingFolder
            // 
            this.menuOpenContainingFolder.Name = PayloadLoader.DecryptText(46070);
            resources.ApplyResources(this.menuOpenContainingFolder, PayloadLoader.DecryptText(46110));
            this.menuOpenContainingFolder.Click += new System.EventHandler(this.ExportItemsToFile);
            // 
            // separatorAfterReset
            // 
            this.separatorAfterReset.Name = PayloadLoader.DecryptText(46150);
            resources.ApplyResources(this.separatorAfterReset, PayloadLoader.DecryptText(46186));
            // 
            // menuClearCompleted
            // 
            this.menuClearCompleted.Name = PayloadLoader.DecryptText(46222);
            resources.ApplyResources(this.menuClearCompleted, PayloadLoader.DecryptText(46240));
            this.menuClearCompleted.Click += new System.EventHandler(this.OnTagsClick);
            // 
            // separatorAfterClear
            // 
            this.separatorAfterClear.Name = PayloadLoader.DecryptText(46258);
            resources.ApplyResources(this.separatorAfterClear, PayloadLoader.DecryptText(46298));
            // 
            // menuMoveUp
            // 
            this.menuMoveUp.Name = PayloadLoader.DecryptText(46338);
            resources.ApplyResources(this.menuMoveUp, PayloadLoader.DecryptText(46366));
            this.menuMoveUp.Click += new System.EventHandler(this.OnSelectAllClicked);
            // 
            // filterMenu
            // 
            this.filterMenu.Name = PayloadLoader.DecryptText(46394);
            resources.ApplyResources(this.filterMenu, PayloadLoader.DecryptText(46432));
            this.filterMenu.Click += new System.EventHandler(this.CheckAllItems);
            // 
            // menuFilter
            // 
            this.menuFilter.Name = PayloadLoader.DecryptText(46470);
            resources.ApplyResources(this.menuFilter, PayloadLoader.DecryptText(46518));
            this.menuFilter.Click += new System.EventHandler(this.DownloadCheckedItems);
            // 
            // clearSelectionMenu
            // 
            this.clearSelectionMenu.Name = PayloadLoader.DecryptText(46566);
            resources.ApplyResources(this.clearSelectionMenu, PayloadLoader.DecryptText(46596));
            this.clearSelectionMenu.Click += new System.EventHandler(this.OnDeselectAllClicked);
            // 
            // separatorAfterProperties
            // 
            this.separatorAfterProperties.Name = PayloadLoader.DecryptText(46626);
            resources.ApplyResources(this.separatorAfterProperties, PayloadLoader.DecryptText(46670));
            // 
            // helpMenu
            // 
            this.helpMenu.Name = PayloadLoader.DecryptText(46714);
            resources.ApplyResources(this.helpMenu, PayloadLoader.DecryptText(46758));
            this.helpMenu.Click += new System.EventHandler(this.OnCheckSelectedClicked);
            // 
            // aboutMenu
            // 
            this.aboutMenu.Name = PayloadLoader.DecryptText(46802);
            resources.ApplyResources(this.aboutMenu, PayloadLoader.DecryptText(46850));
            this.aboutMenu.Click += new System.EventHandler(this.OnUncheckSelectedClicked);
            // 
            // separatorAfterFilter
            // 
            this.separatorAfterFilter.Name = PayloadLoader.DecryptText(46898);
            resources.ApplyResources(this.separatorAfterFilter, PayloadLoader.DecryptText(46956));
            // 
            // exitMenu
            // 
            this.exitMenu.Name = PayloadLoader.DecryptText(47014);
            resources.ApplyResources(this.exitMenu, PayloadLoader.DecryptText(47054));
            this.exitMenu.Click += new System.EventHandler(this.ToggleCheckedItems);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.OnFormLoad);
            // 
            // contextMenu
            // 
            this.contextMenu.Name = PayloadLoader.DecryptText(47094);
            resources.ApplyResources(this.contextMenu, PayloadLoader.DecryptText(47126));
            this.contextMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.OnMenuDropDownClosing);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = PayloadLoader.DecryptText(47158);
            // 
            // selectAllCheckBox
            // 
            resources.ApplyResources(this.selectAllCheckBox, PayloadLoader.DecryptText(47168));
            this.selectAllCheckBox.Name = PayloadLoader.DecryptText(47196);
            this.selectAllCheckBox.UseVisualStyleBackColor = true;
            this.selectAllCheckBox.Click += new System.EventHandler(this.OnHideCompletedChanged);
            // 
            // infoLabel2
            // 
            resources.ApplyResources(this.infoLabel2, PayloadLoader.DecryptText(47224));
            this.infoLabel2.Name = PayloadLoader.DecryptText(47258);
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, PayloadLoader.DecryptText(47292));
            this.infoLabel.BackColor = System.Drawing.Color.FromArgb(211, 211, 212);
            this.infoLabel.Name = PayloadLoader.DecryptText(47324);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, PayloadLoader.DecryptText(47356));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = PayloadLoader.DecryptText(47376);
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.OnOkClicked);
            // 
            // downloadListView
            // 
            resources.ApplyResources(this.downloadListView, PayloadLoader.DecryptText(47396));
            this.downloadListView.BackColor = System.Drawing.Color.White;
            this.downloadListView.Blind = false;
            this.downloadListView.CheckingMode = true;
            this.downloadListView.ContextMenuStrip = this.itemContextMenu;
            this.downloadListView.DisplayProgressInStatus = true;
            this.downloadListView.ForeColor = System.Drawing.Color.Black;
            this.downloadListView.HistoryMode = false;
            this.downloadListView.ItemBackgroundImage = ((System.Drawing.Image)(resources.GetObject(PayloadLoader.DecryptText(47418))));
            this.downloadListView.Name = PayloadLoader.DecryptText(47480);
            this.downloadListView.Position = 0f;
            this.downloadListView.RefreshUpdateOnItemCountChanged = true;
            this.downloadListView.TabStop = false;
            this.downloadListView.RowAction += new System.EventHandler<DVDVideoSoft.Controls.Dl2View.RowActionEventArgs>(this.OnRowAction);
            // 
            // searchBox
            // 
            resources.ApplyResources(this.searchBox, PayloadLoader.DecryptText(47502));
            this.searchBox.BackColor = System.Drawing.Color.White;
            this.searchBox.Name = PayloadLoader.DecryptText(47524);
            this.searchBox.TextChanged += new System.EventHandler(this.OnSearchTextChanged);
            // 
            // itemListView
            // 
            resources.ApplyResources(this.itemListView, PayloadLoader.DecryptText(47546));
            this.itemListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.itemListView.CheckBoxes = true;
            this.itemListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.sizeColumn,
            this.statusColumn,
            this.dateColumn});
            this.itemListView.ContextMenuStrip = this.itemContextMenu;
            this.itemListView.DrawBackgroundImage = true;
            this.itemListView.FullRowSelect = true;
            this.itemListView.Name = PayloadLoader.DecryptText(47566);
            this.itemListView.UseCompatibleStateImageBehavior = false;
            this.itemListView.View = System.Windows.Forms.View.Details;
            this.itemListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            this.itemListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheck);
            // 
            // nameColumn
            // 
            resources.ApplyResources(this.nameColumn, PayloadLoader.DecryptText(47586));
            // 
            // sizeColumn
            // 
            resources.ApplyResources(this.sizeColumn, PayloadLoader.DecryptText(47612));
            // 
            // statusColumn
            // 
            resources.ApplyResources(this.statusColumn, PayloadLoader.DecryptText(47644));
            // 
            // dateColumn
            // 
            resources.ApplyResources(this.dateColumn, PayloadLoader.DecryptText(47668));
            // 
            // PlaylistForm
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.closeButton;
            resources.ApplyResources(this, PayloadLoader.DecryptText(47696));
            this.Controls.Add(this.itemListView);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.selectAllCheckBox);
            this.Controls.Add(this.infoLabel2);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.downloadListView);
            this.Name = PayloadLoader.DecryptText(47710);
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.OnFormActivated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Shown += new System.EventHandler(this.OnLoadStartTimer);
            this.Resize += new System.EventHandler(this.OnResizeLayoutChanged);
            this.itemContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
