/*
 * One-line static forwarders on the Main form's partial class. Each takes its inputs mostly as
 * object, casts them to a concrete BCL, WinForms or application type, and makes a single call or
 * reads or writes a single property. A wrong runtime type throws InvalidCastException at the cast.
 * A null target passes the cast and then fails on member access. No method keeps state of its own,
 * so all state lives in the objects passed in. Every method is marked NoInlining, so the JIT keeps
 * each one as a real call with its own stack frame.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DVDVideoSoft;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Resources;
using System.Runtime.CompilerServices;
using Core;
using DownloadQueue;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// The value goes straight to DownloadItemHelper, so the result depends only on that
        /// helper's rules for the given URL type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsYouTubeUrl(dlhpr_extern.UrlType e)
            => DownloadItemHelper.IsYouTubeUrl(e);
        /// <summary>
        /// For a form shown with Show rather than ShowDialog, Close also disposes it, so the object
        /// must not be reused afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object e)
            => ((Form)e).Close();
        /// <summary>
        /// Forces a blocking collection of all generations on the calling thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForceGarbageCollection()
            => GC.Collect();
        /// <summary>
        /// Returns -1 when the char is absent; for "a/b/c.mp4" and '/' it returns 3, and
        /// SubstringFrom with 3 + 1 then yields "c.mp4".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FindLastChar(object e, char m)
            => ((string)e).LastIndexOf(m);
        /// <summary>
        /// m must lie in 0..Length, or ArgumentOutOfRangeException is thrown; m equal to Length
        /// returns "", and -1 + 1 = 0 returns the whole string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object e, int m)
            => ((string)e).Substring(m);
        /// <summary>
        /// An empty m returns 0 and a null m throws. The single-argument IndexOf compares using the
        /// current culture, not ordinally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfText(object e, object m)
            => ((string)e).IndexOf((string)m);
        /// <summary>
        /// The separators must be a string[], so passing a char[] fails the cast. Splitting
        /// "a\r\n\r\nb" on "\r\n" gives ["a","","b"] with None and ["a","b"] with
        /// RemoveEmptyEntries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object e, object m, StringSplitOptions o)
            => ((string)e).Split((string[])m, o);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float CalculateProgress(object e, bool m)
            => DownloadItemHelper.CalculateProgress(e, m);
        /// <summary>
        /// For example, "clip.flv" with "mp4" or ".mp4" gives "clip.mp4", and a null extension
        /// strips it to give "clip".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeFileExtension(object e, object m)
            => Path.ChangeExtension((string)e, (string)m);
        /// <summary>
        /// Assigning null makes the client connect directly with no proxy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebProxy(object e, object m)
            => ((WebClient)e).Proxy = (IWebProxy)m;
        /// <summary>
        /// Runs synchronously, blocking the caller until the transfer ends. It overwrites an
        /// existing file at the target path and throws WebException on network failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DownloadToFile(object e, object m, object o)
            => ((WebClient)e).DownloadFile((string)m, (string)o);
        /// <summary>
        /// The result is an absolute index, not one relative to o. For "a=1&amp;b=2", "=" and start
        /// 2 it returns 5, and a start beyond Length throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfTextFrom(object e, object m, int o)
            => ((string)e).IndexOf((string)m, o);
        /// <summary>
        /// 42 becomes "42". The result is boxed as object, so callers cast it back to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IntToString(int e)
            => Convert.ToString(e);
        /// <summary>
        /// The target must be a concrete WebProxy; any other IWebProxy implementation fails the
        /// cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProxyCredentials(object e, object m)
            => ((WebProxy)e).Credentials = (ICredentials)m;
        /// <summary>
        /// Like the other resource getters here, this returns a string typed as object, which the
        /// caller casts back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConversionErrorText()
            => DVDVideoSoft.YouTubeResources.Strings.ConversionError;
        /// <summary>
        /// ToArray copies, so later changes to the list do not show in the returned array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListToArray(object e)
            => ((List<string>)e).ToArray();
        /// <summary>
        /// An index outside 0..Length-1 throws IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object e, int m)
            => ((string)e)[m];
        /// <summary>
        /// Any string starts with "", so an empty m always gives true. The comparison is
        /// culture-sensitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartsWithText(object e, object m)
            => ((string)e).StartsWith((string)m);
        /// <summary>
        /// The target must be exactly a List&lt;string&gt;, the same type ListToArray expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetListCount(object e)
            => ((List<string>)e).Count;
        /// <summary>
        /// m is a timeout in milliseconds. The call returns false when it expires, 0 tests the
        /// handle without blocking, and -1 waits indefinitely.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WaitForHandle(object e, int m)
            => ((System.Threading.WaitHandle)e).WaitOne(m);
        /// <summary>
        /// Forwards to DownloadItemHelper.LoadThumbnail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadThumbnail(object e)
            => DownloadItemHelper.LoadThumbnail(e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPlaylistText()
            => CommonData.Playlist;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVideoText()
            => CommonData.Video;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ActivateForm(object e)
            => ((Form)e).Activate();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVideoPlaylistHint()
            => DVDVideoSoft.YouTubeResources.Strings.VideoMaybePartOfPlaylist;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDontAskAgainText()
            => CommonData.DontAskAgain_EnableInOptions;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVideoAlreadyInListText()
            => CommonData.VideoAlreadyInList;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReDownloadUrlText()
            => DVDVideoSoft.YouTubeResources.Strings.ReDownloadUrl;
        /// <summary>
        /// Timer resolves to System.Windows.Forms.Timer here, because only that namespace supplies
        /// the name. Tag holds whatever object was last stored on the timer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTimerTag(object e)
            => ((Timer)e).Tag;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNotEnoughSpaceText()
            => DVDVideoSoft.YouTubeResources.Strings.NotEnoughSpaceForUrls;
        /// <summary>
        /// The ulong size and flag pass unchanged to DownloadItemHelper.FormatFileSize, which alone
        /// decides the text produced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatSize(ulong e, bool m)
            => DownloadItemHelper.FormatFileSize(e, m);
        /// <summary>
        /// "C:\Videos\a.mp4" yields "C:\". The path is parsed only, and need not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryRootPath(object e)
            => Directory.GetDirectoryRoot((string)e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSubItemImages(object e)
            => DownloadItemHelper.DeleteSubItemImages(e);
        /// <summary>
        /// m must be a DliItem, and the store decides what selecting it means.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStoreSelectedItem(object e, object m)
            => ((DownloadListStore)e).SetSelectedItem((DVDVideoSoft.Utils.DliItem)m);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoreSelectedItem(object e)
            => ((DownloadListStore)e).GetSelectedItem();
        /// <summary>
        /// With the WinForms timer, true starts the ticks and false stops them. Ticks run on the UI
        /// thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerEnabled(object e, bool m)
            => ((Timer)e).Enabled = m;
        /// <summary>
        /// Enabled reads false when any parent is disabled, not only when this control's own flag
        /// is off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlEnabled(object e)
            => ((Control)e).Enabled;
        /// <summary>
        /// Visible reports actual display state, so it is false while the owning strip is hidden,
        /// even if the item itself is set visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsItemVisible(object e)
            => ((ToolStripItem)e).Visible;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPlayDownloadedVideoText()
            => CommonData.PlayDownloadedVideo;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemText(object e, object m)
            => ((ToolStripItem)e).Text = (string)m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPlayDownloadedAudioText()
            => CommonData.PlayDownloadedAudioFile;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsItemEnabled(object e)
            => ((ToolStripItem)e).Enabled;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearItems(object e)
            => ((ToolStripItemCollection)e).Clear();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemName(object e, object m)
            => ((ToolStripItem)e).Name = (string)m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemSize(object e, Size m)
            => ((ToolStripItem)e).Size = m;
        /// <summary>
        /// Reads the whole file at once, detecting the encoding from a byte-order mark. A missing
        /// file throws FileNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileText(object e)
            => File.ReadAllText((string)e);
        /// <summary>
        /// The three store wrappers below only forward, so any order between loading ids, loading
        /// the list and saving comes from the store and its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadStoreItemIds(object e)
            => ((DownloadListStore)e).LoadItemIds();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadDownloadList(object e)
            => ((DownloadListStore)e).LoadDownloadList();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveItemList(object e)
            => ((DownloadListStore)e).SaveDownloadList();
        /// <summary>
        /// This overload does not keep the data after the application exits. It needs an STA
        /// thread, or it throws ThreadStateException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyToClipboard(object e)
            => Clipboard.SetDataObject(e);
        /// <summary>
        /// Shows the dialog modally over the given owner window and blocks until it closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowDialogWithOwner(object e, object m)
            => ((CommonDialog)e).ShowDialog((IWin32Window)m);
        /// <summary>
        /// Returns an empty string when no file has been chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedFileName(object e)
            => ((FileDialog)e).FileName;
        /// <summary>
        /// Writing after CloseWriter has run throws ObjectDisposedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object e, object m)
            => ((TextWriter)e).Write((string)m);
        /// <summary>
        /// Close flushes buffered text and releases the underlying stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object e)
            => ((TextWriter)e).Close();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWarningText()
            => CommonData.Warning;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetThirdPartyAccountNote()
            => DVDVideoSoft.YouTubeResources.Strings.NoteSome3rdPartyAcc;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetFormLocation(object e)
            => ((Form)e).Location;
        /// <summary>
        /// Returns the bounds of the screen that contains the point. GetFormLocation, this and
        /// SetFormLocation together let a caller check a form's position against a display and move
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle GetScreenBounds(Point e)
            => Screen.GetBounds(e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormLocation(object e, Point m)
            => ((Form)e).Location = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCopyLinkPasteHereText()
            => CommonData.CopyLinkPasteHere;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlHeight(object e, int m)
            => ((Control)e).Height = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoginNicoVideoText()
            => DVDVideoSoft.YouTubeResources.Strings.LoginNicoVideoAccount;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTop(object e, int m)
            => ((Control)e).Top = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLeft(object e, int m)
            => ((Control)e).Left = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlLeft2(object e)
            => ((Control)e).Left;
        /// <summary>
        /// Forwards to DownloadItemHelper.OpenFileOrUrl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OpenFileOrUrl(object e)
            => DownloadItemHelper.OpenFileOrUrl(e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTag(object e, object m)
            => ((Control)e).Tag = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlTag(object e)
            => ((Control)e).Tag;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ClipboardHasText()
            => Clipboard.ContainsText();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSetTagsAfterDownloadText()
            => CommonData.BeAbleSetTagsAfterDownloadComplete;
        /// <summary>
        /// Argument order matters: e is the message body and m is the caption.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object e, object m, MessageBoxButtons o)
            => MessageBox.Show((string)e, (string)m, o);
        /// <summary>
        /// Setting the path before showing the dialog preselects that folder. GetSelectedFolderPath
        /// reads the user's choice afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedFolderPath(object e, object m)
            => ((FolderBrowserDialog)e).SelectedPath = (string)m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowDialogDefault(object e)
            => ((CommonDialog)e).ShowDialog();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedFolderPath(object e)
            => ((FolderBrowserDialog)e).SelectedPath;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawItemBackground(object e)
            => ((DrawItemEventArgs)e).DrawBackground();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawItemFocusRectangle(object e)
            => ((DrawItemEventArgs)e).DrawFocusRectangle();
        /// <summary>
        /// The index is -1 when there is no item to draw, so callers must check it before indexing
        /// a list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDrawItemIndex(object e)
            => ((DrawItemEventArgs)e).Index;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDrawItemGraphics(object e)
            => ((DrawItemEventArgs)e).Graphics;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBlackColor()
            => Color.Black;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle GetDrawItemBounds(object e)
            => ((DrawItemEventArgs)e).Bounds;
        /// <summary>
        /// Relies on the implicit conversion, so Rectangle(1,2,30,40) becomes RectangleF(1,2,30,40)
        /// with float fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RectangleF ToRectangleF(Rectangle e)
            => e;
        /// <summary>
        /// The text is drawn within the rectangle y, using the given font and brush.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawTextString(object e, object m, object o, object x, RectangleF y)
            => ((Graphics)e).DrawString((string)m, (Font)o, (Brush)x, y);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMeasureItemHeight(object e, int m)
            => ((MeasureItemEventArgs)e).ItemHeight = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetControlLocation(object e)
            => ((Control)e).Location;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDownloadInProgressText()
            => DVDVideoSoft.YouTubeResources.Strings.DownloadInProgress;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStopDownloadQuestionText()
            => DVDVideoSoft.YouTubeResources.Strings.StopDownloadQuestion;
        /// <summary>
        /// With AutoSize on, the control sizes itself to its content, so a size set through
        /// SetControlSize may not stick.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAutoSize(object e, bool m)
            => ((Control)e).AutoSize = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName2(object e, object m)
            => ((Control)e).Name = (string)m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object e, Size m)
            => ((Control)e).Size = m;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSignInYouTubeText()
            => DVDVideoSoft.YouTubeResources.Strings.SignInYouTube;
        /// <summary>
        /// Returns fractional width and height, which callers round when using integer layout such
        /// as SetControlHeight.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SizeF MeasureTextString(object e, object m, object o)
            => ((Graphics)e).MeasureString((string)m, (Font)o);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRestartBrowserText()
            => DVDVideoSoft.YouTubeResources.Strings.RestartBrowser;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRestartProgramText()
            => DVDVideoSoft.YouTubeResources.Strings.RestartProgram;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRePasteLinkText()
            => DVDVideoSoft.YouTubeResources.Strings.RePasteLink;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCloseBrowserQuestionText()
            => DVDVideoSoft.YouTubeResources.Strings.CloseBrowserQuestion;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormSize(object e, Size m)
            => ((Form)e).Size = m;
        /// <summary>
        /// GetLinkData is then applied to this link. LinkData is whatever object was attached when
        /// the link was added, possibly null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClickedLink(object e)
            => ((LinkLabelLinkClickedEventArgs)e).Link;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkData(object e)
            => ((LinkLabel.Link)e).LinkData;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInstallFlashPlayerText()
            => DVDVideoSoft.YouTubeResources.Strings.InstallFlashPlayer;
        /// <summary>
        /// e is the file or URL to start and m its arguments. The returned Process can be null when
        /// no new process is started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartProcess(object e, object m)
            => Process.Start((string)e, (string)m);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContactSupportText()
            => DVDVideoSoft.YouTubeResources.Strings.ContactToSupport;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object e)
            => ((Component)e).Dispose();
        /// <summary>
        /// The point is in screen coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowDropDown(object e, Point m)
            => ((ToolStripDropDown)e).Show(m);
        /// <summary>
        /// Returns a non-generic IEnumerator, so the caller drives MoveNext and Current and casts
        /// each element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutEnumerator(object e)
            => ((System.Windows.Forms.Layout.ArrangedElementCollection)e).GetEnumerator();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLatestFromText()
            => DVDVideoSoft.YouTubeResources.Strings.LatestFrom;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLatestFunnyFromText()
            => DVDVideoSoft.YouTubeResources.Strings.LatestFunnyFrom;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConnectionErrorText()
            => DVDVideoSoft.Resources.CommonData.ConnectionError;
        /// <summary>
        /// Owner comes first, then text, then caption. Only an OK button is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageWithOwner(object e, object m, object o)
            => MessageBox.Show((IWin32Window)e, (string)m, (string)o);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCantFindTagsText()
            => DVDVideoSoft.Resources.CommonData.CantFindTags;
    }
}
