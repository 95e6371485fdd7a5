/*
 * Shows four download counts from a DownloadStatistics object in a fixed-size modal dialog that
 * has only a cancel button. The constructor builds the controls, then places each count label just
 * to the right of its caption label. ShowForm writes the counts into those labels before opening
 * the dialog. When the dialog loads, it is centered over the parent form only if a parent was
 * given and CenterToParentForm is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public class StatisticsForm : LocalizableForm
    {
        /// <summary>
        /// Horizontal gap in pixels that InitializeLayout leaves between a caption label's right
        /// edge and its count label.
        /// </summary>
        private const int _SpaceBetweenLabels = 5;
        private System.Windows.Forms.Form parentForm;
        /// <summary>
        /// False by default, so callers must set CenterToParentForm before showing the form to get
        /// centering.
        /// </summary>
        private bool centerToParentForm = false;

        public StatisticsForm(System.Windows.Forms.Form parent)
        {
            InitializeComponent();
            parentForm = parent;
            // Must come after InitializeComponent, because the labels it reads are created there
            // and would still be null before it.
            InitializeLayout();
        }

        /// <summary>
        /// Gets or sets flag indicating whether to center this Form over parent Form when shown as modal or not.
        /// </summary>
        public bool CenterToParentForm
        {
            get
            {
                return centerToParentForm;
            }

            set
            {
                centerToParentForm = value;
            }
        }

        private void StatisticsForm_Load(object sender, EventArgs e)
        {
            // Both a non-null parent and the flag are needed; otherwise the form's position is
            // left unchanged.
            if (parentForm != null && CenterToParentForm)
            {
                WindowUtils.CenterToParent(this, parentForm);
            }
        }

        private void FillStatistics(DownloadStatistics st)
        {
            labelDownloadingVideosCount.Text = st.DownloadingVideosCount.ToString();
            labelDownloadingPlaylistsCount.Text = st.DownloadingPlaylistsCount.ToString();
            labelHistoryVideosCount.Text = st.HistoryVideosCount.ToString();
            labelHistoryPlaylistsCount.Text = st.HistoryPlaylistsCount.ToString();
        }

        public DialogResult ShowForm(DownloadStatistics st)
        {
            // Filling before ShowDialog means the counts are already in place when the dialog
            // appears.
            FillStatistics(st);

            return ShowDialog();
        }

        private void InitializeLayout()
        {
            // Example: a caption with Left 12 and Width 100 puts its count at Left 117. Only Left
            // changes here.
            labelDownloadingVideosCount.Left = labelDownloadingVideos.Left + labelDownloadingVideos.Width + _SpaceBetweenLabels;
            labelDownloadingPlaylistsCount.Left = labelDownloadingPlaylists.Left + labelDownloadingPlaylists.Width + _SpaceBetweenLabels;
            labelHistoryVideosCount.Left = labelHistoryVideos.Left + labelHistoryVideos.Width + _SpaceBetweenLabels;
            labelHistoryPlaylistsCount.Left = labelHistoryPlaylists.Left + labelHistoryPlaylists.Width + _SpaceBetweenLabels;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true, but base.Dispose runs in every
            // case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Applies localized resources to each control by name. It makes buttonCancel the
        /// CancelButton with a Cancel result, so Escape also closes the dialog, and it hooks Load
        /// to StatisticsForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatisticsForm));
            this.labelDownloading = new System.Windows.Forms.Label();
            this.labelDownloadingVideos = new System.Windows.Forms.Label();
            this.labelHistoryVideos = new System.Windows.Forms.Label();
            this.labelDownloadingPlaylists = new System.Windows.Forms.Label();
            this.labelHistoryPlaylists = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelHistory = new System.Windows.Forms.Label();
            this.labelDownloadingVideosCount = new System.Windows.Forms.Label();
            this.labelDownloadingPlaylistsCount = new System.Windows.Forms.Label();
            this.labelHistoryVideosCount = new System.Windows.Forms.Label();
            this.labelHistoryPlaylistsCount = new System.Windows.Forms.Label();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelDownloading
            // 
            resources.ApplyResources(this.labelDownloading, "labelDownloading");
            this.labelDownloading.Name = "labelDownloading";
            // 
            // labelDownloadingVideos
            // 
            resources.ApplyResources(this.labelDownloadingVideos, "labelDownloadingVideos");
            this.labelDownloadingVideos.Name = "labelDownloadingVideos";
            // 
            // labelHistoryVideos
            // 
            resources.ApplyResources(this.labelHistoryVideos, "labelHistoryVideos");
            this.labelHistoryVideos.Name = "labelHistoryVideos";
            // 
            // labelDownloadingPlaylists
            // 
            resources.ApplyResources(this.labelDownloadingPlaylists, "labelDownloadingPlaylists");
            this.labelDownloadingPlaylists.Name = "labelDownloadingPlaylists";
            // 
            // labelHistoryPlaylists
            // 
            resources.ApplyResources(this.labelHistoryPlaylists, "labelHistoryPlaylists");
            this.labelHistoryPlaylists.Name = "labelHistoryPlaylists";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelHistory
            // 
            resources.ApplyResources(this.labelHistory, "labelHistory");
            this.labelHistory.Name = "labelHistory";
            // 
            // labelDownloadingVideosCount
            // 
            resources.ApplyResources(this.labelDownloadingVideosCount, "labelDownloadingVideosCount");
            this.labelDownloadingVideosCount.Name = "labelDownloadingVideosCount";
            // 
            // labelDownloadingPlaylistsCount
            // 
            resources.ApplyResources(this.labelDownloadingPlaylistsCount, "labelDownloadingPlaylistsCount");
            this.labelDownloadingPlaylistsCount.Name = "labelDownloadingPlaylistsCount";
            // 
            // labelHistoryVideosCount
            // 
            resources.ApplyResources(this.labelHistoryVideosCount, "labelHistoryVideosCount");
            this.labelHistoryVideosCount.Name = "labelHistoryVideosCount";
            // 
            // labelHistoryPlaylistsCount
            // 
            resources.ApplyResources(this.labelHistoryPlaylistsCount, "labelHistoryPlaylistsCount");
            this.labelHistoryPlaylistsCount.Name = "labelHistoryPlaylistsCount";
            // 
            // labelSeparator
            // 
            resources.ApplyResources(this.labelSeparator, "labelSeparator");
            this.labelSeparator.BackColor = System.Drawing.SystemColors.ControlDark;
            this.labelSeparator.Name = "labelSeparator";
            // 
            // StatisticsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSeparator);
            this.Controls.Add(this.labelHistoryPlaylistsCount);
            this.Controls.Add(this.labelHistoryVideosCount);
            this.Controls.Add(this.labelDownloadingPlaylistsCount);
            this.Controls.Add(this.labelDownloadingVideosCount);
            this.Controls.Add(this.labelHistory);
            this.Controls.Add(this.labelHistoryPlaylists);
            this.Controls.Add(this.labelDownloadingPlaylists);
            this.Controls.Add(this.labelHistoryVideos);
            this.Controls.Add(this.labelDownloadingVideos);
            this.Controls.Add(this.labelDownloading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatisticsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.StatisticsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
        private IContainer components;
        private System.Windows.Forms.Label labelDownloading;
        private System.Windows.Forms.Label labelDownloadingVideos;
        private System.Windows.Forms.Label labelHistoryVideos;
        private System.Windows.Forms.Label labelDownloadingPlaylists;
        private System.Windows.Forms.Label labelHistoryPlaylists;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelHistory;
        /// <summary>
        /// FillStatistics writes into these four count labels and InitializeLayout moves them; the
        /// other labels are captions.
        /// </summary>
        private System.Windows.Forms.Label labelDownloadingVideosCount;
        private System.Windows.Forms.Label labelDownloadingPlaylistsCount;
        private System.Windows.Forms.Label labelHistoryVideosCount;
        private System.Windows.Forms.Label labelHistoryPlaylistsCount;
        private System.Windows.Forms.Label labelSeparator;
    }
}
