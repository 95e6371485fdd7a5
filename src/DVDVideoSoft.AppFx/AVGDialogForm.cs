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
            SetUpDialog(FormStartPosition.CenterParent, 380, 120);
            AddControl(new Label(), 12, 12, 356, 40, "AVG antivirus is running. It checks every downloaded file, which can slow downloads down.");
            dontShowCheck = AddControl(new CheckBox(), 12, 58, 356, 20, "Don't show this message again");
            AcceptButton = CancelButton = AddButton("OK", DialogResult.OK, 293, 88);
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
