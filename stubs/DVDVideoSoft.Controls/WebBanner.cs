// SKELETON
namespace DVDVideoSoft.Controls
{
    public class WebBanner : System.Windows.Forms.Control { }
}
