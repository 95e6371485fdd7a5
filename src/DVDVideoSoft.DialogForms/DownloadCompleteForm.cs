/*
 * A modal notice whose Open folder button opens the folder given to ShowModal. That button carries
 * DialogResult.OK, so the same click also closes the dialog with OK.
 */
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Tells the user that the downloads are complete and offers to open the output folder.
    /// </summary>
    public class DownloadCompleteForm : LocalizableForm
    {
        private readonly Form owner;
        private string outputFolder;

        public DownloadCompleteForm(Form owner)
        {
            this.owner = owner;
            SetUpDialog(FormStartPosition.CenterParent, 320, 80);
            AddControl(new Label(), 12, 12, 296, 24, "Download complete.");

            Button open = AddButton("Open folder", DialogResult.OK, 126, 46, 95);
            // The field is read at click time, so the folder from the latest ShowModal call is
            // used.
            open.Click += delegate { FileUtils.OpenDirectory(outputFolder); };
            AcceptButton = open;
            CancelButton = AddButton("Close", DialogResult.Cancel, 233, 46);
        }

        public DialogResult ShowModal(string outputFolder)
        {
            this.outputFolder = outputFolder;
            return ShowDialog(owner);
        }
    }
}
