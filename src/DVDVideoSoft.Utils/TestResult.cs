// SKELETON
namespace DVDVideoSoft.Utils
{
    public enum TestResult { Unknown, DetectionSuccess, DownloadingSuccess }
}
