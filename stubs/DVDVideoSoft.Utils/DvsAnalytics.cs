// Stand-in for the maker's analytics client, which sent usage events to the maker's analytics
// server. No event is sent here.
using System.Collections.Generic;

namespace DVDVideoSoft.Utils
{
    public static class DvsAnalytics
    {
        public static void SendEvent(string programId, IList<string> eventParams)
        {
        }
    }
}
