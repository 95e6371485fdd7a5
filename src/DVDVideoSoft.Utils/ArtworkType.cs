using System.Collections.Generic;

namespace DVDVideoSoft.Utils
{
    /// <summary>Where a picture for the tags comes from.</summary>
    public enum ArtworkType { FromYoutube, Original, FrameAsArtwork }

    /// <summary>
    /// The pictures found for a file, one per source, and the source to use.
    /// </summary>
    public class ArtworkSet
    {
        public Dictionary<ArtworkType, string> Items { get; private set; }
        public ArtworkType UsableArtwork { get; set; }

        public ArtworkSet()
        {
            Items = new Dictionary<ArtworkType, string>();
        }

        public ArtworkSet(ArtworkSet other)
        {
            Items = new Dictionary<ArtworkType, string>(other.Items);
            UsableArtwork = other.UsableArtwork;
        }

        /// <summary>Sets the picture file of a source, replacing an earlier one.</summary>
        public void Add(ArtworkType type, string fileName)
        {
            Items[type] = fileName;
        }

        /// <summary>The picture file of UsableArtwork, or null when that source has none.</summary>
        public string GetUsableArtworkFile()
        {
            string fileName;
            return Items.TryGetValue(UsableArtwork, out fileName) ? fileName : null;
        }
    }
}
