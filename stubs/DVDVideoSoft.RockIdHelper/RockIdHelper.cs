// Stand-in for the online tag lookup, which fingerprinted an audio file and asked the lookup
// service for its artist, title, album and artwork. There is no lookup service here: the file
// is checked, no entry is filled in and the lookup ends with "no match".
using System.IO;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.RockIdHelper
{
    public class RockIdHelper
    {
        /// <summary>The lookup found nothing for the file.</summary>
        private const int NoMatch = 1;
        /// <summary>The file to look up can't be read.</summary>
        private const int FileNotReadable = 2;

        /// <summary>
        /// Looks filePath up and fills entries with what was found (keys are the names of
        /// RockId_EXTERN.RockIdEntryIds). Returns 0 on a match, otherwise an error code.
        /// </summary>
        public int Analyze(string filePath, DictHelper entries)
        {
            try
            {
                using (File.OpenRead(filePath))
                {
                }
            }
            catch (IOException)
            {
                return FileNotReadable;
            }
            catch (System.UnauthorizedAccessException)
            {
                return FileNotReadable;
            }

            return NoMatch;
        }
    }
}
