/*
 * Nested types of the Main form: a Preferences enum, private callback delegate types, a DPI layout
 * adjuster and two small helpers that show message boxes. DpiLayoutAdjuster moves two controls on
 * high-DPI screens and returns layout values, some reduced by 8 pixels when no visual theme is
 * active. Its static helpers cast untyped object arguments to Control or Font. ExitPrompt uses the
 * mainForm of its UpdateContext as the owner of its dialog, so both objects must have their fields
 * set before ShowExitPrompt is called.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.RockIdHelper;
using DVDVideoSoft.Controls;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// Every member has an explicit number, so moving a member in the list does not change its
        /// value. A new member needs an unused number, because C# allows two names with the same
        /// value and they would then compare equal.
        /// </summary>
        public enum Preferences
        {
            AddArtWork = 0
            , AddToFFCtxMenu = 1
            , AddToIECtxMenu = 2
            , AskAboutItunesUnsupportedFiles = 3
            , AskToPasteAddedUrls = 4
            , AskToPastePlaylist = 5
            , AudioOnlyOptimizedDetection = 6
            , AutoDownload = 7
            , AutoPasteUrl = 8
            , AutoRedownloadFailedVideos = 9
            , ConversionNeeded = 10
            , ConversionTaskCount = 11
            , ClearHistoryIndex = 12
            , CreateFolderForPlaylist = 13
            , ConversionAfterDownload = 14
            , ConversionPriority = 15
            , DateFormat = 16
            , DontShow3rdPartyWarning = 17
            , DownloadSubtitles = 18
            , EnableAcceleratedDownload = 19
            , EnableExtraDebugLogs = 20
            , EnableTestLogs = 21
            , EnumerateOutputFileNames = 22
            , FIFOProcessing = 23
            , FullDetection = 24
            , HistoryFormHeight = 25
            , HistoryFormLocation = 26
            , IncludeAuthorName = 27
            , IncludeResolutionStandard = 28
            , MaxVideoCountForPlaylist = 29
            , MinimizeToSystemTray = 30
            , MoreYTPrograms = 31
            , NameFormatOrder = 32
            , NeedAccount = 33
            , NicoVideoLogin = 34
            , NicoVideoPasswd = 35
            , NonVisualAccessSupport = 36
            , NotifyAboutRunningAvg = 37
            , NumberOfConnections = 38
            , NumberOfConnectionsThroughProxy = 39
            , OverrideExistingFiles = 40
            , ParseDMPlaylists = 41
            , PasteAddedUrls = 42
            , PasteVideoAsPlaylist = 43
            , PreferMP4 = 44
            , Reserved = 45
            , ReverseEnumeration = 46
            , ReplaceUmlauts = 47
            , SaveDownloadList = 48
            , SaveHistory = 49
            , SaveCover = 50
            , SeparateEnumeration = 51
            , Show3DFormats = 52
            , ShowPopularMenu = 53
            , SkipDownloading = 54
            , SlotsForContentDownload = 55
            , SlotsForConversion = 56
            , SlotsForInfoDownload = 57
            , SimplifiedPlaylist = 58
            , StartViewMode = 59
            , LastClearHistoryTme = 60
            , LimitDownloadTo3threads = 61
            , LimitTitleSize = 62
            , MaxTitleLength = 63
            , UseYTTitle = 64
            , CollectStatistics = 65
            , CollectStatisticsExtMethod = 66
            , DownloadMaxSpeed = 67
        }

        #region private members
        /// <summary>
        /// Callback signature that takes parsed tag data, an error id, a DictHelper and a flag for
        /// silent handling.
        /// </summary>
        private delegate void ApplyTagsCallback(TagsInfo tagsInfo, int errId,
            DictHelper dict, bool silence);

        private delegate void ItemErrorHandler(DliItem it, string sError);

        private delegate void ItemsStateHandler();

        private delegate void Callback();

        private delegate void ViewRefreshHandler();

        /// <summary>
        /// Uses the ActivationData and ActivationResult types from SubscriptionMgr2, so changing
        /// those types changes this signature.
        /// </summary>
        private delegate DVDVideoSoft.SubscriptionMgr2.ActivationResult ActivationCallback(
            DVDVideoSoft.SubscriptionMgr2.ActivationData data);

        private delegate void AdsDelayHandler(AdsHelper.CommonAdsUrl lnk, int delayInMs);
        #endregion

        private partial class DpiLayoutAdjuster : LayoutAdjusterBase
        {
            /// <summary>
            /// Acts only when the owner's horizontal DPI is above 96, the 100% scaling baseline,
            /// and the program ID is one of two converters. For example, at dpiX 120 with
            /// FreeYouTubeToDVDConverter and locationAbove (10,20), the preset combo box moves to
            /// (10,19) and the action button moves to one pixel below locationBelow. At 96 DPI or
            /// below, nothing moves.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void AdjustOnDpiChange(string e)
            {
                if (((LocalizableForm)owner).dpiX > 96f)
                {
                    if (Programs.GetProgramID(e) ==
                        Programs.ID.FreeYouTubeToMP3ConverterClassic
                        || Programs.GetProgramID(e) ==
                        Programs.ID.FreeYouTubeToDVDConverter)
                    {
                        ((Control)(((Main)owner)).presetComboBox).Location =
                            new Point(locationAbove.X, locationAbove.Y - 1);
                        ((Control)(((Main)owner)).ActionButton).Location =
                            new Point(locationBelow.X, locationBelow.Y + 1);
                    }
                }
            }

            /// <summary>
            /// Returns a layout value chosen by index, and -1 for any index other than 0, 1 or 2.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override object Get(int e)
            {
                int aux = e;
                if (aux == 0)
                {
                    return specificFlags[0];
                }
                else if (aux == 1)
                {
                    // IsThemeActive returns zero when visual styles are off. Slot 1 is then
                    // reduced by 8, for example 40 becomes 32. The (int) cast requires that
                    // element to hold a boxed int, otherwise it throws InvalidCastException.
                    if (NativeMethods.IsThemeActive() == 0)
                    {
                        return (int)specificFlags[1] - 8;
                    }
                    return specificFlags[1];
                }
                else if (aux == 2)
                {
                    // The first call caches the owner's current Height under the
                    // MaximizedModeMaxWidth key. Later calls reuse that cached value even if the
                    // form has been resized since.
                    if (!initialDimensionsWidth.ContainsKey(Main.
                        MaximizedModeMaxWidth.ToString()))
                    {
                        initialDimensionsWidth[Main.MaximizedModeMaxWidth.ToString()] =
                            ((Control)owner).Height;
                    }
                    // Subtracts 8 only when no theme is active, so a cached height of 600 gives
                    // 592 without a theme and 600 with one.
                    return
                        initialDimensionsWidth[Main.MaximizedModeMaxWidth.ToString()] -
                        (NativeMethods.IsThemeActive() != 0 ? 0 : 8);
                }
                return -1;
            }

            /// <summary>
            /// Each static helper casts its object argument directly. A value of the wrong type
            /// throws InvalidCastException, and null throws NullReferenceException when the member
            /// is accessed.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetControlWidth(object e)
            {
                return ((Control)e).Width;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetControlFont(object e)
            {
                return ((Control)e).Font;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Point GetControlLocation(object e)
            {
                return ((Control)e).Location;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetControlLeft(object e, int left)
            {
                ((Control)e).Left = left;
            }

            /// <summary>
            /// These three Font helpers expect a Font, such as the value returned by
            /// GetControlFont, not a Control.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetFontFamily(object e)
            {
                return ((Font)e).FontFamily;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static float GetFontSize(object e)
            {
                return ((Font)e).Size;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static FontStyle GetFontStyle(object e)
            {
                return ((Font)e).Style;
            }

            /// <summary>
            /// A null font passes the cast unchanged, so what happens then is left to the
            /// Control.Font setter.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetControlFont(object e, object font)
            {
                ((Control)e).Font = (Font)font;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetControlLocation(object e, Point location)
            {
                ((Control)e).Location = location;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetControlText(object e)
            {
                return ((Control)e).Text;
            }

            /// <summary>
            /// The text argument must be a string or null; any other type fails the cast.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetControlText(object e, object text)
            {
                ((Control)e).Text = (string)text;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetControlHeight(object e)
            {
                return ((Control)e).Height;
            }
        }

        /// <summary>
        /// Carries the silent flag and the main form for Show2. Set mainForm before calling,
        /// because Show2 dereferences it at once.
        /// </summary>
        private sealed class UpdateContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public UpdateContext()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Show2()
            {
                // Item counts cannot be negative, so this returns early only when the download
                // view is empty, and no message is shown in that case.
                if (mainForm.downloadView.Items.Count <= 0)
                {
                    return;
                }
                if (!silent)
                {
                    // Passing mainForm as the owner makes the dialog modal over the main window.
                    // The caption text comes from DecryptText.
                    MessageBox.Show(this.mainForm, DVDVideoSoft.YouTubeResources.Strings.
                        DynUpdateApplied, Localization.PayloadLoader.DecryptText(75836));
                }
            }
            public bool silent;
            public Main mainForm;
        }

        private sealed class ExitPrompt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ExitPrompt()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ShowExitPrompt()
            {
                // A retCode of exactly 2 skips the message. Any other value, including 0, shows it
                // before exiting.
                if (retCode != 2)
                {
                    MessageBox.Show(this.notifier.mainForm, Localization.PayloadLoader.DecryptText(75870),
                        Localization.PayloadLoader.DecryptText(75992));
                }
                // Runs whether or not the message was shown, so every call ends by asking the
                // application to exit.
                Application.Exit();
            }
            /// <summary>
            /// Must be set before ShowExitPrompt is called, since its mainForm is read whenever
            /// retCode is not 2.
            /// </summary>
            public Main.UpdateContext notifier;
            public int retCode;
        }
    }
}
