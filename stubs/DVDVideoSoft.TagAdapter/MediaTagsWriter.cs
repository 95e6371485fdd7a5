// Stand-in for the maker's native tag library adapter, which wrote tags and cover art into the
// converted files. Here the tags are written with the TagLibSharp package. The file's kind is
// taken from its extension, or, when the extension is not a media one, from what ffprobe reads
// in it. A picture is embedded when the file's tags ask for one: the artwork file, or, when the
// tags choose a video frame, a frame that ffmpeg takes from the file itself.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;

namespace DVDVideoSoft.TagAdapter
{
    public class MediaTagsWriter : IMediaTagsWriter
    {
        /// <summary>Where the frame used as artwork is taken from, in seconds.</summary>
        private const string FrameTime = "1";

        public bool Initialized { get; private set; }

        /// <summary>
        /// The native adapter loaded its library from installFolder; TagLibSharp comes with the
        /// program, so there is nothing to load and the writer is ready.
        /// </summary>
        public void Init(string installFolder)
        {
            Initialized = true;
        }

        public void Write(string fileName, ConversionInfo info)
        {
            using (TagLib.File file = Open(fileName))
            {
                TagLib.Tag tag = file.Tag;
                if (!string.IsNullOrEmpty(info.Title))
                    tag.Title = info.Title;
                if (!string.IsNullOrEmpty(info.Artist))
                    tag.Performers = new[] { info.Artist };
                if (!string.IsNullOrEmpty(info.Album))
                    tag.Album = info.Album;
                if (!string.IsNullOrEmpty(info.Genre))
                    tag.Genres = new[] { info.Genre };
                uint year;
                if (uint.TryParse(info.Year, NumberStyles.None, CultureInfo.InvariantCulture, out year))
                    tag.Year = year;
                if (info.Track > 0)
                    tag.Track = (uint)info.Track;
                if (!string.IsNullOrEmpty(info.Comment))
                    tag.Comment = info.Comment;

                if (info.AttachPicture)
                    AttachPicture(tag, fileName, info);

                file.Save();
            }
        }

        private static TagLib.File Open(string fileName)
        {
            try
            {
                return TagLib.File.Create(fileName);
            }
            catch (TagLib.UnsupportedFormatException)
            {
                // The extension doesn't tell the kind: ask ffprobe what the file holds.
                string[] format = FFmpeg.Probe(fileName, "-show_entries", "format=format_name", "-of", "default=nw=1:nk=1");
                if (format == null || format.Length == 0)
                    throw;
                return TagLib.File.Create(fileName, "taglib/" + TagLibKind(format[0]), TagLib.ReadStyle.Average);
            }
        }

        /// <summary>The TagLibSharp kind (an extension it knows) of an ffmpeg format name.</summary>
        private static string TagLibKind(string ffmpegFormat)
        {
            if (ffmpegFormat.Contains("mp4"))
                return "mp4";
            if (ffmpegFormat.Contains("matroska"))
                return "mkv";
            return ffmpegFormat.Split(',')[0];
        }

        private static void AttachPicture(TagLib.Tag tag, string fileName, ConversionInfo info)
        {
            if (!string.IsNullOrEmpty(info.ArtworkFileName) && File.Exists(info.ArtworkFileName))
            {
                tag.Pictures = new TagLib.IPicture[] { FrontCover(info.ArtworkFileName) };
                return;
            }

            if (info.Artworks.UsableArtwork != ArtworkType.FrameAsArtwork || !VideoFunctions.containsVideoStream(fileName))
                return;

            string frame = Path.Combine(Path.GetTempPath(), "frame-" + Guid.NewGuid().ToString("N") + ".jpg");
            try
            {
                List<string> args = new List<string> { "-y", "-ss", FrameTime, "-i", fileName, "-frames:v", "1", "-f", "image2", frame };
                if (new FFmpeg().Run(args, null, ProcessPriorityClass.Normal) == 0 && File.Exists(frame))
                    tag.Pictures = new TagLib.IPicture[] { FrontCover(frame) };
            }
            finally
            {
                if (File.Exists(frame))
                    File.Delete(frame);
            }
        }

        private static TagLib.IPicture FrontCover(string imageFile)
        {
            TagLib.Picture picture = new TagLib.Picture(imageFile);
            picture.Type = TagLib.PictureType.FrontCover;
            return picture;
        }
    }
}
