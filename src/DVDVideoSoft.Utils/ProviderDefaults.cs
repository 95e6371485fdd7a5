namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Texts a PropsProvider gives where the program shows a built-in wording rather than a
    /// stored setting.
    /// </summary>
    public class ProviderDefaults
    {
        public enum IntId
        {
            /// <summary>The wording of work on an item: "Processing", or "Processed" once done.</summary>
            Proc
        }

        internal static readonly ProviderDefaults Instance = new ProviderDefaults();

        public object returnValue(IntId id, bool completed, bool lowerCase)
        {
            string text = completed ? "Processed" : "Processing";
            return lowerCase ? text.ToLowerInvariant() : text;
        }
    }
}
