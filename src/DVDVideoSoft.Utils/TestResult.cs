namespace DVDVideoSoft.Utils
{
    /// <summary>Outcome of an item, as written to the test log.</summary>
    public enum TestResult
    {
        Unknown,
        Ok,
        Success,
        DetectionSuccess,
        DetectionFailed,
        DownloadingSuccess,
        DownloadingFailed,
        ConversionSuccess,
        ConversionFailed,
        PlaylistSuccess,
        PlaylistProcessed,
        PlaylistDownloadingFailed
    }
}
