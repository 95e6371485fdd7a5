using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using DVDVideoSoft.Presets;
using DVDVideoSoft.AppSkin;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFxApi;
using ThreadState = System.Threading.ThreadState;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using DVDVideoSoft.Presets.MediaProperties;
using File = System.IO.File;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        #region Constants
        /// <summary>
        /// Despite the Constants region, these are public static fields without readonly, so any
        /// code can change them at run time; the values here are only starting values.
        /// </summary>
        public static int DEFAULT_NR_OF_CONNECTIONS = 10;
        public static int DEFAULT_NR_OF_CONNECTIONS_WITH_ACCELERATION = 30;
        public static int MAX_NR_OF_CONNECTIONS_WITH_ACCELERATION = 30;
        public static int DEFAULT_MAX_VIDEO_COUNT_FOR_PLAYLIST = 3000;

        public static int NR_OF_CONNECTIONS_IF_AVG_RUNNING = 3;

        public static int DEFAULT_MAX_TITLE_SIZE = 64;
        public static int DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY = 1;

        /// <summary>
        /// Held as ready-formatted text with its currency sign, not as a number.
        /// </summary>
        public static string SUBSCRIPTION_PRICE = "$9.95";            

        /// <summary>
        /// A .NET custom date pattern: day without a leading zero, full month name, then a
        /// four-digit year.
        /// </summary>
        public static string DEFAULT_DATE_FORMAT = "d MMMM yyyy";
        #endregion

        public static string DownloadListFileName = "Download.info";

        /// <summary>
        /// Readonly and computed once during static initialization of Main; the other decrypted
        /// strings below are evaluated then too but stay assignable.
        /// </summary>
        private static readonly string AppDataFolder = Localization.PayloadLoader.DecryptText(43896);
        private static string InstallFolder = DVDVideoSoft.Utils.Helpers.GetPk();
        /// <summary>
        /// NoValue is the starting state before any browser kind is assigned.
        /// </summary>
        private static DVDVideoSoft.Utils.BrowserType browserKind = DVDVideoSoft.Utils.BrowserType.NoValue;

        public static string s_sExtraDebugFileName = "";
        public static string s_sTestLogFileName = "";

        /// <summary>
        /// Static, so one map is shared by every Main instance for the life of the process.
        /// </summary>
        private static Dictionary<ulong, int> lastLoggedPercent = new Dictionary<ulong, int>();
        private static int debugLineCounter = 0;

        private static string dailymotionTitle = Localization.PayloadLoader.DecryptText(43940);
        private static string defaultTitle = Localization.PayloadLoader.DecryptText(43966);
        private static string nicoVideoTitle = Localization.PayloadLoader.DecryptText(43984);
        private static string instagramTitle = Localization.PayloadLoader.DecryptText(44006);
        private static string browserName = Localization.PayloadLoader.DecryptText(44028);

        /// <summary>
        /// Starts true as soon as the type is initialized.
        /// </summary>
        private static bool activationPending = true;
    }
}
