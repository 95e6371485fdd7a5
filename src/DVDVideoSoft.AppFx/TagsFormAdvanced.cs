// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class TagsFormAdvanced : System.Windows.Forms.Form { }
}
