// Stand-in for the maker's native stream tool (mmconv), which rewrote a downloaded audio-only
// stream into a playable file and joined a video-only stream with its audio stream. Both hand
// on to Debian's ffmpeg (see FFmpeg.cs), copying the streams without re-encoding. The result
// is ffmpeg's exit code: 0 on success.
using System.Collections.Generic;
using System.Diagnostics;

namespace DVDVideoSoft.VideoUtils
{
    public static class mmconv
    {
        /// <summary>
        /// Copies the audio of inputFile into outputFile, dropping anything else.
        /// </summary>
        public static int audioConvRaw(string inputFile, string outputFile)
        {
            List<string> args = new List<string> { "-y", "-i", inputFile, "-vn", "-sn", "-dn", "-c:a", "copy" };
            return RunTo(args, outputFile, inputFile);
        }

        /// <summary>
        /// Writes the video of videoFile and the audio of audioFile into outputFile.
        /// </summary>
        public static int uniteStreams(string videoFile, string audioFile, string outputFile)
        {
            List<string> args = new List<string> { "-y", "-i", videoFile, "-i", audioFile, "-map", "0:v:0", "-map", "1:a:0", "-c", "copy" };
            return RunTo(args, outputFile, videoFile);
        }

        private static int RunTo(List<string> args, string outputFile, string containerSource)
        {
            string muxer = FFmpeg.MuxerFor(outputFile, containerSource);
            if (muxer != null)
            {
                args.Add("-f");
                args.Add(muxer);
            }
            args.Add(outputFile);

            return new FFmpeg().Run(args, null, ProcessPriorityClass.Normal);
        }
    }
}
