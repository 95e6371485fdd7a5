// SKELETON
namespace DVDVideoSoft.SubscriptionMgr2
{
    public static class SubscriptionHelper { }
}
