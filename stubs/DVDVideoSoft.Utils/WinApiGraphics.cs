// Stand-in for the user32 monitor calls (there is no user32 under Mono): the monitors are the
// screens that WinForms knows, handle n + 1 being Screen.AllScreens[n].
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class WinApiGraphics
    {
        private const uint MONITOR_DEFAULTTONULL = 0;
        private const uint MONITORINFOF_PRIMARY = 1;

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public uint dwFlags;
        }

        /// <summary>
        /// The monitor that the window lies on, or the nearest one; with MONITOR_DEFAULTTONULL,
        /// zero for a window that lies on no monitor. A window this process doesn't know lies
        /// on the primary monitor.
        /// </summary>
        public static IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags)
        {
            Control control = Control.FromHandle(hwnd);
            Screen screen = control != null ? Screen.FromControl(control) : Screen.PrimaryScreen;
            if (control != null && dwFlags == MONITOR_DEFAULTTONULL
                && !screen.Bounds.IntersectsWith(control.RectangleToScreen(control.ClientRectangle)))
            {
                return IntPtr.Zero;
            }
            return (IntPtr)(Array.IndexOf(Screen.AllScreens, screen) + 1);
        }

        public static bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi)
        {
            Screen[] screens = Screen.AllScreens;
            int index = hMonitor.ToInt32() - 1;
            if (index < 0 || index >= screens.Length)
                return false;

            lpmi.rcMonitor = ToRect(screens[index].Bounds);
            lpmi.rcWork = ToRect(screens[index].WorkingArea);
            lpmi.dwFlags = screens[index].Primary ? MONITORINFOF_PRIMARY : 0;
            return true;
        }

        private static RECT ToRect(Rectangle r)
        {
            RECT rect;
            rect.left = r.Left;
            rect.top = r.Top;
            rect.right = r.Right;
            rect.bottom = r.Bottom;
            return rect;
        }
    }
}
