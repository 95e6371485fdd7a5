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
        /// FromArgb with three arguments sets alpha to 255, so these colors are fully opaque. For
        /// example, 0xe2, 0xe3, 0xea is red 226, green 227, blue 234.
        /// </summary>
        private Color defaultLabelColor = Color.FromArgb( 0xe2, 0xe3, 0xea );
        private Color grayBorderColor = Color.FromArgb( 0xab, 0xad, 0xb3 );
        private Color accentColor = Color.FromArgb( 0xe3, 0xe9, 0xef );
        private Color mediumBlueColor = Color.FromArgb( 0xb5, 0xcf, 0xe7 );
        private Color darkBlueColor = Color.FromArgb( 0x3d, 0x7b, 0xad );
        private Color lightBlueColor = Color.FromArgb( 0xb7, 0xd9, 0xed );

        private VoidDelegate ApplyCallback;
        /// <summary>
        /// Handlers for ClearHistoryClicked are stored in the ApplyCallback field, so raising this
        /// event means invoking ApplyCallback.
        /// </summary>
        public event VoidDelegate ClearHistoryClicked
        {
            // The add accessor runs a lock-free compare-and-swap loop. It builds a new combined
            // delegate from the value it read, then swaps it in only if the field still holds that
            // value. If another thread changed the field in between, it retries with the fresh
            // value, so no subscription is lost.
            add { VoidDelegate ea = ApplyCallback; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Combine( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref ApplyCallback, newVoidEvent, assumed); } while (assumed != ea); }
            // Delegate.Remove returns null once the last handler is gone, so the backing field can
            // be null after this and must be checked before invoking.
            remove { VoidDelegate ea = ApplyCallback; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Remove( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref ApplyCallback, newVoidEvent, assumed); } while (assumed != ea); }
        }

        private VoidDelegate SaveCallback;
        /// <summary>
        /// Handlers for ResetToDefaultsClicked are stored in the SaveCallback field, which is what
        /// must be invoked to raise it.
        /// </summary>
        public event VoidDelegate ResetToDefaultsClicked
        {
            // This uses the same compare-and-swap loop as ClearHistoryClicked. Delegate.Combine
            // returns a new delegate, so readers holding the old value are unaffected.
            add { VoidDelegate ea = SaveCallback; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Combine( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref SaveCallback, newVoidEvent, assumed); } while (assumed != ea); }
            remove { VoidDelegate ea = SaveCallback; VoidDelegate assumed;
                do { assumed = ea; VoidDelegate newVoidEvent = ( VoidDelegate )( Delegate.Remove( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref SaveCallback, newVoidEvent, assumed); } while (assumed != ea); }
        }

        private PerformRegistrationDelegate performRegistrationDelegate;
        public event PerformRegistrationDelegate PerformRegistration
        {
            // This uses the same lock-free add and remove as the other events, backed by
            // performRegistrationDelegate.
            add { PerformRegistrationDelegate ea = performRegistrationDelegate ; PerformRegistrationDelegate assumed;
                do { assumed = ea; PerformRegistrationDelegate newVoidEvent = ( PerformRegistrationDelegate )( Delegate.Combine( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref performRegistrationDelegate , newVoidEvent, assumed); } while (assumed != ea); }
            remove { PerformRegistrationDelegate ea = performRegistrationDelegate ; PerformRegistrationDelegate assumed;
                do { assumed = ea; PerformRegistrationDelegate newVoidEvent = ( PerformRegistrationDelegate )( Delegate.Remove( assumed, value ) );
                     ea = System.Threading.Interlocked.CompareExchange (ref performRegistrationDelegate , newVoidEvent, assumed); } while (assumed != ea); }
        }

        private VoidDelegate installToolbar;
        public event VoidDelegate InstallToolbar
        {
            // This uses the same lock-free add and remove, backed by installToolbar.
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
        /// A new form starts on the General tab.
        /// </summary>
        TabType currentTab = TabType.General;

        /// <summary>
        /// The logger is static, so every instance shares it. It is created only by the first
        /// constructor that finds it null.
        /// </summary>
        private static ILogWriter logger;
        private int savedIndex = 0;
        private int logLevel = 5;

        /// <summary>
        /// These are static and filled once in the static constructor, before any instance or
        /// static member is used.
        /// </summary>
        private static IDictionary<string, string> localizedStrings;

        private IList<Preset> presets;
        // Position in ThemeComboBox -> index in presets, which FillAdvancedVideoPresets filters.
        private List<int> presetIndexes = new List<int>();

        private static int formCounter;
        private DpiLayoutAdjuster formHandler;
        private IList<string> sourceNames;
        private static string[] dateFormatItems;
        private bool activationFailed;

        private IContainer Components;
        private Button closeButton;
        private Button cancelButton;
        private ToolTip toolTip;
        private Label infoLabel;
        private LinkLabel helpLink;
        private FolderBrowserDialog folderBrowser;
        private IconButton addFolderButton;
        private ContextMenuStrip itemContextMenu;
        private ToolStripMenuItem removeMenuItem;
        private TabPage generalTab;
        private TextBox downloadFolderBox;
        private TextBox tempFolderBox;
        private TextBox proxyHostBox;
        private TextBox proxyPortBox;
        private ComboBox languageCombo;
        private LinkLabel websiteLink;
        private Label generalInfoLabel;
        private Label tempFolderLabel;
        private Label proxyHostLabel;
        private Label proxyPortLabel;
        private TabPage downloadsTab;
        private CheckBox autoStartCheck;
        private ComboBox languageCombo2;
        private Label qualityLabel;
        private Label formatLabel;
        private Button resetButton;
        private CheckBox keepOriginalCheck;
        private Button editButton;
        private Button bottomButton;
        private CheckBox overwriteCheck;
        private Button testButton;
        private Label bitrateLabel;
        private Label threadsLabel;
        private ComboBox logLevelCombo;
        private Label logLevelLabel;
        private CheckBox enableLoggingCheckBox;
        private CheckBox notifyCheck;
        private CheckBox soundCheck;
        private CheckBox minimizeCheck;
        private TabPage advancedTab;
        private TextBox userAgentBox;
        private Label userAgentLabel;
        private CheckBox cookiesCheck;
        private CheckBox certificateCheck;
        private CheckBox redirectCheck;
        private CheckBox compressCheck;
        private CheckBox http2Check;
        private TabPage toolsTab;
        private IconButton clearCacheButton;
        private IconButton openLogButton;
        private Label cacheSizeLabel;
        private Label bottomRightLabel;
        private Label bottomLeftLabel;
        private Label pluginLabel;
        private Label versionLabel;
        private ListView fileList;
        private ColumnHeader nameHeader;
        private TextBox searchBox;
        private TextBox pathBox;
        private Label pathLabel;
        private CheckBox enablePluginCheck;
        private CheckBox StartupCheckBox;
        private CheckBox TrayCheckBox;
        private Label searchLabel;
        private Label languageLabel;
        private ComboBox namedValueCombo;
        private Label themeLabel;
        private Label updateLabel;
        private Label pluginHintLabel;
        private TabPage networkTab;
        private CheckBox formatCheckBox;
        private CheckBox proxyAuthCheck;
        private ComboBox ThemeComboBox;
        private CheckBox ProxyCheckBox;
        private CheckBox keepAliveCheck;
        private TextBox outputFolderTextBox;
        private Label timeoutLabel;
        private CheckBox ProxyAuthCheckBox;
        private CheckBox bandwidthCheck;
        private Label portLabel;
        private Label hostLabel;
        private SplitButton saveSplitButton;
        private TabPage presetsTab;
        private CheckBox presetEnabledCheck;
        private NumericUpDown threadsUpDown;
        private Label presetLabel;
        private CheckBox sortCheck;
        private CheckBox filterCheck;
        private CheckBox previewCheck;
        private CheckBox confirmCheck;
        private CheckBox autoUpdateCheckBox;
        private CheckBox keepOpenCheckBox;
        private CheckBox hideCheck;
        private CheckBox pinCheck;
        private TabPage registrationTab;
        private TextBox activationKeyBox;
        private Label licenseLabel;
        private LinkLabel buyLink;
        private NumericUpDown accelerationConnectionsBox;
        private Label accelerationInfoLabel;
        private CheckBox accelerationCheck;
        private Label trialLabel;
        private PictureBox gpuLogoPicture;
        private CheckBox emailCheck;
        private LinkLabel accelerationHelpLink;
        private PictureBox bannerBox;
        private TabControl mainTabs;
        private CheckBox startupCheck;
        private CheckBox trayCheck;
        private NumericUpDown connectionsBox;
        private Label delayLabel;
        private Button browseButton;
        private NumericUpDown ThreadCountUpDown;
        private CheckBox ThreadLimitCheckBox;
        private CheckBox dnsCheck;
        private ComboBox dateFormatCombo;
        private Label toolsInfoLabel;
        private ComboBox downloadsCombo;
        private Label outputFormatLabel;
        private Label accelerationLabel;
        private Button activateButton;
        private CheckBox shutdownCheck;
        private CheckBox beepCheck;
        private Panel buttonPanel;
        private TabPage aboutTab;
        private TextBox notesBox;
        private TextBox aliasTextBox;
        private Label creditsLabel;
        private Label versionInfoLabel;
        private ComboBox localeCombo;
        private Label localeLabel;
        private ComboBox LanguageComboBox;
        private CheckBox autoCloseCheck;
        private CheckBox checkUpdatesCheck;
        private ComboBox fontCombo;
        private CheckBox animateCheck;
        private CheckBox networkOptionCheck;
        private CheckBox shadowCheck;
        private CheckBox roundCheck;
        private ComboBox sizeCombo;
        private Label sizeLabel;
        private CheckBox limitCheck;
        private NumericUpDown maxItemsUpDown;
        private Label maxSpeedLabel;
        private CheckBox loopCheck;

        //------------------------------------------------------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        static OptionsForm()
        {
            // The static constructor runs once per AppDomain. Both static fields are assigned
            // before BuildSeparatorItems is called.
            localizedStrings = new Dictionary<string, string>();
            // The array is filled completely in a local and only then assigned to dateFormatItems,
            // so the field never holds a partly filled array.
            string[] items = new string[11];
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
            dateFormatItems = items;
            BuildSeparatorItems();
        }

        /// <summary>
        /// NoInlining makes the JIT keep this constructor as its own call frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        public OptionsForm( Form parent, IList<Preset> presets ) : base( parent )
        {
            // sourceNames is per instance and built before InitializeComponent, so it already
            // exists while the controls are being created.
            sourceNames = new List<string>()
            {
                Localization.PayloadLoader.DecryptText( 48148 ),
                Localization.PayloadLoader.DecryptText( 48178 ),
                Localization.PayloadLoader.DecryptText( 48208 )
            };
            // The logger is named after the runtime type, so a derived form would name it after
            // the subclass. Whichever instance is constructed first fixes the name for all later
            // ones.
            if ( logger == null )
                logger = Logger.GetLogger( this.GetType().Name );
            //
            InitializeComponent();
            // This is created after InitializeComponent, so the form's controls already exist when
            // the adjuster receives the form.
            formHandler = new DpiLayoutAdjuster( this );
            // The caller's list reference is stored as is, so later changes to that list are seen
            // by this form.
            this.presets = presets;
            // The log level list is filled before Init and InitializeLayout run, so its items are
            // present when those methods execute.
            logLevelCombo.Items.AddRange( GetLogginLevels() );
            Init();
            InitializeLayout();
        }
    }

    #endregion
}
