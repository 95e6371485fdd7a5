using System.Drawing;
using System.Drawing.Drawing2D;

namespace DVDVideoSoft.Utils
{
    public static class GraphicsUtils
    {
        /// <summary>
        /// A new width x height picture of a video thumbnail: the middle of the image at the
        /// target's aspect ratio (so the black bars of a 4:3 frame around a 16:9 video are cut
        /// off), scaled. The source image may be disposed afterwards.
        /// </summary>
        public static Image AdjustYouTubeThumbnail(Image image, int width, int height)
        {
            int srcWidth = image.Width;
            int srcHeight = image.Height;
            if (srcWidth * height > srcHeight * width)
            {
                srcWidth = srcHeight * width / height;
            }
            else
            {
                srcHeight = srcWidth * height / width;
            }
            Rectangle source = new Rectangle((image.Width - srcWidth) / 2, (image.Height - srcHeight) / 2, srcWidth, srcHeight);
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, new Rectangle(0, 0, width, height), source, GraphicsUnit.Pixel);
            }
            return result;
        }
    }
}
