// Runs Debian's ffmpeg and ffprobe (found on PATH) for the stand-ins of the maker's native media
// libraries in this folder: MediaConverter, mmconv and VideoFunctions. Progress is read from
// ffmpeg's "-progress pipe:1" output against the input duration that ffmpeg reports.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DVDVideoSoft.VideoUtils
{
    internal sealed class FFmpeg
    {
        /// <summary>Exit code given when ffmpeg can't be started at all.</summary>
        internal const int NotStarted = -1;

        private static readonly Regex DurationRegex = new Regex(@"Duration:\s*(\d+):(\d\d):(\d\d(?:\.\d+)?)");

        private readonly object locker = new object();
        private readonly Queue<string> lastErrorLines = new Queue<string>();
        private System.Diagnostics.Process process;
        private bool killed;

        /// <summary>The last lines ffmpeg wrote to its error output.</summary>
        internal string ErrorText
        {
            get { lock (lastErrorLines) return string.Join(Environment.NewLine, lastErrorLines.ToArray()); }
        }

        /// <summary>
        /// Runs ffmpeg with args (each one argument) and waits for it. onProgress, when given,
        /// gets the percentage done, rising, in (0, 100]. Returns ffmpeg's exit code.
        /// </summary>
        internal int Run(IList<string> args, Action<double> onProgress, ProcessPriorityClass priority)
        {
            List<string> all = new List<string> { "-hide_banner", "-nostdin", "-nostats", "-progress", "pipe:1" };
            all.AddRange(args);

            ProcessStartInfo psi = new ProcessStartInfo("ffmpeg", JoinArguments(all));
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;

            double durationSeconds = 0;
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = psi;
            p.ErrorDataReceived += delegate (object sender, DataReceivedEventArgs e)
            {
                if (e.Data == null)
                    return;
                Match m = DurationRegex.Match(e.Data);
                if (m.Success && durationSeconds <= 0)
                {
                    durationSeconds = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * 3600
                        + int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) * 60
                        + double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
                }
                lock (lastErrorLines)
                {
                    lastErrorLines.Enqueue(e.Data);
                    while (lastErrorLines.Count > 20)
                        lastErrorLines.Dequeue();
                }
            };

            lock (locker)
            {
                if (killed)
                    return NotStarted;
                try
                {
                    p.Start();
                }
                catch (Exception ex)
                {
                    lock (lastErrorLines)
                        lastErrorLines.Enqueue("ffmpeg could not be started: " + ex.Message);
                    return NotStarted;
                }
                process = p;
            }

            try
            {
                p.PriorityClass = priority;
            }
            catch (Exception)
            {
                // The priority is a preference: the conversion runs at the default one.
            }

            p.BeginErrorReadLine();

            double lastPercent = 0;
            string line;
            while ((line = p.StandardOutput.ReadLine()) != null)
            {
                if (onProgress == null || durationSeconds <= 0 || !line.StartsWith("out_time_us=", StringComparison.Ordinal))
                    continue;
                long us;
                if (!long.TryParse(line.Substring("out_time_us=".Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out us) || us <= 0)
                    continue;
                double percent = Math.Min(100.0, us / 1e6 / durationSeconds * 100.0);
                // Reported when it has grown by a whole percent, so the listener isn't flooded.
                if (percent - lastPercent >= 1.0)
                {
                    lastPercent = percent;
                    onProgress(percent);
                }
            }

            p.WaitForExit();
            int exitCode = p.ExitCode;
            lock (locker)
            {
                process = null;
            }
            p.Close();
            return exitCode;
        }

        /// <summary>Stops the running ffmpeg, or the next one before it starts.</summary>
        internal void Kill()
        {
            lock (locker)
            {
                killed = true;
                if (process == null)
                    return;
                try
                {
                    process.Kill();
                }
                catch (Exception)
                {
                    // It has just ended by itself.
                }
            }
        }

        /// <summary>
        /// Runs ffprobe with args on path; returns its output lines, or null when it fails.
        /// </summary>
        internal static string[] Probe(string path, params string[] args)
        {
            List<string> all = new List<string> { "-v", "error" };
            all.AddRange(args);
            all.Add(path);

            ProcessStartInfo psi = new ProcessStartInfo("ffprobe", JoinArguments(all));
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;

            try
            {
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi))
                {
                    p.ErrorDataReceived += delegate { };
                    p.BeginErrorReadLine();
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                        return null;
                    return output.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The ffmpeg muxer for a file: by the extension of outputPath when it names a known
        /// container, otherwise the container of inputPath as ffprobe reads it, so the streams
        /// keep the container they came in. Null when neither is known.
        /// </summary>
        internal static string MuxerFor(string outputPath, string inputPath)
        {
            string ext = System.IO.Path.GetExtension(outputPath ?? "").TrimStart('.').ToLowerInvariant();
            switch (ext)
            {
                case "mp4": case "m4v": return "mp4";
                case "m4a": return "ipod";
                case "mov": return "mov";
                case "3gp": return "3gp";
                case "webm": return "webm";
                case "mkv": case "mka": return "matroska";
                case "mp3": return "mp3";
                case "flv": return "flv";
                case "ogg": return "ogg";
                case "opus": return "opus";
                case "aac": return "adts";
                case "wav": return "wav";
                case "ts": return "mpegts";
                case "avi": return "avi";
            }

            string[] format = Probe(inputPath, "-show_entries", "format=format_name", "-of", "default=nw=1:nk=1");
            if (format == null || format.Length == 0)
                return null;
            string names = format[0];
            if (names.Contains("mp4"))
                return "mp4";
            if (names.Contains("matroska"))
                return "matroska";
            return names.Split(',')[0];
        }

        /// <summary>
        /// Joins arguments into one command line that Mono splits back into the same arguments:
        /// each is double-quoted, with backslash, double quote, dollar and backquote escaped.
        /// </summary>
        private static string JoinArguments(IList<string> args)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string arg in args)
            {
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append('"');
                foreach (char c in arg)
                {
                    if (c == '\\' || c == '"' || c == '$' || c == '`')
                        sb.Append('\\');
                    sb.Append(c);
                }
                sb.Append('"');
            }
            return sb.ToString();
        }
    }
}
