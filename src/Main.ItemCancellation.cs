/*
 * Cancels download items and carries out the steps around that: it removes their download and
 * conversion tasks, deletes their partial output files, sets the final states, stamps a download
 * date and puts them back in the list. ProcessItem calls RemoveItem2 with resetState false, so
 * that ResetItemState does not set the item back to Ready before the cancelled or completed state
 * is written. Helpers also reset item states, parse version strings that may use commas, move a
 * file and report the result as a number code, and download an update listing text through the
 * configured proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.RockIdHelper;
using DVDVideoSoft.SlibPinv;
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.YouTubeResources;


using Core;
using Localization;

namespace FreeAllDownload {
  public partial class Main : DvsMain {
    #region Dl2View
    #endregion // Dl2View
    #region ProcessItem
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ProcessItem(DliItem dliItem, bool isTop) {
      if (Log.IsDebugEnabled) {
        Log.Debug(PayloadLoader.DecryptText(17624));
      }
      var dliItemInfo = null as DliItemInfo;
      // When no item info can be read, nothing is removed or changed.
      if (DownloadItemHelper.TryGetItemInfo(dliItem, out dliItemInfo) == false) {
        return;
      }
      RemoveItem2(dliItem, false);
      // A multi item keeps its Completed children, leaves Failed children as they are and cancels
      // the rest. For example, children in the states Completed, Failed and Downloading end as
      // Completed, Failed and Cancelled.
      if (dliItem.IsMultiItem && dliItemInfo.SubItems != null && dliItemInfo.SubItems.Count > 0) {
        var childFound = false;
        foreach (DliItem childDliItem in dliItemInfo.SubItems) {
          if (childDliItem.State == DliItem.ItemState.Completed) {
            childFound = true;
            continue;
          }
          if (childDliItem.State == DliItem.ItemState.Failed) {
            continue;
          }
          childDliItem.State = DliItem.ItemState.Cancelled;
          StampDownloadDate(childDliItem);
        }
        // The parent counts as Completed if at least one child had completed, and otherwise as
        // Cancelled.
        dliItem.State = childFound ? DliItem.ItemState.Completed : DliItem.ItemState.Cancelled;
      } else {
        dliItem.State = DliItem.ItemState.Cancelled;
      }
      StampDownloadDate(dliItem);
      // The item was taken out by RemoveItem2 above and is inserted again here with its new state.
      InsertDownloadItem(dliItem);
      downloadView.Refresh(true);
    }
    #endregion // ProcessItem

    #region RemoveItem2
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RemoveItem2(DliItem dliItem, bool resetState = true) {
      if (Log.IsDebugEnabled) {
        Log.Debug(PayloadLoader.DecryptText(17660));
      }
      CreateDownloadHelper().RemoveTask(dliItem, false);
      if (dliItem.IsMultiItem) {
        var m = dliItem.UserData as DliItemInfo;
        // Only checked sub-items are visited, so unchecked ones keep their tasks and files.
        foreach (DliItem o in m.CheckedSubItems) {
          if (o.State == DliItem.ItemState.Converting) {
            GetMediaConverter().removeTask(o.UserData);
          }
          if (IsItemActive(o)) {
            // Each delete swallows its own exception, so a failing delete does not stop the other
            // file or the remaining sub-items.
            try {
              File.Delete((o.UserData as DliItemInfo).OutputFileNameAfterDownloading);
            } catch {
            }
            try {
              File.Delete((o.UserData as DliItemInfo).OutputFileNameAfterConversion);
            } catch {
            }
          }
        }
        // After the sub-items are handled, log files in the parent's output folder are deleted.
        DownloadItemHelper.DeleteLogFiles((dliItem.UserData as DliItemInfo).OutputFolder, false);
      } else {
        // A single item's converter task is removed whatever its state, and both of its output
        // files are deleted.
        GetMediaConverter().removeTask(dliItem.UserData);
        try {
          File.Delete((dliItem.UserData as DliItemInfo).OutputFileNameAfterDownloading);
        } catch {
        }
        try {
          File.Delete((dliItem.UserData as DliItemInfo).OutputFileNameAfterConversion);
        } catch {
        }
      }
      if (resetState) {
        // Passing 0 as the id resets the whole item instead of one sub-item.
        ResetItemState(dliItem, 0);
      }
    }
    #endregion // RemoveItem2

    #region ResetItemState
    /// <summary>
    /// A nonzero itemId resets only the matching sub-item to Ready. Zero resets the item itself and
    /// its checked sub-items. A single item becomes PreReady when ItemsReadyToDownload is true and
    /// Ready otherwise.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ResetItemState(DliItem dliItem, ulong itemId) {
      if (Log.IsDebugEnabled) {
        Log.Debug(PayloadLoader.DecryptText(17710));
      }
      var dliItemInfo = null as DliItemInfo;
      if (DownloadItemHelper.TryGetItemInfo(dliItem, out dliItemInfo) == false) {
        return;
      }
      if (dliItem.IsMultiItem == false) {
        dliItem.State = dliItemInfo.ItemsReadyToDownload ? DliItem.ItemState.PreReady : DliItem.ItemState.Ready;
        dliItem.Progress = 0;
        return;
      }
      if (itemId > 0) {
        var foundDliItem = null as DliItem;
        if (DownloadItemHelper.TryFindItemById(itemId, dliItemInfo.SubItems, out foundDliItem)) {
          foundDliItem.State = DliItem.ItemState.Ready;
          foundDliItem.Progress = 0;
        }
        return;
      }
      // A multi item with at least one video starts at PreReady and otherwise at Ready.
      dliItem.State = dliItem.VideoCount > 0 ? DliItem.ItemState.PreReady : DliItem.ItemState.Ready;
      dliItem.Progress = 0;
      foreach (DliItem childDliItem in dliItemInfo.CheckedSubItems) {
        // Sub-items are skipped unless they are flagged or of the Video kind.
        if (IsItemActive(childDliItem) == false && childDliItem.Kind != DliItem.DownloadItemKind.Video) {
          continue;
        }
        childDliItem.State = DliItem.ItemState.Ready;
        childDliItem.Progress = 0;
      }
    }
    #endregion // ResetItemState

    #region ParseVersion
    /// <summary>
    /// Parses a version string and, if that throws, tries again with commas replaced by dots, so
    /// "1,2,3" becomes 1.2.3. It returns null and logs an error when both attempts fail.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Version ParseVersion(string s) {
      var v = null as Version;
      try {
        v = new Version(s);
      } catch {
        try {
          v = new Version(s.Replace(',', '.'));
        } catch (Exception ex) {
          Log.Error("Update | " + ex.ToString() + " | Invalid version: " + s + " |");
        }
      }
      return v;
    }
    #endregion // ParseVersion

    #region SaveFile
    /// <summary>
    /// Returns 0 on success, 1 when the source file does not exist, 2 when access is denied, and 3
    /// on any other error. An existing destination file is deleted before the move.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private int SaveFile(string sourceFileName, string destinationFileName, bool showError = true) {
      var invoker = null as MethodInvoker;
      Log.Debug(PayloadLoader.DecryptText(17818));
      if (new FileInfo(sourceFileName).Exists == false) {
        return 1;
      }
      try {
        if (new FileInfo(destinationFileName).Exists) {
          File.Delete(destinationFileName);
        }
        MoveFile(sourceFileName, destinationFileName);
      } catch (UnauthorizedAccessException ex) {
        if (showError) {
          // The notice is shown only for access errors and only when showError is true. The call
          // goes through InvokeOnControl, and the delegate is created on first use.
          InvokeOnControl(this, invoker ?? (invoker = ShowNoticeAndReset), null);
        }
        Log.Error("Save | " + ex.ToString());
        return 2;
      } catch (Exception ex) {
        Log.Error("Save | " + ex.ToString());
        return 3;
      }
      return 0;
    }
    #endregion // SaveFile

    #region FetchUpdateDirectory
    /// <summary>
    /// Downloads the listing text from the update directory and uses the proxy only when
    /// GetWebProxy returns one. Any failure is logged and makes the method return null, so callers
    /// must check for null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string FetchUpdateDirectory() {
      var s = null as string;
      try {
        using (var webClient = new WebClient()) {
          var webProxy = GetWebProxy();
          if (webProxy != null) {
            webClient.Proxy = webProxy;
          }
          s = webClient.DownloadString(DvsUrls.UpdateDirectoryUrl + "versions.agnew");
        }
      } catch (Exception ex) {
        if (Log != null) {
          Log.Error("Update | " + ex.ToString());
        }
        s = null;
      }
      return s;
    }
    #endregion // FetchUpdateDirectory
  } // class Main
} // namespace FreeAllDownload
