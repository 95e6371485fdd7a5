// SKELETON
namespace DVDVideoSoft.Utils
{
    public class M3U { }
}
