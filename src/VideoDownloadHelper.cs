/*
 * Queues media items and runs them one after another on a background worker thread. Each item, or
 * each selected entry of a playlist item, is first detected through dlhpr jobs, then downloaded
 * unless the task is detection-only, then converted or merged with a separate audio stream as
 * needed, with results reported through the public delegate fields. AddTask, ResumeItem and the
 * remove and pause helpers change the Tasks list under tasksLocker and call Start, which spawns a
 * worker only when none is running or the current one is exiting. The shared state field moves
 * from DetectionSucceeded to the video and then the audio phase, and every event carries the
 * current parentId and childId. Stop raises isStopped and signals the events a worker may block
 * on, and the static buffers and events are shared by all instances, so only one detection runs at
 * a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Core;
using static DVDVideoSoft.dlhpr_extern;
using DVDVideoSoft.Utils;
using static DVDVideoSoft.Utils.NetUtils;
using DVDVideoSoft.VideoUtils;
using Localization;
using RtmpDownloadDotNet;

namespace FreeAllDownload
{
    public class VideoDownloadHelper
    {
        /// <summary>
        /// Capacity handed to dlhpr.getMediaUrlInfo_raw for the detection result text held in the
        /// static Info buffer, which the 30-second timer frees between detections.
        /// </summary>
        private const int InfoSize = 16000;
        /// <summary>
        /// Capacity of the static Info2 buffer that dlhpr.addJob_raw fills when a detection job is
        /// created.
        /// </summary>
        private const int JobInfoSize = 4000;

        private PropsProvider initProps;
        private string extension;
        /// <summary>
        /// The current worker running MainThreadFunction; replaced by Start and polled with IsAlive
        /// by the remove and pause threads.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Set by the worker under tLocker just before it ends, so Start may create a replacement
        /// thread while the old one is still alive but past its last queue check.
        /// </summary>
        private bool isWorkerExiting;
        /// <summary>
        /// Set by Stop and by the pause thread; long loops return when they see it, and every event
        /// is raised only while it is false.
        /// </summary>
        private bool isStopped;
        /// <summary>
        /// Child id sent with every event: the job id of the item or playlist entry being
        /// processed, updated when AddDetectJob creates a job for a playlist entry.
        /// </summary>
        private ulong childId;
        /// <summary>
        /// Parent id sent with every event: the playlist's id for a playlist entry, otherwise the
        /// item's own job id.
        /// </summary>
        private ulong parentId;
        /// <summary>
        /// The task the worker is running, or null when idle; Stop and RemoveTask read it from
        /// other threads to find the active download.
        /// </summary>
        private QueuedTask currentTask;
        /// <summary>
        /// Playlist entry being processed within currentTask, or null for a single item; Stop and
        /// OnRtmpDownloadOptionsChanged use it in place of the task's item.
        /// </summary>
        private DliItem currentSubItem;
        private ILogWriter logWriter;
        /// <summary>
        /// Shared by all instances; detection fills it, ReleaseInfoBuffer drops it, and
        /// GetInfoBuffer allocates a new one on the next use.
        /// </summary>
        static StringBuilder Info;
        static StringBuilder Info2;
        /// <summary>
        /// Set per download from the selected stream's format; when true, a successful video
        /// download is followed by UniteAudioAndVideo.
        /// </summary>
        private bool isDownloadVideoOnly;
        /// <summary>
        /// True before any run, after the queue drains, and after RemoveAllTasks; exposed as
        /// IsFinished.
        /// </summary>
        private bool isAllTasksRemoved;
        /// <summary>
        /// Lets Stop wake a worker blocked in Detect; Start resets it before creating each worker.
        /// </summary>
        private ManualResetEvent initTaskResetEvent;
        /// <summary>
        /// Starts signaled and is reset by Detect while a detection runs, so across all instances
        /// only one detection runs at a time; the early returns and the normal end of Detect set it
        /// again.
        /// </summary>
        private static ManualResetEvent detectionFreeEvent;
        /// <summary>
        /// Blocks StartDownload until an RTMP download completes or fails; Stop also sets it so the
        /// wait ends.
        /// </summary>
        private static ManualResetEvent downloadFinishedEvent;
        /// <summary>
        /// Pending tasks in run order, with index 0 taken next; guarded by tasksLocker.
        /// </summary>
        private List<QueuedTask> Tasks;
        /// <summary>
        /// Guards Tasks; AddTask, RemoveTask, RemoveAllTasks, TakeNextTask and the end of the
        /// worker all take it.
        /// </summary>
        private object tasksLocker;
        /// <summary>
        /// Serialises calls that create, query or remove dlhpr jobs and stop their downloads.
        /// </summary>
        private object cLocker;
        /// <summary>
        /// One-shot timer armed for 30 seconds after each detection; when it fires, it releases the
        /// static Info buffer.
        /// </summary>
        private Timer infoReleaseTimer;
        /// <summary>
        /// Created on first use by GetRtmpDownloader and released by Close.
        /// </summary>
        private RtmpDownloadMgr rtmpDownloader;
        /// <summary>
        /// Phase of the item being processed, written by Detect, WaitForDownload and the RTMP
        /// callbacks and read to choose the next step.
        /// </summary>
        public State state;
        private object tLocker;
        /// <summary>
        /// Progress percentage at the previous speed sample; reset to 0 each time a speed thread
        /// starts.
        /// </summary>
        private float percentOld;
        /// <summary>
        /// Milliseconds between speed samples, and also the period used to turn bytes gained per
        /// sample into a rate.
        /// </summary>
        private int speedPollingInterval;

        // event handlers
        public OnErrorEventHandler errorEventHandler;
        public OnProgressEventHandler progressEventHandler;
        public OnCalcDownloadSpeedEventHandler calcDownloadSpeedEventHandler;
        public OnCompletedEventHandler downloadCompletedEventHandler;
        public OnDetectCompletedEventHandler detectCompletedEventHandler;
        public OnPlaylistCompletedEventHandler playlistDownloadCompletedEventHandler;
        public OnPlaylistCompletedEventHandler playlistDetectCompletedEventHandler;
        public OnFullCompleteEventHandler fullCompleteEventHandler;

        /// <summary>
        /// Detect and ReDetect only detect items; Download and ReDownloadOnlyFailed detect and then
        /// download, the latter also running unchecked playlist entries whose state is Failed;
        /// Resume restarts a paused download by its id without detecting.
        /// </summary>
        public enum Mode
        {
            Detect = 0,
            Download = 1,
            ReDownloadOnlyFailed = 2,
            ReDetect = 3,
            Resume = 4
        }

        /// <summary>
        /// Success values are reached in order: DetectionSucceeded, then DownloadVideoSuccessful,
        /// then DownloadAudioSucceeded when a separate audio stream is fetched; IsFailedState
        /// groups the failure values.
        /// </summary>
        public enum State
        {
            Initialization = 0,
            DetectionFailed = 1,
            DetectionSucceeded = 2,
            DownloadVideoFailed = 3,
            DownloadVideoSuccessful = 4,
            DownloadAudioFailed = 5,
            DownloadAudioSucceeded = 6,
            ConversionFailed = 7,
            ConversionSucceeded = 8
        }

        public delegate void OnErrorEventHandler(ulong taskID, ulong childID, int error); 
        public delegate void OnProgressEventHandler(ulong taskID, ulong childID, object progressData); 
        public delegate void OnCalcDownloadSpeedEventHandler(ulong taskID, ulong childID, double dSpeed);
        public delegate void OnCompletedEventHandler(ulong taskID, ulong childID);
        public delegate void OnDetectCompletedEventHandler(ulong taskID, ulong childID, object data);
        public delegate void OnPlaylistCompletedEventHandler(ulong taskID);
        public delegate void OnFullCompleteEventHandler();

        /// <summary>
        /// Pairs a queued item with its mode; the item is kept as object and compared by reference
        /// in GetTask.
        /// </summary>
        private class QueuedTask
        {
            public object item;
            public Mode mode;

            public QueuedTask(DliItem item, Mode mode)
            {
                this.item = item;
                this.mode = mode;
            }
        }

        // static member init
        static VideoDownloadHelper()
        {
            Info = new StringBuilder(InfoSize);
            Info2 = new StringBuilder(JobInfoSize);
            // The detection event starts signaled so the first detection proceeds at once; the
            // download event starts unsignaled.
            detectionFreeEvent = new ManualResetEvent(true);
            downloadFinishedEvent = new ManualResetEvent(false);
        }

        public VideoDownloadHelper(PropsProvider provider, string sExtention, ILogWriter log)
        {
            // Reports finished until the first worker starts and clears it.
            isAllTasksRemoved = true;
            initTaskResetEvent = new ManualResetEvent(false);
            Tasks = new List<QueuedTask>();
            tasksLocker = new object();
            cLocker = new object();
            tLocker = new object();
            speedPollingInterval = 1000;

            initProps = provider;
            extension = sExtention;
            isStopped = false;
            logWriter = log;

            state = State.Initialization;

            // Created disarmed; Detect arms it after each detection and disarms it before reusing
            // the buffer.
            infoReleaseTimer = new Timer(new TimerCallback(ReleaseInfoBuffer), null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>        
        /// Adds an item to download
        /// </summary>
        public void AddTask(DliItem data, Mode mode, int position = -1)
        {
            // Start is called inside the lock, so a worker making its final queue check, which
            // also holds this lock, cannot miss the new entry.
            lock (tasksLocker)
            {
                // A non-negative position inserts there, as ResumeItem does with 0 to run the
                // resumed item next; -1 appends, and a position beyond the count makes List.Insert
                // throw.
                if (position >= 0)
                    Tasks.Insert(position, new QueuedTask(data, mode));
                else
                    Tasks.Add(new QueuedTask(data, mode));

                Start();
            }
        }

        /// <summary>
        /// Runs on its own thread after RemoveTask, so the caller does not wait for a stopped
        /// worker to wind down.
        /// </summary>
        void RemoveTaskThreadFunction(object obj)
        {
            logWriter.Debug(PayloadLoader.DecryptText(64982));

            DliItem dli = obj as DliItem;

            if (dli != null)
            {
                // When the removed item was running, Stop has set isStopped; this polls every 100
                // ms until the old worker exits, since Start would refuse to replace a live one.
                if (isStopped && thread != null)
                {
                    while (thread.IsAlive)
                        Thread.Sleep(100);
                }

                // Resumes the remaining queue with a new worker, or marks the helper finished when
                // nothing is left.
                if (Tasks.Count > 0)
                    Start();
                else
                    isAllTasksRemoved = true;
            }

            logWriter.Debug(PayloadLoader.DecryptText(65102));
        }

        /// <summary>
        /// Matches by reference, so only the exact DliItem instance that was queued is found, and
        /// null is returned otherwise; the lock is re-entrant, so callers already holding
        /// tasksLocker can use it.
        /// </summary>
        QueuedTask GetTask(DliItem e)
        {
            lock (tasksLocker)
            {
                foreach (QueuedTask t in Tasks)
                {
                    if (t.item == (object)e)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Takes every sub item of a playlist item off the queue, passing true so no restart thread
        /// is started per sub item; returns at once for single items or when there are no sub
        /// items.
        /// </summary>
        void RemoveSubItems(DliItem it)
        {
            if (!it.IsMultiItem)
                return;

            DliItemInfo info = it.UserData as DliItemInfo;
            if (info.SubItems == null)
                return;

            foreach (DliItem dit in info.SubItems)
            {
                RemoveTask(dit, true);
            }
        }

        /// <summary>        
        /// Removes the task from queue.
        /// </summary>
        /// <param name="it">tag of Dli item</param>
        public void RemoveTask(DliItem it, bool bRemoveChildItem = false)
        {
            lock (tasksLocker)
            {
                // The running item is stopped first and its dlhpr job removed under cLocker,
                // because the worker may still be using it; the queue entry is handled below in
                // either case.
                if (currentTask != null && currentTask.item == (object)it)
                {
                    // we are about to delete currently downloading item(s),
                    // and we must stop this 
                    Stop();

                    lock (cLocker)
                    {
                        dlhpr.dlhpr_removeJob((it.UserData as DliItemInfo).Id);
                    }
                }

                QueuedTask t = GetTask(it);

                // When the item itself is not queued but is a playlist, its queued sub items are
                // removed instead.
                if (t != null && Tasks.Contains(t))
                    Tasks.Remove(t);
                else if (it.IsMultiItem)
                    RemoveSubItems(it);
            }

            // Calls for child items skip this, so only the top-level call starts a restart thread.
            if (!bRemoveChildItem)
            {
                Thread removeThread = new Thread(new ParameterizedThreadStart(RemoveTaskThreadFunction));
                removeThread.Start(it);
            }
        }

        /// <summary>        
        /// Removes all tasks from queue.
        /// </summary>
        public void RemoveAllTasks()
        {
            lock (tasksLocker)
            {
                // Stops the running download and any RTMP downloads, then removes the dlhpr job of
                // every queued task that has one (Id above 0) before clearing the queue.
                Stop();

                // this will stop currently downloading item(s)
                if (rtmpDownloader != null)
                    rtmpDownloader.stopDownloadAll();

                foreach (QueuedTask t in Tasks)
                {
                    DliItem it = (DliItem)t.item;
                    DliItemInfo info = it.UserData as DliItemInfo;
                    if (info.Id > 0)
                    {
                        lock (cLocker)
                        {
                            dlhpr.dlhpr_removeJob(info.Id);
                        }
                    }
                }
                // Cleared here so a later Stop has no active item to stop.
                currentTask = null;
                Tasks.Clear();
            }

            isAllTasksRemoved = true;
        }

        public bool IsFinished { get { return isAllTasksRemoved; } }

        /// <summary>        
        /// Initiaizes download process.
        /// </summary>
        public bool Start()
        {
            bool ret;
            lock (tLocker)
            {
                // A live worker that is not exiting will pick up new tasks itself, so false is
                // returned and no second worker is made.
                if (thread != null && thread.IsAlive && !isWorkerExiting)
                {
                    ret = false;
                }
                else
                {
                    // Clearing isStopped and resetting the event lets the new worker run after an
                    // earlier Stop.
                    isStopped = false;
                    isWorkerExiting = false;
                    initTaskResetEvent.Reset();

                    thread = new Thread(new ThreadStart(MainThreadFunction));
                    thread.Start();
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>       
        /// Closes the current session. Releases all resources and objects.
        /// </summary>
        public bool Close()
        {
            // Stop comes first so a worker blocked on an event or polling loop can end; any worker
            // still alive afterwards is aborted.
            Stop();

            if (rtmpDownloader != null)
            {
                rtmpDownloader.uninitialize();
                rtmpDownloader = null;
                logWriter.Debug(PayloadLoader.DecryptText(65224));
            }

            if (thread != null && thread.IsAlive)
                thread.Abort();

            return true;
        }

        public bool Stop()
        {
            if (currentTask != null)
            {
                // The download ids come from the playlist entry in progress when there is one,
                // otherwise from the task's item; each id above 0 is stopped.
                DliItem info = (DliItem)(currentSubItem != null ? currentSubItem : currentTask.item);

                lock (cLocker)
                {
                    if ((info.UserData as DliItemInfo).DownloadVideoId > 0)
                    {
                        dlhpr.stop((info.UserData as DliItemInfo).DownloadVideoId);
                    }
                    if ((info.UserData as DliItemInfo).DownloadAudioId > 0)
                    {
                        dlhpr.stop((info.UserData as DliItemInfo).DownloadAudioId);
                    }
                    // Failures of the RTMP manager are swallowed, so the flags below are still
                    // set.
                    try
                    {
                        if (rtmpDownloader != null)
                        {
                            if (rtmpDownloader.existsDownload((ulong)(info.UserData as DliItemInfo).DownloadVideoId))
                            {
                                rtmpDownloader.stopDownload((ulong)(info.UserData as DliItemInfo).DownloadVideoId);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Setting isStopped and both events wakes a worker waiting in Detect or in the RTMP
            // branch of StartDownload; polling loops see the flag within one sleep.
            isStopped = true;
            initTaskResetEvent.Set();
            downloadFinishedEvent.Set();

            logWriter.Debug(PayloadLoader.DecryptText(65274) + isStopped);
            return true;
        }

        void PauseThreadFunction(object obj)
        {
            logWriter.Debug(PayloadLoader.DecryptText(65354));

            DliItem dli = obj as DliItem;

            if (dli != null)
            {
                // Stops the worker without stopping the paused dlhpr download, waits for that
                // worker to exit, then takes the item off the queue and starts a new worker for
                // any remaining tasks.
                isStopped = true;
                initTaskResetEvent.Set();

                while (thread.IsAlive)
                    Thread.Sleep(100);

                lock (tasksLocker)
                {
                    QueuedTask t = GetTask(dli);
                    if (t != null && Tasks.Contains(t))
                        Tasks.Remove(t);

                    if (Tasks.Count > 0)
                        Start();
                }
            }

            logWriter.Debug(PayloadLoader.DecryptText(65464));
        }

        public int PauseItem(DliItem it)
        {
            int ret = 0;
            DliItemInfo info = it.UserData as DliItemInfo;

            uint id;
            // The audio id wins when set; in this class it is assigned only in UniteAudioAndVideo,
            // after the video phase, so it names the later of the two downloads.
            if (info.DownloadAudioId > 0)
                id = info.DownloadAudioId;
            else if (info.DownloadVideoId > 0)
                id = info.DownloadVideoId;
            else
                id = 0;

            // With no id the result is -1 and nothing is paused; a non-zero result from
            // dlhpr.pauseDownload is logged and returned to the caller.
            if (id <= 0)
                ret = -1;
            else
                ret = dlhpr.pauseDownload(id);

            // Only after a successful pause is the worker stopped and the item taken off the
            // queue.
            if (ret == 0)
            {
                Thread pauseThread = new Thread(new ParameterizedThreadStart(PauseThreadFunction));
                pauseThread.Start(it);
            }
            else
            {
                logWriter.Debug(PayloadLoader.DecryptText(65576) + id + PayloadLoader.DecryptText(65634) + ret);
            }

            return ret;
        }

        public int ResumeItem(DliItem it)
        {
            int ret = 0;
            // Queues the item at the front in Resume mode, so ProcessItem hands it to
            // ResumeDownload next; the result is always 0.
            AddTask(it, Mode.Resume, 0);
            return ret;
        }

        StringBuilder GetInfoBuffer()
        {
            // A released (null) or empty buffer is replaced with a new InfoSize buffer, so callers
            // must use the returned instance rather than a copy taken earlier.
            if (Info == null || Info.Length == 0)
                Info = new StringBuilder(InfoSize);

            return Info;
        }

        void ReleaseInfoBuffer(object obj)
        {
            // Timer callback; returns if the buffer was already released, otherwise empties it,
            // shrinks its capacity, drops the static reference and forces a collection.
            if (Info == null)
                return;

            lock (Info)
            {
                Info.Length = 0;
                Info.Capacity = 1;
                Info = null;
                GC.Collect();
            }
        }

        RtmpDownloadMgr GetRtmpDownloader()
        {
            // Built once and reused; all five callbacks are wired before initialize is called.
            if (rtmpDownloader == null)
            {
                rtmpDownloader = new RtmpDownloadMgr();

                logWriter.Debug(PayloadLoader.DecryptText(65658));

                rtmpDownloader.DownloadProgressEvent = new RtmpDownloadMgr.DownloadProgressEventHandler(OnRtmpDownloadProgress);
                rtmpDownloader.DownloadStartedEvent = new RtmpDownloadMgr.DownloadStartedEventHandler(OnRtmpDownloadStarted);
                rtmpDownloader.DownloadFailedEvent = new RtmpDownloadMgr.DownloadFailedEventHandler(OnRtmpDownloadFailed);
                rtmpDownloader.DownloadCompleteEvent = new RtmpDownloadMgr.DownloadCompleteEventHandler(OnRtmpDownloadComplete);
                rtmpDownloader.DownloadOptionsChangedEvent = new RtmpDownloadMgr.DownloadOptionsChangedEventHandler(OnRtmpDownloadOptionsChanged);

                // The library folder is the install directory joined with the name
                // Programs.GetHumanName gives for the configured AppId.
                string dllShortDest = Path.Combine(FileUtils.InstallDir,
                                                    Programs.GetHumanName((Programs.ID)initProps.getInt(DVDVideoSoft.AppFxApi.Defs.PN.AppId.ToString())));

                // A failed initialize is only logged; StartDownload later checks isInitialized and
                // fails the download with error -1.
                try
                {
                    rtmpDownloader.initialize(dllShortDest);
                    logWriter.Debug(PayloadLoader.DecryptText(65708) + dllShortDest);
                }
                catch (Exception exc)
                {
                    logWriter.Error(PayloadLoader.DecryptText(65756) + exc.ToString());
                }
            }

            return rtmpDownloader;
        }

        private void OnRtmpDownloadProgress(ulong id, long pos, float progress, float progress2, float speedD)
        {
            // Forwards RTMP progress with the current parentId and childId; the id argument is not
            // used.
            if (!isStopped && progressEventHandler != null)
            {
                progressEventHandler.Invoke(parentId, childId, new DownloadProgressData(progress, progress2, speedD));
            }
        }

        private void OnRtmpDownloadStarted(ulong id)
        {
        }

        private void OnRtmpDownloadComplete(ulong id)
        {
            // Marks the video download successful and releases the wait in StartDownload.
            state = State.DownloadVideoSuccessful;
            downloadFinishedEvent.Set();
        }

        private void OnRtmpDownloadFailed(ulong id, int eError, int httpStatusCode)
        {
            // Only the first failure is reported; further reports while state is already
            // DownloadVideoFailed are dropped, and setting the event ends the wait in
            // StartDownload.
            if (state != State.DownloadVideoFailed)
            {
                logWriter.Debug(PayloadLoader.DecryptText(65804) + eError + PayloadLoader.DecryptText(65852) + httpStatusCode);

                if (!isStopped && errorEventHandler != null)
                {
                    errorEventHandler.Invoke(parentId, childId, eError);
                }

                state = State.DownloadVideoFailed;
                downloadFinishedEvent.Set();
            }
        }

        private void OnRtmpDownloadOptionsChanged(ulong id, int error)
        {
            // Returns when error is 0; otherwise the manager's output name for this download, if
            // any, replaces the item's download file name used by later steps.
            if (error == 0)
                return;

            // For a playlist the entry in progress is updated, not the playlist item.
            DliItem item = ((DliItem)currentTask.item).IsMultiItem ? currentSubItem : (DliItem)currentTask.item;

            string output = GetRtmpDownloader().getDownloadOutput(id);

            if (!string.IsNullOrEmpty(output))
            {
                (item.UserData as DliItemInfo).OutputFileNameAfterDownloading = output;
            }
        }

        QueuedTask TakeNextTask()
        {
            QueuedTask ret = null;

            lock (tasksLocker)
            {
                // Takes and removes the head of the queue under the lock; null when the queue is
                // empty.
                if (Tasks.Count > 0)
                {
                    ret = Tasks[0];
                    Tasks.Remove(ret);
                }
            }
            return ret;
        }

        int AddDetectJob(DliItem e)
        {
            DliItemInfo info = e.UserData as DliItemInfo;

            int urlType = 0;
            uint parentJobId = 0;

            if (logWriter != null)
            {
                logWriter.Debug(PayloadLoader.DecryptText(65858) + e.Url);
            }

            uint jobId = 0;
            // Emptied before the call so the buffer holds only this job's result.
            Info2.Length = 0;

            int retCode;
            lock (cLocker)
            {
                // Creates a dlhpr job for the URL; the call fills the URL type, the parent job id
                // and the new job id through its ref arguments.
                retCode = dlhpr.addJob_raw(e.Url, Info2, (uint)JobInfoSize, ref urlType, ref parentJobId, ref jobId);
            }

            // A non-zero code is logged and returned with nothing stored on the item.
            if (retCode != 0)
            {
                logWriter.Error(PayloadLoader.DecryptText(65884) + retCode);
                return retCode;
            }

            info.UrlType = urlType;
            info.Id = jobId;

            // The new job id becomes childId for a playlist entry and parentId for a top-level
            // item, so events from the coming detection carry it.
            if (info.BelongsToPlaylist)
                childId = jobId;
            else
                parentId = jobId;

            return retCode;
        }

        // decides what to do with each queued item: detect or download it,
        // with all checked sub items of a playlist
        void MainThreadFunction()
        {
            logWriter.Debug(PayloadLoader.DecryptText(65990));

            // Cleared as soon as the worker starts, so IsFinished is false while tasks run.
            isAllTasksRemoved = false;

            // The loop ends when the queue is empty, a stop is requested, or TakeNextTask finds
            // nothing.
            while (Tasks.Count > 0)
            {
                if (isStopped)
                {
                    logWriter.Debug(PayloadLoader.DecryptText(66074));
                    break;
                }

                currentTask = TakeNextTask();
                if (currentTask == null)
                    break;

                DliItem item = (DliItem)currentTask.item;
                DliItemInfo itemInfo = item.UserData as DliItemInfo;

                // A playlist entry queued alone reports its playlist's id; otherwise parent and
                // child are the same, e.g. ParentId 0 and Id 7 give parentId 7 and childId 7.
                parentId = itemInfo.ParentId > 0 ? itemInfo.ParentId : itemInfo.Id;
                childId = itemInfo.Id;
                currentSubItem = null;

                DliItemInfo info = item.UserData as DliItemInfo;

                if (!item.IsMultiItem)
                {
                    ProcessItem(item);
                }
                else
                {
                    if (info != null && info.CheckedSubItems != null)
                    {
                        // Detection-only runs do not record a start time.
                        if (!IsDetectMode())
                            info.StartDownloadTime = DateTime.Now;

                        // Iterates a copy, so changes to the sub item list during the run do not
                        // break the loop.
                        List<DliItem> subItems = new List<DliItem>();
                        subItems.AddRange(info.SubItems);

                        foreach (DliItem subItem in subItems)
                        {
                            if (isStopped)
                            {
                                logWriter.Debug(PayloadLoader.DecryptText(66134));
                                // Returns straight away, so the playlist events, temp-file cleanup
                                // and end-of-run steps below are skipped.
                                return;
                            }

                            // An entry runs when checked, or when unchecked but Failed under
                            // ReDownloadOnlyFailed; an unchecked entry in any other state is
                            // skipped in every mode.
                            if (!subItem.Checked &&
                                (subItem.State != DliItem.ItemState.Failed || currentTask.mode != Mode.ReDownloadOnlyFailed))
                                continue;

                            DliItemInfo subInfo = subItem.UserData as DliItemInfo;
                            // Entries without a job id keep the previous childId until
                            // AddDetectJob assigns one.
                            if (subInfo.Id > 0)
                                childId = subInfo.Id;

                            currentSubItem = subItem;
                            ProcessItem(subItem);
                        }
                    }

                    // One playlist event fires after the entries, chosen by whether the task is
                    // detection-only, and only when no stop was requested.
                    if (!isStopped && !IsDetectMode() && playlistDownloadCompletedEventHandler != null)
                    {
                        playlistDownloadCompletedEventHandler.Invoke(parentId);
                    }

                    if (!isStopped && IsDetectMode() && playlistDetectCompletedEventHandler != null)
                    {
                        playlistDetectCompletedEventHandler.Invoke(parentId);
                    }
                }

                // Download tasks clean temporary files from the item's output folder after each
                // task; a non-zero result is only logged.
                if (!IsDetectMode())
                {
                    logWriter.Debug(PayloadLoader.DecryptText(66222) + info.OutputFolder);

                    if (DownloadItemHelper.DeleteTempFiles(info.OutputFolder, true) != 0)
                        logWriter.Debug(PayloadLoader.DecryptText(66298));
                }
            }

            isAllTasksRemoved = true;

            // The full-completion event depends on the mode of the last task run and is skipped
            // after a stop.
            if (!isStopped && !IsDetectMode() && fullCompleteEventHandler != null)
            {
                fullCompleteEventHandler.Invoke();
            }

            currentTask = null;
            logWriter.Debug(PayloadLoader.DecryptText(66358));

            lock (tasksLocker)
            {
                // From this point Start creates a new thread, and the check below, made under
                // tasksLocker, catches tasks AddTask queued while the worker was finishing.
                lock (tLocker)
                {
                    isWorkerExiting = true;
                }

                // Tasks added while this worker was finishing get a new worker.
                if (!isStopped && Tasks.Count > 0)
                    Start();
            }
        }

        bool IsDetectMode()
        {
            // False when no task is running.
            return currentTask != null && (currentTask.mode == Mode.Detect || currentTask.mode == Mode.ReDetect);
        }

        void ProcessItem(DliItem e)
        {
            // Completed items and stop requests end processing at once.
            if (e.State == DliItem.ItemState.Completed)
                return;

            if (isStopped)
                return;

            logWriter.Debug(PayloadLoader.DecryptText(66444));

            // Resume tasks skip detection and continue the paused download by its id.
            if (currentTask.mode == Mode.Resume)
            {
                ResumeDownload(e);
                return;
            }

            // first detect, then download
            Detect(e);

            // Downloads only when detection succeeded and the task is not detection-only.
            if (!IsDetectMode() && state == State.DetectionSucceeded)
            {
                Download(e);
                return;
            }

            // A failed detection is only logged here, since Detect already raised the error event.
            if (state != State.DetectionSucceeded)
            {
                logWriter.Debug(PayloadLoader.DecryptText(66478) + e.Url);
            }
        }

        void ReportDetectionError(int error)
        {
            // Raises the error event unless stopped, and always sets DetectionFailed so
            // ProcessItem skips the download.
            if (errorEventHandler != null && !isStopped)
            {
                errorEventHandler.Invoke(parentId, childId, error);
            }

            state = State.DetectionFailed;
        }

        void Detect(DliItem e)
        {
            WaitHandle[] handles = new WaitHandle[2];
            handles[0] = initTaskResetEvent;
            handles[1] = detectionFreeEvent;

            // Index 0 means Stop signaled before the detection slot was free; the method returns
            // without taking the slot or changing state.
            if (WaitHandle.WaitAny(handles) == 0)
                return;

            // Takes the shared detection slot, which every return below releases.
            detectionFreeEvent.Reset();

            logWriter.Debug(PayloadLoader.DecryptText(66572));

            DliItemInfo info = e.UserData as DliItemInfo;

            StringBuilder infoBuffer = GetInfoBuffer();
            lock (infoBuffer)
            {
                // Detection runs for ReDetect, for a playlist entry with no job yet, or for a
                // top-level item that has a job but no streams ready; any other item skips to
                // DetectionSucceeded.
                if (currentTask.mode == Mode.ReDetect ||
                    (info.Id == 0 && info.BelongsToPlaylist) ||
                    (info.Id != 0 && !info.BelongsToPlaylist && !info.ItemsReadyToDownload))
                {
                    if (currentTask.mode == Mode.ReDetect)
                    {
                        int detectionLevel = -10;
                        dlhpr.setProperty(PayloadLoader.DecryptText(66602), detectionLevel.ToString());
                    }
                    else
                    {
                        // Level -10 for full detection and always for ReDetect; otherwise -2 when
                        // audio-only optimized detection is on and -3 when not.
                        int detectionLevel = initProps.getBool(Main.Preferences.FullDetection.ToString()) ? -10 :
                            initProps.getBool(Main.Preferences.AudioOnlyOptimizedDetection.ToString()) ? -2 : -3;
                        dlhpr.setProperty(PayloadLoader.DecryptText(66650), detectionLevel.ToString());
                    }

                    int retCode;

                    // A job is created when the item has none, and a new one for every ReDetect.
                    if ((info != null && info.Id == 0) || currentTask.mode == Mode.ReDetect)
                    {
                        retCode = AddDetectJob(e);
                        if (retCode != 0)
                        {
                            logWriter.Error(PayloadLoader.DecryptText(66698) + retCode);
                            // Reports the LastError already stored on the item, since AddDetectJob
                            // only returns its code.
                            ReportDetectionError((int)info.LastError);
                            detectionFreeEvent.Set();
                            return;
                        }
                    }

                    // Cancels any pending release while the shared buffer is in use; it is
                    // re-armed for 30 seconds at the end of the block.
                    infoReleaseTimer.Change(Timeout.Infinite, Timeout.Infinite);

                    DliItem detected = new DliItem(e.Url);
                    string errorKey = PayloadLoader.DecryptText(66740);

                    try
                    {
                        Main.WriteExtraDebugLogDBG(PayloadLoader.DecryptText(66766), e);

                        lock (cLocker)
                        {
                            logWriter.Debug(PayloadLoader.DecryptText(66824) + info.Id + PayloadLoader.DecryptText(66862) + currentTask.mode);
                            retCode = dlhpr.getMediaUrlInfo_raw(info.Id, GetInfoBuffer(), (uint)InfoSize);
                        }

                        Main.WriteExtraDebugLogDBG("", e);

                        // The component code is translated and stored on the item even when it is
                        // 0.
                        info.LastError = VssErrCodes.ComponentErrorToInternalError((uint)retCode);

                        if (retCode != 0)
                        {
                            logWriter.Error(PayloadLoader.DecryptText(66888) + retCode);

                            // When the response holds the error key, the text after it, with
                            // trailing characters and surrounding quotes trimmed, becomes the
                            // item's error message, converted from UTF-8.
                            if (GetInfoBuffer().ToString().Contains(errorKey))
                            {
                                string sJMessage = GetInfoBuffer().ToString().Substring(GetInfoBuffer().ToString().IndexOf(errorKey) + errorKey.Length).TrimEnd(PayloadLoader.DecryptText(66956).ToCharArray());
                                sJMessage = sJMessage.TrimStart(new char[] { '"' });
                                sJMessage = sJMessage.TrimEnd(new char[] { '"' });

                                info.LastErrorMessage = Functions.Utf8ToUnicode(sJMessage);
                            }

                            ReportDetectionError((int)info.LastError);
                            detectionFreeEvent.Set();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while querying is reported as error 100.
                        logWriter.Error(PayloadLoader.DecryptText(66964) + ex.ToString());
                        ReportDetectionError(100);
                        detectionFreeEvent.Set();
                        return;
                    }

                    // 20 KB buffer that dlhpr.getCcUrls fills with the subtitle URL list.
                    uint uiMaxStr = 20 * 1024;
                    StringBuilder strBufAdditionalParams = new StringBuilder((int)uiMaxStr);

                    // get cc urls, if necessary
                    if (initProps.getBool(Main.Preferences.DownloadSubtitles.ToString()))
                    {
                        int ccRetCode = dlhpr.getCcUrls(info.Id, strBufAdditionalParams, uiMaxStr);
                        if (ccRetCode == 0)
                        {
                            // The list is split on the separator characters, with empty pieces
                            // dropped; a non-zero result leaves CcUrls unchanged.
                            info.CcUrls = strBufAdditionalParams.ToString().Split(PayloadLoader.DecryptText(67022).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        }
                    }

                    // A successful call whose response still holds the error key is reported as
                    // error 101; here the message is stored without UTF-8 conversion.
                    if (GetInfoBuffer().ToString().Contains(errorKey))
                    {
                        string sJMessage = GetInfoBuffer().ToString().Substring(GetInfoBuffer().ToString().IndexOf(errorKey) + errorKey.Length).TrimEnd(PayloadLoader.DecryptText(67028).ToCharArray());
                        sJMessage = sJMessage.TrimStart(new char[] { '"' });
                        sJMessage = sJMessage.TrimEnd(new char[] { '"' });

                        info.LastErrorMessage = sJMessage;

                        ReportDetectionError(101);
                        detectionFreeEvent.Set();
                        return;
                    }

                    string line = GetInfoBuffer().ToString();

                    PropsProvider mediaProps = new PropsProvider((IPropsReader)null);
                    VideoInfoDeserializer deserializer = new VideoInfoDeserializer(mediaProps);

                    // The response is parsed into mediaProps and the stream list; a non-zero
                    // result is reported as error 103.
                    uint parseResult = deserializer.parse(line);
                    if (parseResult != 0)
                    {
                        logWriter.Error(PayloadLoader.DecryptText(67036) + parseResult.ToString() + PayloadLoader.DecryptText(67092) + deserializer.getLastError());
                        ReportDetectionError(103);
                        detectionFreeEvent.Set();
                        return;
                    }

                    // 1. setup the temporary variables
                    int duration = 0;
                    string thumbnailLink = "";
                    string title = "";
                    string author = "";
                    string cookies = "";
                    string uploaded = "";
                    bool isRtmp = false;

                    // 2. Extract data field values.
                    if (mediaProps.containsKey(PayloadLoader.DecryptText(67100)))
                    {
                        // Each field keeps its empty default when its key is missing.
                        duration = mediaProps.@get<int>(PayloadLoader.DecryptText(67120), 0);
                    }
                    if (mediaProps.containsKey(PayloadLoader.DecryptText(67140)))
                    {
                        thumbnailLink = mediaProps.@get<string>(PayloadLoader.DecryptText(67154), "");
                    }
                    if (mediaProps.containsKey(PayloadLoader.DecryptText(67168)))
                    {
                        title = mediaProps.@get<string>(PayloadLoader.DecryptText(67182), "");
                    }
                    if (mediaProps.containsKey(PayloadLoader.DecryptText(67196)))
                    {
                        cookies = mediaProps.@get<string>(PayloadLoader.DecryptText(67214), "");
                    }
                    if (mediaProps.containsKey(PayloadLoader.DecryptText(67232)))
                    {
                        author = mediaProps.@get<string>(PayloadLoader.DecryptText(67244), "");
                    }
                    if (mediaProps.containsKey(PayloadLoader.DecryptText(67256)))
                    {
                        uploaded = mediaProps.@get<string>(PayloadLoader.DecryptText(67288), "");
                    }
                    if (mediaProps.containsKey(PayloadLoader.DecryptText(67320)))
                    {
                        // The item is treated as RTMP only when the flag equals exactly 1.
                        isRtmp = mediaProps.@get<int>(PayloadLoader.DecryptText(67336), 0) == 1;
                    }

                    // RTMP items need both activation and the plugin check: an exception from the
                    // check gives error 1, no activation 4001, and a missing plugin 4002.
                    if (isRtmp)
                    {
                        bool bCanDownloadRtmp = false;
                        try
                        {
                            bCanDownloadRtmp = GetRtmpDownloader().is3rdPluginInstalled();
                        }
                        catch (Exception exc)
                        {
                            logWriter.Error(PayloadLoader.DecryptText(67352) + exc.ToString());
                            ReportDetectionError(1);
                            detectionFreeEvent.Set();
                            return;
                        }

                        bool bRegistered = initProps.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString());

                        if (!bRegistered || !bCanDownloadRtmp)
                        {
                            string sE = !bRegistered ? PayloadLoader.DecryptText(67458) : PayloadLoader.DecryptText(67414);

                            logWriter.Error(sE);

                            ReportDetectionError(!bRegistered ? 4001 : 4002);
                            detectionFreeEvent.Set();
                            return;
                        }
                    }

                    // 3. fix some values
                    // -> unified date
                    DateTime dt;
                    // A date that cannot be parsed is stored as cleaned-up text instead.
                    if (DownloadItemHelper.TryParseDate(uploaded, out dt))
                    {
                        info.UploadDate = dt;
                    }
                    else
                    {
                        uploaded = uploaded.Replace(PayloadLoader.DecryptText(67574), "");
                        uploaded = uploaded.Replace(PayloadLoader.DecryptText(67580), "");
                        uploaded = uploaded.Replace(PayloadLoader.DecryptText(67586), PayloadLoader.DecryptText(67592));
                        uploaded = uploaded.Replace(PayloadLoader.DecryptText(67598), PayloadLoader.DecryptText(67604));
                        info.UploadDateStr = uploaded;
                    }

                    info.Cookies = cookies;
                    info.StreamDefs = deserializer.m_vStreams;

                    // check if video is found at all
                    if (deserializer.m_vStreams.Count == 0)
                    {
                        // An empty stream list is reported as error 103.
                        logWriter.Error(PayloadLoader.DecryptText(67610));
                        ReportDetectionError(103);
                        detectionFreeEvent.Set();
                        return;
                    }

                    // create a list of available media streams.
                    info.FullDownloadMode = true;

                    // Streams are numbered 1, 2, 3 in list order; these are the ids
                    // GetStreamDefById later matches against SelectedItemFileId.
                    uint uiId = 1;
                    foreach (VssHelpers.StreamDef vSdef in info.StreamDefs)
                    {
                        vSdef.Id = (ulong)(uiId++);
                    }

                    // Pass the results back.
                    detected.Title = title;
                    // The detected item is a new DliItem that shares the same info object, so
                    // changes made through either are seen by both.
                    detected.Duration = duration;
                    detected.User = author;
                    detected.ThumbnailUrl = thumbnailLink;
                    detected.UserData = info;

                    info.ItemsReadyToDownload = true;

                    // UrlType 70 sends the item down the RTMP branch of StartDownload.
                    if (isRtmp)
                    {
                        info.UrlType = 70;
                    }

                    try
                    {
                        Main.WriteExtraDebugLogDBG(PayloadLoader.DecryptText(67670), e);
                        logWriter.Debug(PayloadLoader.DecryptText(67720) + info.Id + PayloadLoader.DecryptText(67748) + currentTask.mode);
                        // The dlhpr job is removed once its data has been read; a failure is only
                        // logged.
                        dlhpr.dlhpr_removeJob(info.Id);
                        Main.WriteExtraDebugLogDBG("", e);
                    }
                    catch (Exception ex)
                    {
                        logWriter.Error(PayloadLoader.DecryptText(67776) + ex.ToString());
                    }

                    if (!isStopped && e.Thumbnail == null)
                        DownloadItemHelper.LoadThumbnail(detected);

                    // The output name is prepared at detection time, so listeners of the detection
                    // event can already see it.
                    PrepareOutputFileNames(detected);

                    if (detectCompletedEventHandler != null && !isStopped)
                    {
                        detectCompletedEventHandler.Invoke(parentId, childId, detected);
                    }
                }

                // Arms the 30-second release of the shared buffer.
                infoReleaseTimer.Change(30000, Timeout.Infinite);
            }

            // Also reached when no detection was needed for the item.
            state = State.DetectionSucceeded;
            detectionFreeEvent.Set();

            logWriter.Debug(PayloadLoader.DecryptText(67834));
        }

        void CalcDownloadSpeedThreadFunction(object obj)
        {
            logWriter.Debug(PayloadLoader.DecryptText(67864));

            DliItem dli = obj as DliItem;

            if (dli != null)
            {
                percentOld = 0;

                // Samples progress every speedPollingInterval ms and reports the gain as KB/s;
                // ends at 100%, on stop, when the item is no longer Downloading, or when a sample
                // shows no gain.
                while (true)
                {
                    if (isStopped)
                    {
                        logWriter.Debug(PayloadLoader.DecryptText(67986));
                        return;
                    }

                    if (dli.Progress >= 100)
                        break;

                    // Waits in 300 ms steps while the item is queued or has not started.
                    if (dli.State == DliItem.ItemState.Enqueued || dli.Progress == 0)
                    {
                        Thread.Sleep(300);
                        continue;
                    }

                    if (dli.State != DliItem.ItemState.Downloading)
                        break;

                    float percent = dli.Progress;

                    // conversion percent to bytes
                    double newProgress = (float)(dli.UserData as DliItemInfo).GetSelectedFormat().Size * (percent - percentOld) / 100f;
                    // A sample with no gain ends the thread.
                    if (newProgress <= 0)
                        return;

                    // Example: size 10,485,760 bytes and progress 10 to 11 give 104,857.6 bytes,
                    // /1024 = 102.4 KB, /1000 ms * 1000 = 102.4 KB/s.
                    double dSpeedCalc = newProgress / 1024d / speedPollingInterval * 1000d;

                    percentOld = percent;

                    if (!isStopped && calcDownloadSpeedEventHandler != null)
                    {
                        calcDownloadSpeedEventHandler.Invoke(parentId, childId, dSpeedCalc);
                    }

                    Thread.Sleep(speedPollingInterval);
                }
            }

            logWriter.Debug(PayloadLoader.DecryptText(68112));
        }

        void ResumeDownload(DliItem e)
        {
            DliItemInfo info = e.UserData as DliItemInfo;

            int nRetCODE = 0;

            // The audio id is resumed when set, otherwise the video id.
            uint id = info.DownloadAudioId > 0 ? info.DownloadAudioId : info.DownloadVideoId;

            nRetCODE = dlhpr.resumeDownload(id);

            // A failure raises the error event and returns without changing state.
            if (nRetCODE != 0)
            {
                logWriter.Debug(PayloadLoader.DecryptText(68236) + id + PayloadLoader.DecryptText(68302) + nRetCODE);

                if (!isStopped && errorEventHandler != null)
                {
                    errorEventHandler.Invoke(parentId, childId, nRetCODE);
                }
                return;
            }

            info.StartDownloadTime = DateTime.Now;

            logWriter.Debug(PayloadLoader.DecryptText(68326));

            // The phase is taken from this item's own ids, since the shared state may come from
            // another item.
            state = info.DownloadAudioId > 0 ? State.DownloadVideoSuccessful : State.DetectionSucceeded;

            // WaitForDownload picks the id to poll from state, so state must be set first.
            WaitForDownload(e);

            // Post-processing runs only when the video phase was resumed; a resumed audio phase
            // ends after the wait.
            if (info.DownloadAudioId == 0)
            {
                VssHelpers.StreamDef vsDef = VssHelpers.GetStreamDefById(info.StreamDefs, info.SelectedItemFileId);

                bool bHlsRadioButtonChecked = initProps.@get<bool>(Main.Preferences.ConversionNeeded.ToString());

                // As in Download, an audio-format stream is converted unless ConversionNeeded is
                // set, and a video-only stream gets its audio merged.
                if (!bHlsRadioButtonChecked && state == State.DownloadVideoSuccessful &&
                    vsDef.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO)
                {
                    nRetCODE = ConvertAudio(e);
                }

                if (isStopped)
                    return;

                if (state == State.DownloadVideoSuccessful && vsDef.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY)
                {
                    nRetCODE = UniteAudioAndVideo(e);
                }
            }

            // Completion needs no stop, no failed state and a zero result from post-processing.
            if (!isStopped && !IsFailedState(state) && downloadCompletedEventHandler != null && nRetCODE == 0)
            {
                downloadCompletedEventHandler.Invoke(parentId, childId);
            }
        }

        void DownloadThumbnail(DliItem e)
        {
            VssHelpers.StreamDef vsDef = (e.UserData as DliItemInfo).GetSelectedFormat();

            // Skipped when a JPEG format is selected or when there is no thumbnail URL.
            if (vsDef != null && vsDef.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_JPEG)
                return;

            if (string.IsNullOrEmpty(e.ThumbnailUrl))
                return;

            Uri uriThumbnail = new Uri(e.ThumbnailUrl);

            WebClient client = new WebClient();

            string folder = (e.UserData as DliItemInfo).OutputFolder;

            // Falls back to the system temp folder; a failed folder creation is ignored, and the
            // download below then fails and is logged.
            if (string.IsNullOrEmpty(folder))
                folder = Path.GetTempPath();

            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch (Exception)
                {
                }
            }

            string fnThumbnail = FileUtils.GetTempFileName(e.Title, folder, PayloadLoader.DecryptText(68394) + e.Title) + PayloadLoader.DecryptText(68418);

            try
            {
                // The path is stored before the download, so it stays set even when the download
                // fails, and StartDownload does not try again.
                e.YTArtworkPath = fnThumbnail;
                client.DownloadFile(uriThumbnail, e.YTArtworkPath);
            }
            catch (Exception e1)
            {
                logWriter.Debug(PayloadLoader.DecryptText(68430) + e1.ToString());
            }
        }

        void StartDownload(DliItem e)
        {
            logWriter.Debug(PayloadLoader.DecryptText(68482));

            // The thumbnail is fetched only once per item.
            if (string.IsNullOrEmpty(e.YTArtworkPath))
            {
                DownloadThumbnail(e);
            }

            DliItemInfo info = e.UserData as DliItemInfo;

            VssHelpers.StreamDef vsDef = VssHelpers.GetStreamDefById(info.StreamDefs, info.SelectedItemFileId);
            string sDownloadUrl = vsDef.StreamUrl;

            if (info.UrlType == 70)
            {
                // An uninitialised manager fails the video download with error -1 and nothing is
                // started.
                if (!GetRtmpDownloader().isInitialized())
                {
                    logWriter.Error(PayloadLoader.DecryptText(68536));
                    state = State.DownloadVideoFailed;

                    if (!isStopped && errorEventHandler != null)
                    {
                        errorEventHandler.Invoke(parentId, childId, -1);
                    }
                }
                else
                {
                    // Reset before starting, so a signal left by an earlier download or Stop
                    // cannot end the wait early, and reset again afterwards for the next use.
                    downloadFinishedEvent.Reset();

                    info.DownloadVideoId = (uint)GetRtmpDownloader().startDownload(
                        PayloadLoader.DecryptText(68520),
                        e.Url,
                        e.Title,
                        info.OutputFileNameAfterDownloading,
                        vsDef.FormatId
                    );

                    info.StartDownloadTime = DateTime.Now;

                    // Blocks until OnRtmpDownloadComplete, OnRtmpDownloadFailed or Stop sets the
                    // event.
                    downloadFinishedEvent.WaitOne();
                    downloadFinishedEvent.Reset();
                }
            }
            else
            {
                // Other URLs are downloaded by dlhpr to the prepared file with the item's cookies,
                // then polled by WaitForDownload.
                info.DownloadVideoId = dlhpr.download(
                    sDownloadUrl,
                    Functions.UnicodeToByteArray(info.OutputFileNameAfterDownloading),
                    info.Cookies
                );

                info.StartDownloadTime = DateTime.Now;

                logWriter.Debug(PayloadLoader.DecryptText(68604));

                WaitForDownload(e);
            }

            logWriter.Debug(PayloadLoader.DecryptText(68672));
        }

        int UniteAudioAndVideo(DliItem e)
        {
            logWriter.Debug(PayloadLoader.DecryptText(68710));

            int errorCode = 0;
            DliItemInfo info = e.UserData as DliItemInfo;

            string fnTempAudio = "";

            try
            {
                // A failed name build leaves the temp audio path empty and only logs the error.
                fnTempAudio = Path.ChangeExtension(FileUtils.GetTempFileName(e.Title, info.OutputFolder, ""), PayloadLoader.DecryptText(68748));
                logWriter.Debug(PayloadLoader.DecryptText(68760) + fnTempAudio);
            }
            catch (Exception exc)
            {
                logWriter.Debug(PayloadLoader.DecryptText(68786) + exc.ToString());
            }

            // Get audio stream info, because we are doing silent download in audio stream.
            List<VssHelpers.StreamDef> audioDefs = info.GetAudioStreams();

            // With no audio stream the video file is kept as it is and 0 is returned.
            if (audioDefs.Count <= 0)
                return errorCode;

            // The first audio stream is always the one used.
            VssHelpers.StreamDef webMediaAudioStreamDef = audioDefs[0];
            string sAudioUrl = webMediaAudioStreamDef.StreamUrl;

            info.DownloadAudioId = dlhpr.download(
                sAudioUrl,
                Functions.UnicodeToByteArray(fnTempAudio),
                info.Cookies
            );

            logWriter.Debug(PayloadLoader.DecryptText(68838));

            // State is DownloadVideoSuccessful here, so WaitForDownload polls the audio id and
            // reports the second share of the progress.
            WaitForDownload(e);

            // Any other outcome returns 0 without merging.
            if (state != State.DownloadAudioSucceeded)
                return errorCode;

            string fnTemp = Path.ChangeExtension(FileUtils.GetTempFileName(e.Title, info.OutputFolder, ""), PayloadLoader.DecryptText(68890));

            uint errcn = 0;

            // Moves the finished video aside so the merged file can take its name; a locked file
            // is retried every 300 ms up to 800 times, about four minutes, then merging goes ahead
            // anyway.
            while (true)
            {
                try
                {
                    // Make sure the output files do not exist, otherwise mmconv will crash.
                    if (File.Exists(fnTemp))
                    {
                        File.Delete(fnTemp);
                    }

                    File.Move(info.OutputFileNameAfterDownloading, fnTemp);
                    break;
                }
                catch (IOException exc)
                {
                    if (logWriter != null)
                        logWriter.Warning(PayloadLoader.DecryptText(68900) + info.OutputFileNameAfterDownloading + PayloadLoader.DecryptText(68992) + exc.Message);

                    if ((++errcn) > 800)
                    {
                        if (logWriter != null)
                        {
                            logWriter.Error(PayloadLoader.DecryptText(69010) + info.OutputFileNameAfterDownloading + PayloadLoader.DecryptText(69102) + exc.Message);
                        }

                        break;
                    }

                    Thread.Sleep(300);
                }
            }

            // Writes the merged file under the original download name.
            errorCode = mmconv.uniteStreams(fnTemp, fnTempAudio, info.OutputFileNameAfterDownloading);

            logWriter.Debug(PayloadLoader.DecryptText(69120));

            if (errorCode != 0 && !isStopped && errorEventHandler != null)
            {
                errorEventHandler.Invoke(parentId, childId, errorCode);
            }

            // Both temp files are deleted whatever the merge result; a delete failure is only
            // logged.
            try
            {
                if (File.Exists(fnTemp))
                    File.Delete(fnTemp);

                if (File.Exists(fnTempAudio))
                    File.Delete(fnTempAudio);
            }
            catch (IOException exc)
            {
                if (logWriter != null)
                    logWriter.Error(PayloadLoader.DecryptText(69174) + exc.Message);
            }

            return errorCode;
        }

        int ConvertAudio(DliItem e)
        {
            logWriter.Debug(PayloadLoader.DecryptText(69228));

            int errorCode = 0;
            DliItemInfo info = e.UserData as DliItemInfo;

            string fnTemp = "";

            try
            {
                fnTemp = Path.ChangeExtension(FileUtils.GetTempFileName(e.Title, info.OutputFolder, ""), PayloadLoader.DecryptText(69276));
            }
            catch (Exception exc)
            {
                logWriter.Debug(PayloadLoader.DecryptText(69286) + exc.ToString());
            }

            // Moves the downloaded file to a temp name and removes any file left at the original
            // name, so the conversion can write there; a move failure is only logged.
            try
            {
                if (File.Exists(fnTemp))
                    File.Delete(fnTemp);

                File.Move(info.OutputFileNameAfterDownloading, fnTemp);

                if (File.Exists(info.OutputFileNameAfterDownloading))
                    File.Delete(info.OutputFileNameAfterDownloading);
            }
            catch (IOException exc)
            {
                if (logWriter != null)
                    logWriter.Error(PayloadLoader.DecryptText(69338) + exc.Message);
            }

            // Converts the temp file back into the original output name.
            errorCode = mmconv.audioConvRaw(fnTemp, info.OutputFileNameAfterDownloading);

            logWriter.Debug(PayloadLoader.DecryptText(69414));

            if (errorCode != 0)
            {
                if (logWriter != null)
                    logWriter.Error(PayloadLoader.DecryptText(69468) + errorCode);

                if (!isStopped && errorEventHandler != null)
                {
                    errorEventHandler.Invoke(parentId, childId, errorCode);
                }
            }

            // The temp file is deleted whether or not the conversion succeeded.
            try
            {
                if (File.Exists(fnTemp))
                    File.Delete(fnTemp);
            }
            catch (IOException exc)
            {
                if (logWriter != null)
                    logWriter.Error(PayloadLoader.DecryptText(69522) + exc.Message);
            }

            return errorCode;
        }

        int PrepareOutputFileNames(DliItem e)
        {
            string fileName = "";
            DliItemInfo info = e.UserData as DliItemInfo;
            int index = -1;

            // Playlist entries use the playlist item's IndexToAddToFileName; other items pass -1.
            if (info.BelongsToPlaylist && currentTask != null)
            {
                index = (((DliItem)currentTask.item).UserData as DliItemInfo).IndexToAddToFileName;
            }

            fileName = DownloadItemHelper.BuildOutputFileName(initProps, e, extension, index, false);

            // An empty output folder takes the configured default.
            if (string.IsNullOrEmpty(info.OutputFolder))
            {
                info.OutputFolder = initProps.getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString());
            }

            // When the folder cannot be created, the configured default folder is used instead.
            if (!Directory.Exists(info.OutputFolder))
            {
                try
                {
                    Directory.CreateDirectory(info.OutputFolder);
                }
                catch (Exception exc)
                {
                    logWriter.Debug(PayloadLoader.DecryptText(69576) + info.OutputFolder + PayloadLoader.DecryptText(69644) + exc.ToString());
                    info.OutputFolder = initProps.getString(DVDVideoSoft.AppFxApi.Defs.PN.OutputFolder.ToString());
                }
            }

            fileName = Path.Combine(info.OutputFolder, fileName);

            // The converted-file name is built with the last flag true; with SkipDownloading on
            // and that file present, the item is reported complete and -1 tells Download to stop.
            string convertedFileName = DownloadItemHelper.BuildOutputFileName(initProps, e, extension, index, true);
            convertedFileName = Path.Combine(info.OutputFolder, convertedFileName);

            if (initProps.getBool(Main.Preferences.SkipDownloading.ToString()) && File.Exists(convertedFileName))
            {
                info.OutputFileNameAfterDownloading = convertedFileName;
                info.OutputFileNameAfterConversion = convertedFileName;

                if (!isStopped && downloadCompletedEventHandler != null)
                {
                    downloadCompletedEventHandler.Invoke(parentId, childId);
                }
                return -1;
            }

            // Unless overwriting is allowed, an existing file gets an index appended by
            // FileUtils.AppendIndexToFileName.
            if (!initProps.getBool(Main.Preferences.OverrideExistingFiles.ToString()) && File.Exists(fileName))
            {
                fileName = FileUtils.AppendIndexToFileName(fileName);
            }

            fileName = FileUtils.MakeCorrectPathLenght(fileName);
            info.OutputFileNameAfterDownloading = fileName;

            return 0;
        }

        bool IsProxyConfigured()
        {
            ProxyConfiguration pc = (ProxyConfiguration)initProps.getInt(DVDVideoSoft.AppFxApi.Defs.CommonPN.UseProxy.ToString());

            // True only when UseProxy is non-zero and a proxy address is set.
            return (int)pc != 0 && !string.IsNullOrEmpty(initProps.getString(DVDVideoSoft.AppFxApi.Defs.PN.ProxyAddress.ToString()));
        }

        int GetNumberOfConnections()
        {
            // Through a proxy the proxy setting is used; otherwise a value strictly between 0 and
            // the default is kept, a non-activated install gets the default, and an activated one
            // gets the setting with the accelerated default as fallback.
            if (IsProxyConfigured())
            {
                return initProps.@get<int>(Main.Preferences.NumberOfConnectionsThroughProxy.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS_THROUGH_PROXY);
            }

            int n = initProps.@get<int>(Main.Preferences.NumberOfConnections.ToString(), 0);

            // Check if value is correct
            if (n < Main.DEFAULT_NR_OF_CONNECTIONS && n > 0)
                return n;

            if (!initProps.getBool(DVDVideoSoft.AppFxApi.Defs.PN.IsActivated.ToString()))
                return Main.DEFAULT_NR_OF_CONNECTIONS;

            return initProps.@get<int>(Main.Preferences.NumberOfConnections.ToString(), Main.DEFAULT_NR_OF_CONNECTIONS_WITH_ACCELERATION);
        }

        void Download(DliItem e)
        {
            logWriter.Debug(PayloadLoader.DecryptText(69650));

            try
            {
                int nNumberOfConnections = initProps.getInt(Main.Preferences.NumberOfConnections.ToString());

                // Dynamically control download thread count
                if (nNumberOfConnections > 0)
                {
                    // The thread count is set only when the setting is above 0.
                    dlhpr.setProperty(dlhpr.s_pszConfig_downloadThreadCount, nNumberOfConnections.ToString());
                }

                // Dynamically control download speed
                ulong nLimitSpeed = (ulong)initProps.@get<int>(Main.Preferences.DownloadMaxSpeed.ToString(), 0);
                // The speed limit is always set, 0 when none is configured.
                dlhpr.setProperty(dlhpr.s_pszConfig_maxDownloadSpeed, nLimitSpeed.ToString());

                DliItemInfo info = e.UserData as DliItemInfo;

                // Items without streams return without any event.
                if (info.StreamDefs == null || info.StreamDefs.Count <= 0)
                    return;

                VssHelpers.StreamDef vsDef = VssHelpers.GetStreamDefById(info.StreamDefs, info.SelectedItemFileId);

                // Detect if we need to download only video
                isDownloadVideoOnly = vsDef.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY;

                int ret = PrepareOutputFileNames(e);
                // -1 from PrepareOutputFileNames means the converted file already exists and
                // completion was already reported.
                if (ret != 0)
                    return;

                StartDownload(e);

                if (isStopped)
                    return;

                bool bHlsRadioButtonChecked = initProps.@get<bool>(Main.Preferences.ConversionNeeded.ToString());

                // An audio-format stream is converted only when ConversionNeeded is off and the
                // download succeeded.
                if (!bHlsRadioButtonChecked && state == State.DownloadVideoSuccessful &&
                    vsDef.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO)
                {
                    ret = ConvertAudio(e);
                }

                // A video-only stream gets the first audio stream merged into it after a
                // successful download.
                if (state == State.DownloadVideoSuccessful && isDownloadVideoOnly)
                {
                    ret = UniteAudioAndVideo(e);
                }

                // Completion needs no stop, no failed state and a zero result from the last
                // post-processing step.
                if (!isStopped && !IsFailedState(state) && downloadCompletedEventHandler != null && ret == 0)
                {
                    downloadCompletedEventHandler.Invoke(parentId, childId);
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged and reported as error -1.
                if (logWriter != null)
                    logWriter.Error(PayloadLoader.DecryptText(69686) + exc.ToString());

                if (!isStopped && errorEventHandler != null)
                {
                    errorEventHandler.Invoke(parentId, childId, -1);
                }
            }

            logWriter.Debug(PayloadLoader.DecryptText(69724) + isStopped);
        }

        bool IsFailedState(State s)
        {
            return s == State.DetectionFailed ||
                   s == State.DownloadVideoFailed ||
                   s == State.DownloadAudioFailed ||
                   s == State.ConversionFailed;
        }

        void WaitForDownload(object e)
        {
            DliItem dli = e as DliItem;
            DliItemInfo info = dli.UserData as DliItemInfo;

            // State DownloadVideoSuccessful on entry means this call waits for the separate audio
            // stream; the id polled follows the same rule.
            bool isAudioPhase = state == State.DownloadVideoSuccessful;
            bool isVideoOnly = VssHelpers.GetStreamDefById(info.StreamDefs, info.SelectedItemFileId).VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY;

            List<VssHelpers.StreamDef> audioDefs = info.GetAudioStreams();

            long audioSize = 0;
            if (audioDefs != null && audioDefs.Count > 0)
                audioSize = (long)audioDefs[0].Size;

            long videoSize = (long)VssHelpers.GetStreamDefById(info.StreamDefs, info.SelectedItemFileId).Size;

            // For a video-only stream the progress bar is split: audio 20 MB and video 80 MB give
            // audioShare 0.2 + 0.4 = 0.6 and videoShare 0.8 - 0.4 = 0.4, so video fills 0 to 40%
            // and audio 40 to 100%.
            double audioShare = (double)audioSize / (double)(audioSize + videoSize) + 0.4;
            double videoShare = (double)videoSize / (double)(audioSize + videoSize) - 0.4;

            uint downloadId = state == State.DownloadVideoSuccessful ? info.DownloadAudioId : info.DownloadVideoId;

            // Speed sampling runs in every case except the audio phase of a video-only stream.
            if (!isVideoOnly || !isAudioPhase)
            {
                Thread speedThread = new Thread(new ParameterizedThreadStart(CalcDownloadSpeedThreadFunction));
                speedThread.Start(dli);
            }

            while (true)
            {
                if (isStopped)
                    return;

                // A paused item is checked every 100 ms without polling dlhpr.
                if (dli.State == DliItem.ItemState.Paused)
                {
                    Thread.Sleep(100);
                    continue;
                }

                int error = 0;
                long downloaded = 0;
                bool finished = false;

                dlhpr.getProgress(downloadId, ref downloaded, ref error, ref finished);

                // An error fails the current phase: DownloadVideoFailed when state was
                // DetectionSucceeded, DownloadAudioFailed otherwise.
                if (error != 0)
                {
                    if (!isStopped && errorEventHandler != null)
                    {
                        errorEventHandler.Invoke(parentId, childId, error);
                    }

                    state = state == State.DetectionSucceeded ? State.DownloadVideoFailed : State.DownloadAudioFailed;
                    return;
                }

                if (double.IsInfinity(downloaded))
                    downloaded = isAudioPhase ? audioSize : videoSize;

                // Progress is sent only while the received amount is below the expected size of
                // the current phase.
                if (downloaded < (isAudioPhase ? audioSize : videoSize))
                {
                    double percent;
                    if (!isVideoOnly)
                        percent = (double)downloaded / (double)videoSize * 100d;
                    else if (!isAudioPhase)
                        percent = (double)downloaded / (double)videoSize * 100d * videoShare;
                    else
                        percent = (double)downloaded / (double)audioSize * 100d * audioShare + videoShare * 100d;

                    if (!isStopped && progressEventHandler != null)
                    {
                        progressEventHandler.Invoke(parentId, childId, percent);
                    }
                }

                if (finished)
                {
                    logWriter.Debug(PayloadLoader.DecryptText(69800));

                    // The final 100% is skipped for the video phase of a video-only stream,
                    // because the audio phase still follows.
                    if (!isStopped && (isAudioPhase || !isVideoOnly) && progressEventHandler != null)
                    {
                        progressEventHandler.Invoke(parentId, childId, 100d);
                    }

                    // Success moves state on one phase: DetectionSucceeded to
                    // DownloadVideoSuccessful, or on to DownloadAudioSucceeded.
                    state = state == State.DetectionSucceeded ? State.DownloadVideoSuccessful : State.DownloadAudioSucceeded;
                    return;
                }

                // Polls dlhpr every 300 ms.
                Thread.Sleep(300);
            }
        }
    }
}
