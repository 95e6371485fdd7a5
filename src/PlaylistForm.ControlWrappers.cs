/*
 * Static helpers take loosely typed object arguments, cast each to a concrete Windows Forms,
 * drawing, resource or preset type, and perform one property read, property write, event
 * subscription or method call on it. No helper keeps state, so each call stands alone. A value of
 * the wrong runtime type raises InvalidCastException at the cast. A null target passes the cast
 * and then raises NullReferenceException on member access. Layout is meant to be bracketed:
 * SuspendControlLayout2 before bulk changes, then ResumeControlLayout or PerformControlLayout to
 * apply them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;
using DVDVideoSoft.YouTubeResources;
namespace FreeAllDownload
{
    public partial class PlaylistForm : LocalizableForm, IPlaylist
    {
        /// <summary>
        /// Adds a text-only item through ToolStripItemCollection.Add(string) and returns the
        /// ToolStripItem the collection created. The caller can then name it or attach a Tag.
        /// </summary>
        internal static object AddToolStripItem2(object e, object m)
        {
            return ((ToolStripItemCollection)e).Add((string)m);
        }

        /// <summary>
        /// Despite the name, this returns an enumerator over the collection rather than the
        /// elements. The caller must call MoveNext before reading Current.
        /// </summary>
        internal static object GetArrangedElements(object e)
        {
            return ((ArrangedElementCollection)e).GetEnumerator();
        }

        internal static int GetArrangedElementCount(object e)
        {
            return ((ArrangedElementCollection)e).Count;
        }

        /// <summary>
        /// The index must be in the range 0 to Count-1, or the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static object GetToolStripItemAt(object e, int m)
        {
            return ((ToolStripItemCollection)e)[m];
        }

        internal static object GetClickedItem(object e)
        {
            return ((ToolStripItemClickedEventArgs)e).ClickedItem;
        }

        internal static bool IsMenuItemChecked(object e)
        {
            return ((ToolStripMenuItem)e).Checked;
        }

        /// <summary>
        /// Returns -1 when the item is not in the collection. A non-ToolStripItem argument fails at
        /// the cast.
        /// </summary>
        internal static int IndexOfToolStripItem(object e, object m)
        {
            return ((ToolStripItemCollection)e).IndexOf((ToolStripItem)m);
        }

        /// <summary>
        /// Reads the localized resource string for the current UI culture at the moment of the
        /// call, so a culture change is picked up by later calls.
        /// </summary>
        internal static object GetShowAllFormatsText()
        {
            return Strings.ShowAllFormatsForThisVideo;
        }

        internal static object GetCommonDataOf()
        {
            return DVDVideoSoft.Resources.CommonData.Of;
        }

        internal static object GetCommonVideos()
        {
            return DVDVideoSoft.Resources.CommonData.Videos;
        }

        internal static object GetDiscSpaceString()
        {
            return Strings.DiscSpace;
        }

        internal static object GetControlTag(object e)
        {
            return ((Control)e).Tag;
        }

        internal static object GetToolStripItemTag(object e)
        {
            return ((ToolStripItem)e).Tag;
        }

        /// <summary>
        /// The argument must be a List&lt;Preset&gt;. Another IList implementation fails the cast
        /// even when it holds presets.
        /// </summary>
        internal static int GetPresetCount(object e)
        {
            return ((List<Preset>)e).Count;
        }

        /// <summary>
        /// These four sort accessors only forward to the comparer. Any ordering rules live in
        /// Interop.DliItemComparer.
        /// </summary>
        internal static MediaFormatHelper.SortType GetSortType(object e)
        {
            return ((Interop.DliItemComparer)e).GetSortType();
        }

        internal static SortOrder GetSortOrder(object e)
        {
            return ((Interop.DliItemComparer)e).GetSortOrder();
        }

        internal static void SetSortOrder(object e, SortOrder m)
        {
            ((Interop.DliItemComparer)e).SetSortOrder(m);
        }

        internal static void SetSortType(object e, MediaFormatHelper.SortType m)
        {
            ((Interop.DliItemComparer)e).SetSortType(m);
        }

        /// <summary>
        /// string.Concat treats a null argument as empty. For example, ("a", null, "b", "c") gives
        /// "abc". A non-string argument still throws at the cast.
        /// </summary>
        internal static object ConcatStrings(object e, object m, object o, object x)
        {
            return string.Concat((string)e, (string)m, (string)o, (string)x);
        }

        /// <summary>
        /// Path.Combine inserts a separator only when needed and returns the second path unchanged
        /// when it is rooted. For example, ("C:\\x", "y.txt") gives "C:\\x\\y.txt", but ("C:\\x",
        /// "D:\\y") gives "D:\\y". A null argument throws ArgumentNullException.
        /// </summary>
        internal static object CombinePath(object e, object m)
        {
            return Path.Combine((string)e, (string)m);
        }

        /// <summary>
        /// Calls the protected Dispose(bool) overload, which is reachable here because the helper
        /// is a member of PlaylistForm. Passing true also disposes managed components.
        /// </summary>
        internal static void DisposeForm(object e, bool m)
        {
            ((PlaylistForm)e).Dispose(m);
        }

        /// <summary>
        /// Pairs with ResumeControlLayout. Nested suspends are counted, so layout resumes only
        /// after a matching number of resumes.
        /// </summary>
        internal static void SuspendControlLayout2(object e)
        {
            ((Control)e).SuspendLayout();
        }

        internal static void AddToolStripItemRange(object e, object m)
        {
            ((ToolStripItemCollection)e).AddRange((ToolStripItem[])m);
        }

        internal static void SetControlName(object e, object m)
        {
            ((Control)e).Name = (string)m;
        }

        /// <summary>
        /// ApplyResources looks up entries prefixed with the given name, such as "name.Text", in
        /// the current UI culture and assigns them to matching properties of the object.
        /// </summary>
        internal static void ApplyResourcesToControl(object e, object m, object o)
        {
            ((ComponentResourceManager)e).ApplyResources(m, (string)o);
        }

        /// <summary>
        /// Event subscriptions cast the delegate before +=. A null handler casts without error and
        /// adds nothing.
        /// </summary>
        internal static void AddDropDownOpeningHandler2(object e, object m)
        {
            ((ToolStripDropDown)e).Opening += (CancelEventHandler)m;
        }

        internal static void SetToolStripItemName(object e, object m)
        {
            ((ToolStripItem)e).Name = (string)m;
        }

        internal static void AddTimerTickHandler(object e, object m)
        {
            ((Timer)e).Tick += (EventHandler)m;
        }

        internal static void AddDropDownClosingHandler(object e, object m)
        {
            ((ToolStripDropDown)e).Closing += (ToolStripDropDownClosingEventHandler)m;
        }

        internal static void SetFileDialogDefaultExt(object e, object m)
        {
            ((FileDialog)e).DefaultExt = (string)m;
        }

        internal static void SetUseVisualStyleBackColor(object e, bool m)
        {
            ((ButtonBase)e).UseVisualStyleBackColor = m;
        }

        internal static void AddControlClickHandler(object e, object m)
        {
            ((Control)e).Click += (EventHandler)m;
        }

        /// <summary>
        /// Builds an opaque color with alpha 255 from red, green and blue. Any component outside
        /// 0–255 throws ArgumentException, so (0, 128, 256) fails.
        /// </summary>
        internal static Color MakeColor(int e, int m, int o)
        {
            return Color.FromArgb(e, m, o);
        }

        internal static void SetControlBackColor(object e, Color m)
        {
            ((Control)e).BackColor = m;
        }

        internal static void SetButtonDialogResult(object e, DialogResult m)
        {
            ((Button)e).DialogResult = m;
        }

        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        internal static void SetContextMenuStrip(object e, object m)
        {
            ((Control)e).ContextMenuStrip = (ContextMenuStrip)m;
        }

        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        internal static void SetControlForeColor(object e, Color m)
        {
            ((Control)e).ForeColor = m;
        }

        /// <summary>
        /// Returns null when no resource with that name exists. The caller must check before
        /// casting the result.
        /// </summary>
        internal static object GetResourceObject(object e, object m)
        {
            return ((ResourceManager)e).GetObject((string)m);
        }

        internal static void SetControlTabStop(object e, bool m)
        {
            ((Control)e).TabStop = m;
        }

        internal static void SetListViewBorderStyle(object e, BorderStyle m)
        {
            ((ListView)e).BorderStyle = m;
        }

        internal static void SetListViewCheckBoxes(object e, bool m)
        {
            ((ListView)e).CheckBoxes = m;
        }

        internal static object GetListViewColumns(object e)
        {
            return ((ListView)e).Columns;
        }

        /// <summary>
        /// The first argument must be the column collection from GetListViewColumns, not the
        /// ListView itself.
        /// </summary>
        internal static void AddListViewColumns(object e, object m)
        {
            ((ListView.ColumnHeaderCollection)e).AddRange((ColumnHeader[])m);
        }

        internal static void SetListViewFullRowSelect(object e, bool m)
        {
            ((ListView)e).FullRowSelect = m;
        }

        /// <summary>
        /// Setting this to false makes checkbox state images follow the newer ListView behavior
        /// rather than the older compatible mode.
        /// </summary>
        internal static void SetListViewCompatibleStateImageBehavior(object e, bool m)
        {
            ((ListView)e).UseCompatibleStateImageBehavior = m;
        }

        internal static void SetListViewView(object e, View m)
        {
            ((ListView)e).View = m;
        }

        internal static void AddListViewColumnClickHandler(object e, object m)
        {
            ((ListView)e).ColumnClick += (ColumnClickEventHandler)m;
        }

        internal static void AddListViewItemCheckHandler(object e, object m)
        {
            ((ListView)e).ItemCheck += (ItemCheckEventHandler)m;
        }

        /// <summary>
        /// The button must implement IButtonControl. Enter then triggers its click while the form
        /// has focus.
        /// </summary>
        internal static void SetFormAcceptButton(object e, object m)
        {
            ((Form)e).AcceptButton = (IButtonControl)m;
        }

        internal static void SetContainerAutoScaleMode(object e, AutoScaleMode m)
        {
            ((ContainerControl)e).AutoScaleMode = m;
        }

        /// <summary>
        /// The cancel button is clicked when Escape is pressed.
        /// </summary>
        internal static void SetFormCancelButton(object e, object m)
        {
            ((Form)e).CancelButton = (IButtonControl)m;
        }

        /// <summary>
        /// Returns the live ControlCollection. Adding through AddControlToCollection parents the
        /// control to this one.
        /// </summary>
        internal static object GetControls(object e)
        {
            return ((Control)e).Controls;
        }

        internal static void AddControlToCollection(object e, object m)
        {
            ((Control.ControlCollection)e).Add((Control)m);
        }

        /// <summary>
        /// Has the same effect as SetControlName.
        /// </summary>
        internal static void AssignControlName(object e, object m)
        {
            ((Control)e).Name = (string)m;
        }

        internal static void SetFormShowInTaskbar(object e, bool m)
        {
            ((Form)e).ShowInTaskbar = m;
        }

        internal static void AddFormActivatedHandler(object e, object m)
        {
            ((Form)e).Activated += (EventHandler)m;
        }

        internal static void AddFormClosingHandler(object e, object m)
        {
            ((Form)e).FormClosing += (FormClosingEventHandler)m;
        }

        internal static void AddFormShownHandler(object e, object m)
        {
            ((Form)e).Shown += (EventHandler)m;
        }

        internal static void AddControlResizeHandler(object e, object m)
        {
            ((Control)e).Resize += (EventHandler)m;
        }

        /// <summary>
        /// Passing true lays out any pending changes at once. Passing false defers them until
        /// PerformControlLayout or the next layout event.
        /// </summary>
        internal static void ResumeControlLayout(object e, bool m)
        {
            ((Control)e).ResumeLayout(m);
        }

        /// <summary>
        /// Has the same effect as ResumeControlLayout. Nothing here suppresses layout beyond what
        /// the bool argument does.
        /// </summary>
        internal static void ResumeControlLayoutSilently(object e, bool m)
        {
            ((Control)e).ResumeLayout(m);
        }

        /// <summary>
        /// Forces an immediate layout pass. It is used after ResumeLayout(false) so that pending
        /// changes are applied in one pass.
        /// </summary>
        internal static void PerformControlLayout(object e)
        {
            ((Control)e).PerformLayout();
        }
    }
}
