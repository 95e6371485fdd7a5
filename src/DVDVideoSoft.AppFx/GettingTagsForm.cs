// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class GettingTagsForm : System.Windows.Forms.Form { }
}
