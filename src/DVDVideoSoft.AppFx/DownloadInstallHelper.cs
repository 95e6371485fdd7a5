// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class DownloadInstallHelper { }
}
