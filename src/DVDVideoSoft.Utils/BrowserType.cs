// SKELETON
namespace DVDVideoSoft.Utils
{
    public enum BrowserType { NoValue }
}
