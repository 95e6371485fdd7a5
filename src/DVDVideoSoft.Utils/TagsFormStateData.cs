// SKELETON
namespace DVDVideoSoft.Utils
{
    public class TagsFormStateData { }
}
