// SKELETON
namespace DVDVideoSoft.Utils
{
    public class ComboBoxItem { }
}
