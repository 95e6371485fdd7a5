/*
 * Splits a button into a main area and a 16 px arrow strip on the right. When a menu is set, a
 * left press on the strip opens it under the button and sets menuClick, which makes the next
 * OnClick skip the ordinary Click once. OnPaint draws the separator and the arrow only while a
 * menu is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.Controls
{
    /// <summary>
    /// A button with an arrow part on its right: a click on the arrow opens SplitMenuStrip under
    /// the button, a click elsewhere is an ordinary Click.
    /// </summary>
    public class SplitButton : Button
    {
        private const int SplitWidth = 16;
        private bool menuClick;

        /// <summary>The menu the arrow part opens.</summary>
        public ContextMenuStrip SplitMenuStrip { get; set; }

        private Rectangle SplitRect
        {
            get { return new Rectangle(Width - SplitWidth, 0, SplitWidth, Height); }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The flag is worked out again on every press, so a value left from an earlier press
            // lasts only until the next one.
            menuClick = e.Button == MouseButtons.Left && SplitMenuStrip != null && SplitRect.Contains(e.Location);
            base.OnMouseDown(e);
            if (menuClick)
                SplitMenuStrip.Show(this, new Point(0, Height));
        }

        protected override void OnClick(EventArgs e)
        {
            if (menuClick)
            {
                menuClick = false;
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (SplitMenuStrip == null)
                return;
            Rectangle split = SplitRect;
            Graphics g = pevent.Graphics;
            using (Pen pen = new Pen(SystemColors.ControlDark))
                g.DrawLine(pen, split.Left, split.Top + 4, split.Left, split.Bottom - 5);
            int cx = split.Left + split.Width / 2;
            int cy = split.Top + split.Height / 2;
            using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                g.FillPolygon(brush, new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
        }
    }
}
