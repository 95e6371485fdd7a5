// The framework's update checker: asks the update server whether a newer version of the program
// is out (through UpdateServer, which stands in for the server: stubs/DVDVideoSoft.AppFx/),
// compares the newest version named there with the running one and reports the result.
using System;
using System.Net;
using System.Threading;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    public class UpdateChecker
    {
        public delegate void CheckCompletedHandler(UpdateCheckResult result, string sNewVersion);

        /// <summary>Raised on the checking thread when a check ends (see checkForUpdate).</summary>
        public event CheckCompletedHandler checkCompleted;

        private readonly ILogWriter logger;
        private readonly Programs.ID programId;
        private readonly Version currentVersion;

        public UpdateChecker(ILogWriter log, Programs.ID programId, string currentVersion)
        {
            this.logger = log;
            this.programId = programId;
            this.currentVersion = Version.Parse(currentVersion);
        }

        /// <summary>The outcome of the last check.</summary>
        public UpdateCheckResult Result { get; private set; }
        /// <summary>The newest version named by the server at the last check.</summary>
        public string sNewVersion { get; private set; }
        /// <summary>What the newest version brings, as the server tells, headed by that version.</summary>
        public string sWhatsNew { get; private set; }
        /// <summary>Why the last check got no answer: the HTTP status, or the failure kind.</summary>
        public int LastErrorCode { get; private set; }

        /// <summary>
        /// Asks the update server. With showResult every outcome is reported through
        /// checkCompleted, otherwise only an available update; inBackground runs the check on a
        /// worker thread instead of the calling one.
        /// </summary>
        public void checkForUpdate(bool showResult, bool inBackground)
        {
            if (inBackground)
            {
                Thread thread = new Thread(delegate () { Check(showResult); });
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                Check(showResult);
            }
        }

        private void Check(bool showResult)
        {
            UpdateCheckResult result;
            try
            {
                UpdateServer.Entry entry = UpdateServer.Read(programId);
                LastErrorCode = 0;
                sNewVersion = entry != null ? entry.Version.ToString() : currentVersion.ToString();
                // The server's notes are headed by the version they are for, as the update
                // notice shows them.
                sWhatsNew = entry != null ? "Version " + entry.Version + ": " + entry.WhatsNew : "";
                result = entry != null && entry.Version > currentVersion
                    ? UpdateCheckResult.UpdateIsAvailable
                    : UpdateCheckResult.VersionIsUpToDate;
            }
            catch (WebException ex)
            {
                LastErrorCode = UpdateServer.ErrorCode(ex);
                result = UpdateCheckResult.NoConnection;
                if (logger != null)
                    logger.Error("UpdateChecker: " + UpdateServer.Url(UpdateServer.ProgramsFile) + ": " + ex.Message);
            }
            catch (FormatException ex)
            {
                LastErrorCode = -1;
                result = UpdateCheckResult.NoConnection;
                if (logger != null)
                    logger.Error("UpdateChecker: " + ex.Message);
            }

            Result = result;
            if (logger != null)
                logger.Info("UpdateChecker: " + result + ", newest version " + sNewVersion + ", running " + currentVersion);

            CheckCompletedHandler handler = checkCompleted;
            if (handler != null && (showResult || result == UpdateCheckResult.UpdateIsAvailable))
                handler(result, sNewVersion);
        }
    }
}
