// Stand-in for the string protector's start-up hook, which prepared the encrypted string payload
// that Localization.PayloadLoader reads. That payload is not part of this source, so there is
// nothing to prepare; the call stays so that start-up runs in the same order.
namespace Bootstrap
{
    public static class Bootstrapper
    {
        public static void Initialize()
        {
        }
    }
}
