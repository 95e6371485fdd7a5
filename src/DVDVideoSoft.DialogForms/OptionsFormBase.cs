// SKELETON
using System.Windows.Forms;
namespace DVDVideoSoft.DialogForms
{
    public class OptionsFormBase : DVDVideoSoft.AppFx.LocalizableForm
    {
        public virtual void BeforeSetControlValues() { }
        protected virtual void DoSetControlValues() { }
        protected virtual ComboBox GetLanguageCombo() { return null; }
        protected virtual ComboBox GetLogLevelCombo() { return null; }
        public virtual void OnFormClosedByCancel() { }
        public virtual void RememberControlValues() { }
    }
}
