using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Tells the user that the downloads are complete and offers to open the output folder.
    /// </summary>
    public class DownloadCompleteForm : LocalizableForm
    {
        private readonly Form owner;
        private string outputFolder;

        public DownloadCompleteForm(Form owner)
        {
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);

            Label label = new Label();
            label.Text = "Download complete.";
            label.SetBounds(12, 12, 296, 24);
            Controls.Add(label);

            Button open = new Button();
            open.Text = "Open folder";
            open.DialogResult = DialogResult.OK;
            open.SetBounds(126, 46, 95, 23);
            open.Click += delegate { FileUtils.OpenDirectory(outputFolder); };
            Controls.Add(open);
            AcceptButton = open;

            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.SetBounds(233, 46, 75, 23);
            Controls.Add(close);
            CancelButton = close;
        }

        public DialogResult ShowModal(string outputFolder)
        {
            this.outputFolder = outputFolder;
            return ShowDialog(owner);
        }
    }
}
