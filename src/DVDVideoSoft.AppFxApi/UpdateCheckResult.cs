namespace DVDVideoSoft.AppFxApi
{
    /// <summary>
    /// Outcome of a check for a newer program version.
    /// </summary>
    public enum UpdateCheckResult
    {
        VersionIsUpToDate,
        UpdateIsAvailable,
        NoConnection
    }
}
