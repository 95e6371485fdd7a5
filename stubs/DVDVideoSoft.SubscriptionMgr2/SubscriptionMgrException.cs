// Stand-in for the subscription library's error type (see SubscriptionManager.cs). The stand-in
// manager answers every request with an ActivationResult and never throws it; the Options
// dialog catches it by type and copies its two codes into a result.
using System;

namespace DVDVideoSoft.SubscriptionMgr2
{
    public class SubscriptionMgrException : Exception
    {
        public int SystemError { get; }
        public int CustomError { get; }
    }
}
