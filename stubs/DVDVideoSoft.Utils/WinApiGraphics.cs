// Stand-in for the user32 monitor calls (there is no user32 under Mono): the monitors are the
// screens that WinForms knows, handle n + 1 being Screen.AllScreens[n]. The callers only test
// that a monitor was found, so MONITORINFO carries nothing.
using System;
using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class WinApiGraphics
    {
        public struct MONITORINFO
        {
        }

        /// <summary>
        /// The monitor that the window lies on, or the nearest one. A window this process doesn't
        /// know lies on the primary monitor.
        /// </summary>
        public static IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags)
        {
            Control control = Control.FromHandle(hwnd);
            Screen screen = control != null ? Screen.FromControl(control) : Screen.PrimaryScreen;
            return (IntPtr)(Array.IndexOf(Screen.AllScreens, screen) + 1);
        }

        public static bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi)
        {
            int index = hMonitor.ToInt32() - 1;
            return index >= 0 && index < Screen.AllScreens.Length;
        }
    }
}
