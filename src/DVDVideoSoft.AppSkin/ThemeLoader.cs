using System.Windows.Forms;

namespace DVDVideoSoft.AppSkin
{
    /// <summary>
    /// Theme of a program window. The window draws its own frame when it has no system border.
    /// </summary>
    public class ThemeLoader
    {
        private readonly Form form;

        public ThemeLoader(Form form)
        {
            this.form = form;
        }

        public bool IsBorderless
        {
            get { return this.form.FormBorderStyle == FormBorderStyle.None; }
        }
    }
}
