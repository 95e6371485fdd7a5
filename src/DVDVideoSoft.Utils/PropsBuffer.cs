using System.Collections.Generic;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// A copy of the values a PropsProvider holds at the moment it is made.
    /// </summary>
    public class PropsBuffer
    {
        private readonly Dictionary<string, object> values;

        public PropsBuffer(PropsProvider provider)
        {
            values = provider.copyValues();
        }
    }
}
