// SKELETON
namespace DVDVideoSoft.SlibPinv
{
    public class StatMgr { }
}
