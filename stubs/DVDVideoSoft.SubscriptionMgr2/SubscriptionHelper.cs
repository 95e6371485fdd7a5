// Stand-in for the subscription library's helper (see SubscriptionManager.cs): the name of the
// subscription file, the activation server's address and the texts of the activation codes.
// There is no activation server here, so the address is empty.
namespace DVDVideoSoft.SubscriptionMgr2
{
    public static class SubscriptionHelper
    {
        /// <summary>File in the maker's AppData folder that a successful activation would write.</summary>
        public const string NewSubscriptionFileName = "subscription2.dat";

        /// <summary>Address of the activation server: none is reachable from here.</summary>
        public const string ActivationAddress = "";

        internal const int ErrorEmptyKey = 1;
        internal const int ErrorNoActivationServer = 2;

        public static string GetRegistrationResultString(int errorCode)
        {
            switch (errorCode)
            {
                case 0:
                    return string.Empty;
                case ErrorEmptyKey:
                    return "Please enter an activation key.";
                case ErrorNoActivationServer:
                    return "The activation key could not be checked: no activation server can be reached from this copy of the program. The program stays unactivated.";
                default:
                    return "Activation failed (error " + errorCode + ").";
            }
        }
    }
}
