// Stand-in for the subscription library's activation answer (see SubscriptionManager.cs). The
// stand-in manager always fills ErrorCode with a non-zero refusal; the web server fields stay 0
// because no server is asked.
namespace DVDVideoSoft.SubscriptionMgr2
{
    public class ActivationResult
    {
        public int ErrorCode;
        public int ExtendedErrorCode;
        public int WebServerActivationState;
        public int WebServerActivationInfo;
        public int WebServerErrorCode;
    }
}
