using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFxApi
{
    /// <summary>
    /// A program-specific extension of the main window, named by the program's properties
    /// (MainExtenderClass). The window hands it its services in Init, tells it what happens
    /// through DoAction and asks it for values through Get.
    /// </summary>
    public interface IAppExtender
    {
        void Init(ILogWriter log, Form mainForm, LocalizationManager localizationManager, PropsProvider provider, AppFx.PropertyManager propertyManager, string appRegKey);

        /// <summary>Performs action act for sender; the meaning of the arguments depends on act.</summary>
        void DoAction(Defs.ACT act, object sender, object arg1, object arg2, object arg3);

        /// <summary>The extender's value for a preference, or null when it has none.</summary>
        object Get(Defs.PN name);
    }
}
