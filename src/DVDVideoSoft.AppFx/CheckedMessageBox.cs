using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// A message box with a check box under the text, such as "Don't ask again".
    /// </summary>
    public class CheckedMessageBox : LocalizableForm
    {
        /// <summary>
        /// YesNo shows Yes and No; SingleBtn shows OK only.
        /// </summary>
        public enum BtnsMode
        {
            YesNo,
            SingleBtn
        }

        private readonly Form owner;

        public CheckedMessageBox(Form owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Shows the box modally. check gives the initial state of the check box and receives the
        /// state it had when the box closed.
        /// </summary>
        public DialogResult Show(string caption, string text, string checkText, ref bool check, BtnsMode mode = BtnsMode.YesNo)
        {
            Text = caption;
            SetUpDialog();
            StartPosition = StartPositionFor(owner);

            Label label = AddWrappedControl(new Label(), 12, 12, 420, text);

            CheckBox checkBox = new CheckBox();
            checkBox.AutoSize = true;
            checkBox.Text = checkText;
            checkBox.Checked = check;
            checkBox.Location = new Point(12, label.PreferredHeight + 24);
            Controls.Add(checkBox);

            int top = checkBox.Bottom + 16;
            int width = System.Math.Max(300, System.Math.Max(label.PreferredWidth, checkBox.PreferredSize.Width) + 24);
            if (mode == BtnsMode.SingleBtn)
                AddButtons(width, top, "OK", DialogResult.OK, null, DialogResult.None);
            else
                AddButtons(width, top, "Yes", DialogResult.Yes, "No", DialogResult.No);
            ClientSize = new Size(width, top + 35);

            DialogResult result = ShowDialog(owner);
            check = checkBox.Checked;
            return result;
        }
    }
}
