// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class LocalizableForm : System.Windows.Forms.Form
    {
        public virtual void SetCulture(string culture) { }
        public virtual void BeforeSetCulture() { }
    }
}
