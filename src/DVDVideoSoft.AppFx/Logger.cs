// SKELETON
namespace DVDVideoSoft.AppFx
{
    public static class Logger { }
}
