/*
 * Turns pasted text into download-list entries. QueueUrlsForDownload splits the text with
 * ParseUrlList, filters each URL through ContainsAnyKeyword, IsValidUrl and IsUrlNewToList,
 * creates an item and registers it with the native helper through addJob_raw. It then hands the
 * item to either the video download helper or the playlist parser. The playlist limit, a preset
 * index and the 3D-format option are pushed into the helper's configuration before any job is
 * added, and the loop runs under a lock on pendingState2. SetUseCookies and the cookie prompt
 * share the cookiesUpdated flag, while ResolveDownloadFolder and ApplyConversionPresets read the
 * selected preset.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;

namespace FreeAllDownload
{
public partial class Main : DvsMain
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private string GetFileNameFromUrl(string url)
	{
		// Keeps everything after the last slash; with no slash LastIndexOf returns -1, so the
		// whole URL is used. For example, "a/b/c.mp4" gives "?filename=c.mp4".
		return string.Format("?filename={0}", url.Substring(url.LastIndexOf('/')+1));
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private string ResolveDownloadFolder(string folder)
	{
		// Null or empty is returned unchanged, so nothing is appended to it.
		if (string.IsNullOrEmpty(folder))
			return folder;
		// Appends a looked-up text when the folder lacks a given ending, so the path compared
		// below has a uniform end.
		if (!folder.EndsWith(Localization.PayloadLoader.DecryptText(9658)))
			folder+=Localization.PayloadLoader.DecryptText(9664);
		// Redirects to the music folder only when all of these hold: a preset is selected, its
		// lower-cased category lacks a looked-up keyword, the preset is audio-only, and the folder
		// equals the video folder path exactly.
		if ((((null!=GetSelectedPreset())&&!GetSelectedPreset().Category.ToLower().Contains(Localization.PayloadLoader.DecryptText(9670)))&&GetSelectedPreset().IsAudioOnly())&&(DVDVideoSoft.Utils.FileUtils.GetMyVideoFolderPath()==folder))
			return DVDVideoSoft.Utils.FileUtils.GetMyMusicFolderPath();
		return folder;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool IsUrlNewToList(string url)
	{
		if (Log.IsDebugEnabled)
			Log.Debug(Localization.PayloadLoader.DecryptText(10650));
		// A URL is a duplicate only if an item has the identical, case-sensitive URL and that item
		// is not in downloadQueue, so queued items never block re-adding.
		foreach (DliItem item in downloadView.Items)
		{
			if (url==item.Url&&downloadQueue.Items.IndexOf(item)<0)
			{
				// The answer comes from the PasteAddedUrls preference read after the confirmation
				// returns, not from a dialog result.
				ConfirmPasteAddedUrls(url, item.Title);
				return GetProvider().getBool(Main.Preferences.PasteAddedUrls.ToString());
			}
		}
		// No match, including an empty list, means the URL is new.
		return true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool IsValidUrl(string url)
	{
		if (url.Length<5)
			return false;
		// The marker must start at index 3 or later and leave at least two characters to the end.
		// A 10-character URL with the marker at 4 gives 10-4=6 and passes; a missing marker gives
		// -1 and fails.
		int index=url.IndexOf(Localization.PayloadLoader.DecryptText(10644));
		if (index<3)
			return false;
		return url.Length-index>=2;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool CheckProgramEligibility()
	{
		bool eligible=false;
		int selectedIndex=presetComboBox.SelectedIndex;
		DVDVideoSoft.Utils.Programs.ID ID=DVDVideoSoft.Utils.Programs.GetProgramID(Id);
		// Two program IDs need a preset beyond the first entry, so both index 0 and -1 (nothing
		// selected) fail. Three IDs are always eligible, and all others are not.
		switch (ID)
		{
		case DVDVideoSoft.Utils.Programs.ID.FreeYTVDownloaderClassic:
		case DVDVideoSoft.Utils.Programs.ID.FreeDailymotionDownload:
			eligible=selectedIndex>0;
			break;
		case DVDVideoSoft.Utils.Programs.ID.FreeYouTubeToiPhoneConverter:
		case DVDVideoSoft.Utils.Programs.ID.FreeYouTubeToiPodConverter:
		case DVDVideoSoft.Utils.Programs.ID.FreeYouTubeToMP3ConverterClassic:
			eligible=true;
			break;
		default:
			eligible=false;
			break;
		}
		return eligible;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private DialogResult ShowNoValidUrlsMessage(string message)
	{
		string text=(string)GetNoValidUrlsMessage();
		return MessageBoxEx.Show(this, text, (string)GetConfirmText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void QueueUrlsForDownload(string urlsText, bool silent, bool asSingleVideo=false, bool checkDuplicates=true, bool addToPending=false, bool appendToEnd=false)
	{
		if (Log.IsDebugEnabled)
			Log.Debug("Main.PasteClipboard()");
		if (string.IsNullOrEmpty(urlsText))
			return;
		// The playlist video limit comes from preferences but is forced to 20 while m_bActivated
		// is false.
		int maxVideoCount=GetProvider().getInt(Main.Preferences.MaxVideoCountForPlaylist.ToString());
		if (!m_bActivated)
			maxVideoCount=20;
		// These helper properties are set before any addJob_raw call so that every job below sees
		// the current values.
		DVDVideoSoft.Utils.dlhpr.setProperty(DVDVideoSoft.Utils.dlhpr.s_pszConfig_videoCountLimitForPlaylists, maxVideoCount.ToString());
		DVDVideoSoft.Utils.dlhpr.setProperty(DVDVideoSoft.Utils.dlhpr.s_pszConfig_instagramType, GetProvider().getInt(DVDVideoSoft.AppFxApi.Defs.PN.LastPresetIndex.ToString()).ToString());
		bool show3DFormats=GetProvider().get(Main.Preferences.Show3DFormats.ToString(), false);
		DVDVideoSoft.Utils.dlhpr.setProperty(DVDVideoSoft.Utils.dlhpr.s_pszConfig_optionsShow3DFormats, show3DFormats?"true":"false");
		var urls=ParseUrlList(urlsText);
		if (urls==null)
			return;
		// Automatic refresh on count change is turned off so many inserts cause one redraw at the
		// end. The recursive call below re-enters this lock, which Monitor allows on the same
		// thread.
		lock(pendingState2)
		{
			downloadView.RefreshUpdateOnItemCountChanged=false;
			DliItem lastAddedItem=null;
			bool nothingAdded=true;
			bool hasInvalidUrls=false;
			for (int i=0; i<urls.Count; i++)
			{
				string url=urls[i];
				// A URL without a recognised keyword gets an information box showing at most 70
				// characters plus "...", and it does not set hasInvalidUrls.
				if (!ContainsAnyKeyword(url))
				{
					string shortUrl=url.Substring(0, Math.Min(url.Length, 70));
					if (shortUrl.Length!=url.Length)
						shortUrl+="...";
					MessageBox.Show(string.Format(Localization.PayloadLoader.DecryptText(10212), shortUrl, GetTooManyVideosMessage(), GetChooseVideosMessage()), (string)GetInformationText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					continue;
				}
				// Malformed URLs are only counted, so one summary message can be shown after the
				// loop.
				if (!IsValidUrl(url))
				{
					hasInvalidUrls=true;
					continue;
				}
				if (checkDuplicates&&!IsUrlNewToList(url))
					continue;
				DliItem item=null;
				// If creating or inserting the item throws, the exception text is shown and the
				// loop moves on to the next URL.
				try
				{
					item=CreateItem(url);
					if (appendToEnd)
						downloadView.Items.Add(item);
					else 
						downloadView.Items.Insert(item);
					if (addToPending)
						pendingItems.Add(item);
				}
				catch (Exception ex)
				{
					downloadView.Refresh();
					MessageBox.Show(ex.Message);
					continue;
				}
				uint bufferSize=4000;
				StringBuilder buffer=new StringBuilder((int)bufferSize);
				int urlType=0;
				uint urlSubtype=0;
				DliItemInfo info=item.UserData as DliItemInfo;
				uint jobId=0;
				// The helper writes a resolved URL into the 4000-capacity buffer and returns the
				// type, subtype and job id through the ref arguments.
				int result=DVDVideoSoft.Utils.dlhpr.addJob_raw(item.Url, buffer, bufferSize, ref urlType, ref urlSubtype, ref jobId);
				if (result!=0)
				{
					Log.Info("UrlType="+urlType+", UrlSubtype="+urlSubtype);
					// Only code 100014 gets one immediate retry, and any other nonzero code goes
					// straight to the failure path.
					int retryError=100014;
					if (result==retryError)
					{
						result=DVDVideoSoft.Utils.dlhpr.addJob_raw(item.Url, buffer, bufferSize, ref urlType, ref urlSubtype, ref jobId);
						if (result!=0)
							Log.Error("Failed to add, error code="+result);
					}
					if (Log!=null&&result!=0)
					{
						Log.Error("Failed to add, error code="+result);
						info.LastError=(uint)result;
						info.DownloadSpeed=0;
						SetItemErrorStatus(item, info.LastError, GetDownloadingErrorMessage());
						item.State=DliItem.ItemState.Failed;
						downloadView.RefreshUpdateOnItemCountChanged=true;
						downloadView.Refresh(true);
						UpdateEmptyState();
						return;
					}
				}
				string resolvedUrl=buffer.ToString();
				buffer=new StringBuilder((int)bufferSize);
				// Type 0x2000 is handled as a page of links. The page is parsed, the placeholder
				// item is removed, and the extracted list is queued recursively at the end in
				// silent mode. The method then returns, and later URLs in this batch are not
				// processed.
				if (urlType==0x2000)
				{
					Cursor=Cursors.WaitCursor;
					DVDVideoSoft.Utils.dlhpr.parsePageWithEmbeddedLinks(resolvedUrl, buffer, bufferSize);
					Cursor=Cursors.Default;
					string embeddedUrls=buffer.ToString();
					RemoveItem(item, false);
					if (string.IsNullOrEmpty(embeddedUrls))
					{
						hasInvalidUrls=true;
						continue;
					}
					QueueUrlsForDownload(embeddedUrls, silent:true, asSingleVideo:false, checkDuplicates:true, addToPending:false, appendToEnd:true);
					return;
				}
				item.Url=resolvedUrl;
				lastAddedItem=item;
				Cursor=Cursors.WaitCursor;
				// The loop exits at once unless urlType is -7. When cookies are off and the user
				// answers Yes, it enables them, waits 1.5 s and loops, and the registry read then
				// returns nonzero and breaks.
				while (true)
				{
					if (cookiesUpdated)
						cookiesUpdated=false;
					if (urlType!=-7)
						break;
					// Reads the shared cookie flag, defaulting to 1 when it is absent.
					bool useCookies=DVDVideoSoft.Utils.Regedit.ReadInt(false, DVDVideoSoft.Utils.Programs.GetRegKey(DVDVideoSoft.Utils.Programs.ID.FreeStudio), DVDVideoSoft.AppFxApi.Defs.CommonPN.UseCookies.ToString(), 1)!=0;
					if (useCookies)
						break;
					DialogResult answer=MessageBox.Show(((string)GetUseCookiesMessage()).Replace(Localization.PayloadLoader.DecryptText(10456), Localization.PayloadLoader.DecryptText(10464)), (string)GetInformationText(), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
					if (answer!=DialogResult.Yes)
						break;
					SetUseCookies(true);
					Thread.Sleep(1500);
				}
				Cursor=Cursors.Default;
				bool urlChanged=false;
				if (!string.IsNullOrEmpty(resolvedUrl))
				{
					if (resolvedUrl!=item.Url)
					{
						urlChanged=true;
					}
				}
				// The original URL, type and job id are stored before branching, so both the video
				// and playlist paths can use info.Id.
				info.OriginalUrl=item.Url;
				info.UrlType=urlType;
				info.Id=jobId;
				if (urlChanged)
				{
					item.Url=resolvedUrl;
					Log.Info("#### --- URL has been changed to : "+item.Url);
				}
				// Types -1, -2 and -3 mark the item Failed. An existing error message is kept;
				// otherwise one is looked up, with the no-video text as fallback.
				if (urlType==-3||urlType==-2||urlType==-1)
				{
					info.LastError=VssErrCodes.GetVideoInfoFailed;
					if (string.IsNullOrEmpty(info.LastErrorMessage))
					{
						var errorMessage=(string)GetErrorMessage(info.LastError);
						if (string.IsNullOrEmpty(errorMessage))
							errorMessage=(string)GetNoVideoToDownloadMessage();
						info.LastErrorMessage=errorMessage;
					}
					SetItemErrorStatus(item, info.LastError, GetUrlNotSupportedMessage());
					item.State=DliItem.ItemState.Failed;
				}
				else 
				{
					// When single-video mode is not forced, a URL that passes IsYouTubeUrl with
					// subtype 1 follows PasteVideoAsPlaylist, after an optional confirmation.
					// Other passing URLs become playlists, and failing ones become videos.
					bool addAsVideo=asSingleVideo;
					if (!addAsVideo)
					{
						bool supported=IsYouTubeUrl((DVDVideoSoft.dlhpr_extern.UrlType)info.UrlType);
						if (supported&&urlSubtype==1)
						{
							var askToPaste=GetProvider().getBool(Main.Preferences.AskToPastePlaylist.ToString());
							Log.Debug(Localization.PayloadLoader.DecryptText(10520)+askToPaste);
							if (GetProvider().getBool(Main.Preferences.AskToPastePlaylist.ToString()))
								ConfirmPasteAsPlaylist(item.Url);
							addAsVideo=!GetProvider().getBool(Main.Preferences.PasteVideoAsPlaylist.ToString());
						}
						else 
						{
							addAsVideo=!supported;
						}
					}
					if (addAsVideo)
					{
						item.Kind=DliItem.DownloadItemKind.Video;
						GetDownloadHelper2().AddTask(item, VideoDownloadHelper.Mode.Detect, 0);
					}
					else 
					{
						bufferSize=4000;
						buffer=new StringBuilder((int)bufferSize);
						int playlistUrlType=urlType;
						int playlistUrlSubtype=(int)urlSubtype;
						// On success (0) the playlist URL, type and subtype are replaced;
						// otherwise the original subtype is kept. The parser still receives
						// playlistUrlSubtype as the helper left it.
						int normalizeResult=DVDVideoSoft.Utils.dlhpr.normalizePlaylistUrl(jobId, item.Url, ref playlistUrlType, ref playlistUrlSubtype, buffer, bufferSize);
						if (0==normalizeResult)
						{
							item.Url=buffer.ToString();
							info.UrlType=playlistUrlType;
							info.UrlSubtype=playlistUrlSubtype;
						}
						else 
						{
							info.UrlSubtype=(int)urlSubtype;
						}
						info.OriginalUrlSubtype=(int)urlSubtype;
						item.Kind=DliItem.DownloadItemKind.Playlist;
						item.State=DliItem.ItemState.Opening;
						GetPlaylistParser().AddTask(info.Id, item.Url, info.UrlType, playlistUrlSubtype);
					}
				}
				nothingAdded=false;
				// Empties the buffer and drops the reference before the next URL.
				buffer.Length=0;
				buffer.Capacity=0;
				buffer=null;
				if (Log!=null)
				{
					// The empty state and the saved list are updated after each added URL, not
					// once per batch.
					UpdateEmptyState();
					SaveListInBackground();
				}
				else 
					Close();
			}
			GC.Collect();
			// The summary box appears only when nothing was added, some URL was invalid or yielded
			// no links, and silent is false. This path returns without scrolling or selecting.
			if (nothingAdded)
			{
				if (hasInvalidUrls&&!silent)
				{
					downloadView.RefreshUpdateOnItemCountChanged=true;
					ShowNoValidUrlsMessage("");
					return;
				}
			}
			downloadView.RefreshUpdateOnItemCountChanged=true;
			// Scrolls to the top, then selects the last item that got past addJob_raw, including
			// one later marked Failed.
			downloadView.Position=0;
			downloadView.Refresh(true);
			if (lastAddedItem!=null)
			{
				downloadView.SelectItem(lastAddedItem);
				downloadView.Refresh(true);
			}
			if (Log!=null)
				Log.Debug("Paste complete");
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetUseCookies(bool cookiesEnabled)
	{
		// Stores 1 or 0 in the shared UseCookies value and raises cookiesUpdated, which the paste
		// loop clears on its next pass.
		DVDVideoSoft.Utils.Regedit.WriteValue(false, DVDVideoSoft.Utils.Programs.GetRegKey(DVDVideoSoft.Utils.Programs.ID.FreeStudio), DVDVideoSoft.AppFxApi.Defs.CommonPN.UseCookies.ToString(), (cookiesEnabled?(1):(0)));
		cookiesUpdated=true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ApplyConversionPresets()
	{
		if (Log.IsTraceEnabled)
			Log.Trace("Converting provider settings to download settings");
		// Without a selected preset, the converter keeps its previous settings.
		if (null==GetSelectedPreset())
			return;
		MediaConverter.setAudioPreset(GetSelectedPreset().AudioFormat, GetSelectedPreset().AudioBitrate, GetSelectedPreset().AudioSampleRate, GetSelectedPreset().AudioChannels);
		// Audio settings are applied before video settings. Width and height reach the converter
		// but are left out of the log line below.
		MediaConverter.setVideoPreset(GetSelectedPreset().VideoCodec, GetSelectedPreset().Container, GetSelectedPreset().VideoFrameRate, GetSelectedPreset().VideoBitrate, GetSelectedPreset().VideoWidth, GetSelectedPreset().VideoHeight, true);
		Log.Debug(string.Format("SetAudioPreset: AudioFormat={0}, AudioBitrate={1}, AudioSampleRate={2}, AudioChannels={3}", GetSelectedPreset().AudioFormat, GetSelectedPreset().AudioBitrate, GetSelectedPreset().AudioSampleRate, GetSelectedPreset().AudioChannels));
		Log.Debug(string.Format("SetVideoPreset: VideoCodec={0}, Container={1}, VideoFrameRate={2}, VideoBitrate={3}", GetSelectedPreset().VideoCodec, GetSelectedPreset().Container, GetSelectedPreset().VideoFrameRate, GetSelectedPreset().VideoBitrate));
		if (Log.IsTraceEnabled)
			Log.Trace("Done");
	}
}
}
