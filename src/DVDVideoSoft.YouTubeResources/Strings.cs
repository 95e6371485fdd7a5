// SKELETON
namespace DVDVideoSoft.YouTubeResources
{
    public class Strings { }
}
