// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class VssHelpers { public class StreamDef {} }
}
