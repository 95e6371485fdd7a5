using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class WindowUtils
    {
        /// <summary>
        /// Places the form centred over its parent form.
        /// </summary>
        public static void CenterToParent(Form form, Form parent)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(parent.Left + (parent.Width - form.Width) / 2, parent.Top + (parent.Height - form.Height) / 2);
        }
    }
}
