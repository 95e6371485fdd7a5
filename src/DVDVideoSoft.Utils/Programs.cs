using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// The maker's programs and tools: their ids, names, registry keys and install paths.
    /// </summary>
    public static class Programs
    {
        /// <summary>Key (under HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE) holding one subkey per program.</summary>
        public const string DVS_REG_ROOT = @"Software\DVDVideoSoft\";
        /// <summary>The maker's own key, for values shared by all programs.</summary>
        public const string DVS_REG_KEY = @"Software\DVDVideoSoft";
        public const string STARTUP_REG_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>Subfolder of the maker's application-data folder that holds the log files.</summary>
        public const string LogsSubDirName = "Logs";

        public enum ID
        {
            Unknown,
            FreeStudio,
            FreeYTVDownloaderClassic,
            FreeYouTubeToMP3ConverterClassic,
            FreeYouTubeToDVDConverter,
            FreeYouTubeToiPodConverter,
            FreeYouTubeToiPhoneConverter,
            FreeDailymotionDownload,
            FreeNicoVideoDownload,
            FreeInstagramDownload,
            FreeCoubDownload
        }

        /// <summary>The maker's helper tools, started from the common bin folder.</summary>
        public enum ToolID
        {
            SettingsHelper,
            insthpr,
            DVSSysReport
        }

        /// <summary>Registry value names.</summary>
        public enum RVN
        {
            Version,
            SharedDir,
            ShowInBrowserCtxMenu
        }

        /// <summary>
        /// Programs that run under the legacy id of an earlier program: this downloader keeps the
        /// video downloader's id, and with it its settings key and its choice of presets (a
        /// download-only entry, then the conversion presets).
        /// </summary>
        private static readonly Dictionary<string, ID> legacyIds = new Dictionary<string, ID>(StringComparer.OrdinalIgnoreCase)
        {
            { "FreeAllDownload", ID.FreeYTVDownloaderClassic }
        };

        /// <summary>The id named by text (a program id or assembly name); Unknown for any other.</summary>
        public static ID GetProgramID(string name)
        {
            ID id;
            if (name != null && legacyIds.TryGetValue(name, out id))
            {
                return id;
            }
            return Enum.TryParse(name, true, out id) && Enum.IsDefined(typeof(ID), id) ? id : ID.Unknown;
        }

        public static string GetRegKey(ID id)
        {
            return DVS_REG_ROOT + id.ToString();
        }

        public static string GetHumanName(ID id)
        {
            return GetHumanName(id.ToString());
        }

        /// <summary>
        /// The words of a program id: "FreeYouTubeToMP3ConverterClassic" gives
        /// "Free YouTube To MP3 Converter Classic".
        /// </summary>
        public static string GetHumanName(string name)
        {
            string words = Regex.Replace(name ?? "", "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
            return words.Replace("You Tube", "YouTube").Replace("i Pod", "iPod").Replace("i Phone", "iPhone");
        }

        /// <summary>The program's part of its page address: "free-youtube-to-mp3-converter-classic".</summary>
        public static string GetProgramPageUrlSubstring(ID id)
        {
            return GetProgramPageUrlSubstring(id.ToString());
        }

        public static string GetProgramPageUrlSubstring(string name)
        {
            return GetHumanName(name).ToLowerInvariant().Replace(' ', '-');
        }

        /// <summary>
        /// The executable of an installed program: its folder is stored under the program's key
        /// (value AppPath); "" when the program is not installed.
        /// </summary>
        public static string GetAppPath(string name)
        {
            string folder = Regedit.ReadString(false, GetRegKey(GetProgramID(name)), AppFxApi.Defs.PN.AppPath.ToString(), "");
            return folder.Length == 0 ? "" : System.IO.Path.Combine(folder, name + ".exe");
        }
    }
}
