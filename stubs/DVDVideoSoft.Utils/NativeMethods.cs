// Stand-in for the uxtheme call IsThemeActive (there is no uxtheme under Mono): whether visual
// styles are in use, as WinForms reports it.
using System.Windows.Forms.VisualStyles;

namespace DVDVideoSoft.Utils
{
    public static class NativeMethods
    {
        public static int IsThemeActive()
        {
            return VisualStyleInformation.IsEnabledByUser ? 1 : 0;
        }
    }
}
