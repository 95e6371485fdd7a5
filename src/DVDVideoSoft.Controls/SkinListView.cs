// SKELETON
namespace DVDVideoSoft.Controls
{
    public class SkinListView : System.Windows.Forms.ListView { }
}
