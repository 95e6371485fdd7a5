/*
 * Gives the programs' shared interface texts as static string properties, each looking up the
 * resource of its own name through one ResourceManager. The manager is created on first use over
 * the CommonData resources of this assembly and then kept, so every property shares it. Each read
 * asks again in the thread's current UI culture, so changing that culture changes what later reads
 * return. A name missing from every culture's resources reads as null.
 */
using System.Resources;

namespace DVDVideoSoft.Resources
{
    /// <summary>
    /// Texts shared by the programs, read in the current UI culture from DVDVideoSoft.Resources.CommonData.resources.
    /// </summary>
    public class CommonData
    {
        /// <summary>
        /// Null until the ResourceManager property first runs; after that it holds the single
        /// manager that all properties use.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// Every property goes through this getter rather than the field, so the manager exists
        /// before any lookup.
        /// </summary>
        private static ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resource's namespace-qualified name
                // without ".resources". If it does not, GetString throws
                // MissingManifestResourceException on the first lookup instead of returning null.
                if (resourceManager == null)
                    resourceManager = new ResourceManager("DVDVideoSoft.Resources.CommonData", typeof(CommonData).Assembly);
                return resourceManager;
            }
        }

        /// <summary>
        /// Each property passes a string literal as the key. The literal, not the property name,
        /// must match the entry in the resources. Renaming a property alone keeps working, but
        /// editing the literal needs the resource entry renamed too.
        /// </summary>
        public static string AccelerateVideoEncodingWithFmtString
        {
            // GetString with no culture argument uses CurrentUICulture and falls back through
            // parent cultures to the neutral resources. For example, de-AT falls back to de and
            // then to the invariant text.
            get { return ResourceManager.GetString("AccelerateVideoEncodingWithFmtString"); }
        }

        public static string Advanced
        {
            get { return ResourceManager.GetString("Advanced"); }
        }

        public static string ANewVersionIsAvailable
        {
            get { return ResourceManager.GetString("ANewVersionIsAvailable"); }
        }

        public static string BeAbleSetTagsAfterDownloadComplete
        {
            get { return ResourceManager.GetString("BeAbleSetTagsAfterDownloadComplete"); }
        }

        public static string BestQuality
        {
            get { return ResourceManager.GetString("BestQuality"); }
        }

        public static string BuyJustFor_template
        {
            get { return ResourceManager.GetString("BuyJustFor_template"); }
        }

        public static string CantFindTags
        {
            get { return ResourceManager.GetString("CantFindTags"); }
        }

        public static string CheckForUpdatesAutomatically
        {
            get { return ResourceManager.GetString("CheckForUpdatesAutomatically"); }
        }

        public static string CheckForUpdatesOnceAMonth
        {
            get { return ResourceManager.GetString("CheckForUpdatesOnceAMonth"); }
        }

        public static string Confirm
        {
            get { return ResourceManager.GetString("Confirm"); }
        }

        public static string ConnectionError
        {
            get { return ResourceManager.GetString("ConnectionError"); }
        }

        public static string CopyLinkPasteHere
        {
            get { return ResourceManager.GetString("CopyLinkPasteHere"); }
        }

        public static string DetectAll
        {
            get { return ResourceManager.GetString("DetectAll"); }
        }

        public static string DetectOnlyPictures
        {
            get { return ResourceManager.GetString("DetectOnlyPictures"); }
        }

        public static string DetectOnlyVideos
        {
            get { return ResourceManager.GetString("DetectOnlyVideos"); }
        }

        public static string DirectoryNotWritable
        {
            get { return ResourceManager.GetString("DirectoryNotWritable"); }
        }

        public static string DontAskAgain
        {
            get { return ResourceManager.GetString("DontAskAgain"); }
        }

        /// <summary>
        /// This key is separate from DontAskAgain, so the two texts can differ. Each is looked up
        /// on its own.
        /// </summary>
        public static string DontAskAgain_EnableInOptions
        {
            get { return ResourceManager.GetString("DontAskAgain_EnableInOptions"); }
        }

        public static string DownloadItNow
        {
            get { return ResourceManager.GetString("DownloadItNow"); }
        }

        public static string DownloadOnly
        {
            get { return ResourceManager.GetString("DownloadOnly"); }
        }

        public static string Information
        {
            get { return ResourceManager.GetString("Information"); }
        }

        public static string InternetExplorerHasToBeClosed
        {
            get { return ResourceManager.GetString("InternetExplorerHasToBeClosed"); }
        }

        public static string LicenseHasExpired
        {
            get { return ResourceManager.GetString("LicenseHasExpired"); }
        }

        public static string ManualProxy
        {
            get { return ResourceManager.GetString("ManualProxy"); }
        }

        public static string NoProxy
        {
            get { return ResourceManager.GetString("NoProxy"); }
        }

        /// <summary>
        /// Keys are looked up exactly as written, because GetString matches them case-sensitively
        /// unless IgnoreCase is set on the manager.
        /// </summary>
        public static string Of
        {
            get { return ResourceManager.GetString("Of"); }
        }

        public static string PlayDownloadedAudioFile
        {
            get { return ResourceManager.GetString("PlayDownloadedAudioFile"); }
        }

        public static string PlayDownloadedVideo
        {
            get { return ResourceManager.GetString("PlayDownloadedVideo"); }
        }

        public static string Playlist
        {
            get { return ResourceManager.GetString("Playlist"); }
        }

        public static string PremiumMembership
        {
            get { return ResourceManager.GetString("PremiumMembership"); }
        }

        public static string RegistrationIsComplete
        {
            get { return ResourceManager.GetString("RegistrationIsComplete"); }
        }

        public static string RegLimitExceeded
        {
            get { return ResourceManager.GetString("RegLimitExceeded"); }
        }

        public static string Standard
        {
            get { return ResourceManager.GetString("Standard"); }
        }

        public static string SystemError
        {
            get { return ResourceManager.GetString("SystemError"); }
        }

        public static string SystemProxy
        {
            get { return ResourceManager.GetString("SystemProxy"); }
        }

        public static string ThereIsNewVersion
        {
            get { return ResourceManager.GetString("ThereIsNewVersion"); }
        }

        public static string UpdateCheckFailed
        {
            get { return ResourceManager.GetString("UpdateCheckFailed"); }
        }

        public static string VersionIsUpToDate
        {
            get { return ResourceManager.GetString("VersionIsUpToDate"); }
        }

        public static string Video
        {
            get { return ResourceManager.GetString("Video"); }
        }

        public static string VideoAlreadyInList
        {
            get { return ResourceManager.GetString("VideoAlreadyInList"); }
        }

        public static string Videos
        {
            get { return ResourceManager.GetString("Videos"); }
        }

        public static string Warning
        {
            get { return ResourceManager.GetString("Warning"); }
        }

        public static string WrongActivationKey
        {
            // A new text follows the same pattern: a property whose literal key matches an entry
            // in the resources. A language lacking that entry shows the neutral text.
            get { return ResourceManager.GetString("WrongActivationKey"); }
        }
    }
}
