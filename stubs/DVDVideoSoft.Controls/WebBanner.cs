// Stand-in for the web banner control, which loaded an ad page from the maker's ads server in
// an embedded browser. No ad is fetched or shown here: the control is an empty panel, every
// banner request fails with the reason in its text, and none of the page events is raised.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.Controls
{
    public class WebBanner : Control
    {
        public event LinkLabelLinkClickedEventHandler onLinkClicked;
        public event EventHandler<EventArgs> onCloseBanner;
        public event EventHandler onBannerReady;
        public event Action<string> onPageLoaded;
        public event Action onBlackLinkNavigation;

        private readonly ILogWriter logger;

        public WebBanner(ILogWriter log)
        {
            logger = log;
        }

        /// <summary>Text of the buy link shown beside the banner.</summary>
        public string LinkText { get; set; }

        /// <summary>Pages that the banner must not open; no page is opened here.</summary>
        public void AddRangeToBlackList(IEnumerable<string> patterns)
        {
        }

        /// <summary>
        /// Would load the banner page after delayInMs. No page is loaded here.
        /// </summary>
        public void showBanner(DVDVideoSoft.Utils.AdsHelper.CommonAdsUrl lnk, int delayInMs, int attempt)
        {
            if (logger != null)
                logger.Debug("WebBanner: no ad page is loaded here");
        }

        /// <summary>
        /// Would load a new banner page; returns non-zero with the reason in htmlString.
        /// </summary>
        public int UpdateBanner(DVDVideoSoft.Utils.AdsHelper.CommonAdsUrl lnk, out string htmlString, bool checkBlackList)
        {
            htmlString = lnk == null ? "no banner link" : "no ad page is loaded here";
            return -1;
        }

        public void CloseBanner()
        {
            Visible = false;
        }
    }
}
