// Stand-in for the native download engine's feature query. The engine here is the managed
// downloader stand-in (dlhpr), which has every feature the program calls, so it reports full.
namespace DVDVideoSoft.Utils
{
    public static class Helper
    {
        public static bool isEngineFullFeatured()
        {
            return true;
        }
    }
}
