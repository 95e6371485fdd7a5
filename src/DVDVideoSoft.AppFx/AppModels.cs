namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Models of the program's behaviour that its properties choose.
    /// </summary>
    public static class AppModels
    {
        /// <summary>
        /// How the program moves items through detection and download, as a number in the
        /// program's properties; 0 (Default) when the property is absent.
        /// </summary>
        public enum DownloadState
        {
            Default
        }
    }
}
