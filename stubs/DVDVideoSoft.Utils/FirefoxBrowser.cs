// Stand-in for the maker's Firefox reader, which read Firefox's settings and cookies. Here it
// reads the cookie setting from the default Firefox profile's prefs.js: cookies are blocked
// when network.cookie.cookieBehavior is 2; with no profile, nothing blocks them.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace DVDVideoSoft.Utils
{
    public static class FirefoxBrowser
    {
        public static bool CookiesEnabled
        {
            get
            {
                string firefox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mozilla", "firefox");
                string profile = DefaultProfile(firefox);
                if (profile == null)
                    return true;
                string prefs = Path.Combine(firefox, profile, "prefs.js");
                if (!File.Exists(prefs))
                    return true;
                Match m = Regex.Match(File.ReadAllText(prefs), @"user_pref\(""network\.cookie\.cookieBehavior"",\s*(\d+)\)");
                return !m.Success || m.Groups[1].Value != "2";
            }
        }

        /// <summary>The folder of the profile that profiles.ini marks as default, or its first one.</summary>
        private static string DefaultProfile(string firefox)
        {
            string ini = Path.Combine(firefox, "profiles.ini");
            if (!File.Exists(ini))
                return null;
            string first = null, path = null;
            foreach (string line in File.ReadAllLines(ini))
            {
                string l = line.Trim();
                if (l.StartsWith("[", StringComparison.Ordinal))
                    path = null;
                else if (l.StartsWith("Path=", StringComparison.Ordinal))
                {
                    path = l.Substring(5);
                    if (first == null)
                        first = path;
                }
                else if (l == "Default=1" && path != null)
                    return path;
            }
            return first;
        }
    }
}
