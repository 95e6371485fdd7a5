// SKELETON
namespace DVDVideoSoft.AppFxApi
{
    public interface IAppExtender { }
}
