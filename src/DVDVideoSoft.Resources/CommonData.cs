// SKELETON
namespace DVDVideoSoft.Resources
{
    public class CommonData { }
}
