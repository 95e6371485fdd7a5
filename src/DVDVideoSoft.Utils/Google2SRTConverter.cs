/*
 * Reads each text or p element of a timed text document in document order and takes its start and
 * length, converting milliseconds to seconds. Each cue with text becomes a numbered SubRip block
 * with hh:mm:ss,mmm times, written as UTF-8 without BOM.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Turns a subtitle track document (timed text XML) into a SubRip (.srt) file. Both forms
    /// are read: &lt;text start="s" dur="s"&gt; in seconds and &lt;p t="ms" d="ms"&gt; in
    /// milliseconds.
    /// </summary>
    public static class Google2SRTConverter
    {
        public static void SaveToSrt(string xmlFileName, string srtFileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFileName);
            StringBuilder srt = new StringBuilder();
            int number = 0;
            // The union returns both element kinds in document order, so mixed forms keep their
            // order.
            foreach (XmlNode node in doc.SelectNodes("//text | //p"))
            {
                XmlElement e = (XmlElement)node;
                bool seconds = e.Name == "text";
                double start = ReadNumber(e, seconds ? "start" : "t");
                double length = ReadNumber(e, seconds ? "dur" : "d");
                if (!seconds)
                {
                    start /= 1000;
                    length /= 1000;
                }
                string text = WebUtility.HtmlDecode(e.InnerText).Trim();
                if (text.Length == 0)
                {
                    continue;
                }
                // Empty cues are skipped before numbering, so cue numbers stay consecutive from 1.
                number++;
                srt.Append(number.ToString(CultureInfo.InvariantCulture)).Append("\r\n");
                srt.Append(FormatTime(start)).Append(" --> ").Append(FormatTime(start + length)).Append("\r\n");
                // Turning CRLF into LF first keeps existing CRLF pairs from doubling when all
                // breaks become CRLF.
                srt.Append(text.Replace("\r\n", "\n").Replace("\n", "\r\n")).Append("\r\n\r\n");
            }
            File.WriteAllText(srtFileName, srt.ToString(), new UTF8Encoding(false));
        }

        private static double ReadNumber(XmlElement e, string name)
        {
            double value;
            // A missing or unparsable attribute gives 0, so that cue starts at zero or has zero
            // length.
            return double.TryParse(e.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string FormatTime(double seconds)
        {
            // For example, 3725.4567 s rounds to 3725457 ms and gives 01:02:05,457; casting
            // TotalHours keeps hours past 24 instead of wrapping them into days.
            TimeSpan t = TimeSpan.FromMilliseconds(Math.Round(seconds * 1000));
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00},{3:000}", (int)t.TotalHours, t.Minutes, t.Seconds, t.Milliseconds);
        }
    }
}
