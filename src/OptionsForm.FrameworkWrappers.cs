/*
 * Gives the options form static helpers. Each one casts its object arguments to a concrete Windows
 * Forms, drawing, IO, diagnostics, threading or resource type and does one property read or write,
 * method call or event subscription. The helpers share no state. Results come back boxed as object
 * or as a plain value type, so the receiver must cast back to the real type, and a wrong type
 * throws InvalidCastException at the cast. Some helpers only make sense in sequence: add links and
 * then read their data on click, set a folder path, show the dialog and read the path back, or
 * suspend layout before building controls.
 */
namespace FreeAllDownload
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Diagnostics;
    using System.Windows.Forms;
    using DVDVideoSoft;
    using DVDVideoSoft.DialogForms;
    using DVDVideoSoft.Resources;
    using DVDVideoSoft.YouTubeResources;
    using System.Runtime.CompilerServices;

    public partial class OptionsForm : OptionsFormBase
    {
        /// <summary>
        /// Assigning Height changes the control's bounds, and the control may clamp the height to
        /// its MinimumSize or MaximumSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlHeight(System.Object control, System.Int32 height) { ((System.Windows.Forms.Control)control).Height = height; }
        /// <summary>
        /// Local wall-clock time with Kind set to Local, suited to differences computed by
        /// GetTimeDifference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.DateTime GetCurrentTime() { var x = System.DateTime.Now; return x; }
        /// <summary>
        /// Plain subtraction with no clamping: later 10:00 minus earlier 09:30 gives 00:30:00, and
        /// swapping the arguments gives a negative span.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.TimeSpan GetTimeDifference(System.DateTime later, System.DateTime earlier) { var x = later - earlier; return x; }
        /// <summary>
        /// Returns the resource property boxed as object, so it must be cast back to string before
        /// formatting or display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetLicenseExpiredMessage() { var x = DVDVideoSoft.Resources.CommonData.LicenseHasExpired; return x; }
        /// <summary>
        /// Boxed resource value, typically used as a format text once cast to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSubscriptionValidMessage() { var x = DVDVideoSoft.YouTubeResources.Strings.YourSubscriptionIsValidForDays; return x; }
        /// <summary>
        /// The font argument is cast to Font, so passing any other type fails at the cast rather
        /// than silently leaving the font unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(System.Object control, System.Object font) { ((System.Windows.Forms.Control)control).Font = (System.Drawing.Font)font; }
        /// <summary>
        /// Counts UTF-16 code units, so "abc" gives 3, and a null text throws at the member access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Int32 GetStringLength(System.Object text) { var x = ((System.String)text).Length; return x; }
        /// <summary>
        /// Returns the label's own link collection, so clearing it or adding to it changes which
        /// spans of the label respond to clicks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetLinkLabelLinks(System.Object linkLabel) { var x = ((System.Windows.Forms.LinkLabel)linkLabel).Links; return x; }
        /// <summary>
        /// A LinkLabel starts with one link spanning its whole text, so clearing is needed before
        /// adding narrower links or none at all.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearLinks(System.Object links) { ((System.Windows.Forms.LinkLabel.LinkCollection)links).Clear(); }
        /// <summary>
        /// The index must lie in 0 through Length - 1; anything else throws
        /// IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Char GetCharAt(System.Object text, System.Int32 index) { var x = ((System.String)text)[index]; return x; }
        /// <summary>
        /// Marks the characters from start for length as clickable and attaches linkData, which
        /// GetLinkData returns on click. For text "Buy now", start 4 and length 3 make only "now" a
        /// link. The created Link is returned boxed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object AddLink(System.Object links, System.Int32 start, System.Int32 length, System.Object linkData) { var x = ((System.Windows.Forms.LinkLabel.LinkCollection)links).Add(start, length, linkData); return x; }
        /// <summary>
        /// The thread running this call, which on a form handler is the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetCurrentThread() { var x = System.Threading.Thread.CurrentThread; return x; }
        /// <summary>
        /// The UI culture decides which localized resources are picked up on this thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetThreadUICulture(System.Object thread) { var x = ((System.Threading.Thread)thread).CurrentUICulture; return x; }
        /// <summary>
        /// A culture name such as "en-US", suitable for suffix checks with StringEndsWith.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetCultureName(System.Object culture) { var x = ((System.Globalization.CultureInfo)culture).Name; return x; }
        /// <summary>
        /// Uses the current culture's comparison rules; "en-US" ends with "US" gives true, and a
        /// null suffix throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Boolean StringEndsWith(System.Object text, System.Object suffix) { var x = ((System.String)text).EndsWith((System.String)suffix); return x; }
        /// <summary>
        /// Boxed resource text, meant to be split into parts with FindCharIndex and the substring
        /// helpers below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetBuyJustForTemplate() { var x = DVDVideoSoft.Resources.CommonData.BuyJustFor_template; return x; }
        /// <summary>
        /// Ordinal search for the first occurrence only: "ab_c" with '_' gives 2, and a missing
        /// character gives -1. Check for -1 before using the result as a substring start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Int32 FindCharIndex(System.Object text, System.Char value) { var x = ((System.String)text).IndexOf(value); return x; }
        /// <summary>
        /// start plus length must stay within the text; "abcdef" with 1 and 3 gives "bcd", and a
        /// span past the end throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSubstring(System.Object text, System.Int32 start, System.Int32 length) { var x = ((System.String)text).Substring(start, length); return x; }
        /// <summary>
        /// Strips any run of trailing characters that appear in the array, in any order: "12.00"
        /// with '0' and '.' gives "12". An empty or null array trims whitespace instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object TrimEndChars(System.Object text, System.Object chars) { var x = ((System.String)text).TrimEnd((System.Char[])chars); return x; }
        /// <summary>
        /// A start equal to Length yields an empty result, and a start beyond Length throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSubstringFrom(System.Object text, System.Int32 start) { var x = ((System.String)text).Substring(start); return x; }
        /// <summary>
        /// A size of 0 by 0 means the control has no upper size limit, so a width check should
        /// treat zero as unbounded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Size GetMaximumSize(System.Object control) { var x = ((System.Windows.Forms.Control)control).MaximumSize; return x; }
        /// <summary>
        /// Selecting raises the tab control's Selecting and Deselecting events, whose handlers can
        /// cancel the change; a null page throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectTabPage(System.Object tabControl, System.Object tabPage) { ((System.Windows.Forms.TabControl)tabControl).SelectTab((System.Windows.Forms.TabPage)tabPage); }
        /// <summary>
        /// Null when the tab control has no pages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSelectedTab(System.Object tabControl) { var x = ((System.Windows.Forms.TabControl)tabControl).SelectedTab; return x; }
        /// <summary>
        /// Returns false when the control cannot take focus, for example when it is hidden,
        /// disabled or has no window handle yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Boolean FocusControl(System.Object control) { var x = ((System.Windows.Forms.Control)control).Focus(); return x; }
        /// <summary>
        /// True while Ctrl is held; together with GetKeyCode this detects shortcuts such as Ctrl+A,
        /// where KeyCode is Keys.A.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Boolean IsControlKeyDown(System.Object keyArgs) { var x = ((System.Windows.Forms.KeyEventArgs)keyArgs).Control; return x; }
        /// <summary>
        /// The key without modifier flags, so Ctrl+A and plain A both report Keys.A.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.Keys GetKeyCode(System.Object keyArgs) { var x = ((System.Windows.Forms.KeyEventArgs)keyArgs).KeyCode; return x; }
        /// <summary>
        /// Never throws: a null, empty or malformed path, a directory, or a file the process cannot
        /// access all give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Boolean FileExists(System.Object path) { var x = System.IO.File.Exists((System.String)path); return x; }
        /// <summary>
        /// Starts the process described by the start info; the result may be null when no new
        /// process is created, so check it before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object StartProcess(System.Object startInfo) { var x = System.Diagnostics.Process.Start((System.Diagnostics.ProcessStartInfo)startInfo); return x; }
        /// <summary>
        /// Setting true from a Closing or Validating style handler stops that operation, such as
        /// keeping the form open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEventCancel(System.Object cancelArgs, System.Boolean cancel) { ((System.ComponentModel.CancelEventArgs)cancelArgs).Cancel = cancel; }
        /// <summary>
        /// The Link the user clicked, whose data was attached by AddLink.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetClickedLink(System.Object linkArgs) { var x = ((System.Windows.Forms.LinkLabelLinkClickedEventArgs)linkArgs).Link; return x; }
        /// <summary>
        /// Returns exactly the object stored by AddLink, so the reader must cast it to whatever
        /// type was added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetLinkData(System.Object link) { var x = ((System.Windows.Forms.LinkLabel.Link)link).LinkData; return x; }
        /// <summary>
        /// The name is the process name without its extension. No match gives an empty Process
        /// array rather than null, boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object FindProcessesByName(System.Object processName) { var x = System.Diagnostics.Process.GetProcessesByName((System.String)processName); return x; }
        /// <summary>
        /// IntPtr.Zero when the process has no main window, for example a background process or one
        /// still starting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.IntPtr GetMainWindowHandle(System.Object process) { var x = ((System.Diagnostics.Process)process).MainWindowHandle; return x; }
        /// <summary>
        /// String overload of Process.Start, taking a file or program name and returning the
        /// started Process or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object StartProcessByPath(System.Object fileName) { var x = System.Diagnostics.Process.Start((System.String)fileName); return x; }
        /// <summary>
        /// Gives negative, zero or positive order of two strings, with optional case folding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Int32 CompareStrings(System.Object first, System.Object second, System.Boolean ignoreCase)
        {
            // Culture-sensitive comparison. A null sorts before any string and two nulls compare
            // equal, so "abc" against "ABC" with ignoreCase true gives 0.
            var x = string.Compare((System.String)first, (System.String)second, ignoreCase);
            return x;
        }
        /// <summary>
        /// Boxed resource message, intended as the text argument of ShowMessage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetDirectoryNotWritableMessage() { var x = DVDVideoSoft.Resources.CommonData.DirectoryNotWritable; return x; }
        /// <summary>
        /// Boxed resource caption, intended as the caption argument of ShowMessage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetInformationText() { var x = DVDVideoSoft.Resources.CommonData.Information; return x; }
        /// <summary>
        /// Modal box with only an OK button; the call blocks the UI thread until the user closes
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowMessage(System.Object text, System.Object caption) { var x = System.Windows.Forms.MessageBox.Show((System.String)text, (System.String)caption); return x; }
        /// <summary>
        /// On a form shown with ShowDialog, any value other than None closes the form and becomes
        /// ShowDialog's return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogResult(System.Object form, System.Windows.Forms.DialogResult result) { ((System.Windows.Forms.Form)form).DialogResult = result; }
        /// <summary>
        /// Creates every missing directory along the path and does nothing if it already exists. It
        /// returns the DirectoryInfo boxed, and throws on invalid paths or denied access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object EnsureDirectory(System.Object path) { var x = System.IO.Directory.CreateDirectory((System.String)path); return x; }
        /// <summary>
        /// Also false when any parent container is disabled, not only when the control's own flag
        /// is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Boolean IsControlEnabled(System.Object control) { var x = ((System.Windows.Forms.Control)control).Enabled; return x; }
        /// <summary>
        /// The typed character, readable inside a KeyPress handler before the control inserts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Char GetKeyChar(System.Object keyPressArgs) { var x = ((System.Windows.Forms.KeyPressEventArgs)keyPressArgs).KeyChar; return x; }
        /// <summary>
        /// Culture-sensitive uppercase of the whole text, suited to converting a single typed
        /// character before SetKeyChar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object ToUpperText(System.Object text) { var x = ((System.String)text).ToUpper(); return x; }
        /// <summary>
        /// Replacing KeyChar inside a KeyPress handler changes the character the control actually
        /// receives, for example forcing uppercase input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyChar(System.Object keyPressArgs, System.Char keyChar) { ((System.Windows.Forms.KeyPressEventArgs)keyPressArgs).KeyChar = keyChar; }
        /// <summary>
        /// Removes leading and trailing whitespace only; inner spaces stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object TrimText(System.Object text) { var x = ((System.String)text).Trim(); return x; }
        /// <summary>
        /// Resolves a well-known folder such as the user's documents to a path string, boxed as
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSpecialFolderPath(System.Environment.SpecialFolder folder) { var x = System.Environment.GetFolderPath(folder); return x; }
        /// <summary>
        /// The thread must have been built with a parameterized start delegate to receive the
        /// parameter, and starting the same thread twice throws ThreadStateException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object thread, System.Object parameter) { ((System.Threading.Thread)thread).Start(parameter); }
        /// <summary>
        /// False when the control or any parent is hidden, even if the control's own Visible was
        /// set to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Boolean IsControlVisible(System.Object control) { var x = ((System.Windows.Forms.Control)control).Visible; return x; }
        /// <summary>
        /// Never throws: invalid, null or inaccessible paths simply give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Boolean DirectoryExists(System.Object path) { var x = System.IO.Directory.Exists((System.String)path); return x; }
        /// <summary>
        /// Sets the folder the dialog opens on; call this before ShowCommonDialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedPath(System.Object dialog, System.Object path) { ((System.Windows.Forms.FolderBrowserDialog)dialog).SelectedPath = (System.String)path; }
        /// <summary>
        /// Modal display of any common dialog; read results only when the return value is
        /// DialogResult.OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowCommonDialog(System.Object dialog) { var x = ((System.Windows.Forms.CommonDialog)dialog).ShowDialog(); return x; }
        /// <summary>
        /// After an OK result this holds the folder the user chose; after Cancel it keeps the path
        /// set earlier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSelectedPath(System.Object dialog) { var x = ((System.Windows.Forms.FolderBrowserDialog)dialog).SelectedPath; return x; }
        /// <summary>
        /// The list view's own collection of selected positions, which changes as the selection
        /// changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSelectedIndices(System.Object listView) { var x = ((System.Windows.Forms.ListView)listView).SelectedIndices; return x; }
        /// <summary>
        /// Zero when nothing is selected, so test this before reading GetSelectedIndexAt with
        /// position 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Int32 GetSelectedIndexCount(System.Object indices) { var x = ((System.Windows.Forms.ListView.SelectedIndexCollection)indices).Count; return x; }
        /// <summary>
        /// Position counts within the selection, not within the list: with items 2 and 5 selected,
        /// position 1 gives 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Int32 GetSelectedIndexAt(System.Object indices, System.Int32 position) { var x = ((System.Windows.Forms.ListView.SelectedIndexCollection)indices)[position]; return x; }
        /// <summary>
        /// Boxed enumerator over the selected positions; changing the selection while enumerating
        /// invalidates it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetSelectedIndexEnumerator(System.Object indices) { var x = ((System.Windows.Forms.ListView.SelectedIndexCollection)indices).GetEnumerator(); return x; }
        /// <summary>
        /// Index is a list position; out-of-range values throw ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetListViewItemAt(System.Object items, System.Int32 index) { var x = ((System.Windows.Forms.ListView.ListViewItemCollection)items)[index]; return x; }
        /// <summary>
        /// Replaces the item at that position in place, so the order of the other items is
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewItemAt(System.Object items, System.Int32 index, System.Object item) { ((System.Windows.Forms.ListView.ListViewItemCollection)items)[index] = (System.Windows.Forms.ListViewItem)item; }
        /// <summary>
        /// Selecting an item updates the list view's selected collections and raises its selection
        /// events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemSelected(System.Object item, System.Boolean selected) { ((System.Windows.Forms.ListViewItem)item).Selected = (System.Boolean)selected; }
        /// <summary>
        /// Moves the keyboard focus rectangle to this item without changing which items are
        /// selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemFocused(System.Object item, System.Boolean focused) { ((System.Windows.Forms.ListViewItem)item).Focused = (System.Boolean)focused; }
        /// <summary>
        /// Scrolls the owning list view just enough to bring this item into view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureItemVisible(System.Object item) { ((System.Windows.Forms.ListViewItem)item).EnsureVisible(); }
        /// <summary>
        /// Total number of items, selected or not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Int32 GetListViewItemCount(System.Object items) { var x = ((System.Windows.Forms.ListView.ListViewItemCollection)items).Count; return x; }
        /// <summary>
        /// Boxed resource label text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetPreferVideoFormatText() { var x = DVDVideoSoft.YouTubeResources.Strings.PreferVideoFormat; return x; }
        /// <summary>
        /// The item whose check box changed; its Checked value already holds the new state when the
        /// event fires.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetCheckedItem(System.Object itemCheckedArgs) { var x = ((System.Windows.Forms.ItemCheckedEventArgs)itemCheckedArgs).Item; return x; }
        /// <summary>
        /// Must be set before StartProcess; true hands the start to the shell so file associations
        /// apply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseShellExecute(System.Object startInfo, System.Boolean useShellExecute) { ((System.Diagnostics.ProcessStartInfo)startInfo).UseShellExecute = useShellExecute; }
        /// <summary>
        /// Layout stays suspended until a matching ResumeLayout call; suspensions nest, so each
        /// suspend needs its own resume.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(System.Object control) { ((System.Windows.Forms.Control)control).SuspendLayout(); }
        /// <summary>
        /// Must be balanced by EndInit on the same component so deferred property checks run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginComponentInit(System.Object component) { ((System.ComponentModel.ISupportInitialize)component).BeginInit(); }
        /// <summary>
        /// Same effect as SuspendControlLayout and the same pairing rule with ResumeLayout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendLayoutOnControl(System.Object control) { ((System.Windows.Forms.Control)control).SuspendLayout(); }
        /// <summary>
        /// The tool strip's own item collection, so adding to it puts entries on the strip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetToolStripItems(System.Object toolStrip) { var x = ((System.Windows.Forms.ToolStrip)toolStrip).Items; return x; }
        /// <summary>
        /// Adds the array in order, after any existing items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItems(System.Object items, System.Object newItems) { ((System.Windows.Forms.ToolStripItemCollection)items).AddRange((System.Windows.Forms.ToolStripItem[])newItems); }
        /// <summary>
        /// Sets the control's name, the key that ApplyControlResources uses to find its localized
        /// entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName2(System.Object control, System.Object name) { ((System.Windows.Forms.Control)control).Name = (System.String)name; }
        /// <summary>
        /// Looks up resource entries named after objectName plus a property, such as "button1.Text"
        /// for "button1", and assigns each one to the matching property of value for the current UI
        /// culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyControlResources(System.Object resources, System.Object value, System.Object objectName) { ((System.ComponentModel.ComponentResourceManager)resources).ApplyResources(value, (System.String)objectName); }
        /// <summary>
        /// Names the item so resource entries and lookups by name can find it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(System.Object item, System.Object name) { ((System.Windows.Forms.ToolStripItem)item).Name = (System.String)name; }
        /// <summary>
        /// Each call adds another subscription, so calling twice runs the handler twice per click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItemClickHandler(System.Object item, System.Object handler) { ((System.Windows.Forms.ToolStripItem)item).Click += (System.EventHandler)handler; }
        /// <summary>
        /// True lets the button paint its background with the current visual style instead of its
        /// BackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonVisualStyleBackColor(System.Object button, System.Boolean useVisualStyleBackColor) { ((System.Windows.Forms.ButtonBase)button).UseVisualStyleBackColor = (System.Boolean)useVisualStyleBackColor; }
        /// <summary>
        /// Adds to the Click event without removing earlier handlers; repeated calls stack up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClickHandler(System.Object control, System.Object handler) { ((System.Windows.Forms.Control)control).Click += (System.EventHandler)handler; }
        /// <summary>
        /// In a form shown modally, clicking the button sets the form's DialogResult to this value
        /// and closes the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonDialogResult(System.Object button, System.Windows.Forms.DialogResult result) { ((System.Windows.Forms.Button)button).DialogResult = (System.Windows.Forms.DialogResult)result; }
        /// <summary>
        /// Builds an opaque color with alpha 255; each component must be 0 through 255, and larger
        /// values throw ArgumentException, so 0, 102, 204 gives a blue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color CreateColorFromArgb(System.Int32 red, System.Int32 green, System.Int32 blue) { var x = System.Drawing.Color.FromArgb(red, green, blue); return x; }
        /// <summary>
        /// Color of a link while it is being clicked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActiveLinkColor(System.Object linkLabel, System.Drawing.Color color) { ((System.Windows.Forms.LinkLabel)linkLabel).ActiveLinkColor = (System.Drawing.Color)color; }
        /// <summary>
        /// Normal color of links not yet visited.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLinkColor(System.Object linkLabel, System.Drawing.Color color) { ((System.Windows.Forms.LinkLabel)linkLabel).LinkColor = (System.Drawing.Color)color; }
        /// <summary>
        /// Decides whether Tab key navigation stops on the label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelTabStop(System.Object label, System.Boolean tabStop) { ((System.Windows.Forms.Label)label).TabStop = (System.Boolean)tabStop; }
        /// <summary>
        /// Subscribes the handler, which receives the clicked Link and can read its data with
        /// GetClickedLink and GetLinkData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLinkClickedHandler(object linkLabel, object handler)
        {
            ((System.Windows.Forms.LinkLabel)linkLabel).LinkClicked +=
                (System.Windows.Forms.LinkLabelLinkClickedEventHandler)handler;
        }
        /// <summary>
        /// Transparent has alpha 0; only controls that support transparent backgrounds accept it as
        /// a back color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetTransparentColor() { var x = System.Drawing.Color.Transparent; return x; }
        /// <summary>
        /// Text color; child controls that never set their own ForeColor pick this value up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlForeColor(System.Object control, System.Drawing.Color color) { ((System.Windows.Forms.Control)control).ForeColor = (System.Drawing.Color)color; }
        /// <summary>
        /// Opaque white.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhiteColor() { var x = System.Drawing.Color.White; return x; }
        /// <summary>
        /// The control's own child collection; adding to it makes the added control a child.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetControlChildren2(System.Object control) { var x = ((System.Windows.Forms.Control)control).Controls; return x; }
        /// <summary>
        /// Adding sets the control's parent, so a control already inside another container moves
        /// out of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlToCollection(System.Object controls, System.Object control) { ((System.Windows.Forms.Control.ControlCollection)controls).Add((System.Windows.Forms.Control)control); }
        /// <summary>
        /// True paints the page with the current visual style theme instead of its BackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageVisualStyleBackColor(System.Object tabPage, System.Boolean useVisualStyleBackColor) { ((System.Windows.Forms.TabPage)tabPage).UseVisualStyleBackColor = (System.Boolean)useVisualStyleBackColor; }
        /// <summary>
        /// Raising the minimum also lifts Value up to it if Value was lower, and lifts Maximum if
        /// it was below the new minimum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNumericMinimum(System.Object numericUpDown, System.Decimal minimum) { ((System.Windows.Forms.NumericUpDown)numericUpDown).Minimum = (System.Decimal)minimum; }
        /// <summary>
        /// DropDownList limits input to the listed items, while DropDown also lets the user type
        /// free text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboBoxDropDownStyle(System.Object comboBox, System.Windows.Forms.ComboBoxStyle style) { ((System.Windows.Forms.ComboBox)comboBox).DropDownStyle = (System.Windows.Forms.ComboBoxStyle)style; }
        /// <summary>
        /// Enables formatting of item display text through the list control's formatting settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(System.Object listControl, System.Boolean formattingEnabled) { ((System.Windows.Forms.ListControl)listControl).FormattingEnabled = (System.Boolean)formattingEnabled; }
        /// <summary>
        /// Fires whenever the selected position changes, including changes made from code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddComboBoxSelectedIndexChangedHandler(System.Object comboBox, System.Object handler) { ((System.Windows.Forms.ComboBox)comboBox).SelectedIndexChanged += (System.EventHandler)handler; }
        /// <summary>
        /// True draws the text with GDI+ graphics, while false uses GDI text rendering, which can
        /// change measured text width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLinkLabelCompatibleTextRendering(System.Object linkLabel, System.Boolean useCompatibleTextRendering) { ((System.Windows.Forms.LinkLabel)linkLabel).UseCompatibleTextRendering = (System.Boolean)useCompatibleTextRendering; }
        /// <summary>
        /// Opaque light gray.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetLightGrayColor() { var x = System.Drawing.Color.LightGray; return x; }
        /// <summary>
        /// Indeterminate also reports Checked as true, so code reading Checked cannot tell it apart
        /// from Checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCheckBoxState(System.Object checkBox, System.Windows.Forms.CheckState state) { ((System.Windows.Forms.CheckBox)checkBox).CheckState = (System.Windows.Forms.CheckState)state; }
        /// <summary>
        /// Fires only when Checked actually changes, including when code sets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCheckBoxCheckedChangedHandler(System.Object checkBox, System.Object handler) { ((System.Windows.Forms.CheckBox)checkBox).CheckedChanged += (System.EventHandler)handler; }
        /// <summary>
        /// Shows a check box beside each item, and items then raise ItemChecked events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewCheckBoxes(System.Object listView, System.Boolean checkBoxes) { ((System.Windows.Forms.ListView)listView).CheckBoxes = (System.Boolean)checkBoxes; }
        /// <summary>
        /// The list view's own column collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetListViewColumns(System.Object listView) { var x = ((System.Windows.Forms.ListView)listView).Columns; return x; }
        /// <summary>
        /// Columns are appended in array order after existing ones and appear only in Details view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnHeaders(System.Object columns, System.Object headers) { ((System.Windows.Forms.ListView.ColumnHeaderCollection)columns).AddRange((System.Windows.Forms.ColumnHeader[])headers); }
        /// <summary>
        /// Decides whether column headers are clickable, fixed or hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewHeaderStyle(System.Object listView, System.Windows.Forms.ColumnHeaderStyle headerStyle) { ((System.Windows.Forms.ListView)listView).HeaderStyle = (System.Windows.Forms.ColumnHeaderStyle)headerStyle; }
        /// <summary>
        /// Returns null when no entry has that name, so check for null before casting, for example
        /// to an image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetResourceObject(System.Object resources, System.Object name) { var x = ((System.Resources.ResourceManager)resources).GetObject((System.String)name); return x; }
        /// <summary>
        /// Appends the array's items in order after existing ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddListViewItems(System.Object items, System.Object newItems) { ((System.Windows.Forms.ListView.ListViewItemCollection)items).AddRange((System.Windows.Forms.ListViewItem[])newItems); }
        /// <summary>
        /// False removes the scroll bars, so items beyond the visible area cannot be scrolled to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewScrollable(System.Object listView, System.Boolean scrollable) { ((System.Windows.Forms.ListView)listView).Scrollable = (System.Boolean)scrollable; }
        /// <summary>
        /// Chooses between the older and newer behavior for state images such as item check boxes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewCompatibleStateImageBehavior(System.Object listView, System.Boolean useCompatibleStateImageBehavior) { ((System.Windows.Forms.ListView)listView).UseCompatibleStateImageBehavior = (System.Boolean)useCompatibleStateImageBehavior; }
        /// <summary>
        /// Details shows the columns added with AddColumnHeaders, while the other views ignore
        /// them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewView(System.Object listView, System.Windows.Forms.View view) { ((System.Windows.Forms.ListView)listView).View = (System.Windows.Forms.View)view; }
        /// <summary>
        /// System text color, which follows the user's color scheme.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetControlTextColor() { var x = System.Drawing.SystemColors.ControlText; return x; }
        /// <summary>
        /// Fires after every change of Text, whether typed or set in code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlTextChangedHandler(System.Object control, System.Object handler) { ((System.Windows.Forms.Control)control).TextChanged += (System.EventHandler)handler; }
        /// <summary>
        /// The menu opens on right-click over the control; null removes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlContextMenuStrip(System.Object control, System.Object contextMenuStrip) { ((System.Windows.Forms.Control)control).ContextMenuStrip = (System.Windows.Forms.ContextMenuStrip)contextMenuStrip; }
        /// <summary>
        /// Hand cursor, typically shown over clickable links.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Object GetHandCursor() { var x = System.Windows.Forms.Cursors.Hand; return x; }
        /// <summary>
        /// The cursor applies while the pointer is over this control, and child controls that set
        /// no cursor of their own inherit it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlCursor(System.Object control, System.Object cursor) { ((System.Windows.Forms.Control)control).Cursor = (System.Windows.Forms.Cursor)cursor; }
    }
}
