using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// A message box that can carry a link under its text.
    /// </summary>
    public class LinkedMessageBox : LocalizableForm
    {
        private readonly Form owner;

        public LinkedMessageBox(Form owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Shows the text with OK only when okOnly, else with OK and Cancel.
        /// </summary>
        public DialogResult Show(string caption, string text, bool okOnly)
        {
            return ShowBox(caption, text, null, null, okOnly);
        }

        /// <summary>
        /// Shows the text with linkText under it; the link opens url in the browser.
        /// </summary>
        public DialogResult Show(string caption, string text, string linkText, string url)
        {
            return ShowBox(caption, text, linkText, url, true);
        }

        private DialogResult ShowBox(string caption, string text, string linkText, string url, bool okOnly)
        {
            Controls.Clear();
            Text = caption;
            SetUpDialog();
            StartPosition = StartPositionFor(owner);

            AddControl(new PictureBox(), 12, 12, 32, 32).Image = SystemIcons.Information.ToBitmap();

            Label label = AddWrappedControl(new Label(), 56, 12, 400, text);

            int top = System.Math.Max(44, label.Top + label.PreferredHeight) + 12;
            int width = System.Math.Max(300, label.Left + label.PreferredWidth + 12);
            if (!string.IsNullOrEmpty(linkText))
            {
                LinkLabel link = AddWrappedControl(new LinkLabel(), 56, top, 400, linkText);
                link.LinkClicked += delegate { NetUtils.OpenUrlInBrowser(url); };
                top += link.PreferredHeight + 12;
                width = System.Math.Max(width, link.Left + link.PreferredWidth + 12);
            }

            AddButtons(width, top, "OK", DialogResult.OK, okOnly ? null : "Cancel", DialogResult.Cancel);
            ClientSize = new Size(width, top + 35);
            return ShowDialog(owner);
        }
    }
}
