namespace DVDVideoSoft.Presets.MediaProperties
{
    /// <summary>
    /// Audio codec of a preset, stored in Preset.AudioFormat as its number. Copy keeps the
    /// downloaded audio as it is.
    /// </summary>
    public enum AudioCodec
    {
        Copy = -2,
        None = -1,
        MP3 = 0,
        AAC = 1
    }

    /// <summary>
    /// Video codec of a preset; None marks an audio-only preset.
    /// </summary>
    public enum VideoCodec
    {
        None,
        H264
    }
}
