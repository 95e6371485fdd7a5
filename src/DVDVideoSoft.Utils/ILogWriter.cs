namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// A named log: each message goes to the log file when its level is enabled.
    /// </summary>
    public interface ILogWriter
    {
        bool IsTraceEnabled { get; }
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarningEnabled { get; }
        bool IsErrorEnabled { get; }

        void Trace(string message);
        void Debug(string message);
        void Info(string message);
        void Warning(string message);
        void Error(string message);
    }
}
