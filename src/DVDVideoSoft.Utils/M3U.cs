using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// An extended M3U playlist of downloaded files.
    /// </summary>
    public class M3U
    {
        private readonly List<string> lines = new List<string>();

        /// <summary>Adds a file with its title and length in seconds.</summary>
        public void AddTrack(string title, string fileName, int seconds)
        {
            lines.Add(string.Format(CultureInfo.InvariantCulture, "#EXTINF:{0},{1}", seconds, title));
            lines.Add(fileName);
        }

        /// <summary>
        /// Writes the playlist into folder as "Playlist yyyy-MM-dd HH-mm-ss.m3u" (UTF-8); an empty
        /// playlist is not written.
        /// </summary>
        public void Save(string folder)
        {
            if (lines.Count == 0)
            {
                return;
            }
            string fileName = Path.Combine(folder, "Playlist " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture) + ".m3u");
            List<string> content = new List<string> { "#EXTM3U" };
            content.AddRange(lines);
            File.WriteAllLines(fileName, content, new UTF8Encoding(false));
        }
    }
}
