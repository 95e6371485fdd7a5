// Stand-in for the subscription library's definitions (see SubscriptionManager.cs): the web
// server's activation info values that the program tells apart.
namespace DVDVideoSoft.SubscriptionMgr2
{
    public static class SubscriptionMgrDefs
    {
        public enum SActivationInfo
        {
            HidLimit = 1,
            Expired = 2
        }
    }
}
