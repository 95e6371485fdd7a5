using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// The start-up picture, shown borderless in the middle of the screen until the main window
    /// closes it.
    /// </summary>
    public class Splash : Form
    {
        private Splash(string name, Bitmap picture)
        {
            Text = name;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackgroundImage = picture;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = picture.Size;
        }

        /// <summary>
        /// Shows the picture at once and returns the splash window.
        /// </summary>
        public static Splash ShowSplash(string name, Bitmap picture)
        {
            Splash splash = new Splash(name, picture);
            splash.Show();
            splash.Refresh();
            return splash;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && BackgroundImage != null)
                BackgroundImage.Dispose();
            base.Dispose(disposing);
        }
    }
}
