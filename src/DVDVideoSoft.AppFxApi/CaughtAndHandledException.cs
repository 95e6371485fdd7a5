// SKELETON
namespace DVDVideoSoft.AppFxApi
{
    public class CaughtAndHandledException : System.Exception { }
}
