/*
 * Lazily builds the main form's secondary dialogs, wires their events to its own handlers and
 * registers them for localization, and prunes and saves the download queue when the history form
 * closes. It also overrides the window procedure. WM_COPYDATA carries a separator-joined argument
 * list that is parsed and queued. Clipboard-viewer messages pass clipboard text to a worker
 * thread, which drops repeats and, when auto-paste is on, marshals the text back to the UI thread
 * for queueing. Chain-change messages are relayed to the next viewer.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;

using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Presets;
using DVDVideoSoft.SlibPinv;
using DVDVideoSoft.Resources;
using DVDVideoSoft.RockIdHelper;

using FileFormat = DVDVideoSoft.Presets.FileFormat;
using Controls = DVDVideoSoft.Controls;
using Utils = DVDVideoSoft.Utils;

namespace FreeAllDownload {
	public partial class Main : DvsMain {

		#region Forms

		[MethodImpl(MethodImplOptions.NoInlining)]
		private OptionsForm GetOptionsForm()
		{
			// The dialog is created once and cached in the field, so later calls return the same
			// instance and the handlers below are attached only once.
			if (null == optionsForm)
			{
				optionsForm = new OptionsForm(this, presetCollection.Presets);
				optionsForm.Icon = Icon;
				optionsForm.PerformRegistration += ActivateSubscription;
				optionsForm.InstallToolbar += OnPremiumMembershipClick;
				optionsForm.ClearHistoryClicked += OnClearHistoryRequested;
				optionsForm.CultureChanged += ChangeLanguage;
				optionsForm.CheckUpdatesClicked += OnCheckForUpdateClick;

				locMgr.Add(optionsForm);
			}

			return (optionsForm);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TagsFormAdvanced GetAdvancedTagsDialog()
		{
			if (null == advancedTagsDialog)
			{
				advancedTagsDialog = new TagsFormAdvanced();
				advancedTagsDialog.Icon = Icon;

				locMgr.Add(advancedTagsDialog);

				advancedTagsDialog.AutoTagsClicked += LookUpTagsForSelectedItem;
			}

			return (advancedTagsDialog);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private HistoryForm GetHistoryForm()
		{
			if (null == historyForm)
			{
				historyForm = new HistoryForm(this);
				historyForm.Icon = Icon;

				locMgr.Add(historyForm);

				historyForm.RedownloadActionClick += new VoidStringDelegate(OnRedownloadAction);
				historyForm.ExportHistory += ExportUrlList;
				historyForm.ClearHistory += ClearHistory;
			}

			return (historyForm);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AVGDialogForm GetAvgDialog()
		{
			if (null == avgDialog)
			{
				avgDialog = new AVGDialogForm(this);
				avgDialog.Icon = Icon;

				locMgr.Add(avgDialog);
			}

			return (avgDialog);
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnRedownloadAction(string url) {
			if (Log.IsDebugEnabled)
				Log.Debug("OnRedownloadClick(..)");

			QueueUrlsForDownload(url, false, false, false, false, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnHistoryFormClosing(object sender, FormClosingEventArgs e) {
			// The handler detaches itself, so it runs once per subscription and must be attached
			// again for a later close to trigger it.
			GetHistoryForm().FormClosing -= new FormClosingEventHandler(OnHistoryFormClosing);

			// Each item the user removed in the history form is dropped from both the history and
			// pending lists before the view is updated.
			foreach (Utils.DliItem itemToRemove in GetHistoryForm().ItemsToRemove)
			{
				downloadQueue.HistoryItems.Remove(itemToRemove);
				downloadQueue.PendingItems.Remove(itemToRemove);
			}

			RemoveItems(GetHistoryForm().ItemsToRemove);

			// The store is marked clean only when no pending items remain, and this happens before
			// the save.
			if (downloadQueue.PendingItems.Count == 0)
				SetStoreDirtyFlag(downloadQueue, false);

			downloadQueue.SaveItems(true);
			downloadQueue.PendingItems.Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleClipboardUrl(object state) {
			Log.Debug("MainForm.OnTimeCheckClipboard");

			// Each WM_DRAWCLIPBOARD starts its own thread, so the lock serializes access to
			// lastUrl and lastCheckTime. For example, the same text seen 0.4 s after the last
			// check counts as repeated, is skipped, and leaves the timestamp unchanged, while at
			// 1.2 s it is processed and the timestamp is refreshed.
			bool repeated = false;

			lock (clipboardLock)
			{
				string clipboardText = state as string;

				if (lastUrl == clipboardText)
				{
					if ((DateTime.Now - lastCheckTime).TotalSeconds < 1)
						repeated = true;
				}

				if (!repeated)
				{
					lastUrl = clipboardText;
					lastCheckTime = DateTime.Now;
				}
			}

			if (!repeated && Visible)
			{
				if (GetProvider().getBool(Defs.PN.AutoPasteUrl.ToString()))
				{
					if (!string.IsNullOrEmpty(state as string))
						QueueClipboardUrls(state as string);
				}
			}

			Log.Debug("MainForm.OnTimeCheckClipboard: done");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void QueueClipboardUrls(string clipboardText) {
			// This runs on the clipboard worker thread, so Invoke re-enters the method
			// synchronously on the UI thread before queueing.
			if (InvokeRequired)
			{
				Invoke(new VoidStringDelegate(QueueClipboardUrls), new object[]{ clipboardText });

				return;
			}

			QueueUrlsForDownload(clipboardText, true, false, true, false, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void WndProc(ref Message m) {

			if (m.Msg == 0x11)	// WM_QUERYENDSESSION
			{
				base.WndProc(ref m);
				return;
			}

			if (m.Msg == 0x24)	// WM_GETMINMAXINFO
			{
				// WM_GETMINMAXINFO is handled entirely here, and the base procedure is not called.
				OnGetMinMaxInfo(m.HWnd, m.LParam);
				return;
			}

			if (m.Msg == 0x4A)	// WM_COPYDATA
			{
				// The window is restored first, then the COPYDATASTRUCT is unmarshalled from
				// LParam and its text is split on the argument separator with empty entries
				// dropped.
				RestoreWindow();

				DVDVideoSoft.Utils.WinApi.COPYDATASTRUCT cdata = new DVDVideoSoft.Utils.WinApi.COPYDATASTRUCT();
				Type type = cdata.GetType();

				cdata = (DVDVideoSoft.Utils.WinApi.COPYDATASTRUCT)m.GetLParam(type);

				string[] args = cdata.lpData.Split(Defs.OSPN.ArgumentSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

				Log.Debug("WN_COPYDATA: data = " + cdata.lpData);

				ProcessCopyData(args);

				return;
			}

			if (m.Msg == 0x308)	// WM_DRAWCLIPBOARD
			{
				// The clipboard is read on the UI thread and the text is processed on a new
				// thread. The message is then forwarded so the rest of the viewer chain still
				// receives it.
				string clipboardText = Clipboard.GetText();

				Thread clipboardThread = new Thread(new ParameterizedThreadStart(HandleClipboardUrl));
				clipboardThread.Start(clipboardText);

				DVDVideoSoft.Utils.WinApi.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);

				return;
			}

			if (m.Msg == 0x30D)	// WM_CHANGECBCHAIN
			{
				// If the window leaving the chain is our next viewer, its successor from LParam
				// takes its place; otherwise the notice is passed along.
				if (m.WParam == nextClipboardViewer)
					nextClipboardViewer = m.LParam;
				else
					DVDVideoSoft.Utils.WinApi.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);

				return;
			}

			base.WndProc(ref m);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ProcessCopyData(string[] args) {

			if (Log.IsDebugEnabled)
				Log.Debug("MainForm.Form1WndProc: The last array element is reached.");

			// Element 0 is skipped. DoEvents lets the UI process messages between arguments.
			for (Int32 i = 1; i < args.Length; i++)
			{
				Application.DoEvents();

				string arg = "";

				try {
					// If GetExtension throws on the argument, that argument is skipped. Extensions
					// matching either LangID value case-insensitively are read as URL list files,
					// and every other argument is queued as URL text.
					arg = Path.GetExtension(args[i]);
				} catch {
					continue;
				}

				if (string.Compare(arg, LangID.IDC_Redownload_this, true) == 0 ||
				string.Compare(arg, LangID.IDC_RedownloadSeveral, true) == 0)
				{
					QueueUrlsFromFile(args[i], false, false);
					continue;
				}

				QueueUrlsForDownload(args[i], true, false, true, false, false);
			}
		}
	}
}
