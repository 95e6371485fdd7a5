// SKELETON
namespace DVDVideoSoft.Controls
{
    public class SplitButton : System.Windows.Forms.Button { }
}
