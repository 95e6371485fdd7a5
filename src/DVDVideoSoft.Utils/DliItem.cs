// SKELETON
namespace DVDVideoSoft.Utils
{
    public class DliItem { public enum ItemState { Opening, Ready, Completed, Failed, Cancelled } public enum DownloadItemKind { Video } public enum FieldType { State, Duration } }
}
