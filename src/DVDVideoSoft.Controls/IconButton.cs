/*
 * A Windows Forms button that does all of its own painting: the background, an optional hover or
 * highlight fill, a sunken border when toggled, an image and its text. The mouse overrides set the
 * mouseOver and pressed flags and invalidate the control, and OnPaint reads those flags together
 * with the property values. Property setters invalidate so that the next paint shows the change.
 * AdjustSize and OnPaint share GetImageSize, so the width is computed with the same image-size
 * rule the drawing uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.Controls
{
    /// <summary>
    /// A flat button that draws an image (ImageNorm, or ImageOver while the mouse is over it) at
    /// ImageSize, followed by its text.
    /// </summary>
    public class IconButton : Button
    {
        private Image imageNorm;
        private Image imageOver;
        private Size imageSize = Size.Empty;
        private bool alternateState;
        private bool highlighted;
        private Color hoverColor = Color.Empty;
        private Color highlightColor = Color.Empty;
        private Color textHighlightColor = Color.Empty;
        private int textHOffset;
        private int textVOffset;
        /// <summary>
        /// Set on mouse enter and cleared on leave; it selects ImageOver, HoverColor and
        /// TextHighlightColor in OnPaint.
        /// </summary>
        private bool mouseOver;
        /// <summary>
        /// Set only by a left-button press, and cleared by any mouse-up or by leaving the control.
        /// </summary>
        private bool pressed;

        public IconButton()
        {
            // With UserPaint set, OnPaint does all the drawing. AllPaintingInWmPaint and
            // OptimizedDoubleBuffer make it draw once into an off-screen buffer.
            // SupportsTransparentBackColor allows a BackColor with alpha.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>The image drawn normally.</summary>
        public Image ImageNorm
        {
            get { return imageNorm; }
            set { imageNorm = value; Invalidate(); }
        }

        /// <summary>The image drawn while the mouse is over the button; ImageNorm when null.</summary>
        public Image ImageOver
        {
            get { return imageOver; }
            set { imageOver = value; Invalidate(); }
        }

        /// <summary>The size the image is drawn at; the image's own size when empty.</summary>
        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; Invalidate(); }
        }

        /// <summary>Draws the button pushed in, as a toggle that is on.</summary>
        public bool AlternateState
        {
            get { return alternateState; }
            set { alternateState = value; Invalidate(); }
        }

        /// <summary>Draws the button with HighlightColor and TextHighlightColor.</summary>
        public bool Highlighted
        {
            get { return highlighted; }
            set { highlighted = value; Invalidate(); }
        }

        /// <summary>Background while the mouse is over the button; none when empty.</summary>
        public Color HoverColor
        {
            get { return hoverColor; }
            set { hoverColor = value; Invalidate(); }
        }

        /// <summary>Background while Highlighted; none when empty.</summary>
        public Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; Invalidate(); }
        }

        /// <summary>Text color while hovered or highlighted; ForeColor when empty.</summary>
        public Color TextHighlightColor
        {
            get { return textHighlightColor; }
            set { textHighlightColor = value; Invalidate(); }
        }

        /// <summary>Draws a focus rectangle while the button is pressed.</summary>
        public bool DrawFocusOnPressed { get; set; }

        /// <summary>Shifts image and text one pixel down and right while the button is pressed.</summary>
        public bool DrawDownInPressedState { get; set; }

        /// <summary>Gap in pixels between the image and the text.</summary>
        public int TextHOffset
        {
            get { return textHOffset; }
            set { textHOffset = value; Invalidate(); }
        }

        /// <summary>Vertical shift of the text in pixels.</summary>
        public int TextVOffset
        {
            get { return textVOffset; }
            set { textVOffset = value; Invalidate(); }
        }

        /// <summary>
        /// Makes the button as wide as its image, gap and text need.
        /// </summary>
        public void AdjustSize()
        {
            // Only Width is set, measured from ImageNorm even if ImageOver is larger. Example:
            // Padding.Horizontal 6, image 16, TextHOffset 4, text 40 gives 6+16+4+40+4 = 70.
            Size image = GetImageSize(imageNorm);
            int textWidth = string.IsNullOrEmpty(Text) ? 0 : TextRenderer.MeasureText(Text, Font).Width;
            // The gap is counted only when there is both an image and text, matching OnPaint.
            int gap = image.Width > 0 && textWidth > 0 ? textHOffset : 0;
            Width = Padding.Horizontal + image.Width + gap + textWidth + 4;
        }

        /// <summary>
        /// Returns Size.Empty for null so callers can add widths without checks; a set ImageSize
        /// applies to ImageNorm and ImageOver alike.
        /// </summary>
        private Size GetImageSize(Image image)
        {
            if (image == null)
                return Size.Empty;
            return imageSize.IsEmpty ? image.Size : imageSize;
        }

        /// <summary>
        /// Left and Top are the defaults, so any alignment not matched below keeps bounds.Left or
        /// bounds.Top. Example: width 16 in bounds with Left 3 and Width 50, MiddleCenter: x = 3 +
        /// (50-16)/2 = 20. A size larger than bounds gives a point before the bounds' start.
        /// </summary>
        private static Point Align(Size size, Rectangle bounds, ContentAlignment alignment)
        {
            int x = bounds.Left, y = bounds.Top;
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    x = bounds.Left + (bounds.Width - size.Width) / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = bounds.Right - size.Width;
                    break;
            }
            switch (alignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    y = bounds.Top + (bounds.Height - size.Height) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = bounds.Bottom - size.Height;
                    break;
            }
            return new Point(x, y);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // base.OnPaint is not called, so the standard button face is never drawn over this
            // output.
            base.OnPaintBackground(e);

            Color back = Color.Empty;
            if (mouseOver && !hoverColor.IsEmpty)
                back = hoverColor;
            // Checked after hover, so a highlight color wins over the hover color; a fully
            // transparent result skips the fill.
            if (highlighted && !highlightColor.IsEmpty)
                back = highlightColor;
            if (!back.IsEmpty && back.A > 0)
                using (Brush brush = new SolidBrush(back))
                    g.FillRectangle(brush, ClientRectangle);

            // Drawn after the fill so the border stays visible on top of it.
            if (alternateState)
                ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.SunkenOuter);

            Rectangle content = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            // Moving the content rectangle moves both image and text together.
            if (pressed && DrawDownInPressedState)
                content.Offset(1, 1);

            Image image = mouseOver && imageOver != null ? imageOver : imageNorm;
            Size size = GetImageSize(image);
            bool hasText = !string.IsNullOrEmpty(Text);
            Rectangle textBounds = content;
            if (image != null)
            {
                // With text, the image and the text form one group placed by TextAlign; the
                // image alone is placed by ImageAlign.
                Point imageLocation = Align(size, content, ImageAlign);
                if (hasText)
                {
                    // Example: image 16, offset 4, text 40 gives a group of 60; in content 100
                    // wide at Left 0 with MiddleCenter, the image starts at 20 and the text at 40.
                    int groupWidth = size.Width + textHOffset + TextRenderer.MeasureText(Text, Font).Width;
                    imageLocation.X = Align(new Size(groupWidth, size.Height), content, TextAlign).X;
                }
                Rectangle imageRect = new Rectangle(imageLocation, size);
                if (Enabled)
                    g.DrawImage(image, imageRect);
                else
                    ControlPaint.DrawImageDisabled(g, image, imageRect.X, imageRect.Y, BackColor);
                if (hasText)
                    textBounds = new Rectangle(imageRect.Right + textHOffset, content.Top, Math.Max(0, content.Right - imageRect.Right - textHOffset), content.Height);
            }

            if (hasText)
            {
                // Only the text is shifted vertically; the image keeps its position.
                textBounds.Offset(0, textVOffset);
                // Precedence: gray when disabled, then TextHighlightColor if hovered or
                // highlighted and not transparent, otherwise ForeColor.
                Color textColor = !Enabled ? SystemColors.GrayText
                    : (mouseOver || highlighted) && !textHighlightColor.IsEmpty && textHighlightColor.A > 0 ? textHighlightColor : ForeColor;
                // With an image, the horizontal placement is already done by the group alignment,
                // so the text is drawn left-aligned and vertically centred in its bounds.
                TextRenderer.DrawText(g, Text, Font, textBounds, textColor, GetTextFlags(image != null ? ContentAlignment.MiddleLeft : TextAlign));
            }

            // Needs all three conditions; the rectangle is inset one pixel from the client edge.
            if (pressed && DrawFocusOnPressed && Focused)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(ClientRectangle, -1, -1));
        }

        /// <summary>
        /// Maps alignment the way Align does; TextFormatFlags.Left and Top are zero, so left and
        /// top need no flag. SingleLine and EndEllipsis cut long text with an ellipsis.
        /// </summary>
        private static TextFormatFlags GetTextFlags(ContentAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right;
                    break;
            }
            switch (alignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom;
                    break;
            }
            return flags;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The base call runs first, so MouseEnter handlers see the flag still false.
            base.OnMouseEnter(e);
            mouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseOver = false;
            // Clearing pressed here makes a button dragged off draw as released.
            pressed = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Other buttons leave the drawing unchanged.
            if (e.Button == MouseButtons.Left)
            {
                pressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared for any button, not only the left one that set it.
            pressed = false;
            Invalidate();
        }
    }
}
