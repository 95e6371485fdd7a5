/*
 * Wraps a borderless TextBox and a hand-cursor clear control inside a bordered UserControl, so the
 * two look like one field. Typing in the inner box raises this control's own TextChanged and
 * repaints the clear control, which draws its cross only while there is text. Clicking the cross
 * empties the box and puts focus back in it. OnLayout places the inner box by hand next to the
 * clear control, which is docked on the right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.Controls
{
    /// <summary>
    /// A search box: a text box with a small clear button on its right. Text and TextChanged are
    /// the text box's.
    /// </summary>
    public class SearchTextBox : UserControl
    {
        private readonly TextBox textBox;
        private readonly Control clearButton;

        public SearchTextBox()
        {
            textBox = new TextBox();
            textBox.BorderStyle = BorderStyle.None;
            // The clear control is repainted on each change because whether it shows its cross
            // depends on the text length.
            textBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); clearButton.Invalidate(); };

            clearButton = new Control();
            clearButton.Width = 16;
            clearButton.Dock = DockStyle.Right;
            clearButton.Cursor = Cursors.Hand;
            clearButton.Paint += OnClearButtonPaint;
            clearButton.Click += delegate { textBox.Text = ""; textBox.Focus(); };

            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(textBox);
            Controls.Add(clearButton);
            Height = textBox.PreferredHeight + 4;
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            textBox.BackColor = BackColor;
            clearButton.BackColor = BackColor;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The inner box starts 3 px in and is centred vertically with a 1 px nudge. Its width
            // leaves room for the clear control plus 5 px: a client width of 200 gives 200 - 16 -
            // 5 = 179, and Math.Max stops very narrow sizes from going negative.
            textBox.SetBounds(3, (ClientSize.Height - textBox.PreferredHeight) / 2 + 1, Math.Max(0, ClientSize.Width - clearButton.Width - 5), textBox.PreferredHeight);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus given to the wrapper is passed on, so the caret lands in the inner box.
            textBox.Focus();
        }

        private void OnClearButtonPaint(object sender, PaintEventArgs e)
        {
            if (textBox.Text.Length == 0)
                return;
            // An 8 px square centred in the clear control; with the 16 px width its left edge is
            // (16 - 8) / 2 = 4.
            Rectangle r = new Rectangle((clearButton.Width - 8) / 2, (clearButton.Height - 8) / 2, 8, 8);
            using (Pen pen = new Pen(SystemColors.GrayText, 2))
            {
                e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                e.Graphics.DrawLine(pen, r.Right, r.Top, r.Left, r.Bottom);
            }
        }
    }
}
