// The framework's installer download for an update: fetches the installer that the update server
// names for the program (through UpdateServer, which stands in for the server:
// stubs/DVDVideoSoft.AppFx/) into the temporary folder, on a worker thread, reporting the
// percentage done; the handlers are called on that thread.
using System;
using System.IO;
using System.Net;
using System.Threading;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Runs at most one download at a time on a background thread. Start does nothing while a
    /// download runs; once the thread has cleared worker, Start can begin a new one. Handlers run
    /// on the worker thread, so a caller that updates the UI must marshal the call itself.
    /// </summary>
    public class DownloadInstallHelper
    {
        public delegate void OnProgressEventHandler(double progress);
        public delegate void OnCompletedEventHandler();
        public delegate void OnErrorEventHandler(int error);

        /// <summary>
        /// Each handler field is copied to a local before it is called, so setting it to null from
        /// another thread between the check and the call cannot throw.
        /// </summary>
        public OnProgressEventHandler progressEventHandler;
        public OnCompletedEventHandler completedEventHandler;
        public OnErrorEventHandler errorEventHandler;

        private readonly ILogWriter logger;
        private readonly Programs.ID programId;
        private readonly object locker = new object();
        /// <summary>
        /// Guarded by locker; it is non-null while a download thread is running.
        /// </summary>
        private Thread worker;
        /// <summary>
        /// volatile so the worker loop sees Stop without taking the lock.
        /// </summary>
        private volatile bool stopRequested;

        public DownloadInstallHelper(ILogWriter log, Programs.ID programId)
        {
            this.logger = log;
            this.programId = programId;
        }

        /// <summary>Where the installer is (being) written; null before the first download.</summary>
        public string OutputFilename { get; private set; }

        public bool IsRunning
        {
            get { lock (locker) return worker != null; }
        }

        public void Start()
        {
            lock (locker)
            {
                if (worker != null)
                    return;
                // Reset before the thread starts so that an earlier Stop does not end the new
                // download at once.
                stopRequested = false;
                worker = new Thread(Download);
                worker.IsBackground = true;
                worker.Start();
            }
        }

        /// <summary>Stops the download; the partial installer is removed and no handler is called.</summary>
        public void Stop()
        {
            // Only sets the flag. The loop checks it between 64 KB reads, so a slow GetResponse or
            // a blocked read delays the stop. IsRunning stays true until the thread clears worker.
            stopRequested = true;
        }

        private void Download()
        {
            int error = 0;
            try
            {
                UpdateServer.Entry entry = UpdateServer.Read(programId);
                if (entry == null)
                    throw new FileNotFoundException("The update server names no installer for " + programId + ".");

                // Set before the request so the cleanup below can delete a partial file.
                OutputFilename = Path.Combine(Path.GetTempPath(), entry.Installer);
                WebRequest request = WebRequest.Create(UpdateServer.Url(entry.Installer));
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(OutputFilename))
                {
                    // ContentLength is -1 when the server sends no length, and then no progress is
                    // reported.
                    long total = response.ContentLength;
                    long done = 0;
                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    while (!stopRequested && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        OnProgressEventHandler progress = progressEventHandler;
                        if (progress != null && total > 0)
                            progress(100.0 * done / total);
                    }
                }
            }
            catch (WebException ex)
            {
                error = UpdateServer.ErrorCode(ex);
                if (logger != null)
                    logger.Error("DownloadInstallHelper: " + ex.Message);
            }
            catch (Exception ex)
            {
                // Any failure other than a WebException reports -1.
                error = -1;
                if (logger != null)
                    logger.Error("DownloadInstallHelper: " + ex.Message);
            }

            // After a Stop or an error, the partial file is deleted and an IOException from the
            // delete is ignored; after success, the file is kept.
            if (stopRequested || error != 0)
            {
                try
                {
                    if (OutputFilename != null && File.Exists(OutputFilename))
                        File.Delete(OutputFilename);
                }
                catch (IOException)
                {
                }
            }

            lock (locker)
            {
                // Cleared before any handler runs, so a handler can call Start again.
                worker = null;
            }

            // A stop overrides both error and completion, so no handler runs even if the last read
            // had already finished the file.
            if (stopRequested)
                return;
            if (error != 0)
            {
                OnErrorEventHandler onError = errorEventHandler;
                if (onError != null)
                    onError(error);
                return;
            }
            OnCompletedEventHandler completed = completedEventHandler;
            if (completed != null)
                completed();
        }
    }
}
