// SKELETON
namespace DVDVideoSoft.Utils
{
    public interface IPropsCache { }
}
