using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.Utils;
using Microsoft.Win32;

namespace FreeAllDownload.Tests
{
    /// <summary>
    /// Opens the program's main window the way StartupLauncher does, on a clean state: the program's
    /// registry key is removed and its application-data folder is a fresh temporary folder.
    /// </summary>
    internal static class TestProgram
    {
        public static readonly string DataRoot = Path.Combine(Path.GetTempPath(), "fad-tests-" + Guid.NewGuid().ToString("N"));

        static TestProgram()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataRoot);
        }

        public static void ResetState()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Programs.GetRegKey(Programs.GetProgramID("FreeAllDownload")), false);
            if (Directory.Exists(DataRoot))
            {
                Directory.Delete(DataRoot, true);
            }
            Directory.CreateDirectory(DataRoot);
        }

        public static Main OpenMainWindow()
        {
            Main main = new Main();
            main.Show();
            Pump(500);
            return main;
        }

        /// <summary>Runs the window messages for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs the window messages until the condition holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
