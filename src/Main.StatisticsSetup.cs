/*
 * Handles main-form UI events and sends usage statistics. A timer starts a background update check
 * only when the previous worker thread has stopped. Drag-and-drop handlers send dropped files or
 * text into the download queue. The banner refresh picks a link, retries once with another link
 * source on failure, and keeps the download list filling the space the banner leaves. Each
 * reporting method first checks IsStatAvailable, forwards to statManager, and logs any exception
 * instead of rethrowing it.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.SlibPinv;

using Core;
using Localization;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
		/// <summary>
		/// Skips the tick while a check is still running, so only one update worker runs at a time;
		/// workerThread must already hold a Thread object, since IsAlive is read before it is
		/// replaced.
		/// </summary>
		private void OnUpdateCheckTimerTick(object sender, EventArgs e)
		{
			if (workerThread.IsAlive)
				return;

			workerThread = new Thread(new ParameterizedThreadStart(CheckForUpdates));
			// The true value reaches CheckForUpdates as its object parameter.
			workerThread.Start(true);
		}

		private void OnLinkLabelClicked2(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string url;

			// For this program ID the FallbackText address is opened instead of the fixed link; a
			// nonzero result from OpenUrlInBrowser is treated as failure and logged.
			if (Programs.GetProgramID(Id) == Programs.ID.FreeDailymotionDownload)
			{
				if (NetUtils.OpenUrlInBrowser(DownloadItemHelper.FallbackText) != 0)
					Log.Error(PayloadLoader.DecryptText(25976) + DownloadItemHelper.FallbackText + PayloadLoader.DecryptText(26018));
				return;
			}

			url = PayloadLoader.DecryptText(26046);

			if (NetUtils.OpenUrlInBrowser(url) != 0)
				Log.Error(PayloadLoader.DecryptText(26130) + url + PayloadLoader.DecryptText(26172));
		}

		/// <summary>
		/// Collects the Tag of each popular menu entry, skipping separators and untagged items; the
		/// as cast yields null for a Tag of another type, so the list can hold nulls.
		/// </summary>
		private IList<MediaFormatHelper.PopularListItem> GetPopularItems()
		{
			IList<MediaFormatHelper.PopularListItem> items = new List<MediaFormatHelper.PopularListItem>();

			foreach (ToolStripItem item in popularMenuItem.DropDownItems)
			{
				if (!(item is ToolStripSeparator) && item.Tag != null)
					items.Add(item.Tag as MediaFormatHelper.PopularListItem);
			}

			return items;
		}

		private void RefreshPopularList()
		{
			// The list is rebuilt and pushed only while the configuration form is showing.
			if (OptionsForm.IsControlVisible(configurePopularListForm))
				configurePopularListForm.UpdatePopularList((IList<MediaFormatHelper.PopularListItem>)BuildPopularItems());
		}

		private void HandleFileDrop(object sender, DragEventArgs e)
		{
			string[] s;

			s = (string[])e.Data.GetData(DataFormats.FileDrop);

			// A file drop yields a string array; otherwise the payload is read as text, such as
			// dragged URLs, and queued directly.
			if (s == null)
			{
				QueueUrlsForDownload((string)e.Data.GetData(DataFormats.Text), false, false, true, false, false);
			}
			else
			{
				foreach (var t in s)
					QueueUrlsFromFile(t, true, false);
			}
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void OnBannerDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void OnBannerDragDrop(object sender, DragEventArgs e)
		{
			HandleFileDrop(sender, e);
		}

		private void OnStartupMouseMove(object sender, MouseEventArgs e)
		{
			if (startupControl != null)
				if (OptionsForm.IsControlVisible(startupControl))
					startupControl.OnMouseMove();
		}

		#region Ads banner

		/// <summary>
		/// Called with doTick, consecutive calls raise attemptCount, and on the fourth one (4 &gt;
		/// 3) a whitelist link is used and the counter resets; a call without doTick resets the
		/// counter.
		/// </summary>
		private void UpdateBannerAd(bool doTick = false, bool blockClick = false)
		{
			int height;
			string htmlString;
			int updateBannerResult;
			AdsHelper.CommonAdsUrl newUrl;

			newUrl = null;

			if (null == webBanner)
				return;

			if (!OptionsForm.IsControlVisible(webBanner))
				return;

			Log.Debug(PayloadLoader.DecryptText(26200));

			// The combined height is saved first so the list can absorb any banner height change
			// made by UpdateBanner.
			height = downloadView.Height + webBanner.Height;

			if (doTick)
				++attemptCount;
			else
				attemptCount = 0;

			htmlString = "";

			if (doTick && attemptCount > 3)
			{
				newUrl = AdsHelper.getRandomLinkFromWhiteList();
				attemptCount = 0;
				updateBannerResult = webBanner.UpdateBanner(newUrl, out htmlString, false);
			}
			else
			{
				if (blockClick)
					newUrl = AdsHelper.getRandomDvsLink();
				else
					newUrl = AdsHelper.getRandomBannerLink();

				// No available link counts as failure with result -1, so the retry below still
				// runs.
				if (null == newUrl)
				{
					updateBannerResult = -1;
					htmlString = PayloadLoader.DecryptText(26242);
				}
				else
				{
					updateBannerResult = webBanner.UpdateBanner(newUrl, out htmlString, true);
				}
			}

			if (updateBannerResult != 0)
			{
				Log.Error(PayloadLoader.DecryptText(26280) + htmlString);

				// The retry passes blockClick as true, which selects a link from getRandomDvsLink;
				// that call does not retry again, so recursion stops after one level.
				if (!blockClick)
					UpdateBannerAd(doTick, true);
			}

			// Keeps the banner directly above titleLabel.
			webBanner.Location = new Point(0, titleLabel.Top - webBanner.Height);

			// fix height
			downloadView.Height = height - webBanner.Height;
		}

		private void OnBannerTimerTick(object aSender, EventArgs E)
		{
			UpdateBannerAd(false, false);
		}

		#endregion

		private void OnTrayExitClick(object sender, EventArgs e)
		{
			OnExitClick(sender, e);
		}

		private void OnTitleMouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				ShowControl(this);
				WindowState = FormWindowState.Normal;
			}
		}

		/// <summary>
		/// Reads and writes isInitialized under lockObject, so callers on other threads see the
		/// latest value.
		/// </summary>
		private bool IsReady
		{
			get
			{
				lock (lockObject)
				{
					return isInitialized;
				}
			}
			set
			{
				lock (lockObject)
				{
					isInitialized = value;
				}
			}
		}

		/// <summary>
		/// Reads and writes isClosing under the same lockObject as IsReady.
		/// </summary>
		private bool IsLoaded
		{
			get
			{
				lock (lockObject)
				{
					return isClosing;
				}
			}
			set
			{
				lock (lockObject)
				{
					isClosing = value;
				}
			}
		}

		/// <summary>
		/// Statistics are sent only when the manager exists, reports itself initialized, and
		/// IsReady is set.
		/// </summary>
		private bool IsStatAvailable()
		{
			if (statManager == null)
				return false;

			if (!statManager.isInitialized())
				return false;

			return IsReady;
		}

		/// <summary>
		/// Creates statManager on first use and initializes it if needed. If either step throws,
		/// the method logs and returns false; a created but uninitialized manager stays in place,
		/// so a later call retries only initialize.
		/// </summary>
		private bool InitializeStatManager()
		{
			bool ret = false;

			try
			{
				if (statManager == null)
					statManager = new StatMgr();
				if (!statManager.isInitialized())
					statManager.initialize();
				ret = true;
			}
			catch (StatMgrException ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex:" + ex.SystemError + " Custom ex: " + ex.CustomError + " message: " + ex.ToString());
			}
			catch (System.Exception ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex = " + ex.ToString());
			}

			return ret;
		}

		/// <summary>
		/// Like the other report methods below, this does nothing when statistics are unavailable,
		/// and any exception is logged rather than propagated.
		/// </summary>
		private void ReportAdsShowError(string data)
		{
			if (!IsStatAvailable())
				return;
			try
			{
				statManager.onAdsShowError(data);
			}
			catch (StatMgrException ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex:" + ex.SystemError + " Custom ex: " + ex.CustomError + " message: " + ex.ToString());
			}
			catch (System.Exception ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex = " + ex.ToString());
			}
		}

		private void ReportSignatureError(IList<string> sSignErrData)
		{
			if (!IsStatAvailable())
				return;

			try
			{
				// Exactly three parts map to the three onSignatureError arguments. Any other count
				// is joined into the third argument, with a colon after each part not found at the
				// last index: ["a","b"] becomes "a:b".
				if (sSignErrData.Count != 3)
				{
					Log.Debug("sSignErrData.Count != 3");

					var message = "";
					foreach (var subMess in sSignErrData)
					{
						message = message + subMess + (sSignErrData.IndexOf(subMess) != sSignErrData.Count - 1 ? ":" : "");
					}

					statManager.onSignatureError("", "", message);
				}
				else
					statManager.onSignatureError(sSignErrData[0], sSignErrData[1], sSignErrData[2]);
			}
			catch (StatMgrException ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error(@"Stat ex:" + ex.SystemError + " Custom ex: " + ex.CustomError + " message: " + ex.ToString());
			}
			catch (System.Exception ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error(@"Stat ex = " + ex.ToString());
			}
		}

		private void ReportMediaItemRequiresAuth()
		{
			if (!IsStatAvailable())
				return;
			try
			{
				statManager.onMediaItemRequiresAuthAdded();
			}
			catch (StatMgrException ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex:" + ex.SystemError + " Custom ex: " + ex.CustomError + " message: " + ex.ToString());
			}
			catch (System.Exception ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex = " + ex.ToString());
			}
		}

		/// <summary>
		/// Records an added item with its format only.
		/// </summary>
		private void ReportMediaItemAdded(int format)
		{
			if (!IsStatAvailable())
				return;
			try
			{
				statManager.onMediaItemAdded(format);
			}
			catch (StatMgrException ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex:" + ex.SystemError + " Custom ex: " + ex.CustomError + " message: " + ex.ToString());
			}
			catch (System.Exception ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex = " + ex.ToString());
			}
		}

		/// <summary>
		/// Same as the single-argument overload, but also passes the item duration.
		/// </summary>
		private void ReportMediaItemAdded(int format, long duration)
		{
			if (!IsStatAvailable())
				return;
			try
			{
				statManager.onMediaItemAdded(format, duration);
			}
			catch (StatMgrException ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex:" + ex.SystemError + " Custom ex: " + ex.CustomError + " message: " + ex.ToString());
			}
			catch (System.Exception ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Stat ex = " + ex.ToString());
			}
		}
	}
}
