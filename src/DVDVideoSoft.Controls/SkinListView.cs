/*
 * Keeps its own reference to the background image and gives it to the base list view only while
 * DrawBackgroundImage is true, so turning drawing off and on again brings back the same image.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.Controls
{
    /// <summary>
    /// A list view whose background image is shown only while DrawBackgroundImage is set.
    /// </summary>
    public class SkinListView : ListView
    {
        private Image backgroundImage;
        private bool drawBackgroundImage = true;

        public bool DrawBackgroundImage
        {
            get { return drawBackgroundImage; }
            set
            {
                drawBackgroundImage = value;
                base.BackgroundImage = value ? backgroundImage : null;
            }
        }

        public override Image BackgroundImage
        {
            get { return backgroundImage; }
            set
            {
                backgroundImage = value;
                // An image set while drawing is off is only stored here.
                base.BackgroundImage = drawBackgroundImage ? value : null;
            }
        }
    }
}
