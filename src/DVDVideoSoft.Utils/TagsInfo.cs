/*
 * Holds the tag values to write into a media file. The copy constructor copies each field and
 * gives the copy a new ArtworkSet made from the source's. Track is an int, so it reads 0 when
 * never set.
 */
namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// The tags to write into a media file.
    /// </summary>
    public class TagsInfo
    {
        public string Title { get; set; }
        public string Artist { get; set; }
        public string Album { get; set; }
        public string Genre { get; set; }
        public string Year { get; set; }
        public int Track { get; set; }
        public string Comment { get; set; }
        /// <summary>The picture to embed; null for none.</summary>
        public string ArtworkFileName { get; set; }
        public ArtworkSet Artworks { get; private set; }

        public TagsInfo()
        {
            // Artworks has only a private setter, so each constructor creates the set.
            Artworks = new ArtworkSet();
        }

        /// <summary>
        /// other must not be null, since its fields are read directly.
        /// </summary>
        public TagsInfo(TagsInfo other)
        {
            Title = other.Title;
            Artist = other.Artist;
            Album = other.Album;
            Genre = other.Genre;
            Year = other.Year;
            Track = other.Track;
            Comment = other.Comment;
            ArtworkFileName = other.ArtworkFileName;
            // This is a new set object, so the copy and the source do not share one.
            Artworks = new ArtworkSet(other.Artworks);
        }
    }
}
