// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class AdsHelper { public delegate void VoidDelegate(); public delegate void VoidStringDelegate(string s); public class CommonAdsUrl { } }
}
