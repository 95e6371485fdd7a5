using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// A message box made of controls the caller has laid out (labels and links at their own
    /// locations), with the buttons along the bottom. The caller sets Size and Text.
    /// </summary>
    public class CommonLinkedMsgBox : LocalizableForm
    {
        /// <summary>
        /// Ok shows OK only; OkLater shows OK and Later.
        /// </summary>
        public enum Buttons
        {
            Ok,
            OkLater
        }

        private readonly Form owner;

        /// <summary>
        /// Raised when the user presses OK.
        /// </summary>
        public event EventHandler onBtnOkClicked;

        public CommonLinkedMsgBox(Form owner)
        {
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }

        public DialogResult Show(IList<Control> controls)
        {
            return Show(controls, Buttons.Ok);
        }

        public DialogResult Show(IList<Control> controls, Buttons buttons)
        {
            StartPosition = owner != null && owner.Visible ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            foreach (Control control in controls)
                Controls.Add(control);

            int top = ClientSize.Height - 35;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Click += delegate
            {
                EventHandler handler = onBtnOkClicked;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            };
            Controls.Add(ok);
            AcceptButton = ok;
            if (buttons == Buttons.OkLater)
            {
                ok.SetBounds(ClientSize.Width - 174, top, 75, 23);
                Button later = new Button();
                later.Text = "Later";
                later.DialogResult = DialogResult.Cancel;
                later.SetBounds(ClientSize.Width - 87, top, 75, 23);
                Controls.Add(later);
                CancelButton = later;
            }
            else
            {
                ok.SetBounds(ClientSize.Width - 87, top, 75, 23);
                CancelButton = ok;
            }
            return ShowDialog(owner);
        }
    }
}
