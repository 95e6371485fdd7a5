// Stand-in for the maker's native media functions: whether a file holds a video stream, asked of
// Debian's ffprobe (see FFmpeg.cs), and the iTunes playlist, which can't be made because there
// is no iTunes here (see iTunesHelper.cs).
using System;
using System.Collections.Generic;

namespace DVDVideoSoft.VideoUtils
{
    public static class VideoFunctions
    {
        /// <summary>
        /// True when path holds a video stream; cover art stored as a picture doesn't count.
        /// </summary>
        public static bool containsVideoStream(string path)
        {
            string[] streams = FFmpeg.Probe(path, "-select_streams", "v", "-show_entries", "stream=index:stream_disposition=attached_pic", "-of", "csv=p=0");
            if (streams == null)
                return false;
            foreach (string stream in streams)
            {
                // "index,attached_pic": a real video stream has attached_pic 0.
                string[] fields = stream.Split(',');
                if (fields.Length == 2 && fields[1].Trim() == "0")
                    return true;
            }
            return false;
        }

        public static void CreateITunesPlaylist(IList<string> paths, string playlistName)
        {
            throw new InvalidOperationException("iTunes is not installed: the playlist " + playlistName + " can't be created.");
        }
    }
}
