/*
 * Lays out the main download form, tracks its position, and dispatches actions raised by rows of
 * the download list. Resize and move handlers recompute sizes and then call LayoutControls, which
 * recenters the banner panel and startup control inside the list. OnRowAction routes each row
 * action to opening, starting, pausing, removing or stream selection. BuildStreamMenu stores the
 * item info in contextMenu.Tag, and OnStreamMenuClick reads it back to apply the chosen stream.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DVDVideoSoft;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using Core;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// Centers the banner panel and startup control in the list. For example, a list 400 high
		/// and a control 100 high give a Top of 150. If the content panel is visible without the
		/// progress bar, a 40-high panel moves the control to 190. The control then receives its
		/// origin in form coordinates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutControls()
		{
			bannerPanel.Top = downloadView.Top + (downloadView.Height - bannerPanel.Height) / 2;

			//startup control
			startupControl.Top = (downloadView.Height - startupControl.Height) / 2;
			startupControl.Left = (downloadView.Width - startupControl.Width) / 2;

			if (contentPanel.Visible && !progressBar.Visible)
				startupControl.Top += contentPanel.Height;

			startupControl.UpdateGlobalControlsLocation(this.Location.X + downloadView.Left,
				this.Location.Y + downloadView.Top);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFormResize(object sender, EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
			{
				// The list stretches from its own top down to the title label. This is skipped
				// while minimized, but LayoutControls still runs.
				downloadView.Height = titleLabel.Top - downloadView.Top;

				if (webBanner != null && webBanner.Visible)
				{
					// The banner sits directly above the title label, and the list gives up the
					// banner's height, so LayoutControls centers within the shorter list.
					webBanner.Location = new Point(0, titleLabel.Top - webBanner.Height);
					downloadView.Height -= webBanner.Height;
					bannerPanel.Top = bannerPanel.Top - webBanner.Height / 2;
					startupControl.Top = startupControl.Top - webBanner.Height / 2;
				}
			}

			LayoutControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFormActivated(object sender, EventArgs e)
		{
			downloadView.NotifyParentEvent(Dl2View.ParentEvent.Activated);

			if (activationPending)
				activationPending = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFormLocationChanged(object sender, EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
			{
				int screenWidth = Screen.PrimaryScreen.Bounds.Width;
				// MaximizedModeLeft takes the remainder of Left divided by the primary screen
				// width. For example, Left 2000 on a 1920-wide screen gives 80, and Left -100
				// gives -100 because the remainder keeps the sign.
				Math.DivRem(this.Left, screenWidth, out MaximizedModeLeft);
			}

			// Keeps the startup control's positions current as the form moves.
			startupControl.UpdateGlobalControlsLocation(this.Location.X + downloadView.Left,
				this.Location.Y + downloadView.Top);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnRowAction(object sender, Dl2View.RowActionEventArgs e)
		{
			if (Log.IsTraceEnabled)
				Log.Trace("ActionType = " + e.ActionType.ToString());

			switch (e.ActionType)
			{
				case ListItemActionType.DoubleClickCtrl:
					{
						// An empty URL is ignored. A nonzero result from opening the browser is
						// logged together with the URL.
						string url = e.Item.Url;
						if (string.IsNullOrEmpty(url))
							return;

						if (NetUtils.OpenUrlInBrowser(url) != 0)
							Log.Error(PayloadLoader.DecryptText(13886) + url + PayloadLoader.DecryptText(13928));
						break;
					}

				case ListItemActionType.TitleChanged:
					// Renaming a multi-item reapplies the current output folder to it.
					if (e.Item.IsMultiItem)
						SetItemOutputFolder(e.Item, getOutputFolder());
					break;

				case ListItemActionType.CancelOpeningClick:
					{
						// Only a Yes answer calls StopPlaylist, which acts only on playlist items.
						DialogResult result = MessageBoxEx.Show(this, GetLocalizedString("PolicyConfirmation.Message"), (string)GetInformationText(), MessageBoxButtons.YesNo);
						if (result == DialogResult.Yes)
						{
							StopPlaylist(e.Item);
						}
						break;
					}

				case ListItemActionType.DoubleClick:
					// The order of checks matters. Failed items show their error. Multi-items that
					// are not opening show the playlist dialog. Completed items open their output
					// location. Any other state does nothing.
					if (e.Item.State == DliItem.ItemState.Failed)
						HandleItemError(e.Item);
					else if (e.Item.IsMultiItem && e.Item.State != DliItem.ItemState.Opening)
						ShowPlaylistDialog(e.Item);
					else if (e.Item.State == DliItem.ItemState.Completed)
						OpenOutputLocation(sender, null);
					break;

				case ListItemActionType.OutputFolderButtonClicked:
					OpenOutputFolder();
					break;

				case ListItemActionType.FormatButtonClicked:
					{
						if (e.Item.IsMultiItem)
						{
							ShowPlaylistDialog(e.Item);
							break;
						}

						DliItemInfo itemInfo;
						if (DownloadItemHelper.TryGetItemInfo(e.Item, out itemInfo)
							&& itemInfo.StreamDefs != null && itemInfo.StreamDefs.Count > 1)
						{
							// The flag stays true only if every stream has an unknown video
							// format. For example, [unknown, mp4] gives false, and the row menu
							// opens. All unknown formats, missing info, or one stream or fewer
							// fall through to the Activated notification.
							bool toPerformTranscoding = itemInfo.StreamDefs[0].VideoFormat == dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_UNKNOWN;

							foreach (var str in itemInfo.StreamDefs)
							{
								toPerformTranscoding &= (str.VideoFormat == dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_UNKNOWN);
							}

							if (!toPerformTranscoding)
							{
								ShowRowContextMenu(e.Item);
								break;
							}
						}

						downloadView.NotifyParentEvent(Dl2View.ParentEvent.Activated);
						break;
					}

				case ListItemActionType.MouseRightButtonClicked:
					break;

				case ListItemActionType.PlayButtonClicked:
					if (!e.Item.IsMultiItem)
					{
						// The converted file is preferred. If it doesn't exist, the name of the
						// downloaded file is used instead.
						string filename = (e.Item.UserData as DliItemInfo).OutputFileNameAfterConversion;
						if (!File.Exists(filename))
							filename = (e.Item.UserData as DliItemInfo).OutputFileNameAfterDownloading;
						OpenFileOrUrl(filename);
					}
					break;

				case ListItemActionType.PauseButtonClicked:
					PauseDownloadingItems(e.Item);
					break;

				case ListItemActionType.RemoveButtonClicked:
					if (e.Item != null)
					{
						RemoveItem(e.Item, false);
						downloadView.Refresh();
						UpdateEmptyState();
					}
					break;

				case ListItemActionType.StartButtonClicked:
					{
						// In that program, when the action button is hidden, a row start starts
						// everything. Otherwise only this item is added, after the banner request.
						if (Programs.GetProgramID(this.Id) == Programs.ID.FreeYouTubeToDVDConverter && !actionButton.Visible)
						{
							OnStartAllClick(sender, null);
							break;
						}

						getBannerParamsAndShowBannerInThread(100);
						AddItems(e.Item);
						break;
					}

				case ListItemActionType.StopButtonClicked:
					CleanupCompletedItems(e.Item);
					break;

				case ListItemActionType.LearnMoreButtonClicked:
					HandleItemError(e.Item);
					break;

				default:
					break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopPlaylist(DliItem item)
		{
			if (item.Kind != DliItem.DownloadItemKind.Playlist)
				return;

			if (playlistParser != null)
			{
				try
				{
					// Removes the parser task by the item's info Id. Any exception here is caught
					// and ignored.
					playlistParser.RemoveTask((item.UserData as DliItemInfo).Id);
				}
				catch (Exception excp)
				{
					excp.ToString();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildStreamMenu(DliItemInfo result)
		{
			// The menu is rebuilt from scratch each time. The Tag carries the item info to
			// OnStreamMenuClick.
			contextMenu.Items.Clear();
			contextMenu.Tag = result;

			VssHelpers.StreamDef selectedStream = result.GetSelectedFormat();

			ulong fileSize = 0;

			// The best audio stream's size is passed to every label, or 0 if there is no audio
			// stream.
			VssHelpers.StreamDef audioStream = result.GetBestAudioStream();
			if (audioStream != null)
				fileSize = audioStream.Size;

			ToolStripMenuItem subMenuItem = null;
			foreach (VssHelpers.StreamDef streamDef in result.StreamDefs)
			{
				subMenuItem = new ToolStripMenuItem(VssHelpers.StreamDefToLongString(streamDef, fileSize));
				subMenuItem.Click += OnStreamMenuClick;
				subMenuItem.Tag = streamDef;

				// The currently selected format gets the check mark.
				if (selectedStream.Equals(streamDef))
					subMenuItem.Checked = true;

				contextMenu.Items.Add(subMenuItem);
			}

			// After the streams comes a fixed tail: a separator, the fallback item, a separator
			// and the configure item.
			contextMenu.Items.Add(new ToolStripSeparator());
			contextMenu.Items.Add(fallbackMenuItem);
			contextMenu.Items.Add(new ToolStripSeparator());
			contextMenu.Items.Add(configureMenuItem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStreamMenuClick(object sender, EventArgs e)
		{
			DliItemInfo info = contextMenu.Tag as DliItemInfo;
			if (info == null || !(sender is ToolStripMenuItem))
				return;
			// Items without a Tag are ignored. Stream entries carry their StreamDef, whose Id
			// selects the format.
			if ((sender as ToolStripMenuItem).Tag == null)
				return;

			VssHelpers.StreamDef def = (sender as ToolStripMenuItem).Tag as VssHelpers.StreamDef;
			ulong fid = def.Id;

			ApplyItemSelection(info, fid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStartAllClick(object sender, EventArgs e)
		{
			if (Log.IsDebugEnabled)
				Log.Debug("StartButton_Click");

			bool handled;

			// The version check can take over the click, and then nothing starts. Otherwise a null
			// argument makes AddItems work on no single item.
			checkVersionAndShowDialog(out handled);
			if (handled)
				return;

			downloadRunStarted = true;
			getBannerParamsAndShowBannerInThread(100);
			AddItems(null);
		}
	}
}
