// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class MediaFormatHelper { public class PopularListItem {} public enum PopularListCategory {} public enum SortType {} }
}
