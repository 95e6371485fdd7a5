// SKELETON
namespace DVDVideoSoft.Controls
{
    public class IconButton : System.Windows.Forms.Button { }
}
