/*
 * Handles a window size message, a registry-gated helper tool run and several download-list tasks
 * for the main form. OnGetMinMaxInfo rewrites the size limits Windows offers the window so its
 * width stays at MaximizedModeMaxWidth. HandleToolUpdate is the entry to the helper path:
 * CheckRegistryFlag gates it, IsProcessRunning and a repeated OK/Cancel prompt wait for a process
 * named "DVDVideoSoft" to end, then RunToolProcess runs the helper and waits for it. The remaining
 * methods act on the shared downloadQueue and downloadView to requeue, export, save or reorder
 * items.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using DVDVideoSoft.Utils;
using Localization;

using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;

namespace FreeAllDownload
{
    public partial class Main : DvsMain
    {
		#region Maximized mode		

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            // The MINMAXINFO is copied out of lParam, edited, and written back at the end; changes
            // count only after that write.
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

            uint MONITOR_DEFAULTTONEAREST = 0x00000002;
            // The monitor nearest the window is looked up; if none is found, the structure goes
            // back with its fields unchanged.
            IntPtr monitor = WinApiGraphics.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
            if (monitor != IntPtr.Zero)
            {
                WinApiGraphics.MONITORINFO monitorInfo = new WinApiGraphics.MONITORINFO();
                WinApiGraphics.GetMonitorInfo(monitor, ref monitorInfo);

                // Both the minimum and maximum track width are MaximizedModeMaxWidth, so the user
                // cannot drag the width. Height can range from 530 to 1280.
                mmi.ptMaxTrackSize = new POINT(MaximizedModeMaxWidth, 1280);
                
                mmi.ptMinTrackSize = new POINT(MaximizedModeMaxWidth, 530);

                mmi.ptMaxSize.X = MaximizedModeMaxWidth;
                // The maximized height comes from the primary screen, not the monitor found above:
                // a 1080-pixel-high primary screen gives 1080 - 36 = 1044.
                mmi.ptMaxSize.Y = Screen.PrimaryScreen.Bounds.Height - 36;
                
				mmi.ptMaxPosition.X = MaximizedModeLeft;

				mmi.ptMaxPosition.Y = 0;                
            }

            // Passing true frees any old contents at lParam before the edited structure is copied
            // in.
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CheckRegistryFlag()
        {
            bool fOverride = false;

            RegistryKey lm = Registry.LocalMachine.OpenSubKey(Programs.DVS_REG_ROOT, false);

            if (lm != null)
            {
                object oVal = lm.GetValue("OVERRIDE_MAXIMIZED_MODE");

                if (oVal != null)
                {
                    // The unboxing cast needs a DWORD value. Any other registry type throws here,
                    // and HandleToolUpdate's outer catch handles it. Only the value 1 turns the
                    // override on.
                    fOverride = ((int)oVal == 1);
                }
            }

            return fOverride;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsProcessRunning()
        {
            bool anotherAppRunning = false;
            string fileName = "";

            // Process names carry no ".exe". The match is case-insensitive, and the loop stops at
            // the first hit.
            Process[] processes = Process.GetProcesses();

            for (int i = 0; i < processes.Length; i++)
            {
                try
                {
                    fileName = processes[i].ProcessName;

                    if (!string.IsNullOrEmpty(fileName)
                        && (string.Compare(fileName, "DVDVideoSoft", true) == 0))
                    {
                        anotherAppRunning = true;
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }

            return anotherAppRunning;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int RunToolProcess()
        {
            string programPath;
            string installerPath;
            int exitCode;

            // Both paths sit in the CommonBin folder. The file name is a tool ID plus text from
            // PayloadLoader.
            programPath = Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.CommonBin), Programs.ToolID.SettingsHelper.ToString() + PayloadLoader.DecryptText(20816));
            installerPath = Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.CommonBin), Programs.ToolID.insthpr.ToString() + PayloadLoader.DecryptText(20828));

            if (Log.IsTraceEnabled)
            {
                Log.Trace("RunProg:" + programPath);
                Log.Trace("moving to:" + installerPath);
            }

            if (!File.Exists(programPath))
            {
                if (Log.IsErrorEnabled)
                    Log.Error(PayloadLoader.DecryptText(20916) + programPath + PayloadLoader.DecryptText(20972));

                // Return code 2 is used when either the helper or the file it is given does not
                // exist, so the process is never started.
                return 2;
            }

            if (!File.Exists(installerPath))
            {
                if (Log.IsErrorEnabled)
                    Log.Error(PayloadLoader.DecryptText(20998) + installerPath + PayloadLoader.DecryptText(21054));

                return 2;
            }

            // The command line is built from text returned by PayloadLoader, with installerPath
            // inserted as the third piece.
            StringBuilder progArguments = new StringBuilder();
            progArguments.Append(PayloadLoader.DecryptText(21080));
            progArguments.Append(PayloadLoader.DecryptText(21106));
            progArguments.Append(installerPath);
            progArguments.Append(PayloadLoader.DecryptText(21112));
            progArguments.Append(PayloadLoader.DecryptText(21120));

			try
			{
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();

                psi.FileName = programPath;

                    psi.Arguments = progArguments.ToString();

					Process setupProcess = Process.Start(psi);

					// This blocks the calling thread until the helper exits, and its exit code
					// becomes the result.
					setupProcess.WaitForExit();

					exitCode = setupProcess.ExitCode;
				}
				catch (Win32Exception ex)
				{
					// A start failure returns the Win32 error code instead of an exit code. The
					// caller cannot tell the two apart, except that both are nonzero on failure.
					exitCode = ex.NativeErrorCode;

					if (Log.IsErrorEnabled)
						Log.Error("RunHelperProc starting process " + programPath + " Win32Exception:" + ex.ToString());
				}
				catch (Exception ex)
				{
					// Any other failure gives 13. This includes a null from Process.Start, which
					// makes WaitForExit throw.
					exitCode = 13; // ERROR_INVALID_DATA

					if (Log.IsErrorEnabled)
						Log.Error("RunHelperProc starting process " + programPath + " Exception:" + ex.ToString());
				}

			return exitCode;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void HandleToolUpdate()
		{
			// Every failure inside, including the registry cast, is caught and logged, so the
			// caller never sees an exception.
			try
			{
			if (CheckRegistryFlag())
			{
				bool fShowUninstaller = false;

				if (!IsProcessRunning())
				{
					fShowUninstaller = true;
				}
				else 
				{
					string appName = Programs.GetHumanName(Id);
					string message = (string)GetInternetExplorerClosedMessage();

					// Each OK waits 200 ms and checks again. Cancel ends the loop with
					// fShowUninstaller still false, so the helper is skipped.
					DialogResult res = DvsMessageBox.Show(message, appName, MessageBoxButtons.OKCancel);

					while (res == DialogResult.OK)
					{
						System.Threading.Thread.Sleep(200);

						if (!IsProcessRunning())
						{
							fShowUninstaller = true;
							break;
						}

						res = DvsMessageBox.Show(message, appName, MessageBoxButtons.OKCancel);
					}
				}

				if (fShowUninstaller)
				{
					int retVal = RunToolProcess();

					// Any nonzero result (a helper exit code, 2, 13 or a Win32 error) is only
					// logged, never retried.
					if (retVal != 0)
					{
						if (Log.IsErrorEnabled)
							Log.Error(PayloadLoader.DecryptText(21338) + retVal.ToString());
					}
				}
			}
			} 
			catch( System.Exception ex ) 
			{
				if (Log.IsErrorEnabled)
					Log.Error("RunHelperProc fatal error: " + ex.ToString());
			}
		}

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessPendingDownloads()
        {
            if (downloadQueue.GetItemIds().Count > 0)
            {
                // All queued item ids are joined into one string and requeued in a single call.
                string urls = (string)JoinItemIds(downloadQueue);

                QueueUrlsForDownload(urls, true, false, true, true, false);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExportDownloadList()
        {
            try
            {
                string fileName = System.IO.Path.Combine(GetProvider().getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString()), Main.DownloadListFileName);

                // The index counts down from Count, so the file lists URLs from the last view item
                // to the first.
                int index = downloadView.Items.Count;

                StringBuilder stb = new StringBuilder();

                while ((--index) >= 0)
                {
                    // Each URL is formatted with a pattern from PayloadLoader into a single
                    // buffer, which is written out in one go.
                    stb.AppendFormat(PayloadLoader.DecryptText(21542), downloadView.Items[index].Url);
                }

                System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName);

                sw.Write(stb.ToString());

                sw.Close();
            }
            catch (Exception x)
            {
                // Any failure, such as a missing output folder, is only logged at debug level.
                DvsMain.Log.Debug("FillControlWithDlItemsFromFile" + x.ToString());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SaveListInBackground()
        {
            if (Log.IsDebugEnabled)
                Log.Debug("thread start");

            if (GetProvider().getBool(Main.Preferences.SaveHistory.ToString()))
            {
                // The save runs on a new thread that is started and never joined, so this method
                // returns before the save finishes.
                Thread workerThread = new Thread(downloadQueue.SaveIfNeeded);

                workerThread.Start();
            }
            else
            {
                // When history is off, the items folder is emptied on the calling thread instead.
                EmptyItemsFolder(downloadQueue);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InsertDownloadItem(DVDVideoSoft.Utils.DliItem theItem)
        {
            Log.Debug("Track problem list");

            try
            {
                // An item already in ProblemItems leaves the list order and selection unchanged.
                if (downloadQueue.ProblemItems.IndexOf(theItem) >= 0)
                    return;

                downloadQueue.ProblemItems.Add(theItem);

                // The view lookup, the move and the new selection happen under pendingState2 so
                // they stay together.
                lock (pendingState2)
                {
                    int indexWas = downloadView.Items.IndexOf(theItem);

                    int indexNow;

                    if (GetStoreSelectedItem(downloadQueue) != null)
                        indexNow = downloadView.Items.IndexOf((DVDVideoSoft.Utils.DliItem)GetStoreSelectedItem(downloadQueue));
                    else
                        indexNow = downloadView.Items.Count;

                    Log.Debug("item index: " + indexNow + " ( was - " + indexWas);

                    // A negative index means the item or the selection is not in the view, so no
                    // move happens. For example, was 2 and now 5 passes 5 - 2 - 1 = 2 to Move.
                    if (indexNow >= 0 && indexWas >= 0)
                    {
                        downloadView.Items.Move(theItem, (indexNow - indexWas - 1));
                    }

                    // The item becomes the stored selection, so the next problem item is placed
                    // relative to it.
                    SetStoreSelectedItem(downloadQueue, theItem);
                }
            }
            catch (Exception x)
            {
                Log.Debug("track list problem excaption" + x.ToString());
            }
        }
    }
}
