namespace DVDVideoSoft.Utils
{
    public static class WebDefs
    {
        /// <summary>The port proposed for a manually set proxy.</summary>
        public const int kDefaultProxyPort = 8080;
    }
}
