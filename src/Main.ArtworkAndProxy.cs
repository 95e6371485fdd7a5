/*
 * Main-form helpers that show a centred wait dialog, pick culture-dependent message texts, log
 * download progress, prepare cover artwork and media tags for converted output, and apply proxy
 * settings. ApplyArtwork drives the tagging path: it applies item tags, fills in the output path,
 * uses an existing artwork file or makes one with CreateArtworkFile, then hands the conversion
 * item to WriteMediaTags. Shared state includes the lazily created pleaseWaitForm, the
 * lastLoggedPercent map used by ReportProgress, and tagAnalysisLock, which serialises tag
 * analysis. UpdateProxySettings configures both dlhpr and the process-wide
 * WebRequest.DefaultWebProxy from the same stored values.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using Localization;
using Defs = DVDVideoSoft.AppFxApi.Defs;
using StreamDef = DVDVideoSoft.Utils.VssHelpers.StreamDef;
using WebMediaFormatType = DVDVideoSoft.dlhpr_extern.WebMediaFormatType;

namespace FreeAllDownload
{
	public partial class Main : DvsMain
	{
        /// <summary>
        /// The wait form is created on first use and then reused. The banner and startup panels are
        /// hidden before it is placed over downloadView. The y position adds the non-client height
        /// (Height - ClientSize.Height) to centre it vertically, so a 400-pixel view with a
        /// 100-pixel form is offset by 150.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowWaitForm()
        {
            Log.Debug(PayloadLoader.DecryptText(6718));
            if (pleaseWaitForm == null)
            {
                pleaseWaitForm = new PleaseWaitForm(this);
            }
            if (!pleaseWaitForm.Visible)
            {
                bannerPanel.Visible = false;
                startupControl.Visible = false;
                int y = Top + downloadView.Top + (Height - ClientSize.Height) + (downloadView.Height - pleaseWaitForm.Height) / 2;
                int x = Left + (downloadView.Width - pleaseWaitForm.Width) / 2;
                pleaseWaitForm.ShowModal(30000, new Point(x, y));
            }
        }

		/// <summary>
		/// Compares the current culture with two culture strings and returns a matching text. A
		/// null culture or any other culture falls back to the same default text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetLocaleCode()
		{
			if (locMgr.CurrentCulture == null)
			{
				return PayloadLoader.DecryptText(7044);
			}
			if (locMgr.CurrentCulture == PayloadLoader.DecryptText(6764))
			{
				return PayloadLoader.DecryptText(6792);
			}
			if (locMgr.CurrentCulture == PayloadLoader.DecryptText(6778))
			{
				return PayloadLoader.DecryptText(6904);
			}
			return PayloadLoader.DecryptText(7044);
		}

		/// <summary>
		/// Follows the same pattern as GetLocaleCode but uses its own set of culture strings and
		/// results, with a shared fallback for null or unmatched cultures.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetRegionCode()
		{
			if (locMgr.CurrentCulture == null)
			{
				return PayloadLoader.DecryptText(7904);
			}
			if (locMgr.CurrentCulture == PayloadLoader.DecryptText(7180))
			{
				return PayloadLoader.DecryptText(7208);
			}
			if (locMgr.CurrentCulture == PayloadLoader.DecryptText(7194))
			{
				return PayloadLoader.DecryptText(7506);
			}
			return PayloadLoader.DecryptText(7904);
		}

		/// <summary>
		/// The first prompt uses the locale text. Any answer other than Yes, including Cancel,
		/// returns false before the URL is opened. A non-zero result from OpenUrlInBrowser is only
		/// logged, so the second prompt still appears. The method returns true only when the second
		/// prompt is answered with OK.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ConfirmAndOpenLink()
		{
			string localeText = GetLocaleCode();
			string regionText = GetRegionCode();
			if (ShowMessageBoxWithOwner(this, localeText, GetInformationText(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk) != DialogResult.Yes)
			{
				return false;
			}
			if (NetUtils.OpenUrlInBrowser(PayloadLoader.DecryptText(8214)) != 0)
			{
				Log.Error(PayloadLoader.DecryptText(8300));
			}
			if (ShowMessageBoxWithOwner(this, regionText, GetInformationText(), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportProgress(double progress)
		{
			ulong itemId = 0uL;
			ulong streamId = 0uL;
			// Both ids are zero here, so every call reads and writes the same dictionary entry.
			ulong key = itemId + streamId;
			// The cast truncates the value, so a progress of 25.7 becomes 25.
			int percent = (int)progress;
			if (!lastLoggedPercent.ContainsKey(key))
			{
				lastLoggedPercent.Add(key, 0);
			}
			// A stored value above the current percent means a new run has started at a lower
			// value, so the baseline drops back to 0.
			if (lastLoggedPercent[key] > percent)
			{
				lastLoggedPercent[key] = 0;
			}
			// The line is logged only when progress is more than 10 points past the baseline.
			// Against a baseline of 0, 25 is logged but 10 is not.
			if (percent - lastLoggedPercent[key] > 10)
			{
				BuildLogLine(string.Concat(new object[] { PayloadLoader.DecryptText(8376), streamId, PayloadLoader.DecryptText(8456), itemId.ToString(), PayloadLoader.DecryptText(8462) }), PayloadLoader.DecryptText(8470), "", (float)progress);
			}
			lastLoggedPercent[key] = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string CreateArtworkFile(DliItem item)
		{
			Log.Debug(PayloadLoader.DecryptText(8486));
			// When the item has no output folder, the system temp folder is used.
			string folder = (item.UserData as DliItemInfo).OutputFolder;
			if (string.IsNullOrEmpty(folder))
			{
				folder = Path.GetTempPath();
			}
			string artworkPath = FileUtils.GetTempFileName(item.Title, folder, PayloadLoader.DecryptText(8520) + item.Title) + PayloadLoader.DecryptText(8544);
			try
			{
				SaveImageToFile(item.Thumbnail, artworkPath);
			}
			catch
			{
				Log.Debug(PayloadLoader.DecryptText(8556));
				// A failed save returns null, so callers must check the result. ApplyArtwork does
				// this through File.Exists, which returns false for null.
				return null;
			}
			return artworkPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyArtwork(DliItem item)
		{
			StreamDef streamDef = (item.UserData as DliItemInfo).GetSelectedFormat();
			// Items whose selected format is JPEG are skipped entirely and get no tags.
			if (streamDef != null && streamDef.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_JPEG)
			{
				return;
			}
			try
			{
				ApplyTagsToItem(item);
				ConversionInfo conversionInfo = (item.UserData as DliItemInfo).ConvItem.Info as ConversionInfo;
				// When no output path is set, the post-conversion file name is used if present,
				// otherwise the post-download name.
				if (string.IsNullOrEmpty((item.UserData as DliItemInfo).ConvItem.OutFilePath))
				{
					(item.UserData as DliItemInfo).ConvItem.OutFilePath = string.IsNullOrEmpty((item.UserData as DliItemInfo).OutputFileNameAfterConversion) ? (item.UserData as DliItemInfo).OutputFileNameAfterDownloading : (item.UserData as DliItemInfo).OutputFileNameAfterConversion;
				}
				// An existing artwork file is preferred. A new one is generated only when none
				// exists.
				string text = File.Exists(item.YTArtworkPath) ? item.YTArtworkPath : CreateArtworkFile(item);
				if (File.Exists(text))
				{
					((item.UserData as DliItemInfo).ConvItem.Info as ConversionInfo).Artworks.Add(ArtworkType.FromYoutube, text);
					conversionInfo.Artworks.UsableArtwork = ArtworkType.FromYoutube;
				}
				else
				{
					// When no artwork file is available, the usable artwork switches to a frame
					// taken from the media.
					conversionInfo.Artworks.UsableArtwork = ArtworkType.FrameAsArtwork;
				}
			}
			catch
			{
			}
			// Runs even when the block above threw, because that exception is swallowed.
			WriteMediaTags((item.UserData as DliItemInfo).ConvItem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteMediaTags(ConversionItem conversionItem)
		{
			Log.Debug(PayloadLoader.DecryptText(8618));
			ConversionInfo conversionInfo = conversionItem.Info as ConversionInfo;
			// With auto-completion enabled, the lock keeps analysis of converted files to one
			// thread at a time. Otherwise the artwork file name is taken directly from the usable
			// artwork.
			if (GetProvider().getBool(Convert.ToString(Defs.PN.AutoCompleteTags)))
			{
				lock (tagAnalysisLock)
				{
					AnalyzeConvertedFile(conversionItem);
				}
			}
			else
			{
				conversionInfo.ArtworkFileName = conversionInfo.Artworks.GetUsableArtworkFile();
			}
			try
			{
				// Tags are written only when an output path exists. Writer failures are logged
				// rather than thrown.
				if (!string.IsNullOrEmpty(conversionItem.OutFilePath))
				{
					GetTagsWriter().Write(conversionItem.OutFilePath, conversionInfo);
				}
			}
			catch (Exception ex)
			{
				Log.Debug(PayloadLoader.DecryptText(8648) + ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildLogLine(string text, string category, string detail, float progress)
		{
			// Returns early when debug logging is off, so the string is never built.
			if (!Log.IsDebugEnabled)
			{
				return;
			}
			StringBuilder stringBuilder = new StringBuilder(text);
			stringBuilder.AppendFormat(PayloadLoader.DecryptText(8694), category);
			if (string.IsNullOrEmpty(detail))
			{
				stringBuilder.Append(PayloadLoader.DecryptText(8722));
			}
			else
			{
				stringBuilder.AppendFormat(PayloadLoader.DecryptText(8708), detail);
			}
			// Progress is appended only when positive, so a value of 0 leaves it out of the line.
			if (progress > 0f)
			{
				stringBuilder.AppendFormat(PayloadLoader.DecryptText(8728), progress);
			}
			Log.Debug(stringBuilder.ToString());
			stringBuilder.Length = 0;
			stringBuilder.Capacity = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetContentDownloadSlots()
		{
			// Without activation the slot count is fixed at 1. Otherwise the stored preference is
			// used, defaulting to ContentDownloadSlots.
			if (m_bActivated)
			{
				return GetProvider().get<int>(Convert.ToString(Preferences.SlotsForContentDownload), ContentDownloadSlots);
			}
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyNicoVideoCredentials()
		{
			Log.Debug(PayloadLoader.DecryptText(8742));
			// A null login is passed as an empty string. The password goes through ecdc.make
			// before the same null substitution.
			dlhpr.setProperty(PayloadLoader.DecryptText(8796), GetProvider().getString(Convert.ToString(Preferences.NicoVideoLogin)) ?? "");
			dlhpr.setProperty(PayloadLoader.DecryptText(8812), ecdc.make(GetProvider().getString(Convert.ToString(Preferences.NicoVideoPasswd)), Convert.ToString(Preferences.NicoVideoPasswd), false) ?? "");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void UpdateProxySettings()
		{
			Log.Debug(PayloadLoader.DecryptText(8828));
			try
			{
				NetUtils.ProxyConfiguration proxyConfiguration = (NetUtils.ProxyConfiguration)GetProvider().getInt(Convert.ToString(Defs.CommonPN.UseProxy));
				// A mode equal to the enum default means no proxy, so user name, password, address
				// and port all become empty strings.
				bool useProxy = proxyConfiguration != default(NetUtils.ProxyConfiguration);
				// System-proxy mode reads the System* preference keys. Every other non-default
				// mode reads the manually entered proxy keys.
				bool systemProxy = proxyConfiguration == NetUtils.ProxyConfiguration.SystemProxy;
				string userName = useProxy ? GetProvider().getString(Convert.ToString(systemProxy ? Defs.PN.SystemProxyUserName : Defs.PN.ProxyUserName)) : "";
				string password = useProxy ? GetProvider().getString(Convert.ToString(systemProxy ? Defs.PN.SystemProxyPassword : Defs.PN.ProxyPassword)) : "";
				string address = useProxy ? GetProvider().getString(Convert.ToString(systemProxy ? Defs.PN.SystemProxyAddress : Defs.PN.ProxyAddress)) : "";
				string port = useProxy ? GetProvider().getString(Convert.ToString(systemProxy ? Defs.PN.SystemProxyPort : Defs.PN.ProxyPort)) : "";
				// dlhpr receives the values even when they are empty, before the .NET proxy is
				// changed.
				dlhpr.init(address, port, userName, password);
				// An empty address clears the process-wide default proxy by setting it to null.
				if (!string.IsNullOrEmpty(address))
				{
					string uriString = PayloadLoader.DecryptText(8878) + address.Trim() + PayloadLoader.DecryptText(8896) + port;
					Uri proxyUri = null;
					try
					{
						proxyUri = new Uri(uriString);
					}
					catch (Exception ex)
					{
						Log.Error(PayloadLoader.DecryptText(8902) + ex);
					}
					// Credentials are attached only when a user name is present. Otherwise the
					// proxy is created from the address alone.
					if (!string.IsNullOrEmpty(userName))
					{
						WebRequest.DefaultWebProxy = new WebProxy(proxyUri, false, null, new NetworkCredential(userName, password));
					}
					else
					{
						WebRequest.DefaultWebProxy = new WebProxy(proxyUri);
					}
				}
				else
				{
					WebRequest.DefaultWebProxy = null;
				}
			}
			catch (Exception ex2)
			{
				// Any failure while reading settings or building the proxy is logged, and the
				// final debug line still runs.
				Log.Error(PayloadLoader.DecryptText(8962) + ex2.Message);
			}
			Log.Debug(PayloadLoader.DecryptText(9030));
		}
	}
}
