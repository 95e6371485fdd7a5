using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Helper tools, the log report, system shutdown and the text forms the downloader exchanges.
    /// </summary>
    public static class Functions
    {
        /// <summary>Starts one of the maker's tools from the common bin folder, if it is there.</summary>
        public static void LaunchTool(Programs.ToolID tool, string arguments, bool waitForExit)
        {
            string path = FileUtils.GetDvsPath(FileUtils.DvsFolderType.CommonBin, tool.ToString() + ".exe");
            if (!File.Exists(path))
            {
                return;
            }
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(path, arguments))
            {
                if (waitForExit)
                {
                    process.WaitForExit();
                }
            }
        }

        /// <summary>
        /// Packs the log files into LogReport.zip in the maker's application-data folder and shows
        /// it in the file manager, ready to be sent to support.
        /// </summary>
        public static void RunLogReport()
        {
            string logs = FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, Programs.LogsSubDirName);
            string report = FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, "LogReport.zip");
            Directory.CreateDirectory(logs);
            File.Delete(report);
            using (ZipArchive zip = ZipFile.Open(report, ZipArchiveMode.Create))
            {
                foreach (string file in Directory.GetFiles(logs))
                {
                    // The program's own log is open for writing, so each file is read shared.
                    using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (Stream output = zip.CreateEntry(Path.GetFileName(file)).Open())
                    {
                        input.CopyTo(output);
                    }
                }
            }
            FileUtils.OpenContainingFolder(report);
        }

        /// <summary>
        /// Powers the computer off, or restarts it; force ignores programs that hold the shutdown
        /// back.
        /// </summary>
        public static void Shutdown(bool reboot, bool force)
        {
            try
            {
                using (System.Diagnostics.Process.Start("systemctl", (reboot ? "reboot" : "poweroff") + (force ? " -i" : "")))
                {
                }
            }
            catch (Win32Exception)
            {
                // Without systemctl the computer stays on.
            }
        }

        /// <summary>The UTF-16 bytes of the text, as the downloader takes file names.</summary>
        public static byte[] UnicodeToByteArray(string text)
        {
            return Encoding.Unicode.GetBytes(text);
        }

        /// <summary>
        /// Text the downloader returned as UTF-8 bytes held one per character, decoded; text that
        /// is not such bytes is returned unchanged.
        /// </summary>
        public static string Utf8ToUnicode(string text)
        {
            byte[] bytes = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] > 0xFF)
                {
                    return text;
                }
                bytes[i] = (byte)text[i];
            }
            try
            {
                return new UTF8Encoding(false, true).GetString(bytes);
            }
            catch (DecoderFallbackException)
            {
                return text;
            }
        }

        /// <summary>True while an AVG antivirus process runs (it slows many parallel connections).</summary>
        public static bool checkForAVG()
        {
            return ProcUtils.IsAnyRunning(new string[] { "avg" }, true);
        }
    }
}
