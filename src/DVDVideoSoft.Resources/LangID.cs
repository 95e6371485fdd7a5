namespace DVDVideoSoft.Resources
{
    /// <summary>
    /// Identifiers of the program's language strings; each identifier is its own name.
    /// </summary>
    public static class LangID
    {
        public const string IDC_Redownload_this = "IDC_Redownload_this";
        public const string IDC_RedownloadSeveral = "IDC_RedownloadSeveral";
    }
}
