// SKELETON
namespace DVDVideoSoft.Utils
{
    public class ConversionInfo : TagsInfo { }
}
