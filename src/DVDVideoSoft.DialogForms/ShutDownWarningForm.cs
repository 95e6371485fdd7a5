using System;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Warns that the computer is about to be shut down and counts down; the shutdown goes
    /// ahead (OK) when the count reaches zero or the user presses Shut down, and is called off
    /// with Cancel.
    /// </summary>
    public class ShutDownWarningForm : LocalizableForm
    {
        private const int CountdownSeconds = 30;

        private readonly Form owner;
        private readonly Label label;
        private readonly Timer timer = new Timer();
        private int secondsLeft;

        public ShutDownWarningForm(Form owner)
        {
            this.owner = owner;
            SetUpDialog(FormStartPosition.CenterScreen, 360, 90);
            TopMost = true;

            label = AddControl(new Label(), 12, 12, 336, 36);
            AcceptButton = AddButton("Shut down", DialogResult.OK, 186, 56, 80);
            CancelButton = AddButton("Cancel", DialogResult.Cancel, 273, 56);

            timer.Interval = 1000;
            timer.Tick += delegate
            {
                secondsLeft--;
                UpdateText();
                if (secondsLeft <= 0)
                {
                    timer.Stop();
                    DialogResult = DialogResult.OK;
                }
            };
        }

        private void UpdateText()
        {
            label.Text = string.Format("All downloads are complete. The computer will shut down in {0} seconds.", secondsLeft);
        }

        public DialogResult ShowModal()
        {
            secondsLeft = CountdownSeconds;
            UpdateText();
            timer.Start();
            try
            {
                return ShowDialog(owner);
            }
            finally
            {
                timer.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
