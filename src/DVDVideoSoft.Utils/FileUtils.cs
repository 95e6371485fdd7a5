// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class FileUtils { public enum DvsFolderType { AppData } }
}
