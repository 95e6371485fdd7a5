// SKELETON
namespace DVDVideoSoft.Controls
{
    public class AdvancedProgressBar : System.Windows.Forms.Control { public enum FillDirection { Horizontal } public enum FillingType { Normal } public enum ProgressBarShape { RoundedRectangle } }
}
