using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Culture names as the maker's site and dialogs use them. In a URL template "{lang}" stands
    /// for the site language of a culture; the site has pages for the languages of the cultures in
    /// CulturesSupportedOnSite (culture names, as LocalizationManager.CurrentCulture gives them).
    /// </summary>
    public static class LocaleUtils
    {
        public static readonly IList<string> CulturesSupportedOnSite = new List<string> { "en-US", "de-DE", "fr-FR", "es-ES", "it-IT", "pt-BR", "ru-RU", "ja-JP" };

        /// <summary>
        /// Fills "{lang}" with the two-letter language of the culture, or with the language of
        /// CulturesSupportedOnSite[defaultCultureIndex] when the site lacks it; with omitEnglish,
        /// English pages are at the root and "{lang}" becomes empty.
        /// </summary>
        public static string FormatDvsStringWithCultureName(string template, string cultureName, bool omitEnglish, int defaultCultureIndex)
        {
            string lang = SiteLanguage(cultureName, defaultCultureIndex);
            return template.Replace("{lang}", omitEnglish && lang == "en" ? "" : lang);
        }

        public static string FormatDvsStringWithCultureName(string template, bool omitEnglish, int defaultCultureIndex)
        {
            return FormatDvsStringWithCultureName(template, Thread.CurrentThread.CurrentUICulture.Name, omitEnglish, defaultCultureIndex);
        }

        /// <summary>
        /// As FormatDvsStringWithCultureName; with trailingSlash a non-empty language gets a "/"
        /// after it.
        /// </summary>
        public static string FormatDvsStringWithCultureID(string template, string cultureName, bool omitEnglish, int defaultCultureIndex, bool trailingSlash)
        {
            string lang = SiteLanguage(cultureName, defaultCultureIndex);
            if (omitEnglish && lang == "en")
            {
                lang = "";
            }
            return template.Replace("{lang}", trailingSlash && lang.Length > 0 ? lang + "/" : lang);
        }

        public static string FormatDvsStringWithCultureID(string template, bool omitEnglish, int defaultCultureIndex, bool trailingSlash)
        {
            return FormatDvsStringWithCultureID(template, Thread.CurrentThread.CurrentUICulture.Name, omitEnglish, defaultCultureIndex, trailingSlash);
        }

        /// <summary>The language of a culture without its country: "de-AT" gives "German".</summary>
        public static string GetLanguageNameNoCountry(string cultureName)
        {
            CultureInfo culture = CultureInfo.GetCultureInfo(cultureName);
            return culture.IsNeutralCulture || culture.Parent == CultureInfo.InvariantCulture ? culture.NativeName : culture.Parent.NativeName;
        }

        /// <summary>
        /// The site language of a culture as the program pages take it: "" for English or a
        /// language the site lacks, else the two-letter code.
        /// </summary>
        public static string GetInternalLanguageCode(string cultureName)
        {
            string lang = LanguageOf(cultureName);
            return lang == "en" || !SiteHasLanguage(lang) ? "" : lang;
        }

        /// <summary>The culture name as the native dialogs take it: "pt-BR" gives "pt_BR".</summary>
        public static string csharpLangToQtLang(string cultureName)
        {
            return (cultureName ?? "").Replace('-', '_');
        }

        private static string SiteLanguage(string cultureName, int defaultCultureIndex)
        {
            string lang = LanguageOf(cultureName);
            return SiteHasLanguage(lang) ? lang : LanguageOf(CulturesSupportedOnSite[defaultCultureIndex]);
        }

        private static bool SiteHasLanguage(string lang)
        {
            return CulturesSupportedOnSite.Any(culture => LanguageOf(culture) == lang);
        }

        /// <summary>The two-letter language of a culture name; "" for a name that is no culture.</summary>
        private static string LanguageOf(string cultureName)
        {
            try
            {
                return string.IsNullOrEmpty(cultureName) ? "" : CultureInfo.GetCultureInfo(cultureName).TwoLetterISOLanguageName;
            }
            catch (CultureNotFoundException)
            {
                return "";
            }
        }
    }
}
