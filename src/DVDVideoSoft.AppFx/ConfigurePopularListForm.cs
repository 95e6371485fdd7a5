// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class ConfigurePopularListForm : System.Windows.Forms.Form { }
}
