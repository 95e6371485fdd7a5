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
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = owner != null && owner.Visible ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

            PictureBox icon = new PictureBox();
            icon.Image = SystemIcons.Information.ToBitmap();
            icon.SetBounds(12, 12, 32, 32);
            Controls.Add(icon);

            Label label = new Label();
            label.AutoSize = true;
            label.MaximumSize = new Size(400, 0);
            label.Location = new Point(56, 12);
            label.Text = text;
            Controls.Add(label);

            int top = System.Math.Max(44, label.Top + label.PreferredHeight) + 12;
            int width = System.Math.Max(300, label.Left + label.PreferredWidth + 12);
            if (!string.IsNullOrEmpty(linkText))
            {
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.MaximumSize = new Size(400, 0);
                link.Location = new Point(56, top);
                link.Text = linkText;
                link.LinkClicked += delegate { NetUtils.OpenUrlInBrowser(url); };
                Controls.Add(link);
                top += link.PreferredHeight + 12;
                width = System.Math.Max(width, link.Left + link.PreferredWidth + 12);
            }

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Controls.Add(ok);
            AcceptButton = ok;
            if (okOnly)
            {
                ok.SetBounds(width - 87, top, 75, 23);
                CancelButton = ok;
            }
            else
            {
                ok.SetBounds(width - 174, top, 75, 23);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(width - 87, top, 75, 23);
                Controls.Add(cancel);
                CancelButton = cancel;
            }
            ClientSize = new Size(width, top + 35);
            return ShowDialog(owner);
        }
    }
}
