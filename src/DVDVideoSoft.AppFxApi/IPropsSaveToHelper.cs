namespace DVDVideoSoft.AppFxApi
{
    /// <summary>
    /// Registers a preference as storable: it is written back with the others, and takes
    /// defaultValue when nothing is stored for it yet.
    /// </summary>
    public interface IPropsSaveToHelper
    {
        void addStorableValue(string name, object defaultValue);
    }
}
