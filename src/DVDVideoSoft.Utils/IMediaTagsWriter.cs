// SKELETON
namespace DVDVideoSoft.Utils
{
    public interface IMediaTagsWriter { }
}
