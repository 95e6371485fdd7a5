/*
 * Drives the playlist form's quality, format and sort menus. A quality click stores the clicked
 * item's position as the desired video quality and then calls the default format handler. Stream
 * items carry their stream definition in Tag, and the format menu's Tag holds the row's info, so a
 * stream click updates that row's selected stream, format text, size and duration. Presets are
 * matched against every sub-item's streams. Sorting runs under a lock and reorders both the
 * displayed rows and the stored sub-item lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFxApi;
using Interop;
using DVD = DVDVideoSoft.Utils.VssHelpers.StreamDef;

using DI = DVDVideoSoft.Utils.DliItem;
using DII = DVDVideoSoft.Utils.DliItemInfo;
using DIS = DVDVideoSoft.Utils.DliItem.ItemState;

using Preset = DVDVideoSoft.Presets.Preset;
using System.Threading;

namespace FreeAllDownload {
  public partial class PlaylistForm : LocalizableForm , IPlaylist {

    [MethodImpl (MethodImplOptions.NoInlining)]
    private void OnQualityMenuClick (object sender, ToolStripItemClickedEventArgs e) {
      // Clicking the quality that is already checked does nothing, so the handler never runs for
      // an unchanged choice.
      if (  (e.ClickedItem as System.Windows.Forms.ToolStripMenuItem).Checked )
        return;
      if (  defaultFormatClickHandler == null )
        return;
      // The stored value is the clicked item's position in the presets drop-down, so menu order
      // defines the quality index; for example, clicking the third item stores 2.
      propsProvider.set ( Defs.PN.DesiredVideoQuality.ToString (), this.presetsMenuItem.DropDownItems.IndexOf (e.ClickedItem) );
      defaultFormatClickHandler ();
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private System.Windows.Forms.ToolStripMenuItem CreateShowAllFormatsItem(){
      // The item is kept in a field as well as returned.
      this.showAllFormatsMenuItem = new ToolStripMenuItem( (string)GetShowAllFormatsText() );
      this.showAllFormatsMenuItem.Click += new System.EventHandler(this.OnShowAllFormatsItemClick);
      return this.showAllFormatsMenuItem;
    }

    #region Methods

    /// <summary>
    /// Both accessors use a lock-free retry loop: they build a new combined delegate and swap it in
    /// only if the field still holds the value that was read, retrying when another thread changed
    /// it in between.
    /// </summary>
    public event TaskActionClickDelegate showAllFormatsClick {
      [MethodImpl (MethodImplOptions.NoInlining)]
      add{
        TaskActionClickDelegate current = showAllFormatsHandlers;
        TaskActionClickDelegate previous;
        do {
          previous = current;
          TaskActionClickDelegate newValue = (TaskActionClickDelegate)System.Delegate.Combine(previous, value);
          // CompareExchange returns the field's prior value, so the loop ends once that value
          // equals previous, meaning the swap took effect.
          current = System.Threading.Interlocked.CompareExchange<TaskActionClickDelegate>(
                  ref this.showAllFormatsHandlers, 
                  newValue, 
                  previous);
        } while (current != previous);
      }
      [MethodImpl (MethodImplOptions.NoInlining)]
      remove{
        TaskActionClickDelegate current = showAllFormatsHandlers;
        TaskActionClickDelegate previous;
        do {
          previous = current;
          TaskActionClickDelegate newValue = (TaskActionClickDelegate)System.Delegate.Remove(previous, value);
          current = System.Threading.Interlocked.CompareExchange<TaskActionClickDelegate>(
                  ref this.showAllFormatsHandlers, 
                  newValue, 
                  previous);
        } while (current != previous);
      }}

   
    [MethodImpl (MethodImplOptions.NoInlining)]
    private void OnShowAllFormatsItemClick(object sender, EventArgs e) {
      if (  (this.showAllFormatsHandlers != null) ) {
        // Uses the row whose format menu was opened; AddStreamMenuItems keeps its info in Tag.
        showAllFormatsHandlers(currentItem, (this.formatMenu.Tag as DII).Id);
      }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private void OnStreamItemClick(object sender, EventArgs e) {
      // Each guard exits quietly: no row info on the menu, a sender that is not a menu item, or an
      // item with no stream definition.
      DII info = this.formatMenu.Tag as DII;
      if (  info == null )
        return;
      if (  !(sender is ToolStripMenuItem) )
        return;
      if (  (sender as ToolStripMenuItem).Tag == null )
        return;
      ulong streamId = ((sender as ToolStripMenuItem).Tag as DVD).Id;
      SelectStreamFormat (info, streamId);
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private bool TryFindSelectableItem(DII info, ulong streamId, out DI item) {
      // A sub-item is selectable only when it is found and is not downloading, converting or
      // paused.
      if (  (!TryFindItemById (info.Id, out item)) )
        return false;
      if (  (item.State  ==  DIS.Downloading) || (item.State  ==  DIS.Converting) )
        return false;
      return   (item.State != DIS.Paused);
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private void SelectStreamFormat(DII info, ulong streamId) {
      DI item;
      if (  (TryFindSelectableItem(info, streamId, out item)) ) {
        // A stream id of zero keeps the row's current selection, but the format text and size are
        // still refreshed from it.
        if (  (streamId  >  0) ) {
          info.SelectedItemFileId = streamId;
        }
        item.SelectedFormat = VssHelpers.StreamDefToLongString ( info.GetSelectedFormat(), 0 );
        item.EstimatedSize = VssHelpers.GetStreamSizeStr ( info.GetSelectedFormat (), 0 );
      }
      // The duration and the videos info are refreshed even when no selectable sub-item was found.
      this.currentItem.Duration = (int)this.currentItemInfo.SelectedVideosDuration;
      UpdateVideosInfo();
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private bool TryFindItemById(ulong id, out DI item) {
      item = null;
      // Matches on the Id of the info held in each sub-item's UserData, and the first match wins.
      foreach (DI subItem in this.currentItemInfo.SubItems) {
        if (  ((subItem.UserData as DII).Id != id) )
          continue;
        item = subItem;
        return true;
      }
      return false;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private bool AddMatchingPresets() {
      // The first preset is added unconditionally, so the duplicate check skips it in the loop and
      // the count is at least one on return.
      presetList.Add(presets[0]);
      foreach (Preset preset in this.presets) {
        if (  (! HasMatchingStream(preset)) )
          continue;
        if (  (this.presetList.IndexOf(preset) >= 0) )
          continue;
        presetList.Add(preset);
      }
      return   (presetList.Count != 0);
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private bool HasMatchingStream(Preset preset) {
      foreach (DI subItem in this.currentItemInfo.SubItems) {
        DII info = subItem.UserData as DII;
        if (  (((info != null)) && ((info.StreamDefs != null))) ) {
          foreach (DVD streamDef in info.StreamDefs) {
            // A preset matches when any stream of any sub-item has the video format mapped from
            // the preset's extension and the standard derived from the preset's video height.
            if (  (MediaFormatHelper.GetFormatByExt(preset.Extension) != streamDef.VideoFormat) )
              continue;
            if (  (VssHelpers.GetDRStandard((uint)preset.VideoHeight)  !=  streamDef.DRStandard) )
              continue;
            return true;
          }
        }
      }
      return false;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private DliItemComparer GetItemSorter() {
      // Created once and reused, so the sort type and order persist between calls.
      if (  (this.itemSorter == null) ) {
        itemSorter = new DliItemComparer();
      }
      return itemSorter;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private void ApplySortType(MediaFormatHelper.SortType sortType) {
      foreach (ToolStripMenuItem item in sortMenu.DropDownItems) {
        // Relies on each menu item's position equalling the integer value of its sort type.
        item.Checked = (this.sortMenu.DropDownItems.IndexOf(item) == (int)sortType);
      }
      (currentItem.UserData as DII).LastSortType = sortType;
      lock (sortLock)
      {
        // A new sort type, or the default type, restarts at ascending, while repeating a
        // non-default type flips the order; for example, with Size ascending, clicking Size gives
        // descending and clicking again gives ascending.
        if (  (GetItemSorter().GetSortType()  !=  sortType) || (sortType  ==  default(MediaFormatHelper.SortType)) ) {
          GetItemSorter().SetSortType(sortType);
          GetItemSorter().SetSortOrder(System.Windows.Forms.SortOrder.Ascending);
        }
        else {
          GetItemSorter().SetSortOrder((GetItemSorter().GetSortOrder() == System.Windows.Forms.SortOrder.Ascending) ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.Ascending);
        }
        logWriter.Debug ("Reordering playlist by " + sortType.ToString() + " order - " + GetItemSorter().GetSortOrder().ToString());
        // The rows are rebuilt from a sorted copy, then the stored lists are sorted with the same
        // comparer so they stay in the displayed order.
        List<DI> items = CopySubItems();
        items.Sort (GetItemSorter ());
        PopulateItems(items);
        currentItemInfo.SubItems.Sort (GetItemSorter ());
        currentItemInfo.CheckedSubItems.Sort (GetItemSorter ());
      }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private void AssignFileNameIndexes() {
      int index = 0;
      // Only checked items are numbered, consecutively from zero: for checked, unchecked, checked
      // the values are 0, unchanged, 1.
      foreach (DI item in this.currentItemInfo.SubItems) {
        if (  (!item.Checked) )
          continue;
        (item.UserData as DII).IndexToAddToFileName = index++;
      }
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private List<DI> CopySubItems(){
      // Copies the references only, so the items themselves are shared with SubItems.
      List<DI> list = new List<DVDVideoSoft.Utils.DliItem>();
        foreach (DI item in this.currentItemInfo.SubItems)
        {
            list.Add(item);
        }
        return list;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    private void UpdateMenuState(object sender, EventArgs e) {
      foreach (ToolStripMenuItem item in sortMenu.DropDownItems) {
        // Resyncs the check marks from the current row's LastSortType using the same position rule
        // as ApplySortType.
        item.Checked = (this.sortMenu.DropDownItems.IndexOf(item) == (int)(this.currentItem.UserData as DII).LastSortType);
      }
      // The size and upload-date sorts are shown only when the items are ready to download.
      sortBySizeMenu.Visible = this.currentItemInfo.ItemsReadyToDownload;
      sortByUploadDateMenu.Visible = this.currentItemInfo.ItemsReadyToDownload;
    }

    #endregion Methods 
  }
}
