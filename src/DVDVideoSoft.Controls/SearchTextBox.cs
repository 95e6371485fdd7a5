// SKELETON
namespace DVDVideoSoft.Controls
{
    public class SearchTextBox : System.Windows.Forms.UserControl { }
}
