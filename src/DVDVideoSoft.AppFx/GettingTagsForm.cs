using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// A modal progress box shown while tags are looked up for files. The worker reports each
    /// file with SetScannedFileName and ends the box with CloseForm, from any thread.
    /// </summary>
    public class GettingTagsForm : LocalizableForm
    {
        private readonly Form owner;
        private readonly Label fileLabel;
        private readonly Button cancelButton;

        public GettingTagsForm(Form owner)
        {
            this.owner = owner;
            SetUpDialog(FormStartPosition.CenterParent, 360, 110);
            Text = "Getting tags";

            fileLabel = AddControl(new Label(), 12, 12, 336, 20);
            fileLabel.AutoEllipsis = true;
            AddControl(new ProgressBar(), 12, 40, 336, 18).Style = ProgressBarStyle.Marquee;
            cancelButton = AddButton("Cancel", DialogResult.Cancel, 273, 76);
            CancelButton = cancelButton;
        }

        /// <summary>
        /// When set, the box has no Cancel button: it closes only when the scan ends.
        /// </summary>
        public bool IsAutoClosing
        {
            get { return !cancelButton.Visible; }
            set { cancelButton.Visible = !value; }
        }

        public DialogResult ShowModal(string fileName)
        {
            fileLabel.Text = fileName;
            return ShowDialog(owner);
        }

        public void SetScannedFileName(string fileName)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(delegate { fileLabel.Text = fileName; }));
            else
                fileLabel.Text = fileName;
        }

        /// <summary>
        /// Closes the box; a call that comes before the box is shown closes it as soon as it
        /// appears.
        /// </summary>
        public void CloseForm()
        {
            CloseFromAnyThread();
        }
    }
}
