// Stand-in for the maker's Chrome reader, which read Chrome's settings and cookies. Here it
// reads the cookie setting from the Chrome (or Chromium) profile's Preferences file: cookies
// are blocked when the default cookie setting is 2; with no profile, nothing blocks them.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace DVDVideoSoft.Utils
{
    public static class ChromeBrowser
    {
        public static bool CookiesEnabled
        {
            get
            {
                string config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                foreach (string browser in new[] { "google-chrome", "chromium" })
                {
                    string preferences = Path.Combine(config, browser, "Default", "Preferences");
                    if (!File.Exists(preferences))
                        continue;
                    try
                    {
                        JToken setting = JObject.Parse(File.ReadAllText(preferences))
                            .SelectToken("profile.default_content_setting_values.cookies");
                        return setting == null || setting.Value<int>() != 2;
                    }
                    catch (Exception)
                    {
                        // An unreadable profile blocks nothing.
                    }
                }
                return true;
            }
        }
    }
}
