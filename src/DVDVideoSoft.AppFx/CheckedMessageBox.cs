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
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = owner != null && owner.Visible ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

            Label label = new Label();
            label.AutoSize = true;
            label.MaximumSize = new Size(420, 0);
            label.Location = new Point(12, 12);
            label.Text = text;
            Controls.Add(label);

            CheckBox checkBox = new CheckBox();
            checkBox.AutoSize = true;
            checkBox.Text = checkText;
            checkBox.Checked = check;
            checkBox.Location = new Point(12, label.PreferredHeight + 24);
            Controls.Add(checkBox);

            int top = checkBox.Bottom + 16;
            int width = System.Math.Max(300, System.Math.Max(label.PreferredWidth, checkBox.PreferredSize.Width) + 24);
            if (mode == BtnsMode.SingleBtn)
            {
                Button ok = AddButton("OK", DialogResult.OK, width - 87, top);
                AcceptButton = ok;
                CancelButton = ok;
            }
            else
            {
                AcceptButton = AddButton("Yes", DialogResult.Yes, width - 174, top);
                CancelButton = AddButton("No", DialogResult.No, width - 87, top);
            }
            ClientSize = new Size(width, top + 35);

            DialogResult result = ShowDialog(owner);
            check = checkBox.Checked;
            return result;
        }

        private Button AddButton(string text, DialogResult result, int left, int top)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.SetBounds(left, top, 75, 23);
            Controls.Add(button);
            return button;
        }
    }
}
