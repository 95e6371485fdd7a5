using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// A small modal "please wait" box shown while the program finishes some work. It closes
    /// when CloseForm is called (from any thread) or when its time-out runs out.
    /// </summary>
    public class PleaseWaitForm : LocalizableForm
    {
        private readonly Form owner;
        private readonly Timer timeoutTimer = new Timer();

        public PleaseWaitForm(Form owner)
        {
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(220, 60);

            Label label = new Label();
            label.Text = "Please wait...";
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;
            Controls.Add(label);

            timeoutTimer.Tick += delegate { timeoutTimer.Stop(); Close(); };
        }

        /// <summary>
        /// Shows the box modally at a screen location for at most timeoutMs milliseconds.
        /// </summary>
        public DialogResult ShowModal(int timeoutMs, Point location)
        {
            closeRequested = false;
            Location = location;
            timeoutTimer.Interval = Math.Max(1, timeoutMs);
            timeoutTimer.Start();
            try
            {
                return ShowDialog(owner);
            }
            finally
            {
                timeoutTimer.Stop();
            }
        }

        /// <summary>
        /// Closes the box; a call that comes before the box is shown closes it as soon as it
        /// appears.
        /// </summary>
        public void CloseForm()
        {
            CloseFromAnyThread();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timeoutTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
