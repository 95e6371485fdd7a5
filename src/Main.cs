/*
 * Declares the fields of one part of the main window class and one routine for an installer file
 * whose path is kept in the registry. The fields hold the window's controls, helper objects,
 * worker-thread events and run state; only the registry routine uses any of them here, and it
 * touches none of the instance fields. The routine reads the installer path and stops if no file
 * is there. Otherwise it uses registry markers, the installed-program list and file versions to
 * decide whether to start that installer and exit the application. If it does not start the
 * installer, it deletes the file and its registry value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.Diagnostics;

using DVDVideoSoft.Controls;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Resources;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;

using Microsoft.Win32;
using Newtonsoft.Json;
using DVDVideoSoft.RockIdHelper;
using DVDVideoSoft.SubscriptionMgr2;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
	{
        /// <summary>
        /// 86400000 ms is 24 × 60 × 60 × 1000, so dividing a millisecond span by this constant
        /// gives whole days.
        /// </summary>
        private const long              MillisPerDay = 86400000L;
        private const int               DefaultRetryCount = 1;
        /// <summary>
        /// 10800000 ms is 10800 seconds, which is three hours.
        /// </summary>
        private const int               UpdateIntervalMs = 10800000;
        /// <summary>
        /// 1200 seconds is twenty minutes.
        /// </summary>
        private const int               DefaultTimeoutSeconds = 1200;

        private MediaConverter          converter;
        private VideoDownloadHelper     audioDownloader;
        private VideoDownloadHelper     secondaryVideoHelper;
        private VideoDownloadHelper     downloadHelper;
        private PlaylistParser          playlistParser;
        private IMediaTagsWriter        tagsWriter;
        private IAppExtender            appExtender;
        private PlaylistForm            playlistForm;
        private AVGDialogForm           avgDialog;
        private OptionsForm             optionsForm;
        private TagsFormAdvanced        advancedTagsDialog;
        private GettingTagsForm         tagsForm;
        private PleaseWaitForm          pleaseWaitForm;
        private ConfigurePopularListForm configurePopularListForm;
        private DpiLayoutAdjuster       dpiLayoutAdjuster;

        private Thread                  workerThread;
        private WebProxy                proxySettings;

        private int                     MaxSlots;
        private int                     InfoDownloadSlots;
        private int                     ConversionSlots;
        private int                     ContentDownloadSlots;
        /// <summary>
        /// Starts at zero explicitly. The other int fields start at zero anyway, because that is
        /// the default for a field.
        /// </summary>
        private int             ConnectionCount = 0;

        private string                  cachedPropertyValue;
        private string                  cachedPropertyValueTwo;

        private AppModels.DownloadState Strategy;
        private bool                    downloadRunStarted;

        private bool                    ignoreFailures;

        private object                  pendingState2;
        private object                  m_addValidUrlLocker;
        private object                  tagAnalysisLock;

        private ManualResetEvent        pauseEvent;
        private ManualResetEvent        stopEvent;
        private IntPtr                  nextClipboardViewer;
        private bool                    presetReloadAttempted;
        private bool                    minimizeToTrayOnClose;
        private PresetCollection        m_presetCollectionVideo;
        private PresetCollection        presetCollection;
        private DownloadQueue.DownloadListStore downloadQueue;
        private HistoryForm             historyForm;
        private IList<DliItem>          currentRunItems;
        private IList<DliItem>          completedItems;
        private StreamSorting.StreamComparer panelHost;
        private Random                  random;
        private ToolStripMenuItem       fallbackMenuItem;
        private ToolStripMenuItem       configureMenuItem;
        private M3U                     playlist;
        private int pageIndex;

        private int completedItemCount;
        private int queueIndex;
        private int outputFileIndex;
 

        /// <summary>
        /// These three are static, so every instance of the window shares them rather than each
        /// instance keeping its own copy.
        /// </summary>
        public static int MaximizedModeMaxWidth;
        public static int MaximizedModeLeft;
        public static int DefaultHeight;
        private List<DliItem>             exportedItems;
        private List<DliItem>             pendingItems;
        private Object                    lastUpdated;
        private Object                    iTunesLock;
        /// <summary>
        /// Both flags start false; this matches the default for bool fields, so the initializers
        /// only make the starting state explicit.
        /// </summary>
        private bool                      isChangingCulture = false;
        private bool                      cookiesUpdated   = false;
        private System.Windows.Forms.Timer refreshTimer;
        private DVDVideoSoft.Controls.WebBanner webBanner;
        private DVDVideoSoft.Controls.StartupControl startupControl;

        private DVDVideoSoft.AppFx.DownloadInstallHelper updateInstaller;
        public String m_sUrlFromTheCommandLine;
        private String lastError;
        private bool isSilentMode;

        /// <summary>
        /// Starts at zero; any code that counts attempts with it builds on this value.
        /// </summary>
        private int attemptCount = 0;

        /// <summary>
        /// The volatile modifier only affects reads and writes of the field's reference. The object
        /// it points to is created once here, so code that locks on it uses the same instance for
        /// the life of the window.
        /// </summary>
        private volatile object lockObject = new object();
        /// <summary>The running main window, for the static log writers.</summary>
        private static object this_;
        private bool isInitialized;
        private bool isClosing;
        private DVDVideoSoft.SlibPinv.StatMgr statManager;
        private String lastUrl;
        private DateTime lastCheckTime;
        private object clipboardLock;
        private static System.Diagnostics.PerformanceCounter cpuCounter;
        private int pendingCount;
        private String expectedPageUrl;
        private object pendingState;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sizeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn urlColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn progressColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pathColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateColumn;
        private System.Windows.Forms.ContextMenuStrip rowContextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuOpenFile;
        private System.Windows.Forms.ToolStripMenuItem menuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem menuChangeFolder;
        private System.Windows.Forms.ToolStripMenuItem premiumMenuItem;
        private System.Windows.Forms.ToolStripMenuItem billboardMenuItem;
        private System.Windows.Forms.ToolStripMenuItem popularLink14Item;
        private System.Windows.Forms.ToolStripMenuItem popularLink22Item;
        private System.Windows.Forms.ToolStripMenuItem helpRootMenuItem;
        private System.Windows.Forms.ToolStripSeparator helpTopSeparator;
        private System.Windows.Forms.ToolStripSeparator supportSeparator;
        private System.Windows.Forms.ToolStripMenuItem supportPageMenuItem;
        private System.Windows.Forms.Timer storeOfferTimer;
        private System.Windows.Forms.ToolStripMenuItem menuPause;
        private System.Windows.Forms.ToolStripMenuItem menuRemoveFailed;
        private System.Windows.Forms.ToolStripSeparator rowSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuCopyUrl;
        private System.Windows.Forms.ToolStripMenuItem rowPauseItem;
        private System.Windows.Forms.ToolStripMenuItem menuOpenFolder;
        private System.Windows.Forms.ComboBox presetComboBox;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
        private System.Windows.Forms.ToolStripSeparator viewSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuStart;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.ToolStripSeparator optionsSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuPresets;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripSeparator helpSeparator;
        private System.Windows.Forms.ToolStripSeparator exitSeparator;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripSeparator aboutSeparator;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem feedbackMenuItem;
        private System.Windows.Forms.ToolTip hintToolTip;
        private System.Windows.Forms.Button actionButton;
        private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem logMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem autoDownloadMenuItem;
        private System.Windows.Forms.ToolStripMenuItem presetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tagsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuFormat;
        private System.Windows.Forms.ToolStripSeparator webSeparator;
        private System.Windows.Forms.ToolStripMenuItem webMenuItem;
        private System.Windows.Forms.ToolStripSeparator bannerSeparator;
        private System.Windows.Forms.ToolStripMenuItem bannerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minimizeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maximizeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearListMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripSeparator printSeparator;
        private System.Windows.Forms.ToolStripSeparator recentSeparator;
        private System.Windows.Forms.ToolStripSeparator trashSeparator;
        private System.Windows.Forms.ToolStripMenuItem recentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trashMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trashRestoreMenuItem;
        private DVDVideoSoft.Controls.Dl2View downloadView;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripSeparator queueSeparator;
        private System.Windows.Forms.ToolStripMenuItem retryMenuItem;
        private System.Windows.Forms.ToolStripSeparator schedulerSeparator;
        private System.Windows.Forms.ToolStripSeparator logSeparator;
        private System.Windows.Forms.ToolStripSeparator toolsSeparator;
        private System.Windows.Forms.ToolStripMenuItem toolsSubMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolsEndSeparator;
        private System.Windows.Forms.ToolStripMenuItem languageMenu;
        private System.Windows.Forms.ToolStripSeparator updatesSeparator;
        private System.Windows.Forms.ToolStripMenuItem licenseMenuItem;
        private System.Windows.Forms.ToolStripSeparator licenseSeparator;
        private System.Windows.Forms.ToolStripMenuItem accountMenuItem;
        private System.Windows.Forms.LinkLabel homeLinkLabel;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.Label emptyLabel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.ToolStripMenuItem downloadMenuItem;
        private System.Windows.Forms.Button ActionButton;
        private System.Windows.Forms.Panel bannerPanel;
        private System.Windows.Forms.LinkLabel downloadsLinkLabel;
        private System.Windows.Forms.Label sizeLabel;
        private System.Windows.Forms.ToolStripMenuItem menuRename;
        private System.Windows.Forms.ToolStripMenuItem trayPauseItem;
        private System.Windows.Forms.ToolStripSeparator traySeparator;
        private System.Windows.Forms.ToolStripMenuItem popularMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trayAboutItem;
        private System.Windows.Forms.ToolStripMenuItem trayUpdateItem;
        private System.Windows.Forms.ToolStripMenuItem trayExitItem;
        private System.Windows.Forms.ToolStripMenuItem trayClearItem;
        private System.Windows.Forms.ToolStripMenuItem trayQueueItem;
        private System.Windows.Forms.ToolStripMenuItem trayHistoryItem;
        private System.Windows.Forms.Timer pollTimer;
        private System.Windows.Forms.ToolStripSeparator refreshSeparator;
        private System.Windows.Forms.ToolStripSeparator closeSeparator;
        private System.Windows.Forms.ToolStripMenuItem closeAllMenuItem;
        private DVDVideoSoft.Controls.IconButton addButton;
        private DVDVideoSoft.Controls.IconButton removeButton;
        private DVDVideoSoft.Controls.IconButton startButton;
        private System.Windows.Forms.ToolStripMenuItem contextOpenItem;
        private System.Windows.Forms.ToolStripMenuItem contextCopyItem;
        private System.Windows.Forms.ToolStripMenuItem contextDeleteItem;
        private System.Windows.Forms.ToolStripMenuItem contextRenameItem;
        private System.Windows.Forms.ToolStripSeparator contextSeparator;
        private System.Windows.Forms.ToolStripMenuItem contextPropertiesItem;
        private System.Windows.Forms.ToolStripMenuItem contextRetryItem;
        private System.Windows.Forms.ToolStripMenuItem contextPauseItem;
        private System.Windows.Forms.ToolStripMenuItem contextResumeItem;
        private System.Windows.Forms.ToolStripSeparator contextEndSeparator;
        private System.Windows.Forms.ToolStripMenuItem contextSelectAllItem;
        private System.Windows.Forms.ToolStripMenuItem contextInvertItem;
        private System.Windows.Forms.ToolStripMenuItem contextFilterItem;
        private System.Windows.Forms.ToolStripMenuItem contextSortItem;
        private System.Windows.Forms.ToolStripMenuItem contextPasteItem;
        private System.Windows.Forms.ToolStripMenuItem contextExportItem;
        private System.Windows.Forms.ToolStripMenuItem contextSearchItem;
        private System.Windows.Forms.ToolStripMenuItem contextReportItem;
        private System.Windows.Forms.ToolStripMenuItem contextShareItem;
        private System.Windows.Forms.ToolStripMenuItem contextTagItem;
        private System.Windows.Forms.ToolStripMenuItem contextMoveItem;
        private DVDVideoSoft.Controls.IconButton actionButton2;
        private System.Windows.Forms.Timer clearHistoryTimer;
        private System.Windows.Forms.ToolStripMenuItem convertMenuItem;
        private System.Windows.Forms.Timer closeTimer;
        private System.Windows.Forms.ToolStripMenuItem viewStatsItem;
        private System.Windows.Forms.ToolStripMenuItem viewHistoryItem;
        private System.Windows.Forms.ToolStripSeparator viewSeparator2;
        private System.Windows.Forms.ToolStripMenuItem viewQueueItem;
        private System.Windows.Forms.ToolStripMenuItem viewPresetItem;
        private System.Windows.Forms.ToolStripMenuItem viewTagsItem;
        private System.Windows.Forms.ToolStripMenuItem viewFilterItem;
        private System.Windows.Forms.ToolStripMenuItem viewThemeItem;
        private System.Windows.Forms.ToolStripSeparator viewSeparator3;
        private System.Windows.Forms.LinkLabel defaultLink;
        private System.Windows.Forms.ToolStripSeparator popularSeparator;
        private System.Windows.Forms.ToolStripMenuItem emptyMenuItem;
        private System.Windows.Forms.Timer bannerTimer;
        private System.Windows.Forms.ToolStripMenuItem supportContactItem;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ContextMenuStrip trayContextMenu;
        private System.Windows.Forms.ToolStripMenuItem trayShowItem;
        private System.Windows.Forms.ToolStripMenuItem menuMove;
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.PictureBox installPictureBox;
        private System.Windows.Forms.Label versionLabel;
        private DVDVideoSoft.Controls.AdvancedProgressBar progressBar;
        private System.Windows.Forms.ContextMenuStrip progressContextMenu;
        private System.Windows.Forms.ToolStripMenuItem progressCopyItem;
        private System.Windows.Forms.ToolStripMenuItem downloadSubtitlesItem;
        private System.Windows.Forms.ToolStripMenuItem fullDetectionItem;
        private System.Windows.Forms.Timer progressTimer;
        private System.Windows.Forms.ToolStripSeparator progressSeparator;
        private System.Windows.Forms.ToolStripMenuItem progressShowItem;
        private System.Windows.Forms.ToolStripMenuItem progressHideItem;
        private System.Windows.Forms.ToolStripMenuItem progressOpenFolderItem;
        private System.Windows.Forms.ToolStripMenuItem progressRemoveItem;
        private System.Windows.Forms.LinkLabel donateLinkLabel;
        private System.Windows.Forms.ToolStripMenuItem donateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem donateTrayItem;

        /// <summary>
        /// NoInlining keeps the JIT from folding this method into its callers, so it always runs as
        /// its own frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CleanLegacyInstallRegistry()
        {
            // Reads the installer path from the registry key that Programs.GetRegKey gives for
            // this program ID, with null as the default. Everything below depends on this path.
            string installProfile = Regedit.ReadString(false, Programs.GetRegKey(Programs.ID.FreeStudio), Localization.PayloadLoader.DecryptText(474), null);
            // No installer file at that path means there is nothing to run or clean up. The method
            // returns before touching any other registry key or starting any process.
            if (!Core.DownloadItemHelper.FileExists(installProfile))
                return;

            // Opens the common root key under HKEY_CURRENT_USER. The false passed to Open matches
            // the later writable Open(true), so this open is for reading.
            Regedit regedit = new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, Programs.DVS_REG_ROOT, false);
            regedit.Open(false);
            // Whether the root key has one named subkey is the first of two markers. Either marker
            // switches the decision below from "always run the installer" to a version comparison.
            bool supporFsReg = regedit.GetSubkeyNames().Contains(Localization.PayloadLoader.DecryptText(512));
            bool useNewReg = false;

            // The installed-program check runs only when the subkey marker is missing, so
            // useNewReg can be true only when supporFsReg is false.
            if (!supporFsReg)
            {
                IList<Programs.ID> installedPrograms = SysUtils.GetInstalledProgramms();
                // A null program list leaves useNewReg false. It becomes true only when the count
                // that GetProgramIdCount returns for the list is exactly one.
                useNewReg = installedPrograms != null && GetProgramIdCount(installedPrograms) == 1;
            }

            // Takes the version string from the installer file's own version info and logs it
            // before any decision is made, so the log shows the version even when the method later
            // returns early or starts the process.
            string IFS_BUILD = (string)GetFileVersion(GetFileVersionInfo(installProfile));
            Log.Debug((string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(536), IFS_BUILD));

            // installerVersion stays null when the installer reports no version string. The
            // comparison below then treats the installer as not runnable whenever a marker is
            // present.
            System.Version installerVersion = null;
            if (!Core.DownloadItemHelper.IsNullOrEmptyString(IFS_BUILD))
                installerVersion = new System.Version(IFS_BUILD);

            // The installed version comes from one of two sources, picked by useNewReg.
            string verStr;
            if (useNewReg)
                verStr = (string)GetFileVersion(GetFileVersionInfo(GetExecutablePath()));
            else
                verStr = Regedit.ReadString(true, Programs.DVS_REG_ROOT, Localization.PayloadLoader.DecryptText(580), null);

            // Starts as true, so when neither marker is set the installer is started with no
            // version check at all.
            bool runInstaller = true;
            if (supporFsReg || useNewReg)
            {
                runInstaller = !VersionsEqual(installerVersion, null)
                    && verStr != null
                    && CompareVersions(installerVersion, new System.Version(verStr)) > 0;
            }

            // Both outcomes of this branch return, so the file deletion and registry cleanup below
            // run only when the installer is not started.
            if (runInstaller)
            {
                try
                {
                    // A new Process gets only the installer path as its file name; no arguments
                    // are set in this code before the start.
                    Process myProcess = new Process();
                    SetProcessFileName(GetProcessStartInfo(myProcess), installProfile);
                    // The process is started before ExitApplication is called, so the installer is
                    // already launched when this application begins to shut down.
                    StartProcess2(GetProcessStartInfo(myProcess));
                    ExitApplication();
                }
                catch (Exception ex)
                {
                    // A failure to start the process is only logged. The installer file and its
                    // registry value are left in place, so a later call finds the file again and
                    // repeats the same decision.
                    Log.Debug((string)Core.DownloadItemHelper.ConcatStrings(Localization.PayloadLoader.DecryptText(598), Core.DownloadItemHelper.GetExceptionMessage(ex)));
                }
                // Returns after both a successful start and a logged failure, which keeps a
                // started installer's file from being deleted here.
                return;
            }

            // Deletion failures are swallowed so that the registry cleanup below still runs. The
            // two steps sit in separate try blocks, so one failing does not skip the other.
            try
            {
                Core.DownloadItemHelper.DeleteFile(installProfile);
            }
            catch
            {
            }

            try
            {
                // Opens the same program key that the installer path was read from, this time
                // asking for write access.
                Regedit freestudioReg = new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, Programs.GetRegKey(Programs.ID.FreeStudio), false);
                // The value is deleted only if the writable open succeeds. A key that cannot be
                // opened leaves the value in place, and no error is raised.
                if (freestudioReg.Open(true))
                {
                    // Removes the registry value named by the decrypted text. False is passed as
                    // the second argument, and any exception from this call or the open is
                    // swallowed by the empty catch below.
                    freestudioReg.DeleteValue(Localization.PayloadLoader.DecryptText(646), false);
                }
            }
            catch
            {
            }
        }
    }
}
