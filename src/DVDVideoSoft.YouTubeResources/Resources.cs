// SKELETON
namespace DVDVideoSoft.YouTubeResources
{
    public class Resources { }
}
