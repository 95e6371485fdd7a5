namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Addresses of the maker's web site and services. They are placeholders on this machine
    /// (http://localhost/); "{lang}" in a template is filled by LocaleUtils.
    /// </summary>
    public static class DvsUrls
    {
        public const string kHttpPrefix = "http://";
        public const string CompanyRootUrl = kHttpPrefix + "localhost/";
        public const string CompanyWwwRoot = CompanyRootUrl;
        public const string CompanyWwwRootUrlLangTemplate = CompanyRootUrl + "{lang}";
        /// <summary>
        /// The update server: on this machine, the update folder of the local site stand-in
        /// (stubs/LocalSite), on the port its setting LOCALSITE_PORT gives (8765 when unset).
        /// </summary>
        public static string UpdateDirectoryUrl
        {
            get { return kHttpPrefix + "127.0.0.1:" + (System.Environment.GetEnvironmentVariable("LOCALSITE_PORT") ?? "8765") + "/update/"; }
        }
        public const string DownloadUrlForApps = CompanyRootUrl + "apps/";
        public const string StoreUrl = CompanyRootUrl + "{lang}/store";
        public const string SupportUrl = CompanyRootUrl + "support";
        public const string DonateUrl = CompanyRootUrl + "donate";
        public const string AboutCuda = CompanyRootUrl + "about-cuda";
        public const string AboutAti = CompanyRootUrl + "about-ati";
        public const string TwitterRedirectUrlTemplate = CompanyRootUrl + "{lang}/twitter";
        public const string FacebookRedirectUrlTemplate = CompanyRootUrl + "{lang}/facebook";
        public const string GooglePlusRedirectUrlTemplate = CompanyRootUrl + "{lang}/googleplus";
        public const string GuidesUrlPart = "guides/";
        public const string ForumsUrlPart = "forums/";
        public const string FaqErrDldPart = "faq/download-errors";
        public const string FromDvsAppPart = "?from=app";
    }
}
