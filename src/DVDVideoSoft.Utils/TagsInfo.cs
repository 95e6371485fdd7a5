// SKELETON
namespace DVDVideoSoft.Utils
{
    public class TagsInfo { }
}
