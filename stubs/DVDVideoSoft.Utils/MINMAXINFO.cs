// The Win32 MINMAXINFO structure that WM_GETMINMAXINFO points at; Mono's window system sends
// that message with the same layout.
using System.Runtime.InteropServices;

namespace DVDVideoSoft.Utils
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }
}
