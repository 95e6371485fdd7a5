// Stand-in for the maker's Internet Explorer reader, which read IE's settings and cookies.
// Here it reads IE's cookie setting for the Internet zone from the registry: cookies are
// blocked when the zone's value 1A10 is 3; with no value, nothing blocks them.
using Microsoft.Win32;

namespace DVDVideoSoft.Utils
{
    public static class IEBrowser
    {
        private const string InternetZoneKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\3";

        public static bool CookiesEnabled
        {
            get
            {
                using (RegistryKey zone = Registry.CurrentUser.OpenSubKey(InternetZoneKey))
                {
                    object value = zone != null ? zone.GetValue("1A10") : null;
                    return !(value is int) || (int)value != 3;
                }
            }
        }
    }
}
