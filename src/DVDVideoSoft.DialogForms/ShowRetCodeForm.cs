using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Reports an error that stopped the program from starting. An internal error also shows a
    /// link to the program's page, where a fresh copy can be had.
    /// </summary>
    public class ShowRetCodeForm : Form
    {
        public enum Mode
        {
            SystemError,
            InternalError
        }

        private readonly Mode mode;
        private readonly LinkLabel pageLink;

        public ShowRetCodeForm(string programName, string text, Mode mode)
        {
            this.mode = mode;
            Text = programName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 190);

            PictureBox icon = new PictureBox();
            icon.Image = SystemIcons.Error.ToBitmap();
            icon.SetBounds(12, 12, 32, 32);
            Controls.Add(icon);

            TextBox message = new TextBox();
            message.Multiline = true;
            message.ReadOnly = true;
            message.ScrollBars = ScrollBars.Vertical;
            message.Text = text;
            message.SetBounds(56, 12, 352, 110);
            Controls.Add(message);

            pageLink = new LinkLabel();
            pageLink.AutoEllipsis = true;
            pageLink.SetBounds(56, 130, 352, 20);
            pageLink.Visible = false;
            pageLink.LinkClicked += delegate { NetUtils.OpenUrlInBrowser(pageLink.Text); };
            Controls.Add(pageLink);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(333, 157, 75, 23);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }

        /// <summary>
        /// The part of the program page address after the company site.
        /// </summary>
        public string ProgramPageUrlSubstring { get; set; }

        public DialogResult ShowModal(IWin32Window owner)
        {
            bool showLink = mode == Mode.InternalError && !string.IsNullOrEmpty(ProgramPageUrlSubstring);
            pageLink.Visible = showLink;
            if (showLink)
                pageLink.Text = DvsUrls.CompanyRootUrl + ProgramPageUrlSubstring;
            return ShowDialog(owner);
        }
    }
}
