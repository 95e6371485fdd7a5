using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// A message box shown in front of the other windows, for questions asked while the
    /// program's own window may be hidden.
    /// </summary>
    public static class DvsMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }
    }
}
