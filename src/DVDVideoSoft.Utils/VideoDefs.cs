/*
 * Classifies a file name as video by its extension alone, without reading the file.
 */
using System.IO;

namespace DVDVideoSoft.Utils
{
    public static class VideoDefs
    {
        /// <summary>True when the file's extension is that of a video format.</summary>
        public static bool IsVideoFormat(string fileName)
        {
            // A null name becomes "", which has no extension and gives false. "Clip.MP4" gives
            // ".MP4", which is trimmed and lowered to "mp4", so case does not matter.
            switch (Path.GetExtension(fileName ?? "").TrimStart('.').ToLowerInvariant())
            {
                case "mp4":
                case "m4v":
                case "flv":
                case "3gp":
                case "webm":
                case "avi":
                case "mkv":
                case "mov":
                case "wmv":
                case "mpg":
                case "mpeg":
                    return true;
                default:
                    return false;
            }
        }
    }
}
