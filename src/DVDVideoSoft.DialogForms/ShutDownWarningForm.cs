// SKELETON
namespace DVDVideoSoft.DialogForms
{
    public class ShutDownWarningForm : System.Windows.Forms.Form { }
}
