using System.Drawing;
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
        private bool closeRequested;

        public GettingTagsForm(Form owner)
        {
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            Text = "Getting tags";

            fileLabel = new Label();
            fileLabel.AutoEllipsis = true;
            fileLabel.SetBounds(12, 12, 336, 20);
            Controls.Add(fileLabel);

            ProgressBar progress = new ProgressBar();
            progress.Style = ProgressBarStyle.Marquee;
            progress.SetBounds(12, 40, 336, 18);
            Controls.Add(progress);

            cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(273, 76, 75, 23);
            Controls.Add(cancelButton);
            CancelButton = cancelButton;

            Shown += delegate
            {
                if (closeRequested)
                    Close();
            };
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
            closeRequested = true;
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Close));
            else if (Visible)
                Close();
        }
    }
}
