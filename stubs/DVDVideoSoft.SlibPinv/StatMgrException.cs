// Stand-in for the error type of the native usage-statistics library (see StatMgr.cs). The
// stand-in manager never fails, so nothing throws it; the program's handlers catch it by type
// and log its two codes.
using System;

namespace DVDVideoSoft.SlibPinv
{
    public class StatMgrException : Exception
    {
        public int SystemError { get; }
        public int CustomError { get; }
    }
}
