// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class PleaseWaitForm : System.Windows.Forms.Form { }
}
