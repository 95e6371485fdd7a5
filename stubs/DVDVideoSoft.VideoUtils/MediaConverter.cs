// Stand-in for the maker's native media converter, which converted downloaded files with the
// selected preset in a queue of its own. Each task here hands on to Debian's ffmpeg (see
// FFmpeg.cs), one at a time on a worker thread, with the audio and video settings that were
// set when the task was added; progress is read from ffmpeg's output. The events come from the
// worker thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using DVDVideoSoft.Presets;
using DVDVideoSoft.Presets.MediaProperties;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.VideoUtils
{
    public class MediaConverter
    {
        public delegate void OnConversionStartEventHandler(ulong conversionId, object userData);
        public delegate void OnProgressEventHandler(ulong conversionId, double progress);
        public delegate void OnCompletedEventHandler(ulong conversionId);
        public delegate void OnErrorEventHandler(ulong conversionId, int error);
        public delegate void OnOutputNameChangedEventHandler(object userData, string fileName);

        public OnConversionStartEventHandler conversionStartEventHandler;
        public OnProgressEventHandler progressEventHandler;
        public OnCompletedEventHandler completedEventHandler;
        public OnErrorEventHandler errorEventHandler;
        public OnOutputNameChangedEventHandler outputNameChanged;

        /// <summary>1 converts at a lower process priority, 0 at the normal one.</summary>
        public static int convPriority;
        /// <summary>1 lets ffmpeg decode with the hardware acceleration it finds.</summary>
        public static int acceleratorActivated;

        /// <summary>When false, an existing output file is kept and the task writes beside it.</summary>
        public bool overrideExistingFiles;

        private static readonly object presetLocker = new object();
        private static int audioFormat = (int)AudioCodec.MP3;
        private static int audioBitrate;
        private static int audioSampleRate;
        private static int audioChannels;
        private static VideoCodec videoCodec = VideoCodec.None;
        private static FileFormat container = FileFormat.MP3;
        private static double videoFrameRate;
        private static int videoBitrate;
        private static int videoWidth;
        private static int videoHeight;
        private static bool keepAspectRatio = true;

        private static long lastConversionId;

        private sealed class ConversionTask
        {
            public ulong Id;
            public string InputFile;
            public string OutputFile;
            public object UserData;
            /// <summary>ffmpeg's options between the input and the output file.</summary>
            public List<string> Options;
            public volatile bool Removed;
            public FFmpeg Ffmpeg;
        }

        private readonly ILogWriter logger;
        private readonly object locker = new object();
        private readonly List<ConversionTask> queue = new List<ConversionTask>();
        private ConversionTask current;
        private Thread worker;

        public MediaConverter(ILogWriter log)
        {
            logger = log;
        }

        /// <summary>
        /// Sets the audio of the tasks added from now on: format is an AudioCodec number,
        /// bitrate in kbit/s; 0 leaves a value to ffmpeg.
        /// </summary>
        public static void setAudioPreset(int format, int bitrate, int sampleRate, int channels)
        {
            lock (presetLocker)
            {
                audioFormat = format;
                audioBitrate = bitrate;
                audioSampleRate = sampleRate;
                audioChannels = channels;
            }
        }

        /// <summary>
        /// Sets the video and the container of the tasks added from now on: bitrate in kbit/s;
        /// 0 leaves a value to ffmpeg. With keepAspect the frame is fitted into width x height.
        /// </summary>
        public static void setVideoPreset(VideoCodec codec, FileFormat fileFormat, double frameRate, int bitrate, int width, int height, bool keepAspect)
        {
            lock (presetLocker)
            {
                videoCodec = codec;
                container = fileFormat;
                videoFrameRate = frameRate;
                videoBitrate = bitrate;
                videoWidth = width;
                videoHeight = height;
                keepAspectRatio = keepAspect;
            }
        }

        /// <summary>
        /// Queues the conversion of inputFile into outputFile; userData comes back with the
        /// start and output name events. copyAudio keeps the audio as it is. With startNow the
        /// queue starts at once, otherwise at the next start().
        /// </summary>
        public void addTask(string inputFile, string outputFile, object userData, bool copyAudio, bool startNow)
        {
            ConversionTask task = new ConversionTask();
            task.Id = (ulong)Interlocked.Increment(ref lastConversionId);
            task.InputFile = inputFile;
            task.OutputFile = outputFile;
            task.UserData = userData;
            task.Options = BuildOptions(copyAudio);

            lock (locker)
            {
                queue.Add(task);
            }

            if (logger != null)
                logger.Debug("MediaConverter: task " + task.Id + " queued: " + inputFile + " -> " + outputFile);

            if (startNow)
                start();
        }

        public bool isQueuedTasks()
        {
            lock (locker)
            {
                return queue.Count > 0;
            }
        }

        /// <summary>True when no task is queued or running.</summary>
        public bool isFinished
        {
            get
            {
                lock (locker)
                {
                    return queue.Count == 0 && current == null;
                }
            }
        }

        /// <summary>Starts converting the queued tasks, unless that is under way.</summary>
        public void start()
        {
            lock (locker)
            {
                if (worker != null || queue.Count == 0)
                    return;
                worker = new Thread(ProcessQueue);
                worker.IsBackground = true;
                worker.Name = "MediaConverter";
                worker.Start();
            }
        }

        /// <summary>Drops the tasks of userData; a running one is stopped. No event follows.</summary>
        public void removeTask(object userData)
        {
            lock (locker)
            {
                queue.RemoveAll(t => t.UserData == userData);
                if (current != null && current.UserData == userData)
                    StopCurrent();
            }
        }

        public void removeTasks(IList<object> userDatas)
        {
            foreach (object userData in userDatas)
                removeTask(userData);
        }

        public void removeAllTasks()
        {
            lock (locker)
            {
                queue.Clear();
                if (current != null)
                    StopCurrent();
            }
        }

        // Called under locker.
        private void StopCurrent()
        {
            current.Removed = true;
            current.Ffmpeg.Kill();
        }

        private void ProcessQueue()
        {
            while (true)
            {
                ConversionTask task;
                lock (locker)
                {
                    if (queue.Count == 0)
                    {
                        worker = null;
                        return;
                    }
                    task = queue[0];
                    queue.RemoveAt(0);
                    task.Ffmpeg = new FFmpeg();
                    current = task;
                }

                try
                {
                    Convert(task);
                }
                catch (Exception ex)
                {
                    // A handler's failure must not end the queue.
                    if (logger != null)
                        logger.Error("MediaConverter: task " + task.Id + ": " + ex);
                }

                lock (locker)
                {
                    current = null;
                }
            }
        }

        private void Convert(ConversionTask task)
        {
            OnConversionStartEventHandler startHandler = conversionStartEventHandler;
            if (startHandler != null)
                startHandler(task.Id, task.UserData);

            if (!overrideExistingFiles && File.Exists(task.OutputFile))
            {
                task.OutputFile = FileUtils.AppendIndexToFileName(task.OutputFile);
                OnOutputNameChangedEventHandler nameHandler = outputNameChanged;
                if (nameHandler != null)
                    nameHandler(task.UserData, task.OutputFile);
            }

            List<string> args = new List<string>();
            if (acceleratorActivated != 0)
            {
                args.Add("-hwaccel");
                args.Add("auto");
            }
            args.AddRange(new[] { "-y", "-i", task.InputFile });
            args.AddRange(task.Options);
            args.Add(task.OutputFile);

            if (logger != null)
                logger.Debug("MediaConverter: task " + task.Id + ": ffmpeg " + string.Join(" ", args.ToArray()));

            int exitCode = task.Ffmpeg.Run(args, delegate (double percent)
            {
                OnProgressEventHandler progressHandler = progressEventHandler;
                if (progressHandler != null && !task.Removed)
                    progressHandler(task.Id, percent);
            }, convPriority == 1 ? ProcessPriorityClass.BelowNormal : ProcessPriorityClass.Normal);

            bool succeeded = exitCode == 0 && File.Exists(task.OutputFile);
            if (!succeeded || task.Removed)
            {
                try
                {
                    if (File.Exists(task.OutputFile))
                        File.Delete(task.OutputFile);
                }
                catch (IOException)
                {
                }
            }

            if (task.Removed)
            {
                if (logger != null)
                    logger.Debug("MediaConverter: task " + task.Id + " removed");
                return;
            }

            if (succeeded)
            {
                OnProgressEventHandler progressHandler = progressEventHandler;
                if (progressHandler != null)
                    progressHandler(task.Id, 100.0);
                OnCompletedEventHandler completedHandler = completedEventHandler;
                if (completedHandler != null)
                    completedHandler(task.Id);
                return;
            }

            int error = exitCode != 0 ? exitCode : 1;
            if (logger != null)
                logger.Error("MediaConverter: task " + task.Id + " failed with " + error + ": " + task.Ffmpeg.ErrorText);
            OnErrorEventHandler errorHandler = errorEventHandler;
            if (errorHandler != null)
                errorHandler(task.Id, error);
        }

        /// <summary>
        /// ffmpeg's options for the preset set now: the video, the audio and the container.
        /// </summary>
        private static List<string> BuildOptions(bool copyAudio)
        {
            List<string> o = new List<string>();
            lock (presetLocker)
            {
                if (videoCodec == VideoCodec.None)
                {
                    o.Add("-vn");
                }
                else
                {
                    o.AddRange(new[] { "-c:v", "libx264", "-pix_fmt", "yuv420p" });
                    if (videoBitrate > 0)
                        o.AddRange(new[] { "-b:v", videoBitrate.ToString(CultureInfo.InvariantCulture) + "k" });
                    if (videoFrameRate > 0)
                        o.AddRange(new[] { "-r", videoFrameRate.ToString(CultureInfo.InvariantCulture) });
                    if (videoWidth > 0 && videoHeight > 0)
                    {
                        string size = videoWidth.ToString(CultureInfo.InvariantCulture) + ":" + videoHeight.ToString(CultureInfo.InvariantCulture);
                        // H.264 needs even sides.
                        o.AddRange(new[] { "-vf", keepAspectRatio
                            ? "scale=" + size + ":force_original_aspect_ratio=decrease,scale=trunc(iw/2)*2:trunc(ih/2)*2"
                            : "scale=" + size });
                    }
                }

                if (copyAudio || audioFormat == (int)AudioCodec.Copy)
                {
                    o.AddRange(new[] { "-c:a", "copy" });
                }
                else if (audioFormat == (int)AudioCodec.None)
                {
                    o.Add("-an");
                }
                else
                {
                    o.AddRange(new[] { "-c:a", audioFormat == (int)AudioCodec.AAC ? "aac" : "libmp3lame" });
                    if (audioBitrate > 0)
                        o.AddRange(new[] { "-b:a", audioBitrate.ToString(CultureInfo.InvariantCulture) + "k" });
                    if (audioSampleRate > 0)
                        o.AddRange(new[] { "-ar", audioSampleRate.ToString(CultureInfo.InvariantCulture) });
                    if (audioChannels > 0)
                        o.AddRange(new[] { "-ac", audioChannels.ToString(CultureInfo.InvariantCulture) });
                }

                // The FileFormat names are ffmpeg's muxer names.
                o.AddRange(new[] { "-sn", "-dn", "-f", container.ToString().ToLowerInvariant() });
            }
            return o;
        }
    }
}
