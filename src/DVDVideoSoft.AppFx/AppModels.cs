// SKELETON
namespace DVDVideoSoft.AppFx
{
    public static class AppModels { public enum DownloadState { } }
}
