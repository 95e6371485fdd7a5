using System.Net;

namespace DVDVideoSoft.Utils
{
    public static class NetUtils
    {
        /// <summary>Which proxy the program uses; stored as its number (CommonPN.UseProxy).</summary>
        public enum ProxyConfiguration { NoProxy, SystemProxy, ManualProxy }

        /// <summary>Opens the URL in the user's browser; 0 on success.</summary>
        public static int OpenUrlInBrowser(string url)
        {
            return ProcUtils.OpenWithShell(url);
        }

        /// <summary>Opens the maker's store page in the user's language; 0 on success.</summary>
        public static int OpenStoreUrl()
        {
            return OpenUrlInBrowser(LocaleUtils.FormatDvsStringWithCultureID(DvsUrls.StoreUrl, false, 0, false));
        }

        /// <summary>"address:port", the proxy address form WebProxy takes.</summary>
        public static string MakeFullAdress(string address, string port)
        {
            return address + ":" + port;
        }
    }
}
