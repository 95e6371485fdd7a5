// Stand-in for the string protector's payload reader. The program's own strings are stored
// encrypted in a payload that is not part of this source, so no text is decoded here: each id
// maps to a placeholder made from the id alone.
namespace Localization
{
    public static class PayloadLoader
    {
        /// <summary>
        /// Returns "s" followed by the id: never empty, the same for one id and different for two,
        /// a valid XML name and file name, and free of wildcard characters.
        /// </summary>
        public static string DecryptText(int id)
        {
            return "s" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
