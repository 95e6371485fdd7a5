// Stand-in for the ads service client, which fetched the banner settings and the banner links
// from the maker's ads server. No ad is fetched or shown here: the settings stay at their
// defaults (no black list, no VPN offer) and no banner link is ever handed out, so the banner
// stays hidden. The rotation period keeps a non-zero default because the caller turns it into
// a timer interval (Main.Initialization.cs:168), which must be positive.
using System;
using System.Collections.Generic;

namespace DVDVideoSoft.Utils
{
    public static class AdsHelper
    {
        public delegate void VoidDelegate();
        public delegate void VoidStringDelegate(string s);

        /// <summary>
        /// A banner link handed to the banner control. None is ever made here.
        /// </summary>
        public class CommonAdsUrl
        {
        }

        /// <summary>Raised once the ads settings are known.</summary>
        public static VoidDelegate AdsParamsRecieved;
        /// <summary>Receives the banner page errors; no page is shown here, so none is sent.</summary>
        public static VoidStringDelegate SendWebBrowserErrorLog;
        /// <summary>The failure of the last settings request; null, since none is made.</summary>
        public static Exception LastError;
        public static int rotationPeriodInSec = 60;
        public static List<string> blackListPatterns = new List<string>();
        public static bool vpnOfferVisible;

        private static ILogWriter logger;

        public static void SetLogger(ILogWriter log)
        {
            logger = log;
        }

        /// <summary>
        /// Runs on a worker thread. There is no ads server here, so the default settings are
        /// kept and the listener is told that they are known.
        /// </summary>
        public static void getAdsParams()
        {
            if (logger != null)
                logger.Debug("AdsHelper: no ads server here, the default ads settings are kept");

            VoidDelegate handler = AdsParamsRecieved;
            if (handler != null)
                handler();
        }

        public static CommonAdsUrl getRandomBannerLink()
        {
            return null;
        }

        public static CommonAdsUrl getRandomDvsLink()
        {
            return null;
        }

        public static CommonAdsUrl getRandomLinkFromWhiteList()
        {
            return null;
        }
    }
}
