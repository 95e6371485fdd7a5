/*
 * Declares the options dialog as a partial class over OptionsFormBase, holding the settings
 * controls for its general, output, proxy, advanced, tags, filename, registration and accounts
 * tabs. Four events keep their handlers in private delegate fields and change them with a
 * lock-free compare-and-swap loop. The static constructor runs once per type and fills the shared
 * date-format list and separator items. Each instance constructor builds its source names, creates
 * the shared logger if needed, runs component setup, attaches a DPI layout adjuster, stores the
 * caller's preset list, loads log levels into their combo, and then calls Init and
 * InitializeLayout in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Resources;


namespace FreeAllDownload
{
    #region OptionsForm

    public partial class OptionsForm : OptionsFormBase
    {
        private const string PrerequisiteCheckKey = "PrerequisiteCheck";
        private const int MaxPresetCount = 6;

        /// <summary>
        /// Six fixed RGB colors, created per instance as fields because C# does not allow Color
        /// values to be const.
        /// </summary>
        private Color defaultLabelColor = Color.FromArgb( 0xe2, 0xe3, 0xea );
        private Color grayBorderColor = Color.FromArgb( 0xab, 0xad, 0xb3 );
        private Color accentColor = Color.FromArgb( 0xe3, 0xe9, 0xef );
        private Color mediumBlueColor = Color.FromArgb( 0xb5, 0xcf, 0xe7 );
        private Color darkBlueColor = Color.FromArgb( 0x3d, 0x7b, 0xad );
        private Color lightBlueColor = Color.FromArgb( 0xb7, 0xd9, 0xed );

        private VoidDelegate clearHistoryHandlers;
        /// <summary>
        /// Handlers for ClearHistoryClicked are stored in the clearHistoryHandlers field, so raising this
        /// event means invoking clearHistoryHandlers.
        /// </summary>
        public event VoidDelegate ClearHistoryClicked
        {
            // Lock-free add: snapshot the field, combine the new handler with the snapshot, and
            // let CompareExchange store the result only if the field still equals the snapshot.
            // CompareExchange returns the field's actual value, so if another thread changed it
            // meanwhile, assumed != ea and the loop retries from that newer value. Two concurrent
            // adds therefore both end up in the list instead of one overwriting the other.
            // Combining with a null snapshot yields just the new handler.
            add { VoidDelegate ea = clearHistoryHandlers; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Combine( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref clearHistoryHandlers, newVoidEvent, assumed); } while (assumed != ea); }
            // Same retry loop as add, but with Delegate.Remove, which drops the last matching
            // entry. Removing the only handler leaves the field null. Removing a handler that is
            // not present returns the list unchanged, the exchange succeeds, and the loop ends.
            remove { VoidDelegate ea = clearHistoryHandlers; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Remove( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref clearHistoryHandlers, newVoidEvent, assumed); } while (assumed != ea); }
        }

        private VoidDelegate resetToDefaultsHandlers;
        /// <summary>
        /// Handlers for ResetToDefaultsClicked are stored in the resetToDefaultsHandlers field, which is what
        /// must be invoked to raise it.
        /// </summary>
        public event VoidDelegate ResetToDefaultsClicked
        {
            // Same compare-and-swap add as ClearHistoryClicked, applied to
            // resetToDefaultsHandlers.
            add { VoidDelegate ea = resetToDefaultsHandlers; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Combine( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref resetToDefaultsHandlers, newVoidEvent, assumed); } while (assumed != ea); }
            // Retrying remove; the field becomes null once the last handler is gone.
            remove { VoidDelegate ea = resetToDefaultsHandlers; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Remove( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref resetToDefaultsHandlers, newVoidEvent, assumed); } while (assumed != ea); }
        }

        /// <summary>
        /// Backing store for PerformRegistration. Invoking it raises the event, and it stays null
        /// until a handler is added.
        /// </summary>
        private PerformRegistrationDelegate performRegistrationDelegate;
        public event PerformRegistrationDelegate PerformRegistration
        {
            // Both accessors use the same snapshot, combine or remove, and CompareExchange retry
            // loop as the events above.
            add { PerformRegistrationDelegate ea = performRegistrationDelegate ; PerformRegistrationDelegate assumed;
                do { assumed = ea; PerformRegistrationDelegate newVoidEvent = ( PerformRegistrationDelegate )( Delegate.Combine( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref performRegistrationDelegate , newVoidEvent, assumed); } while (assumed != ea); }
            remove { PerformRegistrationDelegate ea = performRegistrationDelegate ; PerformRegistrationDelegate assumed;
                do { assumed = ea; PerformRegistrationDelegate newVoidEvent = ( PerformRegistrationDelegate )( Delegate.Remove( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref performRegistrationDelegate , newVoidEvent, assumed); } while (assumed != ea); }
        }

        /// <summary>
        /// Backing store for InstallToolbar. It is null while no handler is attached, so a raise
        /// must allow for null.
        /// </summary>
        private VoidDelegate installToolbar;
        public event VoidDelegate InstallToolbar
        {
            // Same lock-free add and remove pattern, retrying until no other thread has changed
            // installToolbar in between.
            add { VoidDelegate ea = installToolbar; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Combine( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref installToolbar, newVoidEvent, assumed); } while (assumed != ea); }
            remove { VoidDelegate ea = installToolbar; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Remove( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref installToolbar, newVoidEvent, assumed); } while (assumed != ea); }
        }

        ListViewItem ListItemStartup;
        ListViewItem ListItemDownloads;
        ListViewItem ListItemProxy;
        ListViewItem DownloadDateItem;
        ListViewItem AuthorItem;
        ListViewItem ListItemOther;

        /// <summary>
        /// Starts on the General tab.
        /// </summary>
        TabType currentTab = TabType.General;

        /// <summary>
        /// Static, so one logger is shared by every instance. The first constructed form creates
        /// it, named after that instance's runtime type name.
        /// </summary>
        private static ILogWriter logger;
        private int savedLanguageIndex = 0;
        /// <summary>
        /// Starts at 5 before any saved setting is applied.
        /// </summary>
        private int logLevel = 5;

        /// <summary>
        /// Static map shared by all instances. It is created empty in the static constructor before
        /// BuildSeparatorItems runs.
        /// </summary>
        private static IDictionary<string, string> separators;

        /// <summary>
        /// The constructor stores the caller's list reference itself, so later changes the caller
        /// makes to that list are visible here.
        /// </summary>
        private IList<Preset> presets;
        // Position in presetCombo -> index in presets, which FillAdvancedVideoPresets filters.
        private List<int> presetIndexes = new List<int>();

        /// <summary>
        /// Static, so a single count is shared across all instances of the form.
        /// </summary>
        private static int formCounter;
        /// <summary>
        /// Created in the constructor only after InitializeComponent has run.
        /// </summary>
        private DpiLayoutAdjuster formHandler;
        /// <summary>
        /// Set in each constructor to three entries, before component setup.
        /// </summary>
        private IList<string> sourceNames;
        /// <summary>
        /// Static array of exactly eleven entries, filled once in the static constructor.
        /// </summary>
        private static string[] dateFormatItems;
        private bool activationFailed;

        private IContainer Components;
        private Button cancelButton;
        private Button okButton;
        private ToolTip toolTip;
        private Label infoLabel;
        private LinkLabel helpLink;
        private FolderBrowserDialog folderBrowser;
        private IconButton updateButton;
        private ContextMenuStrip folderMenu;
        private ToolStripMenuItem defaultFolderMenuItem;
        private TabPage proxyTab;
        private TextBox proxyPasswordBox;
        private TextBox proxyUserBox;
        private TextBox proxyHostBox;
        private TextBox proxyPortBox;
        private ComboBox proxyModeCombo;
        private LinkLabel websiteLink;
        private Label proxyPasswordLabel;
        private Label proxyUserLabel;
        private Label proxyHostLabel;
        private Label proxyPortLabel;
        private TabPage advancedTab;
        private CheckBox show3DFormatsCheck;
        private ComboBox languageCombo;
        private Label qualityLabel;
        private Label formatLabel;
        private Button clearHistoryButton;
        private CheckBox saveHistoryCheck;
        private Button reportLogButton;
        private Button bottomButton;
        private CheckBox accessibilityCheck;
        private Button openLogsButton;
        private Label bitrateLabel;
        private Label threadsLabel;
        private ComboBox logLevelCombo;
        private Label logLevelLabel;
        private CheckBox enableLoggingCheckBox;
        private CheckBox notifyCheck;
        private CheckBox autoDownloadCheck;
        private CheckBox autoPasteCheck;
        private TabPage tagsTab;
        private TextBox defaultCommentBox;
        private Label userAgentLabel;
        private CheckBox addArtworkCheck;
        private CheckBox writeYearCheck;
        private CheckBox autoCompleteTagsCheck;
        private CheckBox useSiteTitleCheck;
        private CheckBox autoNumberTracksCheck;
        private TabPage filenameTab;
        private IconButton moveDownButton;
        private IconButton moveUpButton;
        private Label cacheSizeLabel;
        private Label bottomRightLabel;
        private Label bottomLeftLabel;
        private Label pluginLabel;
        private Label versionLabel;
        private ListView namePartList;
        private ColumnHeader nameHeader;
        private TextBox nameSuffixBox;
        private TextBox namePrefixBox;
        private Label pathLabel;
        private CheckBox replaceUmlautsCheck;
        private CheckBox reverseEnumerationCheck;
        private CheckBox separateEnumerationCheck;
        private Label searchLabel;
        private Label namePreviewLabel;
        private ComboBox separatorCombo;
        private Label themeLabel;
        private Label updateLabel;
        private Label pluginHintLabel;
        private TabPage outputTab;
        private CheckBox formatCheckBox;
        private CheckBox m3uPlaylistCheck;
        private ComboBox presetCombo;
        private CheckBox overwriteExistingCheck;
        private CheckBox keepOriginalCheck;
        private TextBox outputFolderTextBox;
        private Label timeoutLabel;
        private CheckBox skipExistingCheck;
        private CheckBox itunesPlaylistCheck;
        private Label portLabel;
        private Label hostLabel;
        private SplitButton browseFolderButton;
        private TabPage generalTab;
        private CheckBox fullDetectionCheck;
        private NumericUpDown maxPlaylistVideosUpDown;
        private Label maxPlaylistVideosLabel;
        private CheckBox askItunesUnsupportedCheck;
        private CheckBox enableSoundsCheck;
        private CheckBox askPasteUrlsCheck;
        private CheckBox askPastePlaylistCheck;
        private CheckBox firefoxMenuCheck;
        private CheckBox ieMenuCheck;
        private CheckBox browserMenuCheck;
        private CheckBox shutDownCheck;
        private TabPage registrationTab;
        private TextBox activationKeyBox;
        private Label licenseLabel;
        private LinkLabel buyLink;
        private NumericUpDown accelerationConnectionsBox;
        private Label accelerationInfoLabel;
        private CheckBox accelerationCheck;
        private Label trialLabel;
        private PictureBox gpuLogoPicture;
        private CheckBox acceleratedDownloadCheck;
        private LinkLabel accelerationHelpLink;
        private PictureBox bannerBox;
        private TabControl mainTabs;
        private CheckBox simplifiedPlaylistCheck;
        private CheckBox limit3ThreadsCheck;
        private NumericUpDown proxyConnectionsBox;
        private Label proxyConnectionsLabel;
        private Button browseButton;
        private NumericUpDown maxTitleLengthUpDown;
        private CheckBox limitTitleCheck;
        private CheckBox fifoCheck;
        private ComboBox dateFormatCombo;
        private Label toolsInfoLabel;
        private ComboBox clearHistoryCombo;
        private Label clearHistoryLabel;
        private Label accelerationLabel;
        private Button activateButton;
        private CheckBox parseDMPlaylistsCheck;
        private CheckBox beepCheck;
        private Panel buttonPanel;
        private TabPage accountsTab;
        private TextBox nicoPasswordBox;
        private TextBox nicoLoginBox;
        private Label creditsLabel;
        private Label versionInfoLabel;
        private ComboBox videoSiteCombo;
        private Label localeLabel;
        private ComboBox qualityCombo;
        private CheckBox minimizeToTrayCheck;
        private CheckBox autoRedownloadCheck;
        private ComboBox cookiePolicyCombo;
        private CheckBox useCookiesCheck;
        private CheckBox playlistFolderCheck;
        private CheckBox convertAfterDownloadCheck;
        private CheckBox subtitlesCheck;
        private ComboBox updateCheckCombo;
        private Label sizeLabel;
        private CheckBox conversionPriorityCheck;
        private NumericUpDown maxSpeedUpDown;
        private Label maxSpeedLabel;
        private CheckBox saveCoverCheck;

        //------------------------------------------------------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        static OptionsForm()
        {
            // Runs once, before the type is first used, so every instance sees the same separators
            // and dateFormatItems.
            separators = new Dictionary<string, string>();
            // The size is fixed at 11 and indices 0 to 10 are all filled below, so adding or
            // removing an entry means changing this size as well.
            string[] items = new string[11];
            // Each entry is loaded by numeric id through Localization.PayloadLoader.DecryptText.
            // The ids carry no meaning here, so keep each id paired with its index.
            items[0] = Localization.PayloadLoader.DecryptText( 47900 );
            items[1] = Localization.PayloadLoader.DecryptText( 47924 );
            items[2] = Localization.PayloadLoader.DecryptText( 47944 );
            items[3] = Localization.PayloadLoader.DecryptText( 47968 );
            items[4] = Localization.PayloadLoader.DecryptText( 47988 );
            items[5] = Localization.PayloadLoader.DecryptText( 48012 );
            items[6] = Localization.PayloadLoader.DecryptText( 48036 );
            items[7] = Localization.PayloadLoader.DecryptText( 48056 );
            items[8] = Localization.PayloadLoader.DecryptText( 48080 );
            items[9] = Localization.PayloadLoader.DecryptText( 48100 );
            items[10] = Localization.PayloadLoader.DecryptText( 48124 );
            // Assigned only after all eleven slots are set.
            dateFormatItems = items;
            // Called last, after separators and dateFormatItems have both been assigned.
            BuildSeparatorItems();
        }

        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        public OptionsForm( Form parent, IList<Preset> presets ) : base( parent )
        {
            // The three names are loaded by numeric id, in list order, before any control exists.
            sourceNames = new List<string>()
            {
                Localization.PayloadLoader.DecryptText( 48148 ),
                Localization.PayloadLoader.DecryptText( 48178 ),
                Localization.PayloadLoader.DecryptText( 48208 )
            };
            // The logger is created only when none exists yet. Any later instance, including one
            // of a derived type, reuses the first instance's logger.
            if ( logger == null )
                logger = Logger.GetLogger( this.GetType().Name );
            //
            InitializeComponent();
            // The adjuster receives this form after component setup has run.
            formHandler = new DpiLayoutAdjuster( this );
            this.presets = presets;
            // This must follow InitializeComponent, because it adds the GetLogginLevels result to
            // logLevelCombo's items.
            logLevelCombo.Items.AddRange( GetLogginLevels() );
            // Init and then InitializeLayout run last, after presets is stored and the log-level
            // items are loaded, so both can read those values.
            Init();
            InitializeLayout();
        }
    }

    #endregion
}
