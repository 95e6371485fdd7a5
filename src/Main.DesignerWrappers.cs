/*
 * Adapters that let callers work with Windows Forms controls, threads, processes, the registry,
 * strings, versions, native memory and the application's download store through parameters typed
 * only as object. Each method casts its arguments to the concrete type it expects and makes
 * exactly one member call or property access, returning the result boxed as object where the type
 * is a reference type. No state is kept between calls, so any ordering comes from the underlying
 * APIs: a process's start info is filled before the process runs, and its exit code is read only
 * after it exits. An argument of the wrong runtime type throws InvalidCastException at the cast.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Globalization;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Resources;
using DVDVideoSoft.YouTubeResources;
using DownloadQueue;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
        /// <summary>
        /// Converts a date string through Convert.ToDateTime with the current culture; a null
        /// string yields DateTime.MinValue instead of throwing, and unparseable text throws
        /// FormatException.
        /// </summary>
        internal static DateTime ParseDate(object text)
        {
            return Convert.ToDateTime((string)text);
        }


        /// <summary>
        /// PictureBox.Load with a URL fetches and decodes the image synchronously, so the calling
        /// thread is blocked until the download finishes or fails.
        /// </summary>
        internal static void LoadPictureFromUrl(object pictureBox, object url)
        {
            ((PictureBox)pictureBox).Load((string)url);
        }


        /// <summary>
        /// Returns whatever image the box currently holds, which is null if nothing has been
        /// loaded.
        /// </summary>
        internal static object GetPictureImage(object pictureBox)
        {
            return ((PictureBox)pictureBox).Image;
        }


        /// <summary>
        /// Replaces every occurrence of oldChar with newChar and returns a new string. For example,
        /// "a/b/c" with '/' and '\\' becomes "a\\b\\c".
        /// </summary>
        internal static object ReplaceChar(object text, char oldChar, char newChar)
        {
            return ((string)text).Replace(oldChar, newChar);
        }


        /// <summary>
        /// WebClient.DownloadString blocks until the whole response is read and decodes it with the
        /// client's Encoding; network failures surface as WebException.
        /// </summary>
        internal static object DownloadText(object client, object address)
        {
            return ((WebClient)client).DownloadString((string)address);
        }


        /// <summary>
        /// Returns the zero-based index of the first match, or -1 when the character does not
        /// occur. For example, '=' in "key=value" gives 3.
        /// </summary>
        internal static int IndexOfChar(object text, char value)
        {
            return ((string)text).IndexOf(value);
        }


        /// <summary>
        /// Uses Version's equality operator, which treats two null versions as equal and a null and
        /// a non-null version as unequal, without throwing.
        /// </summary>
        internal static bool VersionsEqual(object first, object second)
        {
            return (Version)first == (Version)second;
        }


        /// <summary>
        /// Components are compared numerically, not as text, so 1.2 against 1.10 gives a negative
        /// result because 2 is less than 10. A null second argument counts as smaller than any
        /// version, but a null first argument throws.
        /// </summary>
        internal static int CompareVersions(object first, object second)
        {
            return ((Version)first).CompareTo((Version)second);
        }


        /// <summary>
        /// Set releases threads waiting on the handle and returns true on success.
        /// </summary>
        internal static bool SignalEvent(object waitHandle)
        {
            return ((EventWaitHandle)waitHandle).Set();
        }


        /// <summary>
        /// Setting the culture before StartThread means resource lookups made on that thread from
        /// its first instruction already use it.
        /// </summary>
        internal static void SetThreadUiCulture(object thread, object culture)
        {
            ((Thread)thread).CurrentUICulture = (CultureInfo)culture;
        }


        /// <summary>
        /// A Thread can be started only once; a second call on the same object throws
        /// ThreadStateException.
        /// </summary>
        internal static void StartThread(object thread)
        {
            ((Thread)thread).Start();
        }


        /// <summary>
        /// Forwards to the store's LoadPopularItems; SavePopularItems below is the matching write.
        /// </summary>
        internal static void LoadPopularItems(object store)
        {
            ((DownloadListStore)store).LoadPopularItems();
        }


        /// <summary>
        /// Returns the store's GetPopularFilePath result unchanged.
        /// </summary>
        internal static object GetPopularFilePath(object store)
        {
            return ((DownloadListStore)store).GetPopularFilePath();
        }


        /// <summary>
        /// Returns false when the control cannot take focus, for example while it is hidden or
        /// disabled.
        /// </summary>
        internal static bool FocusControl(object control)
        {
            return ((Control)control).Focus();
        }


        /// <summary>
        /// Passes both arguments straight through to DownloadItemHelper.ShowActivationResult
        /// without casting them.
        /// </summary>
        internal static void ShowActivationResult(object target, object value)
        {
            Core.DownloadItemHelper.ShowActivationResult(target, value);
        }


        /// <summary>
        /// IsAlive is true only after Start and before the thread's method returns, so it can be
        /// checked before AbortThread.
        /// </summary>
        internal static bool IsThreadAlive(object thread)
        {
            return ((Thread)thread).IsAlive;
        }


        internal static void AbortThread(object thread)
        {
            ((Thread)thread).Abort();
        }


        internal static void DeleteStoreTempFile(object store)
        {
            ((DownloadListStore)store).DeleteTempFile();
        }


        /// <summary>
        /// The first element of the returned array is the program's own file name; user arguments
        /// start at index 1.
        /// </summary>
        internal static object GetCommandLineArguments()
        {
            return Environment.GetCommandLineArgs();
        }


        /// <summary>
        /// Removes every trailing character found in the set. For example, "path\\\\" with {'\\'}
        /// becomes "path". A null or empty set makes TrimEnd strip trailing white space instead.
        /// </summary>
        internal static object TrimTrailingChars(object text, object trimChars)
        {
            return ((string)text).TrimEnd((char[])trimChars);
        }


        /// <summary>
        /// Copies unmanaged memory at the pointer into a new managed instance of structureType,
        /// boxed as object; the layout of structureType must match the native data.
        /// </summary>
        internal static object ReadStructureFromPointer(IntPtr pointer, Type structureType)
        {
            return Marshal.PtrToStructure(pointer, structureType);
        }


        /// <summary>
        /// Plain inequality of the two pointer values, for example comparing a handle against
        /// IntPtr.Zero.
        /// </summary>
        internal static bool PointersDiffer(IntPtr first, IntPtr second)
        {
            return first != second;
        }


        /// <summary>
        /// When deleteOld is true, StructureToPtr first frees any references held in the structure
        /// already at that memory before writing the new one.
        /// </summary>
        internal static void WriteStructureToPointer(object structure, IntPtr pointer, bool deleteOld)
        {
            Marshal.StructureToPtr(structure, pointer, deleteOld);
        }


        /// <summary>
        /// With writable set to true the returned key permits SetValue; OpenSubKey returns null
        /// when the subkey does not exist.
        /// </summary>
        internal static object OpenRegistrySubKeyWritable(object key, object name, bool writable)
        {
            return ((Microsoft.Win32.RegistryKey)key).OpenSubKey((string)name, writable);
        }


        /// <summary>
        /// Returns null when the named value is absent from the key.
        /// </summary>
        internal static object GetRegistryValue(object key, object name)
        {
            return ((Microsoft.Win32.RegistryKey)key).GetValue((string)name);
        }


        /// <summary>
        /// Returns a snapshot array of every process visible to the current user at the moment of
        /// the call.
        /// </summary>
        internal static object GetRunningProcesses()
        {
            return Process.GetProcesses();
        }


        internal static object GetProcessName(object process)
        {
            return ((Process)process).ProcessName;
        }


        /// <summary>
        /// Must be set before the process is started for the arguments to take effect.
        /// </summary>
        internal static void SetProcessArguments(object startInfo, object arguments)
        {
            ((ProcessStartInfo)startInfo).Arguments = (string)arguments;
        }


        /// <summary>
        /// Blocks the calling thread with no timeout until the process exits; reading
        /// GetProcessExitCode is valid only after this returns.
        /// </summary>
        internal static void WaitForProcessExit(object process)
        {
            ((Process)process).WaitForExit();
        }


        internal static int GetProcessExitCode(object process)
        {
            return ((Process)process).ExitCode;
        }


        /// <summary>
        /// Reads the Win32 error number carried by a Win32Exception, such as one thrown when
        /// starting a process fails.
        /// </summary>
        internal static int GetNativeErrorCode(object exception)
        {
            return ((System.ComponentModel.Win32Exception)exception).NativeErrorCode;
        }


        internal static object GetInternetExplorerClosedMessage()
        {
            return CommonData.InternetExplorerHasToBeClosed;
        }


        /// <summary>
        /// Returns the store's JoinItemIds result unchanged.
        /// </summary>
        internal static object JoinItemIds(object store)
        {
            return ((DownloadListStore)store).JoinItemIds();
        }


        /// <summary>
        /// The store's items folder is emptied.
        /// </summary>
        internal static void EmptyItemsFolder(object store)
        {
            ((DownloadListStore)store).EmptyItemsFolder();
        }


        /// <summary>
        /// The enumerator starts before the first item, so MoveEnumeratorNext must return true
        /// before its current item can be read.
        /// </summary>
        internal static object GetComboItemsEnumerator(object items)
        {
            return ((ComboBox.ObjectCollection)items).GetEnumerator();
        }


        /// <summary>
        /// Uses the collection's IndexOf, returning -1 when the item is absent.
        /// </summary>
        internal static int IndexOfComboItem(object items, object item)
        {
            return ((ComboBox.ObjectCollection)items).IndexOf(item);
        }


        /// <summary>
        /// Refresh invalidates the control and its children and repaints them immediately, unlike
        /// Invalidate which waits for the next paint message.
        /// </summary>
        internal static void RefreshControl(object control)
        {
            ((Control)control).Refresh();
        }


        internal static bool IsMenuItemChecked(object menuItem)
        {
            return ((ToolStripMenuItem)menuItem).Checked;
        }


        internal static object GetDirectoryNotWritableMessage()
        {
            return CommonData.DirectoryNotWritable;
        }


        /// <summary>
        /// Shows a modal box with only an OK button, so the result is normally DialogResult.OK.
        /// </summary>
        internal static DialogResult ShowMessage(object text, object caption)
        {
            return MessageBox.Show((string)text, (string)caption);
        }


        /// <summary>
        /// Removes count characters starting at startIndex. For example, "abcdef" with 1 and 2
        /// gives "adef"; a range running past the end throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object RemoveSubstring(object text, int startIndex, int count)
        {
            return ((string)text).Remove(startIndex, count);
        }


        /// <summary>
        /// Returns the store's IsReady result.
        /// </summary>
        internal static bool IsStoreDirty(object store)
        {
            return ((DownloadListStore)store).IsReady();
        }


        /// <summary>
        /// Returns the store's AnyItemCompleted result.
        /// </summary>
        internal static bool HasCompletedItems(object store)
        {
            return ((DownloadListStore)store).AnyItemCompleted();
        }


        /// <summary>
        /// Handlers are added, never removed, so calling this twice with the same delegate makes it
        /// run twice per closing.
        /// </summary>
        internal static void AddFormClosingHandler(object form, object handler)
        {
            ((Form)form).FormClosing += (FormClosingEventHandler)handler;
        }


        /// <summary>
        /// Subscribes the handler to the troubleshooter's OnProxyChanged event; the handler object
        /// must be a VoidDelegate.
        /// </summary>
        internal static void AddProxyChangedHandler(object troubleshooter, object handler)
        {
            ((DVDVideoSoft.Troubleshooter.Troubleshooter)troubleshooter).OnProxyChanged += (VoidDelegate)handler;
        }


        /// <summary>
        /// Shows the troubleshooter modally over the owner form and returns its dialog result.
        /// </summary>
        internal static DialogResult ShowTroubleshooterDialog(object troubleshooter, object owner)
        {
            return ((DVDVideoSoft.Troubleshooter.Troubleshooter)troubleshooter).ShowModal((Form)owner);
        }


        internal static object GetSetDefaultFormatText()
        {
            return Strings.SetDefaultFormat;
        }


        internal static void AddDropDownItemClickedHandler(object item, object handler)
        {
            ((ToolStripDropDownItem)item).DropDownItemClicked += (ToolStripItemClickedEventHandler)handler;
        }


        internal static void AddDropDownOpeningHandler(object item, object handler)
        {
            ((ToolStripDropDownItem)item).DropDownOpening += (EventHandler)handler;
        }


        internal static object GetShowAllFormatsText()
        {
            return Strings.ShowAllFormatsForThisVideo;
        }


        /// <summary>
        /// Returns the item that was clicked in a ToolStrip item-clicked event.
        /// </summary>
        internal static object GetClickedItem(object args)
        {
            return ((ToolStripItemClickedEventArgs)args).ClickedItem;
        }


        /// <summary>
        /// Returns the item's position in the collection, or -1 when it is not there.
        /// </summary>
        internal static int IndexOfToolStripItem(object items, object item)
        {
            return ((ToolStripItemCollection)items).IndexOf((ToolStripItem)item);
        }


        internal static void SavePopularItems(object store)
        {
            ((DownloadListStore)store).SavePopularItems();
        }


        /// <summary>
        /// Returns the data object carried by a drag event, to be queried with GetDragDataFormat.
        /// </summary>
        internal static object GetDragData(object args)
        {
            return ((DragEventArgs)args).Data;
        }


        /// <summary>
        /// Returns null when the dragged data is not available in the requested format.
        /// </summary>
        internal static object GetDragDataFormat(object data, object format)
        {
            return ((IDataObject)data).GetData((string)format);
        }


        /// <summary>
        /// The effect set during DragEnter decides whether the control accepts a drop; leaving it
        /// as None rejects it.
        /// </summary>
        internal static void SetDragEffect(object args, DragDropEffects effect)
        {
            ((DragEventArgs)args).Effect = effect;
        }


        /// <summary>
        /// Reports which mouse button raised the event.
        /// </summary>
        internal static MouseButtons GetMouseButton(object args)
        {
            return ((MouseEventArgs)args).Button;
        }


        internal static void ShowControl(object control)
        {
            ((Control)control).Show();
        }


        /// <summary>
        /// Width is in pixels.
        /// </summary>
        internal static void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }


        /// <summary>
        /// Anchor decides which edges of the parent the control keeps a fixed distance from when
        /// the parent resizes.
        /// </summary>
        internal static void SetControlAnchor(object control, AnchorStyles anchor)
        {
            ((Control)control).Anchor = anchor;
        }


        internal static AnchorStyles GetControlAnchor(object control)
        {
            return ((Control)control).Anchor;
        }


        internal static object GetNewVersionAvailableText()
        {
            return CommonData.ANewVersionIsAvailable;
        }


        internal static object GetDownloadItNowText()
        {
            return CommonData.DownloadItNow;
        }


        internal static object GetVersionUpToDateText()
        {
            return CommonData.VersionIsUpToDate;
        }


        internal static object GetUpdateCheckFailedText()
        {
            return CommonData.UpdateCheckFailed;
        }


        /// <summary>
        /// Opens the subkey read-only; returns null when it does not exist.
        /// </summary>
        internal static object OpenRegistrySubKey(object key, object name)
        {
            return ((Microsoft.Win32.RegistryKey)key).OpenSubKey((string)name);
        }


        /// <summary>
        /// Releases the key handle; the key object should not be used after this call.
        /// </summary>
        internal static void CloseRegistryKey(object key)
        {
            ((Microsoft.Win32.RegistryKey)key).Close();
        }


        internal static object GetNewVersionMessage()
        {
            return CommonData.ThereIsNewVersion;
        }


        /// <summary>
        /// Layout stays suspended until ResumeLayout is called on the same control; calls nest, so
        /// each suspend needs its own resume.
        /// </summary>
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }


        /// <summary>
        /// Initialization begun here stays open until EndInit is called on the same component.
        /// </summary>
        internal static void BeginSupportInitialize(object component)
        {
            ((System.ComponentModel.ISupportInitialize)component).BeginInit();
        }


        /// <summary>
        /// Calls SuspendLayout on the control, the same call as SuspendControlLayout.
        /// </summary>
        internal static void SuspendControlLayoutOnce(object control)
        {
            ((Control)control).SuspendLayout();
        }


        /// <summary>
        /// AddRange appends the items in array order after any existing ones.
        /// </summary>
        internal static void AddToolStripItems(object items, object newItems)
        {
            ((ToolStripItemCollection)items).AddRange((ToolStripItem[])newItems);
        }


        /// <summary>
        /// Applies localized property values stored in the resources under the given name to the
        /// component.
        /// </summary>
        internal static void ApplyResourceToComponent(object resources, object component, object name)
        {
            ((System.ComponentModel.ComponentResourceManager)resources).ApplyResources(component, (string)name);
        }


        /// <summary>
        /// The Opening handler can set Cancel on its event args to stop the drop-down from opening.
        /// </summary>
        internal static void AddDropDownOpeningCancelHandler(object dropDown, object handler)
        {
            ((ToolStripDropDown)dropDown).Opening += (System.ComponentModel.CancelEventHandler)handler;
        }


        internal static void AddDropDownOpenedHandler(object dropDown, object handler)
        {
            ((ToolStripDropDown)dropDown).Opened += (EventHandler)handler;
        }


        internal static void SetFileDialogDefaultExt(object dialog, object extension)
        {
            ((FileDialog)dialog).DefaultExt = (string)extension;
        }


        internal static void SetToolTipDelay(object toolTip, int delay)
        {
            ((ToolTip)toolTip).AutomaticDelay = delay;
        }


        internal static void SetToolTipBalloon(object toolTip, bool isBalloon)
        {
            ((ToolTip)toolTip).IsBalloon = isBalloon;
        }


        /// <summary>
        /// The Closing handler can cancel the close through its ToolStripDropDownClosingEventArgs.
        /// </summary>
        internal static void AddDropDownClosingHandler(object dropDown, object handler)
        {
            ((ToolStripDropDown)dropDown).Closing += (ToolStripDropDownClosingEventHandler)handler;
        }


        internal static void SetColumnName(object column, object name)
        {
            ((DataGridViewColumn)column).Name = (string)name;
        }


        /// <summary>
        /// A band is a DataGridView row or column, so this works for both.
        /// </summary>
        internal static void SetBandReadOnly(object band, bool readOnly)
        {
            ((DataGridViewBand)band).ReadOnly = readOnly;
        }


        internal static void SetCellStylePadding(object cellStyle, Padding padding)
        {
            ((DataGridViewCellStyle)cellStyle).Padding = padding;
        }


        internal static void SetBandDefaultCellStyle(object band, object cellStyle)
        {
            ((DataGridViewBand)band).DefaultCellStyle = (DataGridViewCellStyle)cellStyle;
        }


        internal static void SetBandResizable(object band, DataGridViewTriState resizable)
        {
            ((DataGridViewBand)band).Resizable = resizable;
        }


        internal static Color GetControlDarkColor()
        {
            return SystemColors.ControlDark;
        }


        internal static void SetControlBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }


        internal static object GetHandCursor()
        {
            return Cursors.Hand;
        }


        internal static void AddControlClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }


        internal static void SetControlAllowDrop(object control, bool allowDrop)
        {
            ((Control)control).AllowDrop = allowDrop;
        }


        internal static object GetControlCollection(object control)
        {
            return ((Control)control).Controls;
        }


        internal static void AddControlToCollection(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }


        internal static void AddControlDragDropHandler(object control, object handler)
        {
            ((Control)control).DragDrop += (DragEventHandler)handler;
        }


        internal static void AddControlDragEnterHandler(object control, object handler)
        {
            ((Control)control).DragEnter += (DragEventHandler)handler;
        }


        /// <summary>
        /// Color.FromArgb with three components sets alpha to 255, giving an opaque colour. For
        /// example, 255, 255, 255 gives opaque white. Each value must lie from 0 to 255 or
        /// ArgumentException is thrown.
        /// </summary>
        internal static Color CreateColorFromArgb(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }


        internal static void SetLinkActiveColor(object linkLabel, Color color)
        {
            ((LinkLabel)linkLabel).ActiveLinkColor = color;
        }


        internal static void SetLinkColor(object linkLabel, Color color)
        {
            ((LinkLabel)linkLabel).LinkColor = color;
        }


        internal static void AddLinkClickedHandler(object linkLabel, object handler)
        {
            ((LinkLabel)linkLabel).LinkClicked += (LinkLabelLinkClickedEventHandler)handler;
        }


        internal static Color GetControlTextColor()
        {
            return SystemColors.ControlText;
        }


        internal static void SetControlForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }


        internal static Color GetControlLightColor()
        {
            return SystemColors.ControlLight;
        }


        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }


        /// <summary>
        /// When true the button paints its background with the visual style and ignores BackColor.
        /// </summary>
        internal static void SetButtonUseVisualStyleBackColor(object button, bool value)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }


        internal static Color GetWhiteColor()
        {
            return Color.White;
        }


        internal static void SetToolStripBackColor(object toolStrip, Color color)
        {
            ((ToolStrip)toolStrip).BackColor = color;
        }


        internal static void AddDropDownItemOpenedHandler(object item, object handler)
        {
            ((ToolStripDropDownItem)item).DropDownOpened += (EventHandler)handler;
        }


        /// <summary>
        /// With CheckOnClick true, each click toggles the item's Checked state, which
        /// IsMenuItemChecked then reports.
        /// </summary>
        internal static void SetMenuItemCheckOnClick(object menuItem, bool checkOnClick)
        {
            ((ToolStripMenuItem)menuItem).CheckOnClick = checkOnClick;
        }

        internal static void SetToolStripItemImage(object item, object image)
        {
            ((ToolStripItem)item).Image = (Image)image;
        }

        /// <summary>
        /// Tag holds any caller-supplied object and is not used by the item itself.
        /// </summary>
        internal static void SetToolStripItemTag(object item, object tag)
        {
            ((ToolStripItem)item).Tag = tag;
        }

        /// <summary>
        /// Returns the live collection, so AddToolStripItem and RemoveToolStripItem on it change
        /// the visible menu.
        /// </summary>
        internal static object GetDropDownItems(object item)
        {
            return ((ToolStripDropDownItem)item).DropDownItems;
        }

        internal static void AddToolStripItem(object items, object item)
        {
            ((ToolStripItemCollection)items).Add((ToolStripItem)item);
        }

        internal static void RemoveToolStripItem(object items, object item)
        {
            ((ToolStripItemCollection)items).Remove((ToolStripItem)item);
        }

        /// <summary>
        /// Returns the live item collection, which the ClearComboBoxItems, AddComboBoxItem and
        /// GetComboBoxItemCount wrappers operate on.
        /// </summary>
        internal static object GetComboBoxItems(object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }

        internal static void ClearComboBoxItems(object items)
        {
            ((ComboBox.ObjectCollection)items).Clear();
        }

        internal static void AddComboBoxItem(object items, object item)
        {
            ((ComboBox.ObjectCollection)items).Add(item);
        }

        internal static int GetComboBoxItemCount(object items)
        {
            return ((ComboBox.ObjectCollection)items).Count;
        }

        internal static FormWindowState GetWindowState(object form)
        {
            return ((Form)form).WindowState;
        }

        internal static void SetWindowState(object form, FormWindowState state)
        {
            ((Form)form).WindowState = state;
        }

        /// <summary>
        /// Setting Parent adds the control to the parent's Controls collection and removes it from
        /// any previous parent.
        /// </summary>
        internal static void SetControlParent(object control, object parent)
        {
            ((Control)control).Parent = (Control)parent;
        }

        /// <summary>
        /// Reading Handle creates the native window if it does not exist yet, which must happen on
        /// the thread that owns the control.
        /// </summary>
        internal static IntPtr GetControlHandle(object control)
        {
            return ((Control)control).Handle;
        }

        /// <summary>
        /// Visible must be true for the notification icon to appear in the tray.
        /// </summary>
        internal static void SetNotifyIconVisible(object notifyIcon, bool visible)
        {
            ((NotifyIcon)notifyIcon).Visible = visible;
        }

        /// <summary>
        /// Windows Forms Timer ticks on the UI thread, so its Tick handler can touch controls
        /// directly.
        /// </summary>
        internal static void StartTimer(object timer)
        {
            ((System.Windows.Forms.Timer)timer).Start();
        }

        /// <summary>
        /// Returns only the top-left corner of the primary screen's bounds, not its size.
        /// </summary>
        internal static Point GetPrimaryScreen()
        {
            return Screen.PrimaryScreen.Bounds.Location;
        }

        /// <summary>
        /// Returns false once the enumerator has moved past the last element.
        /// </summary>
        internal static bool MoveEnumeratorNext(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// ToInt32 throws OverflowException in a 64-bit process when the pointer value lies outside
        /// the Int32 range.
        /// </summary>
        internal static int ConvertIntPtrToInt(IntPtr handle)
        {
            return handle.ToInt32();
        }

        /// <summary>
        /// Wraps the integer as a pointer-sized value; negative values are sign-extended in a
        /// 64-bit process.
        /// </summary>
        internal static IntPtr ConvertIntToIntPtr(int value)
        {
            return new IntPtr(value);
        }

        /// <summary>
        /// Returns the simple name of a reflected member, without its declaring type.
        /// </summary>
        internal static object GetMemberName(object member)
        {
            return ((System.Reflection.MemberInfo)member).Name;
        }

        /// <summary>
        /// If the second path is rooted, Path.Combine returns it alone. Otherwise a separator is
        /// inserted when needed, so "C:\\a" and "b" give "C:\\a\\b".
        /// </summary>
        internal static object CombinePaths(object first, object second)
        {
            return System.IO.Path.Combine((string)first, (string)second);
        }

        /// <summary>
        /// Full path of the running executable, suitable as input to GetFileVersionInfo.
        /// </summary>
        internal static object GetExecutablePath()
        {
            return Application.ExecutablePath;
        }

        internal static object GetFileVersionInfo(object fileName)
        {
            // Reads version resources from the file on disk; FileNotFoundException is thrown if it
            // is missing.
            return FileVersionInfo.GetVersionInfo((string)fileName);
        }

        internal static object GetFileVersion(object versionInfo)
        {
            // FileVersion is a string and can be null when the file has no version resource.
            return ((FileVersionInfo)versionInfo).FileVersion;
        }

        /// <summary>
        /// Returns the process's start info object, whose FileName and Arguments are set by the
        /// next two wrappers before the process runs.
        /// </summary>
        internal static object GetProcessStartInfo(object process)
        {
            return ((Process)process).StartInfo;
        }

        /// <summary>
        /// Must be set before the process is started.
        /// </summary>
        internal static void SetProcessFileName(object startInfo, object fileName)
        {
            ((ProcessStartInfo)startInfo).FileName = (string)fileName;
        }

        /// <summary>
        /// The argument must implement ICollection of Programs.ID; any such collection is accepted.
        /// </summary>
        internal static int GetProgramIdCount(object programs)
        {
            return ((System.Collections.Generic.ICollection<DVDVideoSoft.Utils.Programs.ID>)programs).Count;
        }

        internal static object GetDetectAllText()
        {
            return CommonData.DetectAll;
        }

        internal static object GetDetectOnlyPicturesText()
        {
            return CommonData.DetectOnlyPictures;
        }

        internal static object GetDetectOnlyVideosText()
        {
            return CommonData.DetectOnlyVideos;
        }

        internal static object GetDownloadOnlyText()
        {
            return CommonData.DownloadOnly;
        }

        internal static object GetBrowserHintText()
        {
            return DVDVideoSoft.YouTubeResources.Strings.BrowserHint;
        }
    }
}
