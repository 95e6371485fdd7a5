// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class CheckedMessageBox : System.Windows.Forms.Form { public enum BtnsMode { SingleBtn } }
}
