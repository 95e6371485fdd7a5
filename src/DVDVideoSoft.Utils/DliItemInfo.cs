// SKELETON
namespace DVDVideoSoft.Utils
{
    public class DliItemInfo { }
}
