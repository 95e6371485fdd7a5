namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Reads stored preferences from the values of a program's registry key
    /// (HKEY_CURRENT_USER\regKey), where WriteProviderValues puts them.
    /// </summary>
    public class RegistryPropsReader : IPropsReader
    {
        private readonly string regKey;

        public RegistryPropsReader(string regKey)
        {
            this.regKey = regKey;
        }

        public object read(string name)
        {
            return Regedit.ReadValue(false, regKey, name);
        }
    }
}
