/*
 * Thin static helpers that take their targets as object, cast them to concrete WinForms, string,
 * delegate, collection or resource types, and make one member call on them. Callers pass untyped
 * references, so a wrong argument type shows up as an InvalidCastException inside the helper
 * rather than at the call site. The helpers declare no fields. Ordering rules come from the
 * wrapped APIs, such as setting a NumericUpDown maximum before its value or pairing
 * BeginListViewUpdate with EndListViewUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DVDVideoSoft.DialogForms;

namespace FreeAllDownload
{
    public partial class OptionsForm : OptionsFormBase
    {
        /// <summary>
        /// Delegate.Combine returns the other operand when one is null, so an empty handler field
        /// can be grown from null. The result's invocation list runs first's targets before
        /// second's, and delegates of different types throw ArgumentException.
        /// </summary>
        internal static object CombineDelegates(object first, object second)
        {
            return Delegate.Combine((Delegate)first, (Delegate)second);
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Delegate.Remove drops the last occurrence of value's invocation list from source. It
        /// returns source unchanged when value is not found, and null when nothing remains.
        /// </summary>
        internal static object RemoveDelegate(object source, object value)
        {
            return Delegate.Remove((Delegate)source, (Delegate)value);
        }

        internal static void ResetSharedState()
        {
            Bootstrap.Bootstrapper.Initialize();
        }

        /// <summary>
        /// The cast accepts any collection of string pairs, such as a Dictionary&lt;string,
        /// string&gt; or a List&lt;KeyValuePair&lt;string, string&gt;&gt;.
        /// </summary>
        internal static void ClearStringPairs(object pairs)
        {
            ((ICollection<KeyValuePair<string, string>>)pairs).Clear();
        }

        internal static object GetComboItems(object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }

        internal static void ClearComboItems(object items)
        {
            ((ComboBox.ObjectCollection)items).Clear();
        }

        /// <summary>
        /// Add returns the zero-based index where the item landed, which on a sorted combo box is
        /// its sorted position rather than the end of the list.
        /// </summary>
        internal static int AddComboItem(object items, object item)
        {
            return ((ComboBox.ObjectCollection)items).Add(item);
        }

        /// <summary>
        /// An index of -1 clears the selection; other values outside the item range throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetSelectedIndex(object listControl, int index)
        {
            ((ListControl)listControl).SelectedIndex = index;
        }

        internal static int GetSelectedIndex(object listControl)
        {
            return ((ListControl)listControl).SelectedIndex;
        }

        internal static object GetCheckForUpdatesAutomatically()
        {
            return DVDVideoSoft.Resources.CommonData.CheckForUpdatesAutomatically;
        }

        internal static object GetCheckForUpdatesOnceAMonth()
        {
            return DVDVideoSoft.Resources.CommonData.CheckForUpdatesOnceAMonth;
        }

        internal static int GetComboItemCount(object items)
        {
            return ((ComboBox.ObjectCollection)items).Count;
        }

        internal static void SetControlEnabled(object control, bool enabled)
        {
            ((Control)control).Enabled = enabled;
        }

        internal static object GetNoProxyOption()
        {
            return DVDVideoSoft.Resources.CommonData.NoProxy;
        }

        internal static object GetSystemProxyOption()
        {
            return DVDVideoSoft.Resources.CommonData.SystemProxy;
        }

        internal static object GetManualProxyOption()
        {
            return DVDVideoSoft.Resources.CommonData.ManualProxy;
        }

        internal static object GetDailyText()
        {
            return DVDVideoSoft.YouTubeResources.Strings.Daily;
        }

        internal static object GetWeeklyText()
        {
            return DVDVideoSoft.YouTubeResources.Strings.Weekly;
        }

        internal static object GetMonthlyText()
        {
            return DVDVideoSoft.YouTubeResources.Strings.Monthly;
        }

        /// <summary>
        /// Argument is the object passed to RunWorkerAsync, read here on the worker thread.
        /// </summary>
        internal static object GetWorkArgument(object args)
        {
            return ((DoWorkEventArgs)args).Argument;
        }

        /// <summary>
        /// The value stored in Result is what RunWorkerCompletedEventArgs.Result hands to the
        /// completion handler.
        /// </summary>
        internal static void SetWorkResult(object args, object result)
        {
            ((DoWorkEventArgs)args).Result = result;
        }

        /// <summary>
        /// Null elements are concatenated as empty strings, but a null array throws
        /// ArgumentNullException.
        /// </summary>
        internal static object ConcatObjects(object values)
        {
            return string.Concat((object[])values);
        }

        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// True when the caller is on a thread other than the one that created the control's
        /// handle; that is the signal to route the work through InvokeControl.
        /// </summary>
        internal static bool IsInvokeRequired(object control)
        {
            return ((Control)control).InvokeRequired;
        }

        /// <summary>
        /// Invoke blocks until the delegate has run on the control's UI thread and returns its
        /// return value. The args array must match the delegate's parameters in count and type.
        /// </summary>
        internal static object InvokeControl(object control, object method, object args)
        {
            return ((Control)control).Invoke((Delegate)method, (object[])args);
        }

        internal static object ConcatTwoObjects(object first, object second)
        {
            return string.Concat(first, second);
        }

        internal static void InvokeExternalAction(object first, object second)
        {
            Core.DownloadItemHelper.ShowActivationResult(first, second);
        }

        /// <summary>
        /// The implicit int-to-decimal conversion is exact for every int value.
        /// </summary>
        internal static decimal ToDecimal(int value)
        {
            return value;
        }

        /// <summary>
        /// Setting Maximum below the current Value pulls Value down to the new maximum. Setting it
        /// first lets a later SetNumericValue accept values up to the new limit.
        /// </summary>
        internal static void SetNumericMaximum(object numeric, decimal maximum)
        {
            ((NumericUpDown)numeric).Maximum = maximum;
        }

        /// <summary>
        /// Value must lie within Minimum..Maximum. For example, with Maximum 10, a value of 12
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetNumericValue(object numeric, decimal value)
        {
            ((NumericUpDown)numeric).Value = value;
        }

        internal static object GetResourceImage(object value)
        {
            return Core.DownloadItemHelper.GetResourceImage(value);
        }

        internal static object GetListViewItems(object listView)
        {
            return ((ListView)listView).Items;
        }

        internal static void ClearListViewItems(object items)
        {
            ((ListView.ListViewItemCollection)items).Clear();
        }

        /// <summary>
        /// Handlers accumulate, so adding the same handler twice makes it run twice per focus
        /// change.
        /// </summary>
        internal static void AddGotFocusHandler(object control, object handler)
        {
            ((Control)control).GotFocus += (EventHandler)handler;
        }

        internal static void AddLostFocusHandler(object control, object handler)
        {
            ((Control)control).LostFocus += (EventHandler)handler;
        }

        internal static object GetNumberingColumnTitle()
        {
            return DVDVideoSoft.YouTubeResources.Strings.numberingListViewItem;
        }

        /// <summary>
        /// Name is the key that ListView.Items looks up in its string indexer, ContainsKey and
        /// Find.
        /// </summary>
        internal static void SetListViewItemName(object item, object name)
        {
            ((ListViewItem)item).Name = (string)name;
        }

        internal static object GetOriginalTitleColumnTitle()
        {
            return DVDVideoSoft.YouTubeResources.Strings.origYouTubeTitleListViewItem;
        }

        internal static object GetAuthorColumnTitle()
        {
            return DVDVideoSoft.YouTubeResources.Strings.authorListViewItem;
        }

        internal static object GetResolutionColumnTitle()
        {
            return DVDVideoSoft.YouTubeResources.Strings.resolutionStandardListViewItem;
        }

        internal static object GetDownloadDateColumnTitle()
        {
            return DVDVideoSoft.YouTubeResources.Strings.downloadDateListViewItem;
        }

        internal static object GetUploadDateColumnTitle()
        {
            return DVDVideoSoft.YouTubeResources.Strings.uploadDateListViewItem;
        }

        /// <summary>
        /// Tag holds any object alongside the row and is returned as-is by GetListViewItemTag.
        /// </summary>
        internal static void SetListViewItemTag(object item, object tag)
        {
            ((ListViewItem)item).Tag = tag;
        }

        internal static Point GetControlLocation(object control)
        {
            return ((Control)control).Location;
        }

        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        /// <summary>
        /// Left, Top, Location and Right are measured in the parent's client coordinates, not the
        /// screen's.
        /// </summary>
        internal static int GetControlLeft(object control)
        {
            return ((Control)control).Left;
        }

        internal static int GetControlTop(object control)
        {
            return ((Control)control).Top;
        }

        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        internal static object GetUseCookiesTooltip()
        {
            return DVDVideoSoft.YouTubeResources.Strings.UseCookiesTooltip;
        }

        internal static void SetControlToolTip(object toolTip, object control, object text)
        {
            ((ToolTip)toolTip).SetToolTip((Control)control, (string)text);
        }

        internal static void SetControlBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        internal static void SetControlLeft(object control, int left)
        {
            ((Control)control).Left = left;
        }

        internal static void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }

        internal static object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        /// <summary>
        /// MoveNext returns false once the collection is exhausted. Current is only meaningful
        /// after a call that returned true.
        /// </summary>
        internal static bool AdvanceEnumerator(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static void AddComboItems(object items, object values)
        {
            ((ComboBox.ObjectCollection)items).AddRange((object[])values);
        }

        /// <summary>
        /// IndexOf compares with Equals and returns -1 when the value is absent, a result
        /// SetSelectedIndex accepts as "no selection".
        /// </summary>
        internal static int FindComboItemIndex(object items, object value)
        {
            return ((ComboBox.ObjectCollection)items).IndexOf(value);
        }

        /// <summary>
        /// The format may reference only {0} and {1}; a {2} placeholder throws FormatException.
        /// </summary>
        internal static object FormatThreeArgs(object format, object first, object second)
        {
            return string.Format((string)format, first, second);
        }

        internal static object GetBestQualityOption()
        {
            return DVDVideoSoft.Resources.CommonData.BestQuality;
        }

        internal static object GetStandardQualityOption()
        {
            return DVDVideoSoft.Resources.CommonData.Standard;
        }

        internal static object GetAdvancedQualityOption()
        {
            return DVDVideoSoft.Resources.CommonData.Advanced;
        }

        /// <summary>
        /// This turns a RuntimeTypeHandle, such as one produced by typeof, back into its Type.
        /// </summary>
        internal static Type ResolveTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// ToLower uses the current culture, so results can differ between locales, for example for
        /// "I" under Turkish rules.
        /// </summary>
        internal static object ToLowerText(object text)
        {
            return ((string)text).ToLower();
        }

        /// <summary>
        /// This comparison is ordinal and case-sensitive. A null text throws
        /// NullReferenceException, while a null other just returns false; AreStringsEqual handles
        /// null on both sides.
        /// </summary>
        internal static bool EqualsText(object text, object other)
        {
            return ((string)text).Equals((string)other);
        }

        /// <summary>
        /// GetString looks up the name for the current UI culture and returns null when no resource
        /// of that name exists.
        /// </summary>
        internal static object GetResourceString(object resourceManager, object name)
        {
            return ((ResourceManager)resourceManager).GetString((string)name);
        }

        internal static bool IsNullOrEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        /// <summary>
        /// StartsWith(string) compares using the current culture, and an empty prefix matches every
        /// string.
        /// </summary>
        internal static bool StartsWithText(object text, object prefix)
        {
            return ((string)text).StartsWith((string)prefix);
        }

        /// <summary>
        /// Removing a handler that is not attached does nothing. Detaching it before changing
        /// Checked in code keeps ItemChecked from firing for those changes; AddItemCheckedHandler
        /// reattaches it.
        /// </summary>
        internal static void RemoveItemCheckedHandler(object listView, object handler)
        {
            ((ListView)listView).ItemChecked -= (ItemCheckedEventHandler)handler;
        }

        internal static object GetListViewItemEnumerator(object items)
        {
            return ((ListView.ListViewItemCollection)items).GetEnumerator();
        }

        internal static object GetCurrentItem(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        internal static object GetListViewItemTag(object item)
        {
            return ((ListViewItem)item).Tag;
        }

        internal static object ConcatThreeObjects(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }

        internal static bool IsListViewItemChecked(object item)
        {
            return ((ListViewItem)item).Checked;
        }

        internal static void SetListViewItemChecked(object item, bool isChecked)
        {
            ((ListViewItem)item).Checked = isChecked;
        }

        internal static void AddItemCheckedHandler(object listView, object handler)
        {
            ((ListView)listView).ItemChecked += (ItemCheckedEventHandler)handler;
        }

        /// <summary>
        /// Redraw stays suspended until the matching EndListViewUpdate. Calls nest, so each
        /// BeginListViewUpdate needs its own end call or the list stops repainting.
        /// </summary>
        internal static void BeginListViewUpdate(object listView)
        {
            ((ListView)listView).BeginUpdate();
        }

        internal static object ToCharArrayText(object text)
        {
            return ((string)text).ToCharArray();
        }

        /// <summary>
        /// Splitting "1,,2" on ',' gives ["1", "2"] with RemoveEmptyEntries and ["1", "", "2"] with
        /// None.
        /// </summary>
        internal static object SplitText(object text, object separators, StringSplitOptions options)
        {
            return ((string)text).Split((char[])separators, options);
        }

        /// <summary>
        /// int.Parse uses the current culture. It throws FormatException for text such as "" or
        /// "abc", OverflowException beyond the Int32 range, and ArgumentNullException for null.
        /// </summary>
        internal static int ParseInt(object text)
        {
            return int.Parse((string)text);
        }

        internal static void SetListViewItemText(object item, object text)
        {
            ((ListViewItem)item).Text = (string)text;
        }

        /// <summary>
        /// The clone copies the item's text, subitems and Tag reference but belongs to no ListView,
        /// so it can be passed to AddListViewItem. Adding an item that already sits in a list
        /// throws ArgumentException.
        /// </summary>
        internal static object CloneListViewItem(object item)
        {
            return ((ListViewItem)item).Clone();
        }

        internal static object AddListViewItem(object items, object item)
        {
            return ((ListView.ListViewItemCollection)items).Add((ListViewItem)item);
        }

        internal static void EndListViewUpdate(object listView)
        {
            ((ListView)listView).EndUpdate();
        }

        /// <summary>
        /// Changing Checked raises CheckedChanged; setting the value the box already has raises
        /// nothing.
        /// </summary>
        internal static void SetCheckBoxChecked(object checkBox, bool isChecked)
        {
            ((CheckBox)checkBox).Checked = isChecked;
        }

        internal static bool IsCheckBoxChecked(object checkBox)
        {
            return ((CheckBox)checkBox).Checked;
        }

        internal static void SetControlVisible(object control, bool visible)
        {
            ((Control)control).Visible = visible;
        }

        internal static void SetControlTop(object control, int top)
        {
            ((Control)control).Top = top;
        }

        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        internal static object GetTabPages(object tabControl)
        {
            return ((TabControl)tabControl).TabPages;
        }

        internal static bool ContainsTabPage(object tabPages, object tabPage)
        {
            return ((TabControl.TabPageCollection)tabPages).Contains((TabPage)tabPage);
        }

        /// <summary>
        /// Remove detaches the page from the tab control but does not dispose it.
        /// </summary>
        internal static void RemoveTabPage(object tabPages, object tabPage)
        {
            ((TabControl.TabPageCollection)tabPages).Remove((TabPage)tabPage);
        }

        internal static void SetPictureBoxSizeMode(object pictureBox, PictureBoxSizeMode sizeMode)
        {
            ((PictureBox)pictureBox).SizeMode = sizeMode;
        }

        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// The result is null when the assembly has no manifest resource with exactly this name.
        /// The returned stream belongs to the caller.
        /// </summary>
        internal static object GetEmbeddedResourceStream(object assembly, object name)
        {
            return ((Assembly)assembly).GetManifestResourceStream((string)name);
        }

        /// <summary>
        /// Assigning a new Image does not dispose the previous one.
        /// </summary>
        internal static void SetPictureBoxImage(object pictureBox, object image)
        {
            ((PictureBox)pictureBox).Image = (Image)image;
        }

        internal static object GetAccelerateVideoEncodingFormatText()
        {
            return DVDVideoSoft.Resources.CommonData.AccelerateVideoEncodingWithFmtString;
        }

        internal static object FormatOneArg(object format, object arg)
        {
            return string.Format((string)format, arg);
        }

        /// <summary>
        /// An empty oldValue throws ArgumentException, and a null newValue deletes every occurrence
        /// of oldValue.
        /// </summary>
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        internal static decimal GetNumericValue(object numeric)
        {
            return ((NumericUpDown)numeric).Value;
        }

        /// <summary>
        /// The cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3. Values outside the
        /// Int32 range throw OverflowException.
        /// </summary>
        internal static int DecimalToInt(decimal value)
        {
            return (int)value;
        }

        /// <summary>
        /// SelectedItem is null when nothing is selected.
        /// </summary>
        internal static object GetSelectedComboItem(object comboBox)
        {
            return ((ComboBox)comboBox).SelectedItem;
        }

        /// <summary>
        /// The == operator compares ordinally and accepts nulls: two nulls are equal, and null
        /// never equals a non-null string.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// Right is Left plus Width, so a control at Left 10 with Width 100 reports 110.
        /// </summary>
        internal static int GetControlRight(object control)
        {
            return ((Control)control).Right;
        }

        internal static int MinInt(int first, int second)
        {
            return Math.Min(first, second);
        }

        /// <summary>
        /// The returned Graphics is owned by the caller and should be released, for example through
        /// DisposeObject, after measuring with it.
        /// </summary>
        internal static object CreateControlGraphics(object control)
        {
            return ((Control)control).CreateGraphics();
        }

        internal static object GetControlFont(object control)
        {
            return ((Control)control).Font;
        }

        /// <summary>
        /// MeasureString returns fractional pixel sizes that include some padding. Casting the
        /// width to int drops the fraction, so 87.6 becomes 87.
        /// </summary>
        internal static SizeF MeasureStringSize(object graphics, object text, object font)
        {
            return ((Graphics)graphics).MeasureString((string)text, (Font)font);
        }
    }
}
