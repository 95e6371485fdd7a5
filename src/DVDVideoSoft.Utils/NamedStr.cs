namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// A value with the text a list shows for it.
    /// </summary>
    public class NamedStr
    {
        public NamedStr(string value, string name)
        {
            Value = value;
            Name = name;
        }

        public string Value { get; private set; }
        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
