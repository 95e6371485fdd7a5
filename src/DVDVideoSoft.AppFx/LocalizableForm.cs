using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Base of the program's windows: culture changes (BeforeSetCulture, then SetCulture), the
    /// screen DPI and a Graphics for measuring text, and a notice when the system theme changes.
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
            foreach (Control control in Controls)
                ApplyResources(resources, control, cultureInfo);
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
