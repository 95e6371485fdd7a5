/*
 * Menu handlers of the main window for exporting the queue, choosing a fallback format preset,
 * scheduling history cleanup and reading tags from finished downloads. The preset submenu stores a
 * clicked item's index in the settings provider, and its opening handler reads that index back to
 * set the check mark. Tag reading collects completed items on the UI thread and hands them to a
 * worker thread. That thread updates the modal progress form and closes it when it finishes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Presets;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.RockIdHelper;

using DownloadQueue;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		const long CLEAR_INTERVAL_LONGEST = MillisPerDay * 20; // 20 days
		const long CLEAR_INTERVAL_LONG    = MillisPerDay *  7; //  7 days

		void OnSupportClick( object sender, EventArgs e )
		{
			QueueUrlsForDownload( Localization.PayloadLoader.DecryptText( 25450 ), false, false, false, false, false );
		}
		
		/// <summary>
		/// Returns without writing anything if the save dialog is cancelled. Otherwise the file
		/// holds every queue id first and then every item URL, each written through its own format
		/// string.
		/// </summary>
		void ExportUrlList()
		{
			StringBuilder builder;
			StreamWriter sw;

			if (DialogResult.OK != saveFileDialog.ShowDialog(this))
			{
				return;
			}

			builder = new StringBuilder();
			foreach (string id in downloadQueue.GetItemIds())
			{
				builder.AppendFormat(Localization.PayloadLoader.DecryptText( 25538 ), id);
			}
			foreach (DliItem inf in downloadQueue.Items)
			{
				builder.AppendFormat(Localization.PayloadLoader.DecryptText( 25552 ), inf.Url);
			}
			sw = new StreamWriter(saveFileDialog.FileName);
			sw.Write(builder.ToString());
			sw.Close();
			builder.Length = 0;
			builder.Capacity = 0;
			builder = null;
		}

		void UpdateMenuStates(object sender, EventArgs e)
		{
			// Download needs a selection, and Convert needs at least one completed item in the
			// queue; a hidden item always stays disabled.
			downloadMenuItem.Enabled = downloadMenuItem.Visible && downloadView.SelectedItems.Count > 0;
			convertMenuItem.Enabled = convertMenuItem.Visible
										&& downloadQueue.Items.Count > 0
										&& HasCompletedItems(downloadQueue);
		}

		void OnLanguageMenuItemClick(object sender, EventArgs e)
		{
			string language = (sender as ToolStripMenuItem).Tag as String;
			ChangeLanguage(language);
		}

		/// <summary>
		/// Menu items are added in presetCollection order, so an item's index in the dropdown is
		/// the value stored as DesiredVideoQuality.
		/// </summary>
		ToolStripMenuItem BuildPresetsMenu()
		{
			System.Resources.ResourceManager resources=null;

			resources = new System.Resources.ResourceManager(Localization.PayloadLoader.DecryptText( 25566 ), typeof(DVDVideoSoft.Resources.CommonData).Assembly);
			fallbackMenuItem = new ToolStripMenuItem( (string)GetSetDefaultFormatText() );
			fallbackMenuItem.DropDownItemClicked += OnMiVQClick;
			fallbackMenuItem.DropDownOpening += OnPresetsMenuOpening;
			foreach ( Preset pr in presetCollection.Presets )
			{
				// Uses the localized preset name when the resource has one, else the preset's raw
				// Name.
				String name = resources.GetString( pr.Name );
				ToolStripItem tsi = fallbackMenuItem.DropDownItems.Add(
					String.IsNullOrEmpty( name ) ? pr.Name : name
				);
				// The Tag keeps the Preset so the opening handler can read its VideoHeight.
				tsi.Tag = pr;
			}
			return fallbackMenuItem;
		}

		ToolStripMenuItem CreateConfigureMenuItem()
		{
			configureMenuItem = new ToolStripMenuItem( (string)GetShowAllFormatsText() );
			configureMenuItem.Click += RedetectSelectedItems;
			return configureMenuItem;
		}

		void OnMiVQClick( object sender, ToolStripItemClickedEventArgs e )
		{
			// Clicking the already checked preset does nothing, so the preset is not re-selected
			// and items are not collected again.
			if ( ( e.ClickedItem as ToolStripMenuItem ).Checked )
				return;

			GetProvider().set( Defs.PN.DesiredVideoQuality.ToString(), fallbackMenuItem.DropDownItems.IndexOf( e.ClickedItem ) );
			SelectDesiredPreset();
			CollectDownloadItems();
		}

		void OnPresetsMenuOpening( object sender, EventArgs e )
		{
			int i;

			foreach ( ToolStripItem tsi in fallbackMenuItem.DropDownItems )
			{
				( tsi as ToolStripMenuItem ).Checked = false;
				// Outside FreeYTVDownloaderClassic every preset is enabled. In that program,
				// presets with VideoHeight 0 are enabled only while presetComboBox's index is 0 or
				// below.
				tsi.Enabled = Programs.GetProgramID( Id ) != Programs.ID.FreeYTVDownloaderClassic || ( tsi.Tag as Preset ).VideoHeight != 0 || presetComboBox.SelectedIndex <= 0;
			}
			i = GetProvider().getInt( Defs.PN.DesiredVideoQuality.ToString() );
			// A stored index past the end of the list leaves every item unchecked.
			if ( fallbackMenuItem.DropDownItems.Count > i )
				( fallbackMenuItem.DropDownItems[i] as ToolStripMenuItem ).Checked = true;
		}

		void OpenWebsite( object sender, EventArgs e )
		{
			string url = Localization.PayloadLoader.DecryptText( 25636 );
			if ( NetUtils.OpenUrlInBrowser( url ) != 0 )
			{
				DVDVideoSoft.AppFx.DvsMain.Log.Error( Localization.PayloadLoader.DecryptText( 25712 ) + url + Localization.PayloadLoader.DecryptText( 25754 ) );
			}
		}

		void OnLogReportClick( object sender, EventArgs e )
		{
			Functions.RunLogReport();
		}

		void OnSysReportClick( object sender, EventArgs e )
		{
			// The window is closed and the application exited before the report tool is launched.
			Close();
			ExitApplication();
			Functions.LaunchTool( Programs.ToolID.DVSSysReport, Localization.PayloadLoader.DecryptText( 25782 ), false );
		}

		void OnGetTagsClick( object sender, EventArgs e )
		{
			IList<DliItem> items;
			Thread thread;

			items = new List<DliItem>();
			foreach ( DliItem item in downloadView.Items )
			{
				// A multi-item with sub-items contributes only its completed sub-items, never
				// itself.
				if ( item.IsMultiItem && item.UserData != null && ( item.UserData as DliItemInfo ).SubItems.Count != 0 )
				{
					foreach ( DliItem subItem in ( item.UserData as DliItemInfo ).SubItems )
					{
						if ( subItem.State == DliItem.ItemState.Completed )
							items.Add( subItem );
					}
					continue;
				}
				if ( item.State == DliItem.ItemState.Completed )
					items.Add( item );
			}
			// With nothing completed, no form is shown and no thread is started.
			if ( items.Count <= 0 )
				return;

			tagsForm = new GettingTagsForm( this );
			tagsForm.IsAutoClosing = true;
			// The worker starts before ShowModal blocks, and it closes tagsForm itself when it is
			// done.
			thread = new Thread( new ParameterizedThreadStart( AnalyzeTagsWorker ) );
			thread.Start( items );
			tagsForm.ShowModal( items[0].Title );
		}

		void OnConfigurePopularClick( object sender, EventArgs e )
		{
			IList<MediaFormatHelper.PopularListItem> nl = GetPopularItems();
			configurePopularListForm = new ConfigurePopularListForm(this);
			configurePopularListForm.ResetToDefaultClick += RefreshPopularList;
			nl = configurePopularListForm.ShowModal(nl);
			FillPopularMenu(nl);
			// The cast assumes the form returns a List; the edited list is shown in the menu,
			// stored on the queue and saved.
			downloadQueue.PopularItems = (List<MediaFormatHelper.PopularListItem>)nl;
			SavePopularItems(downloadQueue);
		}

		void ScheduleHistoryCleanup()
		{
			// Setting 0 gives one day, 1 (also the default when unset) gives CLEAR_INTERVAL_LONG,
			// and any other value gives CLEAR_INTERVAL_LONGEST.
			int n = GetProvider().get<int>( Preferences.ClearHistoryIndex.ToString(), 1 );
			long ms;

			switch ( n )
			{
				case 0:
					ms = MillisPerDay;
					break;
				case 1:
					ms = CLEAR_INTERVAL_LONG;
					break;
				default:
					ms = CLEAR_INTERVAL_LONGEST;
					break;
			}
			// Timer.Interval is an int, so the millisecond value is narrowed here.
			clearHistoryTimer.Interval = (int)ms;
			clearHistoryTimer.Start();
		}

		private void OnCleanupTimerTick(object sender, EventArgs e)
		{
			ClearHistory();
		}

		void AnalyzeTagsWorker(object args)
		{
			IList<DliItem> lod;
			DictHelper dct;
			RockIdHelper rih;
			DliItemInfo dii;
			string fname;
			int method;

			DVDVideoSoft.AppFx.DvsMain.Log.Debug(Localization.PayloadLoader.DecryptText( 25798 ));
			if ((lod = (args as IList<DliItem>)) != null)
			{
				dct = new DictHelper();
				rih = new RockIdHelper();
				foreach (DliItem di in lod)
				{
					dii = di.UserData as DliItemInfo;
					// Prefers the converted output if it exists on disk, else the downloaded file;
					// items with neither are skipped.
					fname = File.Exists(dii.OutputFileNameAfterConversion) ? dii.OutputFileNameAfterConversion : dii.OutputFileNameAfterDownloading;
					if (File.Exists(fname))
					{
						tagsForm.SetScannedFileName((string)GetFileNameOnly(fname));
						method = rih.Analyze(fname, dct);
						ApplyTagsToFile((di.UserData as DliItemInfo).ConvItem.Info as TagsInfo, method, dct, true);
						// The dictionary is reused, so it is cleared so one file's tags do not
						// carry into the next.
						dct.Clear();
					}
				}
				if (tagsForm != null && OptionsForm.IsControlVisible(tagsForm))
				{
					tagsForm.CloseForm();
				}
			}
			// Runs even when the argument was not a list, in which case lod is null.
			ProcessItemsInBackground(lod);
			DVDVideoSoft.AppFx.DvsMain.Log.Debug(Localization.PayloadLoader.DecryptText( 25886 ));
		}
	}
}
