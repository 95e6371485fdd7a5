/*
 * A playlist window: it keeps the current download item, its presets and the output folder, and
 * raises task action events that other code subscribes to. It also sets its own maximized and
 * drag-resize limits, and it keeps the active list sized between the top of the form and the info
 * label. Each event's custom accessors combine handlers into a private delegate field, so the form
 * can invoke the whole chain at once. When the window is maximized, its position and width come
 * from Main, and its height comes from the primary screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using DVDVideoSoft.YouTubeResources;

using DVDVideoSoft.AppFxApi;
using FreeAllDownload;
using FreeAllDownload.Properties;
using DVDVideoSoft.Presets;

namespace FreeAllDownload
{
    public partial class PlaylistForm : LocalizableForm, IPlaylist
    {
        /// <summary>
        /// One logger is named after the form's type. The other is a shared "MultiDownloadTasks"
        /// logger used for error output.
        /// </summary>
        private static ILogWriter logWriter = Logger.GetLogger(typeof(PlaylistForm).Name);
        private static ILogWriter ErrorLogWriter = Logger.GetLogger("MultiDownloadTasks");
        /// <summary>
        /// The item whose videos the window shows. UseSimplifiedList reads its VideoCount, and a
        /// null value always selects the full list.
        /// </summary>
        private DliItem currentItem;
        private DliItemInfo currentItemInfo;

        /// <summary>
        /// This is created empty in the constructor, so it is never null afterwards.
        /// </summary>
        private List<Preset> presetList;

        private IList<Preset> presets;
        private Preset convertPreset;
        private string outputFolder;

        private Interop.DliItemComparer itemSorter;
        private PropsProvider propsProvider;
        private object sortLock = new object();

        private bool isLoaded;
        private bool isDownloading;
        private bool isPlaylistReady;
        /// <summary>
        /// This is static, so every PlaylistForm instance shares a single offset value.
        /// </summary>
        private static int listTopOffset;
        private bool selectionHidden;
        private object pendingItem;

        /// <summary>
        /// These delegate fields back the custom event accessors below. Each one is null until its
        /// first handler is added.
        /// </summary>
        private VoidStringDelegate redownloadHandlers;
        private TaskActionClickDelegate pauseHandlers;
        private TaskActionClickDelegate resumeHandlers;
        private TaskActionClickDelegate cancelHandlers;
        private TaskActionClickDelegate learnMoreAction;
        private TagsClickDelegate tagsClicked;
        private object contextTag;
        private ToolStripMenuItem presetsMenuItem;
        private ToolStripMenuItem showAllFormatsMenuItem;
        private VoidDelegate defaultFormatClickHandler;
        private TaskActionClickDelegate showAllFormatsHandlers;

        private IContainer components;
        private Dl2View downloadListView;
        private ContextMenuStrip itemContextMenu;
        private ToolStripMenuItem copyTitlesMenu;
        private ToolStripMenuItem copyLinkMenu;
        private ToolStripMenuItem openInBrowserMenu;
        private ToolStripSeparator separatorAfterDelete;
        private ToolStripMenuItem removeSelectedMenu;
        private ToolStripMenuItem removeAllMenu;
        private ToolStripSeparator separatorAfterMove;
        private ToolStripMenuItem checkAllMenu;
        private ToolStripMenuItem uncheckAllMenu;
        private ToolStripMenuItem openFolderMenu;
        private ToolStripSeparator separatorAfterSelection;
        private Timer refreshTimer;
        private ToolStripMenuItem redownloadSelectedMenu;
        private ToolStripMenuItem sortMenu;
        private ToolStripMenuItem sortByDurationMenu;
        private ToolStripMenuItem sortBySizeMenu;
        private ToolStripSeparator separatorAfterSort;
        private ToolStripMenuItem sortByTitleMenu;
        private ToolStripSeparator separatorAfterProperties;
        private ToolStripMenuItem checkSelectedMenu;
        private ToolStripMenuItem uncheckSelectedMenu;
        private ToolStripMenuItem sortByUploadDateMenu;
        private ToolStripMenuItem invertChecksMenu;
        private ToolStripMenuItem sortByIdMenu;
        private ContextMenuStrip formatMenu;
        private Button closeButton;
        private Label infoLabel;
        private ToolStripMenuItem exportMenu;
        private ToolStripSeparator tagsSeparator;
        private SaveFileDialog saveFileDialog;
        private CheckBox selectAllCheckBox;
        private Label videosInfoLabel;
        private SearchTextBox searchBox;
        private ToolStripMenuItem checkFoundMenu;
        private ToolStripSeparator separatorAfterFilter;
        private ToolStripMenuItem checkMissingMenu;
        private ToolStripMenuItem redownloadFailedMenu;
        private ToolStripMenuItem editTagsMenu;
        private ToolStripSeparator separatorAfterClear;
        private SkinListView simplifiedListView;
        private ColumnHeader nameColumn;
        private ColumnHeader sizeColumn;
        private ColumnHeader statusColumn;
        private ColumnHeader dateColumn;
        private ToolStripMenuItem jumpToCurrentMenu;
        private ToolStripSeparator separatorAfterLog;

        /// <summary>
        /// The smallest height the user can drag the window to. ApplyMaximizedWindowLimits writes
        /// it into ptMinTrackSize.
        /// </summary>
        private const int MINMAX_MINHEIGHT = 385;

        public PlaylistForm(PropsProvider provider)
        {
            // Set first: the Resize handler reads propsProvider through ActiveList.
            propsProvider = provider;
            // This is created before InitializeComponent, so the preset list already exists while
            // the designer code runs.
            presetList = new List<Preset>();
            InitializeComponent();
        }

        /// <summary>
        /// The simplified list is used only when a provider exists, the SimplifiedPlaylist
        /// preference is on, and the current item has 100 or more videos. A playlist of 99 videos
        /// keeps the full list, and one of 100 gets the simplified one. The null checks come first so the later calls never run on null.
        /// </summary>
        private bool UseSimplifiedList()
        {
            return propsProvider != null
                && propsProvider.getBool(Main.Preferences.SimplifiedPlaylist.ToString())
                && currentItem != null
                && currentItem.VideoCount >= 100;
        }

        /// <summary>
        /// Subscribing and unsubscribing only change redownloadHandlers. Removing a handler that
        /// was never added leaves the field unchanged.
        /// </summary>
        public event VoidStringDelegate RedownloadActionClick
        {
            add { redownloadHandlers += value; }
            remove { redownloadHandlers -= value; }
        }

        public event TaskActionClickDelegate PauseActionClick
        {
            add { pauseHandlers += value; }
            remove { pauseHandlers -= value; }
        }

        public event TaskActionClickDelegate ResumeActionClick
        {
            add { resumeHandlers += value; }
            remove { resumeHandlers -= value; }
        }

        public event TaskActionClickDelegate CancelActionClick
        {
            add { cancelHandlers += value; }
            remove { cancelHandlers -= value; }
        }

        public event TaskActionClickDelegate LearnMoreActionClick
        {
            add { learnMoreAction += value; }
            remove { learnMoreAction -= value; }
        }

        public event TagsClickDelegate TagsButtonClick
        {
            add { tagsClicked += value; }
            remove { tagsClicked -= value; }
        }

        /// <summary>
        /// Every message except WM_GETMINMAXINFO goes to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_GETMINMAXINFO = 0x0024;

            switch (m.Msg)
            {
                case WM_GETMINMAXINFO:
                    // base.WndProc is not called for this message, so the struct filled in here is
                    // the only answer the window gives.
                    ApplyMaximizedWindowLimits(m.HWnd, m.LParam);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Reads the MINMAXINFO that lParam points to, changes it, and writes it back in place.
        /// </summary>
        private static void ApplyMaximizedWindowLimits(IntPtr hwnd, IntPtr lParam)
        {
            const uint MONITOR_DEFAULTTONEAREST = 2;

            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

            // The nearest monitor is used, so a window that sits off every monitor still gets a
            // handle.
            IntPtr hmon = WinApiGraphics.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
            // If no monitor handle comes back, the struct is written back unchanged.
            if (hmon != IntPtr.Zero)
            {
                WinApiGraphics.MONITORINFO mi = new WinApiGraphics.MONITORINFO();
                WinApiGraphics.GetMonitorInfo(hmon, ref mi);

                mmi.ptMaxPosition.X = Main.MaximizedModeLeft;
                mmi.ptMaxPosition.Y = 0;
                mmi.ptMaxSize.X = Main.MaximizedModeMaxWidth;
                // The maximized height is the primary screen's height minus 36. For example, a
                // 1080-pixel screen gives 1044, even when the window sits on another monitor.
                mmi.ptMaxSize.Y = Screen.PrimaryScreen.Bounds.Height - 36;

                // The minimum and maximum track widths are the same, so dragging cannot change the
                // width. The height can be dragged between 385 and 1280.
                mmi.ptMaxTrackSize = new POINT(Main.MaximizedModeMaxWidth, 1280);
                mmi.ptMinTrackSize = new POINT(Main.MaximizedModeMaxWidth, MINMAX_MINHEIGHT);
            }

            // Copying the struct back to lParam is what makes the changes take effect.
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        private void OnLoadStartTimer(object sender, EventArgs e)
        {
            // The list gets focus first, and only then is the refresh timer started on load.
            ActiveList.Focus();
            refreshTimer.Enabled = true;
        }

        private void OnResizeLayoutChanged(object sender, EventArgs e)
        {
            // Layout is skipped while the window is minimized.
            if (WindowState != FormWindowState.Minimized)
            {
                // The list starts at the top when selectionHidden is true, and is offset by
                // listTopOffset otherwise.
                ActiveList.Top = selectionHidden ? 0 : listTopOffset;
                // The list fills the space down to the info label. For example, with infoLabel.Top
                // at 400 and a top offset of 40, the height is 360.
                ActiveList.Height = infoLabel.Top - ActiveList.Top;
                ActiveList.Refresh();
            }
        }
    }
}
