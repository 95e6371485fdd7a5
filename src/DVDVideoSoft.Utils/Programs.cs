// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class Programs { public enum ID { Unknown } }
}
