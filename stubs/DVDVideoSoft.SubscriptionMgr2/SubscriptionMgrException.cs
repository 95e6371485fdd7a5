// SKELETON
namespace DVDVideoSoft.SubscriptionMgr2
{
    public class SubscriptionMgrException : System.Exception { }
}
