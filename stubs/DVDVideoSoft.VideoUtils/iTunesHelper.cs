// Stand-in for the iTunes helper, which looked up the installed iTunes through its COM
// interface. There is no iTunes here: it is reported as not installed.
namespace DVDVideoSoft.VideoUtils
{
    public static class iTunesHelper
    {
        public static bool IsITtunesInstalled
        {
            get { return false; }
        }
    }
}
