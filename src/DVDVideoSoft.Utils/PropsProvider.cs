// SKELETON
namespace DVDVideoSoft.Utils
{
    public class PropsProvider { }
}
