/*
 * Exposes the downloaders' localized texts as static read-only properties, each fetching the
 * resource whose key equals the property name from one shared ResourceManager. The manager is
 * built on the first property read and reused afterwards, so every text comes from the same
 * resource set in this class's assembly.
 */
using System.Resources;

namespace DVDVideoSoft.YouTubeResources
{
    /// <summary>
    /// Texts of the video downloaders, read in the current UI culture from DVDVideoSoft.YouTubeResources.Strings.resources.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// Shared by every property below; it stays null until the first text is read and is then
        /// kept for the life of the process.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// Builds the manager only on first use. The base name must match the embedded resource's
        /// name exactly (namespace plus file name without the .resources extension). If no resource
        /// set can be found for it, even for the neutral culture, GetString throws
        /// MissingManifestResourceException instead of returning a text.
        /// </summary>
        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("DVDVideoSoft.YouTubeResources.Strings", typeof(Strings).Assembly);
                return resourceManager;
            }
        }

        public static string AccessVideoWithBrowser
        {
            // Every getter passes its own name as the key and reads again on each call, with no
            // value cached here. A change of the current UI culture therefore shows up on the next
            // read. A key missing from every culture in the fallback chain gives null, not an
            // exception.
            get { return ResourceManager.GetString("AccessVideoWithBrowser"); }
        }

        /// <summary>
        /// Keys are matched case-sensitively because IgnoreCase is left at false, so this
        /// lower-case key must keep its exact casing in the resource file.
        /// </summary>
        public static string authorListViewItem
        {
            get { return ResourceManager.GetString("authorListViewItem"); }
        }

        public static string BrowserHint
        {
            get { return ResourceManager.GetString("BrowserHint"); }
        }

        public static string ChooseSpecificVideosPlaylistsToDownload
        {
            get { return ResourceManager.GetString("ChooseSpecificVideosPlaylistsToDownload"); }
        }

        public static string CloseBrowserQuestion
        {
            get { return ResourceManager.GetString("CloseBrowserQuestion"); }
        }

        public static string ConfigureOurSoftware
        {
            get { return ResourceManager.GetString("ConfigureOurSoftware"); }
        }

        public static string ConfigureProxyServer
        {
            get { return ResourceManager.GetString("ConfigureProxyServer"); }
        }

        public static string ContactInternetProvider
        {
            get { return ResourceManager.GetString("ContactInternetProvider"); }
        }

        public static string ContactSupportTeam
        {
            get { return ResourceManager.GetString("ContactSupportTeam"); }
        }

        public static string ContactToSupport
        {
            get { return ResourceManager.GetString("ContactToSupport"); }
        }

        public static string ConversionError
        {
            get { return ResourceManager.GetString("ConversionError"); }
        }

        public static string Daily
        {
            get { return ResourceManager.GetString("Daily"); }
        }

        public static string DescribeProblem
        {
            get { return ResourceManager.GetString("DescribeProblem"); }
        }

        public static string Description
        {
            get { return ResourceManager.GetString("Description"); }
        }

        public static string DiscSpace
        {
            get { return ResourceManager.GetString("DiscSpace"); }
        }

        public static string downloadDateListViewItem
        {
            get { return ResourceManager.GetString("downloadDateListViewItem"); }
        }

        public static string DownloadingError
        {
            get { return ResourceManager.GetString("DownloadingError"); }
        }

        public static string DownloadInProgress
        {
            get { return ResourceManager.GetString("DownloadInProgress"); }
        }

        public static string DynUpdateApplied
        {
            get { return ResourceManager.GetString("DynUpdateApplied"); }
        }

        public static string IfNetworkBehindProxy
        {
            get { return ResourceManager.GetString("IfNetworkBehindProxy"); }
        }

        public static string InstallFlashPlayer
        {
            get { return ResourceManager.GetString("InstallFlashPlayer"); }
        }

        public static string InternetConnectionError
        {
            get { return ResourceManager.GetString("InternetConnectionError"); }
        }

        public static string LatestFrom
        {
            get { return ResourceManager.GetString("LatestFrom"); }
        }

        public static string LatestFunnyFrom
        {
            get { return ResourceManager.GetString("LatestFunnyFrom"); }
        }

        public static string LoginNicoVideoAccount
        {
            get { return ResourceManager.GetString("LoginNicoVideoAccount"); }
        }

        public static string MakeSureYouCanSuccessfully
        {
            get { return ResourceManager.GetString("MakeSureYouCanSuccessfully"); }
        }

        public static string Monthly
        {
            get { return ResourceManager.GetString("Monthly"); }
        }

        public static string NetworkConnectionRefused
        {
            get { return ResourceManager.GetString("NetworkConnectionRefused"); }
        }

        public static string NotEnoughSpaceForUrls
        {
            get { return ResourceManager.GetString("NotEnoughSpaceForUrls"); }
        }

        public static string NoteSome3rdPartyAcc
        {
            get { return ResourceManager.GetString("NoteSome3rdPartyAcc"); }
        }

        public static string NoValidUrlsInClipboard
        {
            get { return ResourceManager.GetString("NoValidUrlsInClipboard"); }
        }

        public static string NoVideoSelected
        {
            get { return ResourceManager.GetString("NoVideoSelected"); }
        }

        public static string NoVideoToDownload
        {
            get { return ResourceManager.GetString("NoVideoToDownload"); }
        }

        public static string numberingListViewItem
        {
            get { return ResourceManager.GetString("numberingListViewItem"); }
        }

        public static string origYouTubeTitleListViewItem
        {
            get { return ResourceManager.GetString("origYouTubeTitleListViewItem"); }
        }

        public static string PreferVideoFormat
        {
            get { return ResourceManager.GetString("PreferVideoFormat"); }
        }

        public static string ReDownloadUrl
        {
            get { return ResourceManager.GetString("ReDownloadUrl"); }
        }

        public static string RePasteLink
        {
            get { return ResourceManager.GetString("RePasteLink"); }
        }

        /// <summary>
        /// The key keeps this spelling. Correcting the string here without renaming the resource
        /// entry makes the getter return null.
        /// </summary>
        public static string RequesetedVideoNotAvailable
        {
            get { return ResourceManager.GetString("RequesetedVideoNotAvailable"); }
        }

        public static string Resolution
        {
            get { return ResourceManager.GetString("Resolution"); }
        }

        public static string resolutionStandardListViewItem
        {
            get { return ResourceManager.GetString("resolutionStandardListViewItem"); }
        }

        public static string RestartBrowser
        {
            get { return ResourceManager.GetString("RestartBrowser"); }
        }

        public static string RestartProgram
        {
            get { return ResourceManager.GetString("RestartProgram"); }
        }

        public static string RTMPSupportedInPremium
        {
            get { return ResourceManager.GetString("RTMPSupportedInPremium"); }
        }

        public static string SelectVideosToDownload
        {
            get { return ResourceManager.GetString("SelectVideosToDownload"); }
        }

        public static string SetDefaultFormat
        {
            get { return ResourceManager.GetString("SetDefaultFormat"); }
        }

        public static string ShowAllFormatsForThisVideo
        {
            get { return ResourceManager.GetString("ShowAllFormatsForThisVideo"); }
        }

        public static string SignInTouTubeAndPasteLinkAgain
        {
            // As with RequesetedVideoNotAvailable, the key string must stay identical to the
            // resource entry's name, spelling included, or the lookup yields null.
            get { return ResourceManager.GetString("SignInTouTubeAndPasteLinkAgain"); }
        }

        public static string SignInYouTube
        {
            get { return ResourceManager.GetString("SignInYouTube"); }
        }

        public static string StopDownloadQuestion
        {
            get { return ResourceManager.GetString("StopDownloadQuestion"); }
        }

        public static string TemporarilyDisableSoftware
        {
            get { return ResourceManager.GetString("TemporarilyDisableSoftware"); }
        }

        public static string ThisVideoHasNoVideoStream
        {
            get { return ResourceManager.GetString("ThisVideoHasNoVideoStream"); }
        }

        public static string ThisVideoIsNoLongerAvailable
        {
            get { return ResourceManager.GetString("ThisVideoIsNoLongerAvailable"); }
        }

        public static string ThisVideoIsPrivate
        {
            get { return ResourceManager.GetString("ThisVideoIsPrivate"); }
        }

        public static string ThisVideoRequiresAgeVerificationDoItNow
        {
            get { return ResourceManager.GetString("ThisVideoRequiresAgeVerificationDoItNow"); }
        }

        public static string ToDownloadSingleLink
        {
            get { return ResourceManager.GetString("ToDownloadSingleLink"); }
        }

        public static string TooManyVideos
        {
            get { return ResourceManager.GetString("TooManyVideos"); }
        }

        public static string ToUseProxy
        {
            get { return ResourceManager.GetString("ToUseProxy"); }
        }

        public static string TryProxyFromOtherCountries
        {
            get { return ResourceManager.GetString("TryProxyFromOtherCountries"); }
        }

        public static string TryYTDownloaderLite
        {
            get { return ResourceManager.GetString("TryYTDownloaderLite"); }
        }

        public static string UnsupportedFilesByiTunesExist
        {
            get { return ResourceManager.GetString("UnsupportedFilesByiTunesExist"); }
        }

        public static string uploadDateListViewItem
        {
            get { return ResourceManager.GetString("uploadDateListViewItem"); }
        }

        public static string URLNotSupported
        {
            get { return ResourceManager.GetString("URLNotSupported"); }
        }

        public static string UseCookiesTooltip
        {
            get { return ResourceManager.GetString("UseCookiesTooltip"); }
        }

        public static string UseCookiesWillBeEnabled
        {
            get { return ResourceManager.GetString("UseCookiesWillBeEnabled"); }
        }

        public static string VerificationCodeShallBeEnteredInTheBrowser
        {
            get { return ResourceManager.GetString("VerificationCodeShallBeEnteredInTheBrowser"); }
        }

        public static string VerifyAgeAndRedownloadLink
        {
            get { return ResourceManager.GetString("VerifyAgeAndRedownloadLink"); }
        }

        public static string VideoHasAgeRestrictions
        {
            get { return ResourceManager.GetString("VideoHasAgeRestrictions"); }
        }

        public static string VideoHasBeenRemovedByUser
        {
            get { return ResourceManager.GetString("VideoHasBeenRemovedByUser"); }
        }

        public static string VideoMaybePartOfPlaylist
        {
            get { return ResourceManager.GetString("VideoMaybePartOfPlaylist"); }
        }

        public static string VideoNotAvailableInCountry
        {
            get { return ResourceManager.GetString("VideoNotAvailableInCountry"); }
        }

        public static string VideoRequiresVerification
        {
            get { return ResourceManager.GetString("VideoRequiresVerification"); }
        }

        public static string Weekly
        {
            get { return ResourceManager.GetString("Weekly"); }
        }

        public static string YourSubscriptionIsValidForDays
        {
            get { return ResourceManager.GetString("YourSubscriptionIsValidForDays"); }
        }

        public static string YouTubeLoginIsRequired
        {
            get { return ResourceManager.GetString("YouTubeLoginIsRequired"); }
        }
    }
}
