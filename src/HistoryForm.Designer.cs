namespace FreeAllDownload
{
	partial class HistoryForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryForm));
            this.DloListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmRedownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSelSep = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.lheadlineTabLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblNotification = new System.Windows.Forms.LinkLabel();
            this.dItemList = new DVDVideoSoft.Controls.Dl2View();
            this.tbSearchPanel = new DVDVideoSoft.Controls.SearchTextBox();
            this.DloListContextMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DloListContextMenuStrip
            // 
            resources.ApplyResources(this.DloListContextMenuStrip, "DloListContextMenuStrip");
            this.DloListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmRedownload,
            this.tsmSelSep,
            this.tsmRemove,
            this.tsmClear,
            this.toolStripSeparator1,
            this.tsmExport});
            this.DloListContextMenuStrip.Name = "DloListContextMenuStrip";
            this.DloListContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.DloListContextMenuStrip_Opening);
            // 
            // tsmRedownload
            // 
            resources.ApplyResources(this.tsmRedownload, "tsmRedownload");
            this.tsmRedownload.Name = "tsmRedownload";
            this.tsmRedownload.Click += new System.EventHandler(this.tsmRedownload_Click);
            // 
            // tsmSelSep
            // 
            resources.ApplyResources(this.tsmSelSep, "tsmSelSep");
            this.tsmSelSep.Name = "tsmSelSep";
            // 
            // tsmRemove
            // 
            resources.ApplyResources(this.tsmRemove, "tsmRemove");
            this.tsmRemove.Name = "tsmRemove";
            this.tsmRemove.Click += new System.EventHandler(this.tsmRemove_Click);
            // 
            // tsmClear
            // 
            resources.ApplyResources(this.tsmClear, "tsmClear");
            this.tsmClear.Name = "tsmClear";
            this.tsmClear.Click += new System.EventHandler(this.tsmClear_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tsmExport
            // 
            resources.ApplyResources(this.tsmExport, "tsmExport");
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // lheadlineTabLabel
            // 
            resources.ApplyResources(this.lheadlineTabLabel, "lheadlineTabLabel");
            this.lheadlineTabLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(194)))), ((int)(((byte)(239)))));
            this.lheadlineTabLabel.Name = "lheadlineTabLabel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(249)))));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblNotification
            // 
            resources.ApplyResources(this.lblNotification, "lblNotification");
            this.lblNotification.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(88)))), ((int)(((byte)(206)))));
            this.lblNotification.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblNotification.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(88)))), ((int)(((byte)(206)))));
            this.lblNotification.Name = "lblNotification";
            this.lblNotification.TabStop = true;
            this.lblNotification.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSeeHistory_LinkClicked);
            // 
            // dItemList
            // 
            resources.ApplyResources(this.dItemList, "dItemList");
            this.dItemList.BackColor = System.Drawing.SystemColors.Window;
            this.dItemList.Blind = false;
            this.dItemList.CheckingMode = false;
            this.dItemList.ContextMenuStrip = this.DloListContextMenuStrip;
            this.dItemList.DisplayProgressInStatus = true;
            this.dItemList.HistoryMode = false;
            this.dItemList.ItemBackgroundImage = null;
            this.dItemList.Name = "dItemList";
            this.dItemList.Position = 0F;
            this.dItemList.RefreshUpdateOnItemCountChanged = true;
            this.dItemList.TabStop = false;
            this.dItemList.RowAction += new System.EventHandler<DVDVideoSoft.Controls.Dl2View.RowActionEventArgs>(this.dItemList_RowAction);
            // 
            // tbSearchPanel
            // 
            resources.ApplyResources(this.tbSearchPanel, "tbSearchPanel");
            this.tbSearchPanel.BackColor = System.Drawing.Color.White;
            this.tbSearchPanel.Name = "tbSearchPanel";
            this.tbSearchPanel.TextChanged += new System.EventHandler(this.tbSearchPanel_ResetButtonClicked);
            // 
            // HistoryForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblNotification);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lheadlineTabLabel);
            this.Controls.Add(this.dItemList);
            this.Controls.Add(this.tbSearchPanel);
            this.KeyPreview = true;
            this.Name = "HistoryForm";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.HistoryForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.HistoryForm_KeyUp);
            this.Resize += new System.EventHandler(this.OnHistoryFormLayout);
            this.DloListContextMenuStrip.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion
        private DVDVideoSoft.Controls.Dl2View dItemList;
        private System.Windows.Forms.ContextMenuStrip DloListContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmRedownload;
        private System.Windows.Forms.ToolStripSeparator tsmSelSep;
        private System.Windows.Forms.ToolStripMenuItem tsmRemove;
        private System.Windows.Forms.ToolStripMenuItem tsmClear;
        private System.Windows.Forms.Label lheadlineTabLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel lblNotification;
        private System.Windows.Forms.Label label1;
        private DVDVideoSoft.Controls.SearchTextBox tbSearchPanel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmExport;
	}
}
