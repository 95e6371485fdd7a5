using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DVDVideoSoft.Controls
{
    /// <summary>
    /// A progress bar drawn as a rounded rectangle: ProgressBarBackColor behind, the done part
    /// filled with a gradient from Color1 to Color2, an optional border and percent text.
    /// Position runs from 0 to 100.
    /// </summary>
    public class AdvancedProgressBar : Control
    {
        public enum FillDirection
        {
            Horizontal
        }

        public enum FillingType
        {
            Normal
        }

        public enum ProgressBarShape
        {
            RoundedRectangle
        }

        private int position;
        private Color color1 = Color.SteelBlue;
        private Color color2 = Color.SteelBlue;
        private Color borderColor = Color.Gray;
        private Color progressBarBackColor = Color.White;
        private int borderSize = 1;
        private bool borderDisplay = true;
        private bool percentDisplay;

        public AdvancedProgressBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int Position
        {
            get { return position; }
            set { position = Math.Max(0, Math.Min(100, value)); Invalidate(); }
        }

        public Color Color1
        {
            get { return color1; }
            set { color1 = value; Invalidate(); }
        }

        public Color Color2
        {
            get { return color2; }
            set { color2 = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public int BorderSize
        {
            get { return borderSize; }
            set { borderSize = value; Invalidate(); }
        }

        public bool BorderDisplay
        {
            get { return borderDisplay; }
            set { borderDisplay = value; Invalidate(); }
        }

        public bool PercentDisplay
        {
            get { return percentDisplay; }
            set { percentDisplay = value; Invalidate(); }
        }

        public Color ProgressBarBackColor
        {
            get { return progressBarBackColor; }
            set { progressBarBackColor = value; Invalidate(); }
        }

        public FillingType FillingMethod { get; set; }

        public FillDirection GradientMethod { get; set; }

        public ProgressBarShape Shape { get; set; }

        private static GraphicsPath RoundedRect(Rectangle r)
        {
            int d = Math.Max(2, Math.Min(r.Height, r.Width));
            GraphicsPath path = new GraphicsPath();
            path.AddArc(r.Left, r.Top, d, d, 90, 180);
            path.AddArc(r.Right - d, r.Top, d, d, 270, 180);
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            if (bounds.Width <= 2 || bounds.Height <= 2)
                return;

            using (GraphicsPath path = RoundedRect(bounds))
            {
                using (Brush back = new SolidBrush(progressBarBackColor))
                    g.FillPath(back, path);

                int done = bounds.Width * position / 100;
                if (done > 0)
                {
                    Region clip = g.Clip;
                    g.SetClip(path, CombineMode.Intersect);
                    Rectangle fill = new Rectangle(bounds.Left, bounds.Top, done, bounds.Height);
                    using (Brush brush = new LinearGradientBrush(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height), color1, color2, LinearGradientMode.Horizontal))
                        g.FillRectangle(brush, fill);
                    g.Clip = clip;
                }

                if (borderDisplay && borderSize > 0)
                    using (Pen pen = new Pen(borderColor, borderSize))
                        g.DrawPath(pen, path);
            }

            if (percentDisplay)
                TextRenderer.DrawText(g, position + "%", Font, ClientRectangle, ForeColor.A > 0 ? ForeColor : Color.Black,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
