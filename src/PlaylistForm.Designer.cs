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
            this.copyTitlesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.copyLinkMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openInBrowserMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterDelete = new System.Windows.Forms.ToolStripSeparator();
            this.sortMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByIdMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByTitleMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByDurationMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortBySizeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByUploadDateMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterSort = new System.Windows.Forms.ToolStripSeparator();
            this.jumpToCurrentMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterLog = new System.Windows.Forms.ToolStripSeparator();
            this.redownloadSelectedMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.redownloadFailedMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSelectedMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterMove = new System.Windows.Forms.ToolStripSeparator();
            this.openFolderMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterSelection = new System.Windows.Forms.ToolStripSeparator();
            this.exportMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tagsSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.editTagsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterClear = new System.Windows.Forms.ToolStripSeparator();
            this.checkAllMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.checkFoundMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.checkMissingMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckAllMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterProperties = new System.Windows.Forms.ToolStripSeparator();
            this.checkSelectedMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckSelectedMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorAfterFilter = new System.Windows.Forms.ToolStripSeparator();
            this.invertChecksMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.formatMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
            this.videosInfoLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.downloadListView = new DVDVideoSoft.Controls.Dl2View();
            this.searchBox = new DVDVideoSoft.Controls.SearchTextBox();
            this.simplifiedListView = new DVDVideoSoft.Controls.SkinListView();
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
            this.copyTitlesMenu,
            this.copyLinkMenu,
            this.openInBrowserMenu,
            this.separatorAfterDelete,
            this.sortMenu,
            this.separatorAfterSort,
            this.jumpToCurrentMenu,
            this.separatorAfterLog,
            this.redownloadSelectedMenu,
            this.redownloadFailedMenu,
            this.removeSelectedMenu,
            this.removeAllMenu,
            this.separatorAfterMove,
            this.openFolderMenu,
            this.separatorAfterSelection,
            this.exportMenu,
            this.tagsSeparator,
            this.editTagsMenu,
            this.separatorAfterClear,
            this.checkAllMenu,
            this.checkFoundMenu,
            this.checkMissingMenu,
            this.uncheckAllMenu,
            this.separatorAfterProperties,
            this.checkSelectedMenu,
            this.uncheckSelectedMenu,
            this.separatorAfterFilter,
            this.invertChecksMenu});
            this.itemContextMenu.Name = PayloadLoader.DecryptText(44594);
            resources.ApplyResources(this.itemContextMenu, PayloadLoader.DecryptText(44624));
            this.itemContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UpdateMenuState);
            // 
            // copyTitlesMenu
            // 
            this.copyTitlesMenu.Name = PayloadLoader.DecryptText(44654);
            resources.ApplyResources(this.copyTitlesMenu, PayloadLoader.DecryptText(44682));
            this.copyTitlesMenu.Click += new System.EventHandler(this.CopyTitlesToClipboard);
            // 
            // copyLinkMenu
            // 
            this.copyLinkMenu.Name = PayloadLoader.DecryptText(44710);
            resources.ApplyResources(this.copyLinkMenu, PayloadLoader.DecryptText(44734));
            this.copyLinkMenu.Click += new System.EventHandler(this.CopyUrlsToClipboard);
            // 
            // openInBrowserMenu
            // 
            this.openInBrowserMenu.Name = PayloadLoader.DecryptText(44758);
            resources.ApplyResources(this.openInBrowserMenu, PayloadLoader.DecryptText(44782));
            this.openInBrowserMenu.Click += new System.EventHandler(this.OpenItemUrls);
            // 
            // separatorAfterDelete
            // 
            this.separatorAfterDelete.Name = PayloadLoader.DecryptText(44806);
            resources.ApplyResources(this.separatorAfterDelete, PayloadLoader.DecryptText(44846));
            // 
            // sortMenu
            // 
            this.sortMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortByIdMenu,
            this.sortByTitleMenu,
            this.sortByDurationMenu,
            this.sortBySizeMenu,
            this.sortByUploadDateMenu});
            this.sortMenu.Name = PayloadLoader.DecryptText(44886);
            resources.ApplyResources(this.sortMenu, PayloadLoader.DecryptText(44908));
            this.sortMenu.DropDownOpening += new System.EventHandler(this.UpdateMenuState);
            // 
            // sortByIdMenu
            // 
            this.sortByIdMenu.Name = PayloadLoader.DecryptText(44930);
            resources.ApplyResources(this.sortByIdMenu, PayloadLoader.DecryptText(44970));
            this.sortByIdMenu.Click += new System.EventHandler(this.OnSortById);
            // 
            // sortByTitleMenu
            // 
            this.sortByTitleMenu.Name = PayloadLoader.DecryptText(45010);
            resources.ApplyResources(this.sortByTitleMenu, PayloadLoader.DecryptText(45052));
            this.sortByTitleMenu.Click += new System.EventHandler(this.OnSortByTitle);
            // 
            // sortByDurationMenu
            // 
            this.sortByDurationMenu.Name = PayloadLoader.DecryptText(45094);
            resources.ApplyResources(this.sortByDurationMenu, PayloadLoader.DecryptText(45142));
            this.sortByDurationMenu.Click += new System.EventHandler(this.OnSortByDuration);
            // 
            // sortBySizeMenu
            // 
            this.sortBySizeMenu.Name = PayloadLoader.DecryptText(45190);
            resources.ApplyResources(this.sortBySizeMenu, PayloadLoader.DecryptText(45230));
            this.sortBySizeMenu.Click += new System.EventHandler(this.OnSortBySize);
            // 
            // sortByUploadDateMenu
            // 
            this.sortByUploadDateMenu.Name = PayloadLoader.DecryptText(45270);
            resources.ApplyResources(this.sortByUploadDateMenu, PayloadLoader.DecryptText(45310));
            this.sortByUploadDateMenu.Click += new System.EventHandler(this.OnSortByUploadDate);
            // 
            // separatorAfterSort
            // 
            this.separatorAfterSort.Name = PayloadLoader.DecryptText(45350);
            resources.ApplyResources(this.separatorAfterSort, PayloadLoader.DecryptText(45398));
            // 
            // jumpToCurrentMenu
            // 
            this.jumpToCurrentMenu.Name = PayloadLoader.DecryptText(45446);
            resources.ApplyResources(this.jumpToCurrentMenu, PayloadLoader.DecryptText(45464));
            this.jumpToCurrentMenu.Click += new System.EventHandler(this.OnJumpToCurrentClick);
            // 
            // separatorAfterLog
            // 
            this.separatorAfterLog.Name = PayloadLoader.DecryptText(45482);
            resources.ApplyResources(this.separatorAfterLog, PayloadLoader.DecryptText(45524));
            // 
            // redownloadSelectedMenu
            // 
            this.redownloadSelectedMenu.Name = PayloadLoader.DecryptText(45566);
            resources.ApplyResources(this.redownloadSelectedMenu, PayloadLoader.DecryptText(45596));
            this.redownloadSelectedMenu.Click += new System.EventHandler(this.RedownloadSelected);
            // 
            // redownloadFailedMenu
            // 
            this.redownloadFailedMenu.Name = PayloadLoader.DecryptText(45626);
            resources.ApplyResources(this.redownloadFailedMenu, PayloadLoader.DecryptText(45676));
            this.redownloadFailedMenu.Click += new System.EventHandler(this.RedownloadFailed);
            // 
            // removeSelectedMenu
            // 
            resources.ApplyResources(this.removeSelectedMenu, PayloadLoader.DecryptText(45726));
            this.removeSelectedMenu.Name = PayloadLoader.DecryptText(45748);
            this.removeSelectedMenu.Click += new System.EventHandler(this.RemoveSelectedItems);
            // 
            // removeAllMenu
            // 
            resources.ApplyResources(this.removeAllMenu, PayloadLoader.DecryptText(45770));
            this.removeAllMenu.Name = PayloadLoader.DecryptText(45798);
            this.removeAllMenu.Click += new System.EventHandler(this.RemoveAllItems);
            // 
            // separatorAfterMove
            // 
            this.separatorAfterMove.Name = PayloadLoader.DecryptText(45826);
            resources.ApplyResources(this.separatorAfterMove, PayloadLoader.DecryptText(45874));
            // 
            // openFolderMenu
            // 
            this.openFolderMenu.Name = PayloadLoader.DecryptText(45922);
            resources.ApplyResources(this.openFolderMenu, PayloadLoader.DecryptText(45952));
            this.openFolderMenu.Click += new System.EventHandler(this.OpenOutputLocation);
            // 
            // separatorAfterSelection
            // 
            this.separatorAfterSelection.Name = PayloadLoader.DecryptText(45982);
            resources.ApplyResources(this.separatorAfterSelection, PayloadLoader.DecryptText(46026));
            // 
            // exportMenu
            // 
            this.exportMenu.Name = PayloadLoader.DecryptText(46070);
            resources.ApplyResources(this.exportMenu, PayloadLoader.DecryptText(46110));
            this.exportMenu.Click += new System.EventHandler(this.ExportItemsToFile);
            // 
            // tagsSeparator
            // 
            this.tagsSeparator.Name = PayloadLoader.DecryptText(46150);
            resources.ApplyResources(this.tagsSeparator, PayloadLoader.DecryptText(46186));
            // 
            // editTagsMenu
            // 
            this.editTagsMenu.Name = PayloadLoader.DecryptText(46222);
            resources.ApplyResources(this.editTagsMenu, PayloadLoader.DecryptText(46240));
            this.editTagsMenu.Click += new System.EventHandler(this.OnTagsClick);
            // 
            // separatorAfterClear
            // 
            this.separatorAfterClear.Name = PayloadLoader.DecryptText(46258);
            resources.ApplyResources(this.separatorAfterClear, PayloadLoader.DecryptText(46298));
            // 
            // checkAllMenu
            // 
            this.checkAllMenu.Name = PayloadLoader.DecryptText(46338);
            resources.ApplyResources(this.checkAllMenu, PayloadLoader.DecryptText(46366));
            this.checkAllMenu.Click += new System.EventHandler(this.OnSelectAllClicked);
            // 
            // checkFoundMenu
            // 
            this.checkFoundMenu.Name = PayloadLoader.DecryptText(46394);
            resources.ApplyResources(this.checkFoundMenu, PayloadLoader.DecryptText(46432));
            this.checkFoundMenu.Click += new System.EventHandler(this.CheckFoundItems);
            // 
            // checkMissingMenu
            // 
            this.checkMissingMenu.Name = PayloadLoader.DecryptText(46470);
            resources.ApplyResources(this.checkMissingMenu, PayloadLoader.DecryptText(46518));
            this.checkMissingMenu.Click += new System.EventHandler(this.CheckMissingFiles);
            // 
            // uncheckAllMenu
            // 
            this.uncheckAllMenu.Name = PayloadLoader.DecryptText(46566);
            resources.ApplyResources(this.uncheckAllMenu, PayloadLoader.DecryptText(46596));
            this.uncheckAllMenu.Click += new System.EventHandler(this.OnDeselectAllClicked);
            // 
            // separatorAfterProperties
            // 
            this.separatorAfterProperties.Name = PayloadLoader.DecryptText(46626);
            resources.ApplyResources(this.separatorAfterProperties, PayloadLoader.DecryptText(46670));
            // 
            // checkSelectedMenu
            // 
            this.checkSelectedMenu.Name = PayloadLoader.DecryptText(46714);
            resources.ApplyResources(this.checkSelectedMenu, PayloadLoader.DecryptText(46758));
            this.checkSelectedMenu.Click += new System.EventHandler(this.OnCheckSelectedClicked);
            // 
            // uncheckSelectedMenu
            // 
            this.uncheckSelectedMenu.Name = PayloadLoader.DecryptText(46802);
            resources.ApplyResources(this.uncheckSelectedMenu, PayloadLoader.DecryptText(46850));
            this.uncheckSelectedMenu.Click += new System.EventHandler(this.OnUncheckSelectedClicked);
            // 
            // separatorAfterFilter
            // 
            this.separatorAfterFilter.Name = PayloadLoader.DecryptText(46898);
            resources.ApplyResources(this.separatorAfterFilter, PayloadLoader.DecryptText(46956));
            // 
            // invertChecksMenu
            // 
            this.invertChecksMenu.Name = PayloadLoader.DecryptText(47014);
            resources.ApplyResources(this.invertChecksMenu, PayloadLoader.DecryptText(47054));
            this.invertChecksMenu.Click += new System.EventHandler(this.ToggleCheckedItems);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.OnFormLoad);
            // 
            // formatMenu
            // 
            this.formatMenu.Name = PayloadLoader.DecryptText(47094);
            resources.ApplyResources(this.formatMenu, PayloadLoader.DecryptText(47126));
            this.formatMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.OnMenuDropDownClosing);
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
            this.selectAllCheckBox.Click += new System.EventHandler(this.OnSelectAllClick);
            // 
            // videosInfoLabel
            // 
            resources.ApplyResources(this.videosInfoLabel, PayloadLoader.DecryptText(47224));
            this.videosInfoLabel.Name = PayloadLoader.DecryptText(47258);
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
            // simplifiedListView
            // 
            resources.ApplyResources(this.simplifiedListView, PayloadLoader.DecryptText(47546));
            this.simplifiedListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.simplifiedListView.CheckBoxes = true;
            this.simplifiedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.sizeColumn,
            this.statusColumn,
            this.dateColumn});
            this.simplifiedListView.ContextMenuStrip = this.itemContextMenu;
            this.simplifiedListView.DrawBackgroundImage = true;
            this.simplifiedListView.FullRowSelect = true;
            this.simplifiedListView.Name = PayloadLoader.DecryptText(47566);
            this.simplifiedListView.UseCompatibleStateImageBehavior = false;
            this.simplifiedListView.View = System.Windows.Forms.View.Details;
            this.simplifiedListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            this.simplifiedListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheck);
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
            this.Controls.Add(this.simplifiedListView);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.selectAllCheckBox);
            this.Controls.Add(this.videosInfoLabel);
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
