namespace DVDVideoSoft.Presets
{
    /// <summary>
    /// Container format a preset converts to.
    /// </summary>
    public enum FileFormat
    {
        MP3,
        MP4
    }
}
