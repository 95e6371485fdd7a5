using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Microsoft.Win32;
using Xunit;

namespace FreeAllDownload.Tests
{
    /// <summary>
    /// Opens the program's main window the way StartupLauncher does, on a clean state: the program's
    /// registry key is removed and its application-data folder is a fresh temporary folder.
    /// </summary>
    internal static class TestProgram
    {
        public static readonly string DataRoot = Path.Combine(Path.GetTempPath(), "fad-tests-" + Guid.NewGuid().ToString("N"));

        static TestProgram()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataRoot);
        }

        public static void ResetState()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Programs.GetRegKey(Programs.GetProgramID("FreeAllDownload")), false);
            if (Directory.Exists(DataRoot))
            {
                Directory.Delete(DataRoot, true);
            }
            Directory.CreateDirectory(DataRoot);
        }

        public static Main OpenMainWindow()
        {
            Main main = new Main();
            main.Show();
            Pump(500);
            return main;
        }

        /// <summary>Runs the window messages for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs the window messages until the condition holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// A pasted URL's row, made and registered with the downloader as QueueUrlsForDownload does
        /// after its URL check (IsValidUrl looks for the hidden DecryptText(10644), Main.UrlPasting.cs:60),
        /// up to where it goes on as a video or a playlist; addJob's subtype is given back.
        /// </summary>
        public static DliItem AddJob(Main main, Dl2View view, string url, out uint urlSubtype)
        {
            DliItem item = (DliItem)Call(main, "CreateItem", url);
            view.Items.Insert(item);
            DliItemInfo info = (DliItemInfo)item.UserData;
            StringBuilder buffer = new StringBuilder(4000);
            int urlType = 0;
            uint jobId = 0;
            urlSubtype = 0;
            Assert.Equal(0, dlhpr.addJob_raw(item.Url, buffer, 4000, ref urlType, ref urlSubtype, ref jobId));
            item.Url = buffer.ToString();
            info.OriginalUrl = item.Url;
            info.UrlType = urlType;
            info.Id = jobId;
            return item;
        }

        private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        /// <summary>Calls the object's instance method, public or not, of its own type or a base type, by name and argument count.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                    return method.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().FullName, name);
        }

        /// <summary>Reads the object's instance field, public or not, of its own type or a base type.</summary>
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Declared);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().FullName, name);
        }
    }
}
