// SKELETON
namespace DVDVideoSoft.VideoUtils
{
    public class MediaConverter { }
}
