/*
 * Static one-line wrappers on the Main form take untyped object arguments, cast each one to a
 * concrete framework or application type, and forward to a single property, method or static
 * member. Every wrapper is marked MethodImplOptions.NoInlining, so the JIT keeps it as its own
 * call frame instead of folding it into the caller. The wrappers hold no state and never call one
 * another, so any required order rests with the caller, such as balancing EnterMonitor with
 * ExitMonitor or reading Current only after MoveNext. An argument of the wrong type fails with
 * InvalidCastException at the cast, and a null receiver fails with NullReferenceException, before
 * the wrapped member runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.YouTubeResources;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace FreeAllDownload
{
    // Main form class
    public partial class Main : DVDVideoSoft.AppFx.DvsMain
    {
        /// <summary>
        /// Takes the lock on e for the calling thread. It must be balanced by ExitMonitor on the
        /// same thread, normally in a finally block, or other threads waiting on e block
        /// indefinitely. The same thread may enter again, and each entry needs its own exit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnterMonitor(object e)
        {
            // Blocks until the lock is free, with no timeout.
            Monitor.Enter(e);
        }

        /// <summary>
        /// Accepts only a CollectionBase. A generic List&lt;DliItem&gt; fails this cast even though
        /// it is also enumerable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionEnumerator(object e)
        {
            // The enumerator starts before the first element, so GetEnumeratorCurrent is valid
            // only after MoveNext has returned true.
            return ((CollectionBase)e).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object e)
        {
            // Reads Current through the non-generic interface, so value-type elements come back
            // boxed.
            return ((IEnumerator)e).Current;
        }

        /// <summary>
        /// Forwards e unchanged, and the answer is whatever Core.DownloadItemHelper.IsItemActive
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsItemActive(object e)
        {
            return Core.DownloadItemHelper.IsItemActive(e);
        }

        /// <summary>
        /// Disabling a container also disables every child control inside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object e, bool m)
        {
            ((Control)e).Enabled = m;
        }

        /// <summary>
        /// Clears through the ICollection&lt;DliItem&gt; interface, so any implementation works.
        /// ClearDliList instead needs a concrete List&lt;DliItem&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearDliItems(object e)
        {
            ((ICollection<DliItem>)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExitMonitor(object e)
        {
            // Throws SynchronizationLockException when the calling thread does not hold the lock
            // on e.
            Monitor.Exit(e);
        }

        /// <summary>
        /// ToolStripItem does not derive from Control, so it needs this setter rather than
        /// SetControlEnabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemEnabled(object e, bool m)
        {
            ((ToolStripItem)e).Enabled = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFormIcon(object e)
        {
            return ((Form)e).Icon;
        }

        /// <summary>
        /// m must be an Icon or null; any other type fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormIcon(object e, object m)
        {
            ((Form)e).Icon = (Icon)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombineDelegates(object e, object m)
        {
            // When one operand is null, the other is returned, and two nulls give null. Two
            // non-null delegates must share a type, or ArgumentException is thrown. The result is
            // a new delegate, and neither input is changed.
            return Delegate.Combine((Delegate)e, (Delegate)m);
        }

        /// <summary>
        /// Removal matches by target and method, so m must equal the delegate that was added. A
        /// handler that was never added is ignored without error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveFormClosingHandler(object e, object m)
        {
            ((Form)e).FormClosing -= (FormClosingEventHandler)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDliItemCount(object e)
        {
            // Needs a concrete List<DliItem>, whereas GetDliCollectionCount accepts any
            // ICollection<DliItem>.
            return ((List<DliItem>)e).Count;
        }

        /// <summary>
        /// Passes m straight to DownloadQueue.DownloadListStore.SetDirtyFlag without interpreting
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStoreDirtyFlag(object e, bool m)
        {
            ((DownloadQueue.DownloadListStore)e).SetDirtyFlag(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearDliList(object e)
        {
            ((List<DliItem>)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object e, object m)
        {
            // Ordinal, case-sensitive comparison. A null e throws NullReferenceException and a
            // null m gives false, unlike StringNotEquals, which accepts null on either side.
            return ((string)e).Equals((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeOnControl(object e, object m, object o)
        {
            // Runs m on the thread that owns e's window handle and blocks the caller until m
            // returns, passing back m's return value. The elements of o must match m's parameters
            // in count and type. If that owning thread is itself waiting on the caller, the two
            // threads deadlock.
            return ((Control)e).Invoke((Delegate)m, (object[])o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClipboardText()
        {
            // Clipboard access requires an STA thread, and from an MTA thread it throws
            // ThreadStateException. When the clipboard holds no text, the result is an empty
            // string.
            return System.Windows.Forms.Clipboard.GetText();
        }

        /// <summary>
        /// m becomes the argument of the thread's ParameterizedThreadStart. A thread built with a
        /// plain ThreadStart throws InvalidOperationException here, and any thread can be started
        /// only once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object e, object m)
        {
            ((Thread)e).Start(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IntPtrEquals(IntPtr e, IntPtr m)
        {
            // Compares the two pointer-sized values directly, without dereferencing either one.
            return e == m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetObjectType(object e)
        {
            // Returns the runtime type, not the declared type. A null e throws.
            return e.GetType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessPendingEvents()
        {
            // Pumps queued window messages on the current thread, so event handlers can run, and
            // can re-enter the caller's code, before this returns.
            System.Windows.Forms.Application.DoEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPathExtension(object e)
        {
            // The extension keeps its dot: "clip.mp4" gives ".mp4". A name without an extension
            // gives an empty string, and null gives null.
            return System.IO.Path.GetExtension((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareStrings(object e, object m, bool o)
        {
            // When o is true, case is ignored. The comparison follows the current culture, and
            // null sorts before any string. The result is negative, zero or positive.
            return string.Compare((string)e, (string)m, o);
        }

        /// <summary>
        /// For FormClosing, whose arguments derive from CancelEventArgs, setting Cancel to true
        /// keeps the form open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancelFlag(object e, bool m)
        {
            ((CancelEventArgs)e).Cancel = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void HideControl(object e)
        {
            ((Control)e).Hide();
        }

        /// <summary>
        /// Stopping a timer that is already stopped has no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopTimer(object e)
        {
            ((System.Windows.Forms.Timer)e).Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWaitCursor()
        {
            // Returns the shared cached cursor, so every call yields the same object.
            return System.Windows.Forms.Cursors.WaitCursor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlCursor(object e, object m)
        {
            ((Control)e).Cursor = (Cursor)m;
        }

        /// <summary>
        /// Forwards e unchanged to Core.DownloadItemHelper.DeleteItemArtworks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteItemArtworks(object e)
        {
            Core.DownloadItemHelper.DeleteItemArtworks(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultCursor()
        {
            return System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// MinimumSize and MaximumSize can clamp the value, so a later read of Height may differ
        /// from m.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlHeight2(object e, int m)
        {
            ((Control)e).Height = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object e)
        {
            return ((Control)e).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlTop(object e)
        {
            // Measured in pixels from the top of the parent's client area.
            return ((Control)e).Top;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlHeight2(object e)
        {
            return ((Control)e).Height;
        }

        /// <summary>
        /// The point is relative to the parent's client area, or to the screen for a top-level
        /// form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object e, Point m)
        {
            ((Control)e).Location = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBuyJustForTemplate()
        {
            return CommonData.BuyJustFor_template;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object e, object m)
        {
            // Because m is typed as object, the single-argument overload is chosen, so an array
            // passed as m fills only {0}. FormatStringWithArray spreads an array instead. Any {1}
            // or higher in e throws FormatException.
            return string.Format((string)e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemVisible(object e, bool m)
        {
            ((ToolStripItem)e).Visible = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object e, object m)
        {
            // Looks the name up for the current UI culture and returns null when the name is
            // missing.
            return ((System.Resources.ResourceManager)e).GetString((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBestQualityLabel()
        {
            return CommonData.BestQuality;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object e, object m, object o)
        {
            // Null parts count as empty strings, so ("a", null, "c") gives "ac".
            return string.Concat((string)e, (string)m, (string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyFile(object e, object m)
        {
            // Copies without overwriting: an existing destination throws IOException.
            System.IO.File.Copy((string)e, (string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStringArray(object e)
        {
            // Null elements are skipped as empty strings.
            return string.Concat((string[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryPath(object e)
        {
            // "C:\a\b.mp4" gives "C:\a". A root path or null gives null.
            return System.IO.Path.GetDirectoryName((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameWithoutExt(object e)
        {
            // Strips only the last extension: "b.tar.gz" gives "b.tar".
            return System.IO.Path.GetFileNameWithoutExtension((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveFile(object e, object m)
        {
            // An existing destination throws IOException. Across volumes, the file is copied and
            // the source is then deleted.
            System.IO.File.Move((string)e, (string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AppendTextToFile(object e, object m)
        {
            // Creates the file when it is missing and writes UTF-8 without a byte order mark.
            System.IO.File.AppendAllText((string)e, (string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStreamDefCount(object e)
        {
            return ((List<VssHelpers.StreamDef>)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatStringFourArgs(object e, object m, object o, object x)
        {
            // m, o and x fill {0}, {1} and {2} in turn.
            return string.Format((string)e, m, o, x);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatStringWithArray(object e, object m)
        {
            // The array elements fill the placeholders in order. A null format throws
            // ArgumentNullException.
            return string.Format((string)e, (object[])m);
        }

        /// <summary>
        /// The category, counter name and, for multi-instance categories, instance name must all be
        /// set before ReadNextCounterValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCounterCategoryName(object e, object m)
        {
            ((PerformanceCounter)e).CategoryName = (string)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCounterName(object e, object m)
        {
            ((PerformanceCounter)e).CounterName = (string)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object e)
        {
            return ((Assembly)e).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyNameText(object e)
        {
            return ((AssemblyName)e).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCounterInstanceName(object e, object m)
        {
            ((PerformanceCounter)e).InstanceName = (string)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float ReadNextCounterValue(object e)
        {
            // For rate counters, the value comes from the difference between this sample and the
            // previous one, so the first call returns 0.
            return ((PerformanceCounter)e).NextValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProcessorCount()
        {
            // Counts logical processors, including hyper-threaded ones.
            return Environment.ProcessorCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentProcessObject()
        {
            // Each call returns a new Process object whose figures are captured for that object.
            return Process.GetCurrentProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetWorkingSetBytes(object e)
        {
            // The value is cached in the Process object and is not refreshed between reads.
            // Current memory use therefore needs a fresh GetCurrentProcessObject call.
            return ((Process)e).WorkingSet64;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameOnly(object e)
        {
            // "C:\a\b.mp4" gives "b.mp4". A path that ends in a separator gives an empty string.
            return System.IO.Path.GetFileName((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendFormattedText(object e, object m, object o)
        {
            // o fills {0}, and the same builder comes back for chaining.
            return ((StringBuilder)e).AppendFormat((string)m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInformationText()
        {
            return CommonData.Information;
        }

        /// <summary>
        /// The Strings and CommonData getters in this class return their member as it is, with
        /// nothing formatted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnsupportedFilesByiTunesMessage()
        {
            return Strings.UnsupportedFilesByiTunesExist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDontAskAgainText2()
        {
            return CommonData.DontAskAgain;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExitApplication()
        {
            // Raises FormClosing on the open forms, any of which can cancel. Otherwise it ends the
            // message loops so Application.Run returns. It does not stop other threads.
            System.Windows.Forms.Application.Exit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAgeVerificationMessage()
        {
            return Strings.ThisVideoRequiresAgeVerificationDoItNow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBoxWithOwner(object e, object m, object o, MessageBoxButtons x, MessageBoxIcon y)
        {
            // e is the owner window the box is modal to. The result is the button that was
            // pressed.
            return System.Windows.Forms.MessageBox.Show((IWin32Window)e, (string)m, (string)o, x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepThread(int e)
        {
            // e is in milliseconds, and 0 gives up the rest of the time slice. On the UI thread,
            // the window stops responding for the whole wait.
            Thread.Sleep(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerTag(object e, object m)
        {
            ((System.Windows.Forms.Timer)e).Tag = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetErrorMessage(uint e)
        {
            // Forwards the code e unchanged and returns the helper's text for it.
            return Core.DownloadItemHelper.GetErrorMessage(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoVideoToDownloadMessage()
        {
            return Strings.NoVideoToDownload;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object e, object m)
        {
            // Ordinal, case-sensitive match. An empty m always matches, and a null m throws
            // ArgumentNullException.
            return ((string)e).Contains((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemErrorStatus(object e, ulong m, object o)
        {
            // Forwards all three arguments unchanged to
            // Core.DownloadItemHelper.SetItemErrorStatus.
            Core.DownloadItemHelper.SetItemErrorStatus(e, m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlTopEdge(object e)
        {
            // Returns the same Control.Top value as GetControlTop.
            return ((Control)e).Top;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetFormClientSize(object e)
        {
            // Excludes the border and title bar, so the size is smaller than the form's Size.
            return ((Form)e).ClientSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlLeft(object e)
        {
            return ((Control)e).Left;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlWidth2(object e)
        {
            return ((Control)e).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjectArray(object e)
        {
            // Calls ToString on each element and treats null elements as empty, so {1, null, "x"}
            // gives "1x".
            return string.Concat((object[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTempDirectory()
        {
            // The returned path ends with a directory separator, so a file name can be appended
            // directly.
            return System.IO.Path.GetTempPath();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveImageToFile(object e, object m)
        {
            ((Image)e).Save((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendText(object e, object m)
        {
            // Returns the same builder. A null m appends nothing.
            return ((StringBuilder)e).Append((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBuilderLength(object e, int m)
        {
            ((StringBuilder)e).Length = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBuilderCapacity(object e, int m)
        {
            ((StringBuilder)e).Capacity = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object e)
        {
            // Removes leading and trailing whitespace and returns a new string; e itself is
            // unchanged.
            return ((string)e).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultWebProxy(object e)
        {
            // Changes the default proxy for the whole process, affecting later requests that do
            // not set their own proxy. Null means no proxy.
            System.Net.WebRequest.DefaultWebProxy = (System.Net.IWebProxy)e;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConvertToBoolean(object e)
        {
            // null gives false. "true" and "false" are parsed without regard to case, any other
            // string throws FormatException, and any non-zero number gives true.
            return System.Convert.ToBoolean(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConvertToString(object e)
        {
            // null gives an empty string rather than null.
            return System.Convert.ToString(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendFormattedArray(object e, object m, object o)
        {
            // The elements of o fill the placeholders in order, and the builder comes back for
            // chaining.
            return ((StringBuilder)e).AppendFormat((string)m, (object[])o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoVideoSelectedMessage()
        {
            return Strings.NoVideoSelected;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectVideosMessage()
        {
            return Strings.SelectVideosToDownload;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatStringThreeArgs(object e, object m, object o)
        {
            // m fills {0} and o fills {1}.
            return string.Format((string)e, m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDliCollectionCount(object e)
        {
            // Accepts any ICollection<DliItem>, not only List<DliItem>.
            return ((ICollection<DliItem>)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartProcess2(object e)
        {
            // Can return null when no new process is started, for example when the shell hands the
            // request to an existing process.
            return System.Diagnostics.Process.Start((ProcessStartInfo)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlFont(object e)
        {
            return ((Control)e).Font;
        }

        /// <summary>
        /// Child controls that have no font of their own inherit this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object e, object m)
        {
            ((Control)e).Font = (Font)m;
        }

        /// <summary>
        /// Sets whether the started window is normal, hidden, minimized or maximized. It takes
        /// effect only if set before e is passed to StartProcess2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProcessWindowStyle(object e, ProcessWindowStyle m)
        {
            ((ProcessStartInfo)e).WindowStyle = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEndsWith(object e, object m)
        {
            // Case-sensitive and culture-sensitive, so "video.MP4" does not end with ".mp4".
            return ((string)e).EndsWith((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoValidUrlsMessage()
        {
            return Strings.NoValidUrlsInClipboard;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConfirmText()
        {
            return CommonData.Confirm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsAnyKeyword(object e)
        {
            // Forwards e unchanged to Core.DownloadItemHelper.ContainsAnyKeyword.
            return Core.DownloadItemHelper.ContainsAnyKeyword(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMinimum(int e, int m)
        {
            return Math.Min(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubstring(object e, int m, int o)
        {
            // m is the start index and o is the length, so "download" with 0 and 4 gives "down".
            // Going past the end throws ArgumentOutOfRangeException.
            return ((string)e).Substring(m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTooManyVideosMessage()
        {
            return Strings.TooManyVideos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChooseVideosMessage()
        {
            return Strings.ChooseSpecificVideosPlaylistsToDownload;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object e, object m, MessageBoxButtons o, MessageBoxIcon x)
        {
            // Has no owner argument, so the box is not tied to a particular window as it is with
            // ShowMessageBoxWithOwner.
            return System.Windows.Forms.MessageBox.Show((string)e, (string)m, o, x);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowSimpleMessageBox(object e)
        {
            // Shows only an OK button and an empty caption.
            return System.Windows.Forms.MessageBox.Show((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDownloadingErrorMessage()
        {
            return Strings.DownloadingError;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUseCookiesMessage()
        {
            return Strings.UseCookiesWillBeEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object e, object m)
        {
            // Compares by value, ordinal and case-sensitive, and accepts null: two nulls are
            // equal, so the result is false.
            return (string)e != (string)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUrlNotSupportedMessage()
        {
            return Strings.URLNotSupported;
        }
    }
}
