namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// The tags of a converted file, and whether its picture is embedded.
    /// </summary>
    public class ConversionInfo : TagsInfo
    {
        public bool AttachPicture { get; set; }
    }
}
