/*
 * Starts the program as a single instance. It first sets up a crash handler, WinForms styles and a
 * bootstrap step, then tries to take ownership of a named mutex built from the assembly name and a
 * decrypted suffix. The first copy shows a splash image from an embedded resource, hands it and an
 * optional command-line argument to the main form, and runs the message loop; if that run fails,
 * the splash is closed and an error dialog is shown. A later copy instead finds the running copy's
 * window, sends it all its arguments through WM_COPYDATA, brings it forward and exits. Each helper
 * below wraps one framework call behind object-typed parameters, and every method is marked not to
 * be inlined.
 */
using DVDVideoSoft.Presets;
using DVDVideoSoft.Utils;
using System.Diagnostics;
using FreeAllDownload.Properties;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.AppFxApi;
using System.Drawing;
using System.Resources;
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace StartupLauncher
{
    static class ApplicationStarter
    {
        /// <summary>
        /// Windows message that carries a COPYDATASTRUCT to a window of another process; the
        /// receiver can read the data only while it handles that message.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Value put in dwData to mark the message as the argument list of a second start.
        /// </summary>
        private const int StartMessageId = 100;

        /// <summary>
        /// The static reference keeps the Mutex reachable, so its handle and ownership last for the
        /// whole run and do not end when the object is collected.
        /// </summary>
        static object s_singleInstanceMutex;
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal void RunStartupSequence()
        {
            // Filled in through ref by createCrashHandler; nothing later in this method reads it.
            IntPtr crashHandler = default;
            #region Crash handler
            DVDVideoSoft.Utils.SystemHelper.createCrashHandler(ref crashHandler);
            #endregion
            #region Use WinForms XP styles
            // Both calls must come before any window is created, which is why they precede the
            // splash; SetCompatibleTextRenderingDefault throws InvalidOperationException once a
            // window exists.
            EnableVisualStyles();
            SetCompatibleTextRendering(false);
            #endregion
            StartSubsystem();
            // Element 0 is normally the program path, so the main form's argument is looked for at
            // index 1, while the whole array, path included, is forwarded to a running copy.
            string[] commandLineArgs = (string[])GetCommandLineArgs();
            string assemblyName = (string)GetAssemblyNameText(GetAssemblyName(GetExecutingAssembly()));
            bool createdNew;
            #region Mutex
            string mutexName = "";
            #region ApplicationName
            // Copies started under the same assembly name build the same name and so meet on one
            // mutex.
            mutexName = (string)ConcatTwoStrings(assemblyName, Localization.PayloadLoader.DecryptText(47738));
            #endregion
            // Overwritten by the out parameter of the Mutex constructor on the next line.
            createdNew = true;
            // Asks for initial ownership; createdNew comes back false when the named mutex already
            // exists, and this process then does not own it.
            s_singleInstanceMutex = new Mutex(true, mutexName, out createdNew);
            // Mono's named mutex is not seen by other processes: a reachable window of this
            // program (WinApi stand-in) also means that another copy runs.
            createdNew = createdNew && DVDVideoSoft.Utils.WinApi.FindWindow(assemblyName, null) == IntPtr.Zero;
            #endregion
            if (createdNew)
            {
                #region Show SplashScreen as soon as possible
                Splash splash = null;
                // A missing resource makes GetManifestResourceStream return null and the Bitmap
                // constructor throw; that and any splash failure are swallowed, leaving splash
                // null, so the catch blocks below check for null before closing it.
                try
                {
                    splash = Splash.ShowSplash(assemblyName, new Bitmap((System.IO.Stream)GetManifestResourceStream2(GetTypeFromHandle(typeof(DVDVideoSoft.Resources.CommonData).TypeHandle).Assembly, Localization.PayloadLoader.DecryptText(47752))));
                }
                catch
                {
                }
                #endregion
                try
                {
                    #region ApplicationWinMain
                    FreeAllDownload.Main mainForm = new FreeAllDownload.Main();
                    mainForm.SetSplash(splash);
                    // Only the first argument after the path is checked, and only a match at
                    // position 0 counts: an argument containing a prefix at index 5 gives 5, not
                    // 0, and is ignored.
                    if (commandLineArgs.Length > 1)
                    {
                        string argument = commandLineArgs[1];
                        if (IndexOfText(argument, Localization.PayloadLoader.DecryptText(47842)) == 0
                            || IndexOfText(argument, Localization.PayloadLoader.DecryptText(47868)) == 0)
                        {
                            mainForm.m_sUrlFromTheCommandLine = argument;
                        }
                    }
                    // Blocks until the main form closes; the mutex stays held for that whole time.
                    RunForm(mainForm);
                    #endregion
                }
                catch (CaughtAndHandledException)
                {
                    // This exception type ends start-up with no dialog: only the splash is closed.
                    if (null != splash)
                    {
                        CloseForm(splash);
                    }
                    return;
                }
                catch (TypeLoadException tl)
                {
                    if (null != splash)
                    {
                        CloseForm(splash);
                    }
                    // The dialog text is the system-error title, a decrypted piece of text, and
                    // then the exception message, in that order.
                    string errorText = (string)ConcatThreeStrings(GetSystemErrorTitle(), Localization.PayloadLoader.DecryptText(47888), GetExceptionMessage(tl));
                    ShowRetCodeForm rckForm = new ShowRetCodeForm(
                        (DVDVideoSoft.Utils.Programs.GetHumanName(assemblyName)),
                        errorText,
                        ShowRetCodeForm.Mode.SystemError);
                    SetFormIcon(rckForm, FreeAllDownload.Properties.Resources.main_icon);
                    rckForm.ShowModal(null);
                    return;
                }
                catch (Exception e)
                {
                    if (null != splash)
                    {
                        CloseForm(splash);
                    }
                    ShowRetCodeForm rckForm = new ShowRetCodeForm(
                        (DVDVideoSoft.Utils.Programs.GetHumanName(assemblyName)),
                        (string)GetExceptionMessage(e),
                        ShowRetCodeForm.Mode.InternalError);
                    // Only the InternalError dialog gets the program-page substring; the type-load
                    // dialog above is shown without it.
                    rckForm.ProgramPageUrlSubstring = DVDVideoSoft.Utils.Programs.GetProgramPageUrlSubstring(assemblyName);
                    SetFormIcon(rckForm, FreeAllDownload.Properties.Resources.main_icon);
                    rckForm.ShowModal(null);
                    return;
                }
            }
            else
            {
                // Stays zero when no other process matches, which sends control to the FindWindow
                // lookup below.
                IntPtr runningWindow = IntPtr.Zero;
                Process[] processes = (Process[])GetProcesses();
                for (int i = 0; i < processes.Length; ++i)
                {
                    Process process = processes[i];
                    // Names are compared after lowering both sides, so a process named with
                    // different letter case still matches the assembly name.
                    if (TextEquals(ToLowerText(GetProcessName(process)), ToLowerText(assemblyName)))
                    {
                        // The current process has the same name and is skipped by id; the first
                        // other match wins, even when its handle is zero.
                        if (GetProcessId(process) != GetProcessId(GetCurrentProcess()))
                        {
                            runningWindow = GetMainWindowHandle(process);
                            break;
                        }
                    }
                }
                // Under Mono MainWindowHandle is always zero: the window is then looked up by
                // the program's name.
                if (!IsNotSameHandle(runningWindow, IntPtr.Zero))
                {
                    runningWindow = DVDVideoSoft.Utils.WinApi.FindWindow(assemblyName, null);
                }
                // When neither lookup finds a window, nothing is sent and this copy just exits.
                if (IsNotSameHandle(runningWindow, IntPtr.Zero))
                {
                    string message = "";
                    for (int i = 0; i < commandLineArgs.Length; ++i)
                    {
                        // Every argument, the path included, is followed by the same decrypted
                        // delimiter D: for the arguments {path, a}, the message is path D a D.
                        message = (string)ConcatThreeStrings(message, commandLineArgs[i], Localization.PayloadLoader.DecryptText(47894));
                    }
                    var messageBytes = (byte[])GetBytesFromText(GetDefaultEncoding(), message);
                    DVDVideoSoft.Utils.WinApi.COPYDATASTRUCT copyData = new DVDVideoSoft.Utils.WinApi.COPYDATASTRUCT();
                    copyData.dwData = ToIntPtr(StartMessageId);
                    copyData.lpData = message;
                    // Counts the message's bytes in the default encoding plus one for a
                    // terminating zero: a 10-character ASCII message gives 11.
                    copyData.cbData = messageBytes.Length + 1;
                    // SendMessage waits until the target window has handled the message, so the
                    // data is delivered before this copy goes on to exit.
                    DVDVideoSoft.Utils.WinApi.SendMessage(runningWindow, WM_COPYDATA, 0, ref copyData);
                    DVDVideoSoft.Utils.WinApi.SetForegroundWindow(runningWindow);
                }
                // No message loop was started in this process; the method returns right after this
                // call.
                ExitApplication();
                return;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableVisualStyles()
        {
            Application.EnableVisualStyles();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCompatibleTextRendering(bool e)
        {
            Application.SetCompatibleTextRenderingDefault(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSubsystem()
        {
            Bootstrap.Bootstrapper.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandLineArgs()
        {
            return Environment.GetCommandLineArgs();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExecutingAssembly()
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object e)
        {
            return ((System.Reflection.Assembly)e).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyNameText(object e)
        {
            return ((System.Reflection.AssemblyName)e).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatTwoStrings(object e, object m)
        {
            return ((string)e + (string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle e)
        {
            return Type.GetTypeFromHandle(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetManifestResourceStream2(object e, object m)
        {
            return ((System.Reflection.Assembly)e).GetManifestResourceStream((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfText(object e, object m)
        {
            // Culture-sensitive search that returns -1 when the text is not found and never
            // matches at 0 in that case.
            return ((string)e).IndexOf((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunForm(object e)
        {
            // Shows the form and runs the message loop on this thread until the form closes.
            Application.Run((Form)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object e)
        {
            ((Form)e).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSystemErrorTitle()
        {
            return DVDVideoSoft.Resources.CommonData.SystemError;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object e)
        {
            return ((Exception)e).Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object e, object m, object o)
        {
            return ((string)e + (string)m + (string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormIcon(object e, object m)
        {
            ((Form)e).Icon = (Icon)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProcesses()
        {
            return Process.GetProcesses();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProcessName(object e)
        {
            // Windows answers the name from the list taken; Mono reads it from the live process,
            // which may have ended since: such a process is not the running copy.
            try
            {
                return (((Process)e).ProcessName);
            }
            catch (InvalidOperationException)
            {
                // An empty name cannot equal a non-empty lowered assembly name, so that process is
                // passed over.
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object e)
        {
            // Lowers using the current culture's casing rules.
            return ((string)e).ToLower();
        }
                
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextEquals(object e, object m)
        {
            // Ordinal, case-sensitive comparison; it is made case-blind only by the ToLower calls
            // before it.
            return (((string)e).Equals((string)m));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProcessId(object e)
        {
            return ((Process)e).Id;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentProcess()
        {
            return Process.GetCurrentProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetMainWindowHandle(object e)
        {
            // Zero when the process has no visible main window, which is why the caller falls back
            // to FindWindow.
            return ((Process)e).MainWindowHandle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNotSameHandle(IntPtr e, IntPtr m)
        {
            return e != m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultEncoding()
        {
            // The default encoding depends on platform and runtime, so the byte count of non-ASCII
            // text, and with it cbData, can differ between machines.
            return System.Text.Encoding.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBytesFromText(object e, object m)
        {
            return ((System.Text.Encoding)e).GetBytes((string)m);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr ToIntPtr(int e)
        {
            return (IntPtr)e;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExitApplication()
        {
            Application.Exit();
        }
    }
}
