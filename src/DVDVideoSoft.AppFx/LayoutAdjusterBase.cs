using System.Windows.Forms;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Adjusts a window's layout to the screen DPI and to the length of texts in the current
    /// culture. A window's own adjuster derives from this, captures the designed positions in
    /// Init and applies its offsets in the Adjust methods.
    /// </summary>
    public class LayoutAdjusterBase
    {
        /// <summary>
        /// True once Init has run.
        /// </summary>
        public bool Initialized { get; private set; }

        public virtual void Init(Form form = null)
        {
            Initialized = true;
        }

        /// <summary>
        /// Applies the DPI adjustment when dpiChanged, then the culture adjustment.
        /// </summary>
        public virtual void Adjust(bool cultureChanged, bool dpiChanged)
        {
            if (dpiChanged)
                AdjustOnDpiChange();
            AdjustOnCultureChange(cultureChanged);
        }

        public virtual void AdjustOnCultureChange(bool cultureChanged)
        {
        }

        public virtual void AdjustOnDpiChange()
        {
        }

        /// <summary>
        /// The DPI adjustment for one program, named by its id.
        /// </summary>
        public virtual void AdjustOnDpiChange(string programId)
        {
        }

        /// <summary>
        /// A layout value by index; the base has none and returns null.
        /// </summary>
        public virtual object Get(int index)
        {
            return null;
        }
    }
}
