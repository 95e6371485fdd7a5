using System;
using System.ComponentModel;
using System.Diagnostics;

namespace DVDVideoSoft.Utils
{
    public static class ProcUtils
    {
        /// <summary>Names (without extension, any case) of third-party downloaders that conflict with the program.</summary>
        private static readonly string[] ThirdPartyProcessNames = { "youtube-dl", "yt-dlp" };

        /// <summary>True while a third-party downloader process is running.</summary>
        public static bool Is3rdPartyRunning()
        {
            return IsAnyRunning(ThirdPartyProcessNames, false);
        }

        /// <summary>
        /// True when a running process is named one of names (or, with prefix, starts with one).
        /// </summary>
        internal static bool IsAnyRunning(string[] names, bool prefix)
        {
            foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcesses())
            {
                string name;
                try
                {
                    name = p.ProcessName.ToLowerInvariant();
                }
                catch (InvalidOperationException)
                {
                    continue;   // the process ended after the list was taken
                }
                finally
                {
                    p.Dispose();
                }
                foreach (string n in names)
                {
                    if (prefix ? name.StartsWith(n, StringComparison.Ordinal) : name == n)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Hands a URL, file or folder to the desktop's opener (xdg-open); 0 when it started,
        /// -1 when it could not be started.
        /// </summary>
        internal static int OpenWithShell(string target)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("xdg-open");
                info.Arguments = "\"" + target.Replace("\"", "\\\"") + "\"";
                info.UseShellExecute = false;
                using (System.Diagnostics.Process.Start(info))
                {
                }
                return 0;
            }
            catch (Win32Exception)
            {
                return -1;
            }
        }
    }
}
