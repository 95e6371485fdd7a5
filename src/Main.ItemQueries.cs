/*
 * Finds entries in the download list by id, conversion id or parent and child id, and computes
 * totals over them: the active items, their summed duration and an estimated output size from the
 * selected preset's bitrates. A proxy login prompt is moved onto the UI thread before the
 * authentication dialog is shown. Every lookup walks downloadView.Items in order and reads each
 * entry's UserData as DliItemInfo. A multi-item keeps its children in SubItems, and only the
 * conversion-id and parent-and-child lookups search those children.
 */
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Presets;
using DVDVideoSoft.SubscriptionMgr2;
using DVDVideoSoft.Utils;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
	    protected override bool AskAboutProxyLogin(ref bool bRememberPasswd, ref string userName, ref string passwd, string proxyServer)
		{
			Log.Debug("AskAboutProxyLogin");
			bool result;
			if (InvokeRequired)
			{
				// Invoke writes the dialog's ref results back into this array, so the values are
				// copied out of it afterwards in the same order as the delegate's parameters.
				object[] param = new object[] { bRememberPasswd, userName, passwd, proxyServer };
				result = (bool)Invoke(new AskAboutProxyLoginDelegate(AskAboutProxyLogin), param);
				bRememberPasswd = (bool) param[0];
				userName = (string) param[1];
				passwd = (string) param[2];
			}
			else
			{
				// Any dialog result other than Cancel counts as a confirmed login.
				result =
					new AuthenticationForm(this).ShowAuthenticationForm(ref userName, ref passwd, proxyServer,
					                                                    ref bRememberPasswd) != DialogResult.Cancel;
			}
			Log.Debug(Localization.PayloadLoader.DecryptText(9128));
			return result;
		}

		/// <summary>
		/// Searches top-level entries only and stops at the first id match, so children of
		/// multi-items are never found here.
		/// </summary>
		private bool TryFindRootItemById(ulong id, out DliItem dliFound)
		{
			dliFound = null;
			foreach (DliItem dli in downloadView.Items)
			{
				if ((dli.UserData as DliItemInfo).Id == id)
				{
					dliFound = dli;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// For a multi-item only its children's ConversionId values are compared, never the
		/// parent's. A plain item matches on its own value. A child match leaves only the inner
		/// loop, so the outer scan goes on.
		/// </summary>
		private bool TryFindItemByConversionId(ulong conversionId, out DliItem dliFound, out DliItem dliFoundChild)
		{
			dliFound = null;
			dliFoundChild = null;
			foreach (DliItem dli in downloadView.Items)
			{
				DliItemInfo dliInfo = dli.UserData as DliItemInfo;
				if (dliInfo != null)
				{
					if (dli.IsMultiItem && dliInfo.SubItems != null)
					{
						foreach (DliItem dliSub in dliInfo.SubItems)
						{
							DliItemInfo dliSubInfo = dliSub.UserData as DliItemInfo;
							if (dliSubInfo.ConversionId == conversionId)
							{
								dliFoundChild = dliSub;
								dliFound = dli;
								break;
							}
						}
					}
					else if (dliInfo.ConversionId == conversionId)
					{
						dliFound = dli;
						break;
					}
				}
			}
			return dliFound != null;
		}

		private bool TryFindItemAndSubItem(ulong itemId, ulong subItemId, out DliItem dliFoundParent, out DliItem dliFoundChild)
		{
			dliFoundParent = null;
			dliFoundChild = null;
			foreach (DliItem dli in downloadView.Items)
			{
				DliItemInfo dliInfo = (dli.UserData as DliItemInfo);
				if (dliInfo.Id == itemId)
				{
					dliFoundParent = dli;

					// A subItemId of 0 means no child is wanted. The method still returns true
					// when the parent matches but no child does, and dliFoundChild then stays
					// null.
					if (dliFoundParent.IsMultiItem && subItemId > 0 && dliInfo.SubItems != null)
					{
						foreach (DliItem dliSub in (dliFoundParent.UserData as DliItemInfo).SubItems)
						{
							if ((dliSub.UserData as DliItemInfo).Id == subItemId)
							{
								dliFoundChild = dliSub;
								break;
							}
						}
					}
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Does the same first-match search as TryFindRootItemById over top-level entries, after an
        /// optional debug log line.
        /// </summary>
        private bool TryFindItemById(ulong id, out DliItem dliFound)
		{
			if (DvsMain.Log.IsDebugEnabled)
				DvsMain.Log.Debug(Localization.PayloadLoader.DecryptText(9176));

			dliFound = null;
			foreach (DliItem dli in downloadView.Items)
			{
				if ((dli.UserData as DliItemInfo).Id == id)
				{
					dliFound = dli;
					return true;
				}
			}
            return false;
		}

        private IList<DliItem> GetActiveItems()
		{
			IList<DliItem> currentList = new List<DliItem>();
			foreach (DliItem dli in downloadView.Items)
			{
				// Failed, Cancelled and Opening entries are left out. Every other state counts as
				// active.
				if (dli.State != DliItem.ItemState.Failed &&
					dli.State != DliItem.ItemState.Cancelled &&
					dli.State != DliItem.ItemState.Opening)
					currentList.Add(dli);
			}
			return currentList;
		}

		private float GetEstimatedSizeMb()
		{
			double commonDuration = 0;

			// With no preset selected the estimate is 0 and no items are read.
			if (GetSelectedPreset() == null)
				return 0f;

			int audioBitrate = GetSelectedPreset().AudioBitrate;
			int videoBitrate = GetSelectedPreset().VideoBitrate;

			foreach (DliItem dli in GetActiveItems())
				commonDuration += dli.Duration;

			double sizeBytes = GetEstimatedSize(commonDuration, audioBitrate, videoBitrate);
			// The byte estimate is divided once by 1024. For example, 8580 gives about 8.38.
			return (float)(sizeBytes / 1024);
		}

        public static double GetEstimatedSize(double commonDuration, int audioBitrate, int videoBitrate)
		{
			double sizeBytes = 0;
			// Each bitrate is divided by 8 and then has 1 added. With a duration of 60, an audio
			// bitrate of 128 and a video bitrate of 1000: 60 * (16 + 1 + 125 + 1) = 8580.
			sizeBytes = commonDuration * ((audioBitrate / 8.0) + 1 + (videoBitrate / 8.0) + 1);
			return sizeBytes;
		}

		private void LogItemInfo(string prefix, DliItem dli)
		{
			if (DvsMain.Log.IsDebugEnabled)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat("{0}", prefix);

				if (dli != null)
					sb.AppendFormat(" Dli Id:{0}", (dli.UserData as DliItemInfo).Id);
				else
					sb.AppendFormat(" Dli id:no");

				DvsMain.Log.Debug(sb.ToString());

				sb.Length = 0;
				sb.Capacity = 0;
			}
		}

		private void LogCurrentPreset()
		{
			if (DvsMain.Log.IsDebugEnabled)
			{
				Preset preset = GetSelectedPreset();
				if (preset != null)
					DvsMain.Log.Debug("GUI: current preset:" + preset.AsString());
			}
		}

		private bool CanStartItem(DliItem dli, bool showMessageBox)
		{
			// Only Ready, PreReady and Paused entries can start. A missing item info also blocks
			// the start.
			if (dli.State != DliItem.ItemState.Ready &&
				dli.State != DliItem.ItemState.PreReady &&
				dli.State != DliItem.ItemState.Paused)
			{
				return false;
			}

			DliItemInfo dliInfo;
			if (!Core.DownloadItemHelper.TryGetItemInfo(dli, out dliInfo))
				return false;

			if (!dli.IsMultiItem)
				return true;
			else
			{
				// A multi-item needs at least one checked child. Otherwise it is refused, with an
				// optional message box.
				if (GetDliItemCount(dliInfo.CheckedSubItems) == 0)
				{
					if (showMessageBox)
					{
						MessageBoxEx.Show(this,
							string.Format(Localization.PayloadLoader.DecryptText(9324), GetNoVideoSelectedMessage(), GetSelectVideosMessage()),
							(string)GetInformationText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					return false;
				}
			}
			return true;
		}

		private double GetTotalDuration()
		{
			double totalDuration = 0;
			foreach (DliItem dli in downloadView.Items)
			{
				// An entry counts if it is active or already in currentRunItems.
				if (!IsItemActive(dli) && !currentRunItems.Contains(dli))
					continue;

				// A multi-item adds only the duration of its selected videos, not its own
				// Duration.
				if (dli.IsMultiItem)
					totalDuration += (dli.UserData as DliItemInfo).SelectedVideosDuration;
				else
					totalDuration += dli.Duration;
			}
			return totalDuration;
		}
	}
}
