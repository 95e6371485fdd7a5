// Stand-in for the subscription library's activation request (see SubscriptionManager.cs): what
// the Options dialog hands to the activation, of which the activation reads the key, the
// hardware id and the product id.
namespace DVDVideoSoft.SubscriptionMgr2
{
    public class ActivationData
    {
        public string sActivationKey;
        public string sHardwareId;
        public string sProductId;

        public ActivationData(string activationKey, string hardwareId, string email, string productId, string productVersion, string userName, string comment)
        {
            sActivationKey = activationKey;
            sHardwareId = hardwareId;
            sProductId = productId;
        }
    }
}
