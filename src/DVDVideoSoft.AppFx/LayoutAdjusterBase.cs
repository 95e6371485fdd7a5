// SKELETON
namespace DVDVideoSoft.AppFx
{
    public class LayoutAdjusterBase
    {
        public virtual void Init(System.Windows.Forms.Form form = null) { }
        public virtual void Adjust(bool cultureChanged, bool dpiChanged) { }
        public virtual void AdjustOnCultureChange(bool cultureChanged) { }
        public virtual void AdjustOnDpiChange() { }
        public virtual void AdjustOnDpiChange(string e) { }
        public virtual object Get(int e) { return null; }
    }
}
