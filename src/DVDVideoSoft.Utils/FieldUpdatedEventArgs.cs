// SKELETON
namespace DVDVideoSoft.Utils
{
    public class FieldUpdatedEventArgs : System.EventArgs { }
}
