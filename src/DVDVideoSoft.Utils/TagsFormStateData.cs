namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Choices of the tags dialog that apply to a whole playlist.
    /// </summary>
    public class TagsFormStateData
    {
        public bool AutoNumberTracks { get; set; }
        public bool UseTitle { get; set; }
        public bool UseYear { get; set; }

        public TagsFormStateData()
        {
        }

        public TagsFormStateData(TagsFormStateData other)
        {
            AutoNumberTracks = other.AutoNumberTracks;
            UseTitle = other.UseTitle;
            UseYear = other.UseYear;
        }
    }
}
