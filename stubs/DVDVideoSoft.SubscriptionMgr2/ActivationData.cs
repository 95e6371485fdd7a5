// SKELETON
namespace DVDVideoSoft.SubscriptionMgr2
{
    public class ActivationData { }
}
