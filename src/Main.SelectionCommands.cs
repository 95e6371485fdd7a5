/*
 * Handles the main window's menu and button actions and keeps its progress display current.
 * Choosing a preset stores the chosen index and a conversion flag in the settings provider, then
 * asks the extender to refresh the estimated size. Tag editing runs only when every selected item
 * has completed; it gathers conversion info, shows a modal dialog, and writes tags on a separate
 * thread. Opening the output location tries the converted file, then the downloaded file, then the
 * item's folder, then the configured output folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Core;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// Opens the address held in DownloadItemHelper.DefaultTitle in the browser. A nonzero
		/// result from OpenUrlInBrowser counts as failure and is logged with the url.
		/// </summary>
		private void OpenWebsiteClick(object sender, EventArgs e)
		{
			string url = DownloadItemHelper.DefaultTitle;
			if (NetUtils.OpenUrlInBrowser(url) != 0)
			{
				Main.Log.Error(string.Concat(PayloadLoader.DecryptText(14744), url, PayloadLoader.DecryptText(14786)));
			}
		}

		/// <summary>
		/// Follows the same pattern as OpenWebsiteClick, using DownloadItemHelper.FallbackText as
		/// the address.
		/// </summary>
		private void OpenSupportClick(object sender, EventArgs e)
		{
			string url = DownloadItemHelper.FallbackText;
			if (NetUtils.OpenUrlInBrowser(url) != 0)
			{
				Main.Log.Error(string.Concat(PayloadLoader.DecryptText(14814), url, PayloadLoader.DecryptText(14856)));
			}
		}

		private void OnPresetSelectionChanged(object sender, EventArgs e)
		{
			// Returns at once while isChangingCulture is set, so selection events raised during a
			// culture change write no settings.
			if (this.isChangingCulture)
			{
				return;
			}
			if (Main.Log.IsDebugEnabled)
			{
				Main.Log.Debug(PayloadLoader.DecryptText(14884));
			}
			// When nothing is selected, SelectedIndex is -1 and is treated as index 0.
			int num = (this.presetComboBox.SelectedIndex > -1) ? this.presetComboBox.SelectedIndex : 0;
			// Applies only to the classic program id. If a non-first preset is chosen and the
			// stored desired quality equals the last preset index, quality resets to DefaultPreset
			// and items are collected again. For example, with 4 presets a stored value of 3
			// triggers the reset.
			if (Programs.GetProgramID(Id) == Programs.ID.FreeYTVDownloaderClassic && num > 0 && base.GetProvider().getInt(Defs.PN.DesiredVideoQuality.ToString()) == this.presetCollection.Presets.Count - 1)
			{
				base.GetProvider().set(Defs.PN.DesiredVideoQuality.ToString(), this.presetCollection.DefaultPreset);
				this.CollectDownloadItems();
			}
			this.ApplyConversionPresets();
			base.GetProvider().set(Defs.PN.LastPresetIndex.ToString(), num);
			// CheckProgramEligibility is evaluated after ApplyConversionPresets, so the stored
			// flag reflects the presets just applied.
			base.GetProvider().set(Main.Preferences.ConversionNeeded.ToString(), this.CheckProgramEligibility());
			this.appExtender.DoAction(Defs.ACT.UpdateSize, this, this.GetEstimatedSizeMb(), null, null);
		}

		private void HandleNoOpEvent(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs on the worker thread started by ShowConversionSettings, and state must be an
		/// IList&lt;DliItem&gt;. A multi-item writes tags for each sub-item's ConvItem and a single
		/// item writes its own. Entries with a null ConvItem are skipped.
		/// </summary>
		private void ProcessItemsInBackground(object state)
		{
			Main.Log.Debug(PayloadLoader.DecryptText(14960));
			IList<DliItem> list = state as IList<DliItem>;
			foreach (DliItem dliItem in list)
			{
				if (dliItem.IsMultiItem)
				{
					using (List<DliItem>.Enumerator enumerator2 = ((DliItemInfo)dliItem.UserData).SubItems.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							DliItem dliItem2 = enumerator2.Current;
							ConversionItem conversionItem = ((DliItemInfo)dliItem2.UserData).ConvItem;
							if (conversionItem != null)
							{
								this.WriteMediaTags(conversionItem);
							}
						}
						// The continue skips the single-item branch below, so a multi-item's own
						// ConvItem is never written.
						continue;
					}
				}
				ConversionItem conversionItem2 = ((DliItemInfo)dliItem.UserData).ConvItem;
				if (conversionItem2 != null)
				{
					this.WriteMediaTags(conversionItem2);
				}
			}
			Main.Log.Debug("Conversion Thread exited");
		}

		private void ShowConversionSettings(object sender, EventArgs e)
		{
			// The flag stays true only if every selected item is Completed. With no selection it
			// also stays true.
			bool flag = true;
			if (Main.Log.IsDebugEnabled)
			{
				Main.Log.Debug("Edit tag clicked");
			}
			foreach (DliItem dliItem in this.downloadView.SelectedItems)
			{
				if (dliItem.State != DliItem.ItemState.Completed)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				ShowMessage(GetSetTagsAfterDownloadText(), GetInformationText(), MessageBoxButtons.OK);
				return;
			}
			TagsFormStateData tagsFormStateData;
			IList<ConversionInfo> list = GetConversionInfos(this.downloadView.SelectedItems, out tagsFormStateData);
			TagsFormStateData editedStateData;
			// If the dialog returns false, nothing is assigned and no thread starts.
			if (!this.GetAdvancedTagsDialog().ShowModal(this, list, out editedStateData, tagsFormStateData, true))
			{
				return;
			}
			AssignConversionInfos(list, editedStateData);
			// Moves tag writing off the UI thread, and the thread receives the SelectedItems
			// collection as its state.
			Thread thread = new Thread(new ParameterizedThreadStart(this.ProcessItemsInBackground));
			thread.Start(this.downloadView.SelectedItems);
		}

		private void OpenOutputLocation(object sender, EventArgs e)
		{
			if (Main.Log.IsDebugEnabled)
			{
				Main.Log.Debug("OpenFolder clicked");
			}
			// With nothing selected, the configured output folder is opened instead.
			if (this.downloadView.SelectedItems.Count == 0)
			{
				FileUtils.OpenDirectory(base.GetProvider().getString(Defs.PN.OutputFolder.ToString()));
				return;
			}
			// Only the first selected item is considered.
			DliItem dliItem = this.downloadView.SelectedItems[0];
			DliItemInfo dliItemInfo;
			if (!DownloadItemHelper.TryGetItemInfo(dliItem, out dliItemInfo))
			{
				return;
			}
			// Prefers the converted file and falls back to the downloaded file when the converted
			// path does not exist.
			string text = dliItemInfo.OutputFileNameAfterConversion;
			if (!File.Exists(text))
			{
				text = dliItemInfo.OutputFileNameAfterDownloading;
			}
			bool flag = File.Exists(text);
			if (flag)
			{
				try
				{
					FileUtils.OpenContainingFolder(text);
				}
				catch (Exception ex)
				{
					Main.Log.Error(string.Concat("Cannot find folder: \"", text, "\". Reason = \"", ex.Message));
					// Clearing the flag lets the folder fallback below run when opening the
					// containing folder throws.
					flag = false;
				}
			}
			if (flag)
			{
				return;
			}
			// Opens the item's OutputFolder if it exists, otherwise the configured output folder.
			FileUtils.OpenDirectory(Directory.Exists(dliItemInfo.OutputFolder) ? dliItemInfo.OutputFolder : base.GetProvider().getString(Defs.PN.OutputFolder.ToString()));
		}

		private void ChangeOutputFolder(object sender, EventArgs e)
		{
			if (Main.Log.IsDebugEnabled)
			{
				Main.Log.Debug("Browse clicked");
			}
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			// The dialog starts in the first selected item's folder, but only when that folder
			// exists.
			if (this.downloadView.SelectedItems.Count > 0)
			{
				DliItemInfo dliItemInfo = this.downloadView.SelectedItems[0].UserData as DliItemInfo;
				if (dliItemInfo != null && Directory.Exists(dliItemInfo.OutputFolder))
				{
					folderBrowserDialog.SelectedPath = dliItemInfo.OutputFolder;
				}
			}
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// Reached only after the user confirms with OK.
			ProcessItems(this.downloadView.SelectedItems, folderBrowserDialog.SelectedPath);
		}

		private void ShowStatistics(object sender, EventArgs e)
		{
			using (StatisticsForm statisticsForm = new StatisticsForm(this))
			{
				statisticsForm.ShowForm(this.GetDownloadStatistics());
			}
		}

		private void DrawPresetItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();
			// List entry e.Index draws preset e.Index + 1, so the preset at position 0 of
			// customPresetCollection is never drawn here.
			string text = string.Format(PayloadLoader.DecryptText(15418), PayloadLoader.DecryptText(15448), this.customPresetCollection.Presets[e.Index + 1].Category, this.customPresetCollection.Presets[e.Index + 1].Name);
			e.Graphics.DrawString(text, this.Font, new SolidBrush(Color.Black), e.Bounds);
		}

		private void MeasureItemHeight(object sender, MeasureItemEventArgs e)
		{
			// Every preset entry gets a fixed height of 21 pixels.
			e.ItemHeight = 21;
		}

		private void HandleLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OpenGuidePage();
		}

		private void UpdateProgress(bool forceUpdate = false)
		{
			float num = this.ComputeWeightedProgress();
			// A hidden action button or a negative weighted progress switches the display to
			// NoProgress.
			if (!this.actionButton.Visible || !(num >= 0f))
			{
				this.changeProgressState(UIProgressState.NoProgress);
				return;
			}
			int num2 = 0;
			int num3 = 0;
			foreach (object obj in this.downloadView.Items)
			{
				DliItem dliItem = (DliItem)obj;
				// Counts items that are active or part of the current run. A multi-item adds its
				// checked sub-items to the total and counts those Completed or Failed as done. For
				// example, 3 checked sub-items with one completed and one failed add 3 to the
				// total and 2 to done.
				if (IsItemActive(dliItem) || this.currentRunItems.Contains(dliItem))
				{
					if (dliItem.IsMultiItem)
					{
						DliItemInfo dliItemInfo = dliItem.UserData as DliItemInfo;
						if (dliItemInfo != null)
						{
							num2 += dliItemInfo.CheckedSubItems.Count;
							foreach (DliItem dliItem2 in dliItemInfo.CheckedSubItems)
							{
								if (dliItem2.State == DliItem.ItemState.Completed || dliItem2.State == DliItem.ItemState.Failed)
								{
									num3++;
								}
							}
						}
					}
					else
					{
						num2++;
						if (dliItem.State == DliItem.ItemState.Completed || dliItem.State == DliItem.ItemState.Failed)
						{
							num3++;
						}
					}
				}
			}
			// A weighted progress above 100 leaves the display unchanged.
			if (num <= 100f)
			{
				this.displayProgress(num, num3, num2);
			}
		}
	}
}
