// The Win32 POINT structure, part of the WM_GETMINMAXINFO answer (see MINMAXINFO.cs).
using System.Runtime.InteropServices;

namespace DVDVideoSoft.Utils
{
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
