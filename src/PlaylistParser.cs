/*
 * Queues playlist-parsing tasks and processes them one at a time on a single background thread.
 * AddTask and RemoveTask change the shared task list under mTaskListSync and call Start while
 * tasks remain. The worker takes tasks from the front of the list and passes each URL and its type
 * values to dlhpr.parsePlaylist with two reused output buffers. It then removes the job and
 * reports the result code and buffer text through completedEventHandler. Stop sets a flag the
 * worker checks between tasks and stops the current URL's parse, and StopImmediatly also aborts
 * the thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using DVDVideoSoft.Utils;

namespace FreeAllDownload
{
    public class PlaylistParser
    {
        /// <summary>
        /// Receives the task id, the result code from parsePlaylist, and the info and URL buffer
        /// texts after each passes through Functions.Utf8ToUnicode.
        /// </summary>
        public delegate void OnCompletedEventHandler(uint taskID, int nErrCode, string sInfo, string sPlaylistUrls);

        private ILogWriter logger;

        private Thread mParseThread;

        /// <summary>
        /// Capacity of the info buffer and the size limit passed with it to parsePlaylist; the
        /// static constructor sets it to 5000.
        /// </summary>
        private static uint cInfoErrorMessageMaxLen;
        private StringBuilder mInfoBuffer;


        private StringBuilder mUrlBuffer;
        /// <summary>
        /// Capacity of the URL buffer and the limit passed with it to parsePlaylist; the static
        /// constructor sets it to 84,000,000.
        /// </summary>
        private static uint cUrlBufferMaxLength;

        //These lists are used in a way, which seems to be thread safe so far
        //if we add new thread changes, we have to check and add sync functions, if needed
        private List<TaskInfo> mTaskList;
        private Object mTaskListSync;

        //Retrieved in Thread, no lock needed
        private TaskInfo mCurrentTask;

        //value is checked in Worker-Thread only
        private bool mAbortSignal;

        //callbacks
        public OnCompletedEventHandler completedEventHandler;
        //----------------------------------------------------------------------
        //Functions
        //----------------------------------------------------------------------
        private TaskInfo getTaskById(uint taskId)
        {
            // Returns null for an empty list or an unknown id; List.Remove(null) then finds
            // nothing, so RemoveTask leaves the list unchanged.
            if (mTaskList == null || mTaskList.Count <= 0) return null;

            foreach (TaskInfo m in mTaskList)
            {
                if (m.TaskId == taskId) return m;
            }

            return null;
        }

        //###################################################################################
        // These functions are public interface

        //----------------------------------------------------------------------
        public void AddTask(uint taskId, string sUrl, int nOriginalUrlType, int nSubType)
        {
            lock (mTaskListSync)
            {
                mTaskList.Add(new TaskInfo(taskId, sUrl, nOriginalUrlType, nSubType));

                // Start returns false while a worker is alive, so adding to a busy parser only
                // queues the task.
                if (0 < mTaskList.Count) Start();
            }
        }

        //----------------------------------------------------------------------
        public void RemoveTask(uint taskId)
        {
            lock (mTaskListSync)
            { 
              //is current task?
              if (mCurrentTask != null && mCurrentTask.TaskId == taskId)
              {
                  // The worker still holds this task, so after the parse returns it still calls
                  // dlhpr_removeJob and the completion callback for it.
                  dlhpr.stopParsingPlaylist((string)mCurrentTask.Url);
                  mCurrentTask = null;
              }
              // A task the worker has already taken is no longer in the list, so only queued tasks
              // are removed here.
              mTaskList.Remove(getTaskById(taskId));

              if (0 < mTaskList.Count) Start();
            }
        }

        //----------------------------------------------------------------------
        public void RemoveAllTasks()
        {
            lock (mTaskListSync)
            {
                // Setting the abort flag first makes the worker exit before its next task and skip
                // its own restart.
                Stop();
                mCurrentTask = null;

                mTaskList.Clear();
            }
        }

        //----------------------------------------------------------------------
        private TaskInfo getCurrentTask()
        {
            TaskInfo m = null;

            // Taking and removing the head under the lock processes tasks in insertion order:
            // adding 1, 2 and 3 gives 1, then 2, then 3.
            lock(mTaskListSync)
            if (mTaskList.Count > 0)
            {
                m = mTaskList[0];
                mTaskList.Remove(m);
            }

            return m;
        }

        //############################################################################
        // Thread Control
        //----------------------------------------------------------------------
        // Constructor
        public PlaylistParser(ILogWriter log = null)
        {
            mTaskListSync = new object();
            mTaskList = new List<TaskInfo>();

            // The worker sets both buffers to null when it exits, so Start creates them again.
            mInfoBuffer = new StringBuilder((int)(PlaylistParser.cInfoErrorMessageMaxLen));
            mUrlBuffer = new StringBuilder((int)(PlaylistParser.cUrlBufferMaxLength));

            SetLogger(log);
        }

        //----------------------------------------------------------------------
        public void SetLogger(ILogWriter log)
        {
            logger = log;
        }

        
        //----------------------------------------------------------------------
        public bool Start()
        {
            //already running
            if (mParseThread != null && mParseThread.IsAlive) return false;

            mUrlBuffer = new StringBuilder((int)(PlaylistParser.cUrlBufferMaxLength));
            mInfoBuffer = new StringBuilder((int)(PlaylistParser.cInfoErrorMessageMaxLen));

            mParseThread = new Thread(parseThread);

            mParseThread.Start();

            return true;
        }

        //----------------------------------------------------------------------
        public bool StopImmediatly()
        {            
            // The flag and the parse stop are set before the thread is aborted.
            Stop();

            if (mParseThread != null)
            {
                //even if we use Abort(), it might not be possible to call StopUpload asynchrnonously.
                //This is the same problem we have with the UploadAPIAdapter.
                if (mParseThread.IsAlive) mParseThread.Abort();
            }

            return true;
        }

        //----------------------------------------------------------------------
        public bool Stop()
        {
            // The worker reads this only between tasks and when it exits; a parse already running
            // continues until dlhpr stops it.
            mAbortSignal = true;

            //Stop currently parsing playlist
            TaskInfo task = mCurrentTask;
            if (task != null) dlhpr.stopParsingPlaylist((string)task.Url);

            return true;
        }

        //##################################################################################
        // (private) Worker Thread 
        //----------------------------------------------------------------------
        // Called from WorkerThread Only
        private void parseThread()
        {
            Int32 result;

            if (logger != null) logger.Debug(Localization.PayloadLoader.DecryptText(69860));

            // Reset at worker start so a Stop from an earlier run does not end this one.
            this.mAbortSignal = false;

            do
            {
                if (mTaskList.Count <= 0) break;

                TaskInfo task = getCurrentTask();
                if (task == null) break;
                mCurrentTask = task;

                // The task has already been dequeued here, so a stop at this point drops it
                // without a callback.
                if (mAbortSignal) break;

                // Clearing Length keeps the capacity and keeps the previous task's text out of
                // this task's result.
                mUrlBuffer.Length = 0;
                mInfoBuffer.Length = 0;

                result = dlhpr.parsePlaylist((string)task.Url, task.OriginalUrlType, task.SubType,
                                                      mInfoBuffer, cInfoErrorMessageMaxLen, mUrlBuffer, cUrlBufferMaxLength);

                // Remove job after parsing
                dlhpr.dlhpr_removeJob(task.TaskId);

                // Runs on the worker thread, after the job has been removed.
                if (completedEventHandler != null)
                    this.completedEventHandler.Invoke(task.TaskId, result, Functions.Utf8ToUnicode(mInfoBuffer.ToString()).ToString(),
                        Functions.Utf8ToUnicode(mUrlBuffer.ToString()));
            } while (true);

            //we are done with task list, release the buffers
            lock (mTaskListSync)
            {
                // Shrinking capacity before dropping the references releases the large URL buffer
                // ahead of the GC.Collect below.
                mUrlBuffer.Length = 0;
                mInfoBuffer.Length = 0;
                mUrlBuffer.Capacity = 1;
                mInfoBuffer.Capacity = 1;
                mUrlBuffer = null;
                mInfoBuffer = null;

                // Tasks added while this worker was finishing get a new worker.
                mParseThread = null;
                // Clearing mParseThread lets Start's alive check pass; because AddTask calls Start
                // under the same lock, a task queued while this worker was ending is picked up by
                // a new worker.
                if (!mAbortSignal && 0 < mTaskList.Count) Start();
            }

            GC.Collect();

            if (logger != null) logger.Debug(Localization.PayloadLoader.DecryptText(69936));
        }
        //######################################################################################
        //-------------------------------------------------------------
        class TaskInfo
        {
            public uint TaskId;
            /// <summary>
            /// Stored as Object and cast back to string at each use.
            /// </summary>
            public Object Url;
            public Int32 OriginalUrlType;
            public Int32 SubType;

            //-------------------------------------------------------------
            public TaskInfo(uint taskId, string sUrl, int nOriginalUrlType, int nSubType)
            {
                this.TaskId = taskId;
                this.Url = sUrl;
                this.OriginalUrlType = nOriginalUrlType;
                this.SubType = nSubType;
            }
        }
        //############################################################################

        static PlaylistParser()
        {
            PlaylistParser.cUrlBufferMaxLength = 84000000U;

            PlaylistParser.cInfoErrorMessageMaxLen = 5000U;
        }
    }
}
