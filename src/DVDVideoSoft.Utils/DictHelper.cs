using System.Collections.Generic;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Named text entries that a recognition service fills in for a file.
    /// </summary>
    public class DictHelper
    {
        /// <summary>One entry; its value is null when the service gave none.</summary>
        public class Entry
        {
            private readonly string value;

            public Entry(string value)
            {
                this.value = value;
            }

            public string GetValue()
            {
                return value;
            }
        }

        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();

        /// <summary>The entry of name; an entry with a null value when there is none.</summary>
        public Entry FindEntry(string name)
        {
            string value;
            entries.TryGetValue(name, out value);
            return new Entry(value);
        }

        public void Clear()
        {
            entries.Clear();
        }
    }
}
