using System;
using System.Globalization;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Parsing and text conversions used for settings and file names.
    /// </summary>
    public static class FormattingFunctions
    {
        /// <summary>True for "1", "true", "yes" or "on", in any letter case.</summary>
        public static bool IsTrueValue(string value)
        {
            switch ((value ?? "").Trim().ToLowerInvariant())
            {
                case "1":
                case "true":
                case "yes":
                case "on":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>The number in text, or defaultValue when text is not a number.</summary>
        public static int StrToIntDef(string text, int defaultValue)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Reads "first;second" (as stored for window sizes and positions) into the two numbers;
        /// a part that is not a number leaves its number unchanged.
        /// </summary>
        public static void ParseSizeString(string text, ref int first, ref int second)
        {
            string[] parts = (text ?? "").Split(';');
            int value;
            if (parts.Length > 0 && int.TryParse(parts[0], out value))
            {
                first = value;
            }
            if (parts.Length > 1 && int.TryParse(parts[1], out value))
            {
                second = value;
            }
        }

        /// <summary>Spells German umlauts and sharp s out: ä to ae, ß to ss.</summary>
        public static string ReplaceUmlauts(string text)
        {
            return text.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
                .Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ß", "ss");
        }

        /// <summary>True for a host name or an IPv4 address usable as a proxy server.</summary>
        public static bool IsProxyNameValid(string name)
        {
            return Uri.CheckHostName((name ?? "").Trim()) != UriHostNameType.Unknown;
        }
    }
}
