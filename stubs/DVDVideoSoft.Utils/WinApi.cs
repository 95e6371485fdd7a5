// Stand-in for the user32 calls that the program makes (there is no user32 under Mono), each
// replaced by the smallest managed equivalent:
// - SendMessage delivers the message to the window's WndProc. A window of this process gets it
//   directly, on its own thread. A window of another process (the running copy that a second
//   copy hands its arguments to) gets it through a local TCP channel: every window that joined
//   the clipboard viewer chain (SetClipboardViewer, called by the main window with its own
//   handle at start-up) listens on 127.0.0.1 and is listed by its handle in a folder of the
//   user's temporary directory (one for each X display). WM_COPYDATA's data crosses with it,
//   as Windows copies it.
// - SetForegroundWindow activates the window's form, through the same channel when needed.
// - SetClipboardViewer polls the clipboard text with a timer on the window's thread and sends
//   the window WM_DRAWCLIPBOARD when it changed (and once from within the call, as Windows does).
// - FindWindow finds such a reachable window; managed windows have no Win32 class, so a window's
//   class here is the name of the program (entry assembly) that owns it.
// - GetCursorPos is the cursor position in screen coordinates.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class WinApi
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        private const int WM_DRAWCLIPBOARD = 0x0308;
        /// <summary>Channel request that activates the window instead of sending it a message.</summary>
        private const int ActivateRequest = -1;
        private const int ClipboardPollMs = 500;

        private static readonly object locker = new object();
        private static readonly Dictionary<IntPtr, TcpListener> listeners = new Dictionary<IntPtr, TcpListener>();

        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam)
        {
            if (hWnd == IntPtr.Zero)
                return IntPtr.Zero;

            Control control = Control.FromHandle(hWnd);
            if (control != null)
                return DeliverCopyData(control, hWnd, msg, (IntPtr)wParam, lParam);

            return SendToOtherProcess(hWnd, msg, wParam, lParam.dwData.ToInt64(), lParam.lpData);
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (hWnd == IntPtr.Zero)
                return IntPtr.Zero;

            // The program sends these to the next clipboard viewer, which is always none or a
            // window of this process here.
            Control control = Control.FromHandle(hWnd);
            return control != null ? Deliver(control, Message.Create(hWnd, msg, wParam, lParam)) : IntPtr.Zero;
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
                return false;

            Control control = Control.FromHandle(hWnd);
            if (control != null)
            {
                Activate(control);
                return true;
            }

            return SendToOtherProcess(hWnd, ActivateRequest, 0, 0, null) != IntPtr.Zero;
        }

        /// <summary>
        /// The first window of another process that this process can reach whose class (its
        /// program's name) matches; null matches any. The program passes no title, so none is
        /// compared. Zero when there is none.
        /// </summary>
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            string[] files;
            try
            {
                files = Directory.GetFiles(ChannelFolder);
            }
            catch (IOException)
            {
                return IntPtr.Zero;
            }

            foreach (string file in files)
            {
                long handle;
                if (!long.TryParse(Path.GetFileName(file), NumberStyles.Integer, CultureInfo.InvariantCulture, out handle))
                    continue;
                IntPtr hWnd = (IntPtr)handle;
                if (Control.FromHandle(hWnd) != null)
                    continue;   // a window of this process

                string[] entry;
                try
                {
                    entry = File.ReadAllLines(file);
                }
                catch (IOException)
                {
                    continue;
                }
                if (entry.Length < 3)
                    continue;
                if (lpClassName != null && !string.Equals(entry[1], lpClassName, StringComparison.OrdinalIgnoreCase))
                    continue;

                if (!IsRunning(entry))
                {
                    // Its process has gone without removing the entry.
                    try
                    {
                        File.Delete(file);
                    }
                    catch (IOException)
                    {
                    }
                    continue;
                }
                return hWnd;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Adds the window to the clipboard viewers and returns the next viewer in the chain,
        /// which is always none here.
        /// </summary>
        public static int SetClipboardViewer(int hWndNewViewer)
        {
            IntPtr hWnd = (IntPtr)hWndNewViewer;
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return 0;

            Listen(control, hWnd);

            // Created on the window's thread, so the ticks run there: the clipboard can be read
            // and the window's WndProc called directly.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = ClipboardPollMs;
            string lastText = null;
            EventHandler poll = delegate
            {
                string text;
                try
                {
                    text = Clipboard.GetText();
                }
                catch (ExternalException)
                {
                    return;
                }
                if (text == lastText)
                    return;
                lastText = text;
                Deliver(control, Message.Create(hWnd, WM_DRAWCLIPBOARD, IntPtr.Zero, IntPtr.Zero));
            };
            timer.Tick += poll;
            control.HandleDestroyed += delegate { timer.Stop(); timer.Dispose(); };
            timer.Start();
            // Windows sends the first WM_DRAWCLIPBOARD from within this call.
            poll(timer, EventArgs.Empty);
            return 0;
        }

        public static Point GetCursorPos()
        {
            return Cursor.Position;
        }

        #region Delivery in this process
        private static IntPtr Deliver(Control control, Message message)
        {
            if (control.InvokeRequired)
                return (IntPtr)control.Invoke(new Func<Control, Message, IntPtr>(Deliver), control, message);

            // WndProc is protected: it is called the way the window system calls it, through
            // the control's most derived override.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);
            object[] args = { message };
            wndProc.Invoke(control, args);
            return ((Message)args[0]).Result;
        }

        private static IntPtr DeliverCopyData(Control control, IntPtr hWnd, int msg, IntPtr wParam, COPYDATASTRUCT data)
        {
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            try
            {
                Marshal.StructureToPtr(data, lParam, false);
                IntPtr result = Deliver(control, Message.Create(hWnd, msg, wParam, lParam));
                Marshal.DestroyStructure(lParam, typeof(COPYDATASTRUCT));
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(lParam);
            }
        }

        private static void Activate(Control control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new Action<Control>(Activate), control);
                return;
            }
            Form form = control.FindForm();
            if (form != null)
                form.Activate();
        }
        #endregion

        #region Channel between processes
        /// <summary>
        /// Folder listing the windows that other processes can reach, one file each. A window
        /// handle is unique on its X display only, so each display has its own folder.
        /// </summary>
        private static string ChannelFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "winapi-windows-" + Environment.UserName + Environment.GetEnvironmentVariable("DISPLAY")); }
        }

        private static string ChannelFile(IntPtr hWnd)
        {
            return Path.Combine(ChannelFolder, hWnd.ToInt64().ToString(CultureInfo.InvariantCulture));
        }

        private static void Listen(Control control, IntPtr hWnd)
        {
            TcpListener listener;
            lock (locker)
            {
                if (listeners.ContainsKey(hWnd))
                    return;
                listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                listeners[hWnd] = listener;
            }

            Directory.CreateDirectory(ChannelFolder);
            // The port, the window's class (the program's name) and the id of its process.
            Assembly program = Assembly.GetEntryAssembly();
            File.WriteAllLines(ChannelFile(hWnd), new[]
            {
                ((IPEndPoint)listener.LocalEndpoint).Port.ToString(CultureInfo.InvariantCulture),
                program != null ? program.GetName().Name : "",
                System.Diagnostics.Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture)
            });

            Thread thread = new Thread(delegate () { Serve(listener, control, hWnd); });
            thread.IsBackground = true;
            thread.Name = "WinApi channel " + hWnd;
            thread.Start();

            control.HandleDestroyed += delegate
            {
                lock (locker)
                {
                    listeners.Remove(hWnd);
                }
                listener.Stop();
                try
                {
                    File.Delete(ChannelFile(hWnd));
                }
                catch (IOException)
                {
                }
            };
        }

        private static void Serve(TcpListener listener, Control control, IntPtr hWnd)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;     // stopped
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;     // stopped while the last request was handled
                }

                try
                {
                    using (client)
                    using (NetworkStream stream = client.GetStream())
                    {
                        BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
                        int msg = reader.ReadInt32();
                        long wParam = reader.ReadInt64();
                        long dwData = reader.ReadInt64();
                        bool hasData = reader.ReadBoolean();
                        string data = hasData ? reader.ReadString() : null;

                        IntPtr result;
                        if (msg == ActivateRequest)
                        {
                            Activate(control);
                            result = (IntPtr)1;
                        }
                        else
                        {
                            // Only WM_COPYDATA crosses between processes.
                            COPYDATASTRUCT copyData = new COPYDATASTRUCT();
                            copyData.dwData = (IntPtr)dwData;
                            copyData.lpData = data;
                            copyData.cbData = data == null ? 0 : Encoding.Default.GetByteCount(data) + 1;
                            result = DeliverCopyData(control, hWnd, msg, (IntPtr)wParam, copyData);
                        }

                        BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
                        writer.Write(result.ToInt64());
                        writer.Flush();
                    }
                }
                catch (Exception ex)
                {
                    // A broken request or a failing handler ends this request only.
                    Trace.WriteLine("WinApi channel: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends the message to the window of another process and waits for its result, as
        /// SendMessage does; zero when the window can't be reached.
        /// </summary>
        private static IntPtr SendToOtherProcess(IntPtr hWnd, int msg, long wParam, long dwData, string data)
        {
            int port;
            try
            {
                string[] entry = File.ReadAllLines(ChannelFile(hWnd));
                port = int.Parse(entry[0].Trim(), CultureInfo.InvariantCulture);
                // The port of a process that has gone may belong to another program by now.
                if (!IsRunning(entry))
                    return IntPtr.Zero;
            }
            catch (Exception)
            {
                return IntPtr.Zero;   // no such window
            }

            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    using (NetworkStream stream = client.GetStream())
                    {
                        BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
                        writer.Write(msg);
                        writer.Write(wParam);
                        writer.Write(dwData);
                        writer.Write(data != null);
                        if (data != null)
                            writer.Write(data);
                        writer.Flush();
                        BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
                        return (IntPtr)reader.ReadInt64();
                    }
                }
            }
            catch (Exception)
            {
                return IntPtr.Zero;   // the window's process has gone
            }
        }

        /// <summary>Whether the process that listed the window (its entry's third line) still runs.</summary>
        private static bool IsRunning(string[] entry)
        {
            try
            {
                System.Diagnostics.Process.GetProcessById(int.Parse(entry[2].Trim(), CultureInfo.InvariantCulture)).Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
