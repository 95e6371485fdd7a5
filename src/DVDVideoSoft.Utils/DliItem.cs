using System;
using System.Drawing;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// One row of the download list: a video or a playlist, with what the list shows of it.
    /// UserData holds its DliItemInfo. Changes to the shown fields raise FieldUpdatedEventHandler.
    /// </summary>
    public class DliItem
    {
        public enum ItemState
        {
            Opening,
            PreReady,
            Ready,
            Enqueued,
            Downloading,
            Paused,
            Processing,
            Converting,
            Completed,
            Failed,
            Cancelled
        }

        public enum DownloadItemKind
        {
            Video,
            Playlist
        }

        /// <summary>
        /// The changed field; EditTitle asks the views to start editing the title.
        /// </summary>
        public enum FieldType
        {
            State,
            Duration,
            EstimatedSize,
            Title,
            Checked,
            EditTitle
        }

        private ItemState state;
        private float progress;
        private int duration;
        private string estimatedSize = "";
        private string title = "";
        private bool isChecked;

        public event EventHandler<FieldUpdatedEventArgs> FieldUpdatedEventHandler;

        public DliItem(string url)
        {
            Url = url;
        }

        public DliItem(DownloadItemKind kind)
        {
            Kind = kind;
        }

        public DownloadItemKind Kind { get; set; }

        /// <summary>A playlist, whose videos are the sub-items of its DliItemInfo.</summary>
        public bool IsMultiItem
        {
            get { return Kind == DownloadItemKind.Playlist; }
        }

        public string Url { get; set; } = "";
        public string User { get; set; } = "";
        public string Status { get; set; } = "";
        public string SelectedFormat { get; set; } = "";
        public string ThumbnailUrl { get; set; }
        public Image Thumbnail { get; set; }
        public string ImagePath { get; set; }
        public string YTArtworkPath { get; set; }
        public int VideoCount { get; set; }
        public int CheckedVideoCount { get; set; }
        public bool Enabled { get; set; } = true;
        public bool IsFailedFatally { get; set; }
        public bool CaptchaDlgIsShown { get; set; }
        public object UserData { get; set; }

        public ItemState State
        {
            get { return state; }
            set { if (state != value) { state = value; OnFieldUpdated(FieldType.State); } }
        }

        /// <summary>Percent done of the current step; shown with the state.</summary>
        public float Progress
        {
            get { return progress; }
            set { if (progress != value) { progress = value; OnFieldUpdated(FieldType.State); } }
        }

        /// <summary>Length in seconds.</summary>
        public int Duration
        {
            get { return duration; }
            set { if (duration != value) { duration = value; OnFieldUpdated(FieldType.Duration); } }
        }

        public string EstimatedSize
        {
            get { return estimatedSize; }
            set { if (estimatedSize != value) { estimatedSize = value; OnFieldUpdated(FieldType.EstimatedSize); } }
        }

        public string Title
        {
            get { return title; }
            set { if (title != value) { title = value; OnFieldUpdated(FieldType.Title); } }
        }

        public bool Checked
        {
            get { return isChecked; }
            set { if (isChecked != value) { isChecked = value; OnFieldUpdated(FieldType.Checked); } }
        }

        /// <summary>Asks the views showing this item to let the user edit its title.</summary>
        public void EditTitle()
        {
            OnFieldUpdated(FieldType.EditTitle);
        }

        private void OnFieldUpdated(FieldType fieldType)
        {
            EventHandler<FieldUpdatedEventArgs> handler = FieldUpdatedEventHandler;
            if (handler != null)
            {
                handler(this, new FieldUpdatedEventArgs(fieldType));
            }
        }
    }
}
