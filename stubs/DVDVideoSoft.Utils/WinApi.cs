// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class WinApi { public struct COPYDATASTRUCT { } }
}
