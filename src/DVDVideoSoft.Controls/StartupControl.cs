using System;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.Controls
{
    /// <summary>
    /// The panel shown over the empty download list at start: the premium offer, which opens the
    /// store page, and a close button that raises onClose.
    /// </summary>
    public class StartupControl : UserControl
    {
        /// <summary>
        /// Which offers the panel carries, and in which order.
        /// </summary>
        public enum ViewMode
        {
            OnlyPremium,
            VpnAndPremium,
            PremiumAndVpn
        }

        private readonly LinkLabel premiumLink;
        private readonly Control closeButton;
        private Point hostScreenLocation;

        public event VoidDelegate onClose;

        public StartupControl(ViewMode mode)
        {
            Mode = mode;
            Size = new Size(320, 60);
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;

            premiumLink = new LinkLabel();
            premiumLink.AutoSize = false;
            premiumLink.TextAlign = ContentAlignment.MiddleCenter;
            premiumLink.Bounds = new Rectangle(8, 8, Width - 40, Height - 16);
            premiumLink.LinkClicked += delegate { NetUtils.OpenStoreUrl(); };
            Controls.Add(premiumLink);

            closeButton = new Control();
            closeButton.Bounds = new Rectangle(Width - 22, 4, 16, 16);
            closeButton.Cursor = Cursors.Hand;
            closeButton.Paint += OnCloseButtonPaint;
            closeButton.Click += delegate
            {
                VoidDelegate handler = onClose;
                if (handler != null)
                    handler();
            };
            Controls.Add(closeButton);

            OnSetCulture();
        }

        public ViewMode Mode { get; set; }

        /// <summary>
        /// Re-reads the texts in the current UI culture.
        /// </summary>
        public void OnSetCulture()
        {
            premiumLink.Text = CommonData.PremiumMembership;
        }

        /// <summary>
        /// The mouse moved over the list under the panel: the panel is drawn again so that a
        /// link left highlighted is reset.
        /// </summary>
        public void OnMouseMove()
        {
            Invalidate(true);
        }

        /// <summary>
        /// Screen position of the list the panel sits on.
        /// </summary>
        public void UpdateGlobalControlsLocation(int x, int y)
        {
            hostScreenLocation = new Point(x, y);
        }

        private void OnCloseButtonPaint(object sender, PaintEventArgs e)
        {
            Rectangle r = new Rectangle(4, 4, 8, 8);
            using (Pen pen = new Pen(SystemColors.GrayText, 2))
            {
                e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                e.Graphics.DrawLine(pen, r.Right, r.Top, r.Left, r.Bottom);
            }
        }
    }
}
