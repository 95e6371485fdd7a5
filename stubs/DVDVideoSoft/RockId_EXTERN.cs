// Stand-in for the native online tag lookup library's definitions (see
// DVDVideoSoft.RockIdHelper/RockIdHelper.cs): the names of the entries a match fills in.
namespace DVDVideoSoft
{
    public static class RockId_EXTERN
    {
        public enum RockIdEntryIds
        {
            Artist,
            Track,
            Release,
            ReleaseGenre,
            ReleaseDate,
            TrackNumber,
            ReleaseArtworkUrl
        }
    }
}
