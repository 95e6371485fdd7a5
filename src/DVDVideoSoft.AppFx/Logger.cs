using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// The program's log: every named logger writes to one file, "&lt;program&gt;.log" in the
    /// logs folder (FileUtils.GetDvsPath(AppData, Programs.LogsSubDirName), the folder the
    /// options dialog opens). LogLevel selects what is written: 0 nothing, 1 errors, 2 and
    /// warnings, 3 and information, 4 and debug messages, 5 everything. It is kept in the registry
    /// (Programs.DVS_REG_ROOT + "Logger", value "LogLevel", 5 when absent).
    /// </summary>
    public static class Logger
    {
        private static readonly string LevelKey = Programs.DVS_REG_ROOT + Defs.PN.Logger.ToString();
        private static readonly object sync = new object();
        private static int level = -1;
        private static StreamWriter writer;
        private static bool openFailed;

        /// <summary>The level in force; setting it stores it and applies it at once.</summary>
        public static int LogLevel
        {
            get
            {
                if (level < 0)
                {
                    level = Regedit.ReadInt(false, LevelKey, Defs.PN.LogLevel.ToString(), 5);
                }
                return level;
            }
            set
            {
                Regedit.WriteValue(false, LevelKey, Defs.PN.LogLevel.ToString(), value);
                level = value;
            }
        }

        public static ILogWriter GetLogger(string name)
        {
            return new LogWriter(name);
        }

        private static void Write(string levelName, string name, string message)
        {
            lock (sync)
            {
                if (writer == null && !openFailed)
                {
                    try
                    {
                        string folder = FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, Programs.LogsSubDirName);
                        Directory.CreateDirectory(folder);
                        Assembly program = typeof(Logger).Assembly;
                        writer = new StreamWriter(Path.Combine(folder, program.GetName().Name + ".log"), true);
                        writer.AutoFlush = true;
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        // Without a writable log file the program runs on unlogged.
                        openFailed = true;
                    }
                }
                if (writer != null)
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2,-7} {3} - {4}",
                        DateTime.Now, Thread.CurrentThread.ManagedThreadId, levelName, name, message));
                }
            }
        }

        private class LogWriter : ILogWriter
        {
            private readonly string name;

            public LogWriter(string name)
            {
                this.name = name;
            }

            public bool IsTraceEnabled { get { return LogLevel >= 5; } }
            public bool IsDebugEnabled { get { return LogLevel >= 4; } }
            public bool IsInfoEnabled { get { return LogLevel >= 3; } }
            public bool IsWarningEnabled { get { return LogLevel >= 2; } }
            public bool IsErrorEnabled { get { return LogLevel >= 1; } }

            public void Trace(string message) { if (IsTraceEnabled) Write("TRACE", name, message); }
            public void Debug(string message) { if (IsDebugEnabled) Write("DEBUG", name, message); }
            public void Info(string message) { if (IsInfoEnabled) Write("INFO", name, message); }
            public void Warning(string message) { if (IsWarningEnabled) Write("WARNING", name, message); }
            public void Error(string message) { if (IsErrorEnabled) Write("ERROR", name, message); }
        }
    }
}
