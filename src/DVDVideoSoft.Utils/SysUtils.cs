using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using Microsoft.Win32;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// System state: keeping the computer awake during downloads, the system disk's id and the
    /// maker's installed programs.
    /// </summary>
    public static class SysUtils
    {
        private static readonly object sync = new object();
        /// <summary>The systemd-inhibit process that keeps the system from sleeping.</summary>
        private static System.Diagnostics.Process sleepInhibitor;

        /// <summary>
        /// Keeps the system from going to sleep until ActivateSystemSleep (through
        /// systemd-inhibit). Returns 1 when sleep was already blocked, 0 when it was not, -1 when
        /// it cannot be blocked.
        /// </summary>
        public static int DeactivateSystemSleep()
        {
            lock (sync)
            {
                if (sleepInhibitor != null && !sleepInhibitor.HasExited)
                {
                    return 1;
                }
                try
                {
                    ProcessStartInfo info = new ProcessStartInfo("systemd-inhibit", "--what=sleep:idle --who=downloads --why=\"Downloading\" --mode=block sleep infinity");
                    info.UseShellExecute = false;
                    sleepInhibitor = System.Diagnostics.Process.Start(info);
                    return 0;
                }
                catch (Win32Exception)
                {
                    return -1;
                }
            }
        }

        /// <summary>Lets the system sleep again. Returns 1 when sleep was blocked, else 0.</summary>
        public static int ActivateSystemSleep()
        {
            lock (sync)
            {
                if (sleepInhibitor == null)
                {
                    return 0;
                }
                int wasBlocked = sleepInhibitor.HasExited ? 0 : 1;
                if (wasBlocked == 1)
                {
                    sleepInhibitor.Kill();
                }
                sleepInhibitor.Dispose();
                sleepInhibitor = null;
                return wasBlocked;
            }
        }

        /// <summary>Turns off the clicks of the embedded browser; this platform's browser makes none.</summary>
        public static void DisableClickSounds()
        {
        }

        /// <summary>
        /// Id of the file system holding path (the root when path is empty), as stat reports it;
        /// 0 when it cannot be read.
        /// </summary>
        public static ulong GetDiskSerialNumber(string path)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("stat", "-f -c %i \"" + (string.IsNullOrEmpty(path) ? "/" : path) + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(info))
                {
                    string text = p.StandardOutput.ReadToEnd().Trim();
                    p.WaitForExit();
                    ulong id;
                    return ulong.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id) ? id : 0;
                }
            }
            catch (Win32Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The maker's programs installed on this machine (subkeys of the maker's key), or null
        /// when none was ever installed.
        /// </summary>
        public static IList<Programs.ID> GetInstalledProgramms()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Programs.DVS_REG_ROOT))
            {
                if (key == null)
                {
                    return null;
                }
                List<Programs.ID> ids = new List<Programs.ID>();
                foreach (string name in key.GetSubKeyNames())
                {
                    Programs.ID id = Programs.GetProgramID(name);
                    if (id != Programs.ID.Unknown)
                    {
                        ids.Add(id);
                    }
                }
                return ids;
            }
        }
    }
}
