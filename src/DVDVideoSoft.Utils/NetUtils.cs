// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class NetUtils { public enum ProxyConfiguration { NoProxy, SystemProxy, ManualProxy } }
}
