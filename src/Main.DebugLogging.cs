/*
 * Wires up the app extender at startup and provides debug and test logging helpers for the main
 * form. InitializeExtender loads settings and registers their defaults. It then resolves the
 * extender from the property manager, falling back to a dummy, and initializes properties and
 * converter settings before handing the extender its context and asking it to modify the form. The
 * static log helpers reach the preference provider through this_ cast to Main, and append to the
 * test log or extra debug log file only when the matching preference is enabled. Extra debug lines
 * include per-item timings, sizes, working set and CPU usage, so InitCpuCounter must set up
 * cpuCounter before they are written.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.SlibPinv;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Presets;
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.YouTubeResources;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Resources;
using DVDVideoSoft.RockIdHelper;


namespace FreeAllDownload
{
	public partial class Main: DvsMain
	{
		//*************************************************************
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeExtender()
		{
			if (Log.IsDebugEnabled)
			{
				Log.Debug("[OS*] InitPresetPanelExtender.1...");
			}

			// Settings are loaded and their defaults registered before the extender lookup,
			// InitProperties and LoadConverterSettings, which read them.
			LoadSettings();
			RegisterSettingDefaults();

			// The `as` cast gives null both when no object is registered and when it does not
			// implement IAppExtender, so the dummy covers both cases and appExtender is never null
			// afterwards.
			appExtender = propman.GetCodeObject("MainExtenderClass") as IAppExtender;
			if (appExtender != null)
			{
				Log.Debug("[OS*] InitPresetPanelExtender.2");
			}
			else
			{
				appExtender = new DummyExtender();
			}

			InitProperties();
			LoadConverterSettings();

			appExtender.Init(
				Log
				, this
				, locMgr
				, this.GetProvider()
				, propman
				, appRegKey
			);

			// The form-modification action runs only after Init has supplied the log, form,
			// localization, provider, property manager and registry key; the last two arguments
			// are passed as null.
			appExtender.DoAction(
				Defs.ACT.ModifyForm,
				this,
				customPresetCollection,
				null,
				null
			);

			if (Log.IsDebugEnabled)
			{
				Log.Debug("[OS*] InitPresetPanelExtender.4");
			}
		}

		//*************************************************************
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadConverterSettings()
		{
			// The boolean preference is stored as an int flag, so AccelerateEncoding set to true
			// gives acceleratorActivated = 1.
			MediaConverter.convPriority = GetProvider().getInt(Preferences.ConversionPriority.ToString());
			MediaConverter.acceleratorActivated = (GetProvider().getBool(Defs.PN.AccelerateEncoding.ToString())) ? 1 : 0;
		}
		
		//*************************************************************
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteExtraDebugLog(string sIn, int nLogLevel = 1)
		{
			// A missing preference reads as 0, which disables logging. Any nonzero value enables
			// it, but an nLogLevel of 0 or below still suppresses the line, and write errors are
			// dropped silently.
			if(((Main)(this_)).GetProvider().get<int>(Preferences.EnableExtraDebugLogs.ToString(), 0) != 0)
			{
				if(nLogLevel > 0)
				{
					try
					{
						AppendTextToFile(s_sExtraDebugFileName, sIn);
					}
					catch(Exception)
					{
					}
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BuildItemStatus(object e)
		{
			// Only Failed sub-items count: no stream definitions sets NoAccount, a positive
			// ConversionId sets UiHasBeenShown, and anything else sets CredsToUse. The loop exits
			// early once all three flags are set. The argument must be a DliItem whose UserData is
			// a DliItemInfo.
			Boolean bNoAccount = false; 
			Boolean bCredsToUse = false; 
			Boolean bUiHasBeenShown = false;

			foreach(DliItem it in ((e as DliItem).UserData as DliItemInfo).CheckedSubItems)
			{
				DliItemInfo it_info = it.UserData as DliItemInfo;
				if(it.State == DliItem.ItemState.Failed)
				{
					if((it_info.StreamDefs == null) || (it_info.StreamDefs.Count == 0))
					{
						bNoAccount = true;
					}
					else if(it_info.ConversionId > 0)
					{
						bUiHasBeenShown = true;
					}
					else
					{
						bCredsToUse = true;
					}
				}

				if(bNoAccount && bCredsToUse && bUiHasBeenShown)
				{
					break;
				}
			}

			// With auto-download off, one failed item without stream definitions yields
			// "[NoAccount=Yes,CredsToUse=-,UiHasBeenShown=-]". UiHasBeenShown is reported only
			// when ConversionNeeded is also on.
			return string.Format("[NoAccount={0},CredsToUse={1},UiHasBeenShown={2}]",
				bNoAccount ? "Yes" : "No"
				,CommandLineHelper.AutoDownload ? (bCredsToUse ? "Yes" : "No") : "-"
				,CommandLineHelper.AutoDownload && ((Main)(this_)).GetProvider().getBool(Preferences.ConversionNeeded.ToString()) ? (bUiHasBeenShown ? "Yes" : "No") : "-"
			);
		}

		//*************************************************************
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteTestLog(string str)
		{
			// The text is appended exactly as given, with no newline added; failures go to the
			// debug log instead of propagating.
			if(((Main)(this_)).GetProvider().get<int>(Preferences.EnableTestLogs.ToString(), 0) != 0) 
			{
				try
				{
					AppendTextToFile(s_sTestLogFileName, str);
				}
				catch(Exception e)
				{
					Log.Debug(e.ToString());
				}
			}
		}

		//*************************************************************
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteTestLog(DliItem it, TestResult res, bool removeSuccessfull = true)
		{
			if(((Main)(this_)).GetProvider().get<int>(Preferences.EnableTestLogs.ToString(), 0) == 0) 
			{
				return;
			}

			// Indices of 0 or less print "-", so PresetDIndex 3 with PresetCIndex 0 gives "[url #3
			// #-]".
			string sLine = string.Format("[{0} #{1} #{2}]",
							it.Url,
							(CommandLineHelper.PresetDIndex <= 0) ? "-" : CommandLineHelper.PresetDIndex.ToString(),
							(CommandLineHelper.PresetCIndex <= 0) ? "-" : CommandLineHelper.PresetCIndex.ToString()
						);

			// Multi-items with an Unknown result get the sub-item summary. Results not listed in
			// the switch, such as Unknown on a single item, add no tag.
			if(it.IsMultiItem && res == TestResult.Unknown)
			{
				sLine += BuildItemStatus(it);
			}
			else
			{
				switch(res)
				{
					case TestResult.DetectionSuccess:
					{
						sLine += "[detected]";
						break;
					}
					case TestResult.DownloadingSuccess:
					{
						sLine += "[double-click]";
						break;
					}
					case TestResult.ConversionSuccess:
					{
						sLine += "[conversion compleate]";
						break;
					}
					case TestResult.DetectionFailed:
					{
						sLine += "[url prob]";
						break;
					}
					case TestResult.DownloadingFailed:
					{
						sLine += "[interrupted]";
						break;
					}
					case TestResult.ConversionFailed:
					{
						sLine += "[interrupted]";
						break;
					}
				}
			}

			// A removal tag is added only when URLs are removed after processing and the item is
			// not part of a playlist; removeSuccessfull chooses which tag.
			sLine += (CommandLineHelper.RemoveUrlAfterProcessing && !((DliItemInfo)it.UserData).BelongsToPlaylist)
						? ((removeSuccessfull == true) ? "[url removed]" : "[browser closed]")
						: ""
						;

			// Unlike the string overload, this overload ends its own line.
			sLine += Environment.NewLine;

			try
			{
				AppendTextToFile(s_sTestLogFileName, sLine);
			}
			catch(Exception e)
			{
				Log.Debug(e.ToString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InitCpuCounter()
		{
			// Reads CPU time for the process instance named after the executing assembly. The
			// first NextValue call primes the rate counter so later reads have a prior sample; if
			// it fails, the error is only logged.
			cpuCounter = new PerformanceCounter();
			cpuCounter.CategoryName = "Process";
			cpuCounter.CounterName = "% Processor Time";
			cpuCounter.InstanceName = Assembly.GetExecutingAssembly().GetName().Name;

			try
			{
				cpuCounter.NextValue();
			}
			catch(Exception e)
			{
				Log.Debug("InitCpuCounter error: " + e.ToString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int GetNormalizedProcessorUsage()
		{
			// The process value can exceed 100 on multi-core machines, so 150 on 4 cores becomes
			// 37.5, truncated to 37.
			float usage = cpuCounter.NextValue() / Environment.ProcessorCount;

			return (int) usage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteExtraDebugLog(DliItem it)
		{
			if(((Main)(this_)).GetProvider().get<int>(Preferences.EnableExtraDebugLogs.ToString(), 0) > 0) 
			{
				try
				{
					// Working set in kilobytes; 104857600 bytes gives 102400.
					long lAvailableMem = Process.GetCurrentProcess().WorkingSet64 / 1024;	//Kb
					string sCpuUsage = GetNormalizedProcessorUsage() + "%";

					DliItemInfo dii = it.UserData as DliItemInfo;

					if(dii != null)
					{
						int duration = it.Duration;

						ulong nFileSize;
						VssHelpers.StreamDef selFormat = dii.GetSelectedFormat();
						// If no format is selected, the size is logged as kb0.
						if(selFormat == null)
						{
							nFileSize = 0;
						}
						else
						{
							nFileSize = selFormat.Size;
						}

						// debugLineCounter rises once per line written here. A 5242880-byte
						// file gives kb5120.
						string s = String.Format("[debugvalues #{0}]iy{1}#sec{2}#sec{3}#{4}#kb{5}#kb{6}#{7}{8}{9}", 
							++debugLineCounter, 
							dii.StartDownloadTime,
							(int) dii.DownloadTime.TotalSeconds, 
							(int) dii.ConversionTime.TotalSeconds, 
							duration,
							nFileSize / 1024, 
							lAvailableMem,
							sCpuUsage,
							"|" + (it.Title ?? "NoTitle"),
							"|" + it.Url + "|"
						);

						// Items whose UserData is not a DliItemInfo write nothing. Counter or file
						// errors are caught below and logged.
						AppendTextToFile(s_sExtraDebugFileName, s);
					}
				}
				catch(Exception e)
				{
					Log.Debug("[Exception in ADEBUG]:" + e.ToString());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteExtraDebugLogDBG(string sFirstLine, DliItem it = null)
		{
			int lvl = ((Main)(this_)).GetProvider().get<int>(Preferences.EnableExtraDebugLogs.ToString(), 0);
			// Requires a level above 1, stricter than the other helpers. Each write below
			// re-checks the preference on its own.
			if(lvl > 1)
			{
				if(!string.IsNullOrEmpty(sFirstLine))
				{
					WriteExtraDebugLog(sFirstLine, 1);
				}

				if(it != null)
				{
					WriteExtraDebugLog(it);
				}
			}
		}

		//*************************************************************
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCategoryChanged()
		{
		}


    }


}
