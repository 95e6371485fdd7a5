using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Tells the user that the AVG antivirus is running and may slow downloads down, with a check
    /// box to stop the notice.
    /// </summary>
    public class AVGDialogForm : LocalizableForm
    {
        private readonly Form owner;
        private readonly CheckBox dontShowCheck;

        public AVGDialogForm(Form owner)
        {
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 120);

            Label label = new Label();
            label.Text = "AVG antivirus is running. It checks every downloaded file, which can slow downloads down.";
            label.SetBounds(12, 12, 356, 40);
            Controls.Add(label);

            dontShowCheck = new CheckBox();
            dontShowCheck.Text = "Don't show this message again";
            dontShowCheck.SetBounds(12, 58, 356, 20);
            Controls.Add(dontShowCheck);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(293, 88, 75, 23);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }

        /// <summary>
        /// dontShowAgain sets the check box and receives its state when the dialog closes.
        /// </summary>
        public DialogResult ShowModal(ref bool dontShowAgain)
        {
            dontShowCheck.Checked = dontShowAgain;
            DialogResult result = ShowDialog(owner);
            dontShowAgain = dontShowCheck.Checked;
            return result;
        }
    }
}
