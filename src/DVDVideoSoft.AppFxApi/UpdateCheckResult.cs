// SKELETON
namespace DVDVideoSoft.AppFxApi
{
    public enum UpdateCheckResult { UpdateIsAvailable }
}
