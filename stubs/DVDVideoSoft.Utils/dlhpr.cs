// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class dlhpr { }
}
