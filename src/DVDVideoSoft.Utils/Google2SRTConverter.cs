// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class Google2SRTConverter { }
}
