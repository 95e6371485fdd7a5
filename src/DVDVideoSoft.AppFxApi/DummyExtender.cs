using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFxApi
{
    /// <summary>
    /// The extender used when a program has none: it does nothing and has no values.
    /// </summary>
    public class DummyExtender : IAppExtender
    {
        public void Init(ILogWriter log, Form mainForm, LocalizationManager localizationManager, PropsProvider provider, AppFx.PropertyManager propertyManager, string appRegKey)
        {
        }

        public void DoAction(Defs.ACT act, object sender, object arg1, object arg2, object arg3)
        {
        }

        public object Get(Defs.PN name)
        {
            return null;
        }
    }
}
