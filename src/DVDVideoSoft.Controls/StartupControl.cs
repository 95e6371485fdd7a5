// SKELETON
namespace DVDVideoSoft.Controls
{
    public class StartupControl : System.Windows.Forms.UserControl { public enum ViewMode { OnlyPremium } }
}
