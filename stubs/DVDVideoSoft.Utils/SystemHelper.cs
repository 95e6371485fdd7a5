// Stand-in for the native system helper: the crash handler, which wrote crash dumps for the
// maker's crash reporting, and the result of the GPU transcoder test. No crash report is made
// here: createCrashHandler installs nothing and returns quietly, and unhandled exceptions go to
// the runtime's own handling.
using System;

namespace DVDVideoSoft.Utils
{
    public static class SystemHelper
    {
        public enum ETranscoderAvailability
        {
            kNotTested,
            kGpuIsOk
        }

        /// <summary>
        /// Would install the crash handler and return its handle; none is installed, so the
        /// handle stays zero.
        /// </summary>
        public static void createCrashHandler(ref IntPtr crashHandler)
        {
            crashHandler = IntPtr.Zero;
        }
    }
}
