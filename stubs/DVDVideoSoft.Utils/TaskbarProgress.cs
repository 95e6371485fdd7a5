// Stand-in for the Windows taskbar progress (the ITaskbarList3 COM interface of the shell). There
// is no Windows taskbar or COM under Mono, so the window's taskbar button shows no progress.
using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class TaskbarProgress
    {
        public static void SetValue(Form window, ulong completed, ulong total)
        {
        }

        public static void SetState(Form window, int state)
        {
        }
    }
}
