using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Reports an error that stopped the program from starting. An internal error also shows a
    /// link to the program's page, where a fresh copy can be had.
    /// </summary>
    public class ShowRetCodeForm : LocalizableForm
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
            SetUpDialog(FormStartPosition.CenterScreen, 420, 190);
            // Shown before any other window of the program: it keeps its taskbar button.
            ShowInTaskbar = true;

            AddControl(new PictureBox(), 12, 12, 32, 32).Image = SystemIcons.Error.ToBitmap();

            TextBox message = new TextBox();
            message.Multiline = true;
            message.ReadOnly = true;
            message.ScrollBars = ScrollBars.Vertical;
            message.Text = text;
            message.SetBounds(56, 12, 352, 110);
            Controls.Add(message);

            pageLink = AddControl(new LinkLabel(), 56, 130, 352, 20);
            pageLink.AutoEllipsis = true;
            pageLink.Visible = false;
            pageLink.LinkClicked += delegate { NetUtils.OpenUrlInBrowser(pageLink.Text); };

            AcceptButton = CancelButton = AddButton("OK", DialogResult.OK, 333, 157);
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
