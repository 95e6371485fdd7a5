// SKELETON
namespace TagAdapter
{
    public class MediaTagsWriter : DVDVideoSoft.Utils.IMediaTagsWriter { }
}
