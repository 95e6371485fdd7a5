// Stand-in for the subscription library's manager, which checked activation keys with the
// maker's activation server and kept the subscription file. There is no activation server
// here: every activation is refused with a non-zero error code and nothing is written, and no
// stored subscription is ever taken as active, so the program runs unpaid.
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.SubscriptionMgr2
{
    public class SubscriptionManager
    {
        private readonly ILogWriter logger;

        public SubscriptionManager(ILogWriter log)
        {
            logger = log;
        }

        /// <summary>
        /// Tells whether the subscription kept in subscriptionFile is active for programId. No
        /// activation ever succeeds here, so no subscription is active.
        /// </summary>
        public bool isSubscriptionActive(string subscriptionFile, string programId)
        {
            if (logger != null)
                logger.Debug("SubscriptionManager: no active subscription for " + programId);
            return false;
        }

        /// <summary>
        /// Asks the activation server at serverAddress to activate key. An empty key is refused
        /// as such; any other key is refused because no activation server can be reached.
        /// </summary>
        public ActivationResult activateSubscriptionOnServer(string serverAddress, string key, string email,
            string hardwareId, string productId, string productVersion, string subscriptionFile,
            string proxyAddress, int proxyPort, string proxyUser, string proxyPassword)
        {
            ActivationResult result = new ActivationResult();

            if (string.IsNullOrEmpty(key) || key.Trim().Length == 0)
                result.ErrorCode = SubscriptionHelper.ErrorEmptyKey;
            else
                result.ErrorCode = SubscriptionHelper.ErrorNoActivationServer;

            if (logger != null)
                logger.Info("SubscriptionManager: activation of product " + productId + " refused, error " + result.ErrorCode);

            return result;
        }
    }
}
