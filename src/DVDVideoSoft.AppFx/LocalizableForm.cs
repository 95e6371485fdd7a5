using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Base of the program's windows: culture changes (BeforeSetCulture, then SetCulture), the
    /// screen DPI and a Graphics for measuring text, a notice when the system theme changes, and
    /// for the dialogs the fixed-dialog set-up, adding their controls and closing from any thread.
    /// </summary>
    public class LocalizableForm : Form
    {
        private const int WM_THEMECHANGED = 0x031A;

        /// <summary>
        /// activate tells whether the window was the active one when the theme changed.
        /// </summary>
        public delegate void SystemThemeChangedHandler(bool activate);

        public event SystemThemeChangedHandler SystemThemeChangedEvent;

        private Graphics graphics;

        /// <summary>
        /// Set by CloseFromAnyThread; the window closes as soon as it is shown while this is set.
        /// </summary>
        protected bool closeRequested;

        /// <summary>
        /// Horizontal DPI of the screen; 96 is 100% scaling.
        /// </summary>
        public float dpiX
        {
            get { return GetGraphics().DpiX; }
        }

        /// <summary>
        /// A Graphics of the screen, kept for the window's lifetime, for measuring text.
        /// </summary>
        public Graphics GetGraphics()
        {
            if (graphics == null)
                graphics = Graphics.FromHwnd(IntPtr.Zero);
            return graphics;
        }

        /// <summary>
        /// Runs before SetCulture when the program language changes.
        /// </summary>
        public virtual void BeforeSetCulture()
        {
        }

        /// <summary>
        /// Applies the window's resources for the culture to the window, its controls and their
        /// menu items. A window without resources keeps its texts.
        /// </summary>
        public virtual void SetCulture(string culture)
        {
            if (GetType().Assembly.GetManifestResourceInfo(GetType().FullName + ".resources") == null)
                return;
            CultureInfo cultureInfo = string.IsNullOrEmpty(culture) ? CultureInfo.InvariantCulture : new CultureInfo(culture);
            ComponentResourceManager resources = new ComponentResourceManager(GetType());
            resources.ApplyResources(this, "$this", cultureInfo);
            ApplyResourcesToControls(resources, cultureInfo);
        }

        /// <summary>
        /// Applies the resources for the culture to the window's controls and their menu items,
        /// leaving the window's own properties as they are.
        /// </summary>
        protected void ApplyResourcesToControls(ComponentResourceManager resources, CultureInfo culture)
        {
            foreach (Control control in Controls)
                ApplyResources(resources, control, culture);
        }

        private static void ApplyResources(ComponentResourceManager resources, Control control, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(control.Name))
                resources.ApplyResources(control, control.Name, culture);
            if (control.ContextMenuStrip != null)
                ApplyResources(resources, control.ContextMenuStrip.Items, culture);
            ToolStrip strip = control as ToolStrip;
            if (strip != null)
                ApplyResources(resources, strip.Items, culture);
            foreach (Control child in control.Controls)
                ApplyResources(resources, child, culture);
        }

        private static void ApplyResources(ComponentResourceManager resources, ToolStripItemCollection items, CultureInfo culture)
        {
            foreach (ToolStripItem item in items)
            {
                if (!string.IsNullOrEmpty(item.Name))
                    resources.ApplyResources(item, item.Name, culture);
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                    ApplyResources(resources, dropDown.DropDownItems, culture);
            }
        }

        /// <summary>
        /// Makes the window a fixed-size dialog without maximize and minimize boxes and without a
        /// taskbar button.
        /// </summary>
        protected void SetUpDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// SetUpDialog, with the place the window is shown at and its client size.
        /// </summary>
        protected void SetUpDialog(FormStartPosition startPosition, int width, int height)
        {
            SetUpDialog();
            StartPosition = startPosition;
            ClientSize = new Size(width, height);
        }

        /// <summary>
        /// Centered on the owner while the owner is visible, else on the screen.
        /// </summary>
        protected static FormStartPosition StartPositionFor(Form owner)
        {
            return owner != null && owner.Visible ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Adds control to the window at the given bounds, with text when one is given; returns it.
        /// </summary>
        protected T AddControl<T>(T control, int left, int top, int width, int height, string text = null) where T : Control
        {
            if (text != null)
                control.Text = text;
            control.SetBounds(left, top, width, height);
            Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Adds control at left, top, sized to its text, which wraps at maxWidth; returns it.
        /// </summary>
        protected T AddWrappedControl<T>(T control, int left, int top, int maxWidth, string text) where T : Control
        {
            control.AutoSize = true;
            control.MaximumSize = new Size(maxWidth, 0);
            control.Location = new Point(left, top);
            control.Text = text;
            Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Adds a button of the usual height that closes the window with result (None: it does
        /// not close it); returns it.
        /// </summary>
        protected Button AddButton(string text, DialogResult result, int left, int top, int width = 75)
        {
            Button button = AddControl(new Button(), left, top, width, 23, text);
            button.DialogResult = result;
            return button;
        }

        /// <summary>
        /// Adds the buttons at the bottom right of a window width wide, with their tops at top:
        /// the accept button alone, which then also cancels, when cancelText is null, else the
        /// accept button and the cancel button beside it. Returns the accept button.
        /// </summary>
        protected Button AddButtons(int width, int top, string acceptText, DialogResult acceptResult, string cancelText, DialogResult cancelResult)
        {
            Button accept = AddButton(acceptText, acceptResult, width - (cancelText == null ? 87 : 174), top);
            AcceptButton = accept;
            CancelButton = cancelText == null ? accept : AddButton(cancelText, cancelResult, width - 87, top);
            return accept;
        }

        /// <summary>
        /// Closes the window from any thread; a call that comes before the window is shown closes
        /// it as soon as it appears.
        /// </summary>
        protected void CloseFromAnyThread()
        {
            closeRequested = true;
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Close));
            else if (Visible)
                Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (closeRequested)
                Close();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_THEMECHANGED)
            {
                SystemThemeChangedHandler handler = SystemThemeChangedEvent;
                if (handler != null)
                    handler(Form.ActiveForm == this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && graphics != null)
            {
                graphics.Dispose();
                graphics = null;
            }
            base.Dispose(disposing);
        }
    }
}
