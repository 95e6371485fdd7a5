namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// A store of named values that a parser fills.
    /// </summary>
    public interface IPropsCache
    {
        void set(string name, object value);
    }
}
