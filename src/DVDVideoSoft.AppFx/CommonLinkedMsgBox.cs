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
            SetUpDialog();
        }

        public DialogResult Show(IList<Control> controls)
        {
            return Show(controls, Buttons.Ok);
        }

        public DialogResult Show(IList<Control> controls, Buttons buttons)
        {
            StartPosition = StartPositionFor(owner);
            foreach (Control control in controls)
                Controls.Add(control);

            Button ok = AddButtons(ClientSize.Width, ClientSize.Height - 35, "OK", DialogResult.OK, buttons == Buttons.OkLater ? "Later" : null, DialogResult.Cancel);
            ok.Click += delegate
            {
                EventHandler handler = onBtnOkClicked;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            };
            return ShowDialog(owner);
        }
    }
}
