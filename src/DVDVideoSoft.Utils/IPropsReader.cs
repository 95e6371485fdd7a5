namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// The store a PropsProvider takes stored preferences from.
    /// </summary>
    public interface IPropsReader
    {
        /// <summary>The stored value of the preference, or null when none is stored.</summary>
        object read(string name);
    }
}
