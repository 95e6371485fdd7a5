// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class AVGDialogForm : System.Windows.Forms.Form { }
}
