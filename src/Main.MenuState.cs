/*
 * Works out which menu entries are enabled or visible from the state of the download list and its
 * selection, and builds a dropdown of format presets. UpdateMenuState is the hub: it calls the
 * predicate helpers, which scan either every item or only the selected ones. When presets can be
 * applied, it rebuilds the presets dropdown with FillPresetsMenu. That method keeps each preset
 * that IsPresetApplicable accepts and routes clicks to OnPresetMenuItemClick, which applies the
 * preset by its index in the collection. CollectDownloadItems reapplies the stored quality setting
 * to every item not yet completed, cancelled or failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;
using Core;
using DownloadQueue;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
		#region Private methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectDownloadItems()
		{
			// Only items still waiting or in progress are collected, so finished, cancelled and
			// failed items keep their current format.
			List<DliItem> list = new List<DliItem>();
			foreach (DliItem item in this.downloadView.Items)
			{
				if (item.State != DliItem.ItemState.Completed && item.State != DliItem.ItemState.Cancelled &&
                    item.State != DliItem.ItemState.Failed)
				{
					list.Add(item);
				}
			}

			// The stored quality value goes into the same format argument of ApplyFormatToItems
			// that OnPresetMenuItemClick fills with a preset index.
			int dvq = GetProvider().getInt(Defs.PN.DesiredVideoQuality.ToString());
			if (DvsMain.Log.IsDebugEnabled)
				DvsMain.Log.Debug("OnDesiredVideoQualityChanged convert items " + dvq);
			ApplyFormatToItems(list, dvq);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsPresetApplicable(Preset preset)
		{
			// Order matters here: the first selected, non-queued item with a matching stream
			// returns true, but a non-queued item whose info cannot be read returns false at once.
			// With selection [A matches, B has no info] the result is true; with [B, A] it is
			// false.
			foreach (DliItem item in this.downloadView.SelectedItems)
			{
				if (!this.downloadQueue.ActiveItems.Contains(item))
				{
					DliItemInfo info;
					if (!DownloadItemHelper.TryGetItemInfo(item, out info))
					{
						return false;
					}

					// A multi-item is judged only by its sub-items, and unreadable sub-items are
					// skipped. If SubItems is null, the item falls through to the check on its own
					// info.
					if (item.IsMultiItem && null != info.SubItems)
					{
						foreach (DliItem sub in info.SubItems)
						{
							DliItemInfo subInfo;
							if (!DownloadItemHelper.TryGetItemInfo(sub, out subInfo))
							{
								continue;
							}

							if (HasMatchingStream(preset, subInfo))
							{
								return true;
							}
						}

						continue;
					}

					if (HasMatchingStream(preset, info))
					{
						return true;
					}
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasFailedItems()
		{
			foreach (DliItem item in this.downloadView.Items)
			{
				// For multi-items only the sub-items' states count. A multi-item without
				// DliItemInfo user data or sub-items counts as not failed.
				if (item.IsMultiItem)
				{
					DliItemInfo multiItem = item.UserData as DliItemInfo;
					if (null != multiItem
						&& null != multiItem.SubItems)
					{
						foreach (DliItem subItem in multiItem.SubItems)
						{
							if (subItem.State == DliItem.ItemState.Failed)
							{
								return true;
							}
						}
					}
				}
				else
				{
					if (item.State == DliItem.ItemState.Failed)
					{
						return true;
					}
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateMenuState()
		{
			// Most entries only need a non-empty selection; the rest depend on the helper scans
			// below.
			int	nSelectedItemsCount = downloadView.SelectedItems.Count;

			menuOpenFile.Enabled = ActionButton.Enabled;
			menuRemoveFailed.Enabled = HasUnfinishedItems();
			menuPause.Enabled = nSelectedItemsCount > 0;
			aboutMenuItem.Enabled = nSelectedItemsCount > 0;
			contextOpenItem.Enabled = HasFailedItems() && !ignoreFailures;
			menuOpenFolder.Enabled = nSelectedItemsCount > 0;
			menuCopyUrl.Enabled = nSelectedItemsCount > 0;
			menuStart.Enabled = nSelectedItemsCount > 0;
			menuRename.Enabled = nSelectedItemsCount > 0;
			downloadMenuItem.Enabled = downloadMenuItem.Visible && nSelectedItemsCount > 0;

			bool bCompleted = false;
			// The play entry appears only for a single completed selection with a non-empty output
			// file name. Its text is picked by whether that name is a video format, and it is set
			// even when the entry ends up hidden.
			if (nSelectedItemsCount == 1)
			{
				DliItemInfo	info = downloadView.SelectedItems[0].UserData as DliItemInfo;
				if (info != null && !string.IsNullOrEmpty(Path.GetFileName(info.OutputFileNameAfterDownloading)))
				{
					bCompleted = downloadView.SelectedItems[0].State == DliItem.ItemState.Completed;
					if (VideoDefs.IsVideoFormat(info.OutputFileNameAfterDownloading))
						menuFormat.Text = (string)GetPlayDownloadedVideoText();
					else
						menuFormat.Text = (string)GetPlayDownloadedAudioText();
				}
			}

			menuFormat.Visible = bCompleted;

			menuChangeFolder.Enabled = HasPlayableSelection();

			// FillPresetsMenu can switch menuPresets off again when no preset applies, so the
			// enabled state reflects the final dropdown.
			menuPresets.Enabled = CanApplyPreset();
			if (menuPresets.Enabled)
			{
				FillPresetsMenu();
			}

			menuMove.Enabled = HasReadyItems();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasPlayableSelection()
		{
			foreach (DliItem item in this.downloadView.SelectedItems)
			{
				if (item.State == DliItem.ItemState.Opening ||
					item.State == DliItem.ItemState.PreReady ||
					item.State == DliItem.ItemState.Ready)
				{
					return true;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasReadyItems()
		{
			foreach (DliItem item in this.downloadView.SelectedItems)
			{
				// Multi-items never count here, even when their own state is Ready.
				if (item.IsMultiItem)
				{
					continue;
				}

				if (item.State == DliItem.ItemState.Ready)
				{
					return true;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasUnfinishedItems()
		{
			// Returns on the first item not in a terminal state; an empty list yields false.
			foreach (DliItem item in this.downloadView.Items)
			{
				if (item.State == DliItem.ItemState.Completed ||
					item.State == DliItem.ItemState.Failed ||
					item.State == DliItem.ItemState.Cancelled)
				{
					continue;
				}
				else
					return true;
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanApplyPreset()
		{
			bool fCanUse = false;
			// Any selected item that IsItemActive flags disables presets for the whole
			// selection. Otherwise at least one selected item must be outside the active queue.
			foreach (DliItem item in this.downloadView.SelectedItems)
			{
				// One flagged item returns false even if earlier items had already set fCanUse.
				if (IsItemActive(item))
					return false;
				else
				{
					if (this.downloadQueue.ActiveItems.Contains(item)) continue;

					fCanUse = true;
				}
			}

			return fCanUse;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillPresetsMenu()
		{
			// The dropdown is rebuilt on every UpdateMenuState call so that its entries follow the
			// current selection.
			menuPresets.DropDownItems.Clear();

			List<Preset> addedPresets = new List<Preset>();
			foreach (Preset preset in this.presetCollection.Presets)
			{
				if (!IsPresetApplicable(preset))
				{
					continue;
				}

				// IndexOf compares with Equals, so a preset listed twice in the collection gets a
				// single entry.
				if (addedPresets.IndexOf(preset) >= 0)
				{
					continue;
				}

				addedPresets.Add(preset);

				ToolStripMenuItem menuItem;
				CreateFormatMenuItem(preset.Name, out menuItem);
				menuItem.Tag = preset;
				menuItem.Click += new EventHandler(OnPresetMenuItemClick);
				menuPresets.DropDownItems.Add(menuItem);
			}

			if (menuPresets.DropDownItems.Count == 0)
			{
				menuPresets.Enabled = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetPresetDisplayText(object item)
		{
			Preset preset = (Preset)item;
			string name = preset.Name;
			if (preset.Extension.ToLower().Contains(""))
			{
				name = name + "";
			}

			return string.Format("", name, preset.Description);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPresetMenuItemClick(object sender, EventArgs e)
		{
			// Tag holds the Preset assigned in FillPresetsMenu. A click from a menu item without
			// one does nothing.
			Preset preset = (sender as ToolStripMenuItem).Tag as Preset;
			if (preset == null)
			{
				return;
			}

			// IndexOf returns the first occurrence, matching the single entry FillPresetsMenu
			// keeps for duplicates.
			int index = this.presetCollection.Presets.IndexOf(preset);
			ApplyFormatToItems(this.downloadView.SelectedItems, index);
		}
		#endregion
    }
}
