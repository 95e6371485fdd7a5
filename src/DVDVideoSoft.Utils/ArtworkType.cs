// SKELETON
namespace DVDVideoSoft.Utils
{
    public enum ArtworkType { FromYoutube, Original, FrameAsArtwork }
}
