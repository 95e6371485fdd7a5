// SKELETON
namespace DVDVideoSoft.Utils
{
    public class ConversionItem { }
}
