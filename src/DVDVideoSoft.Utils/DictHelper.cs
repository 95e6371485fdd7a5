// SKELETON
namespace DVDVideoSoft.Utils
{
    public class DictHelper { }
}
