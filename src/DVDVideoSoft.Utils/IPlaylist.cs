// SKELETON
namespace DVDVideoSoft.Utils
{
    public interface IPlaylist { }
}
