using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using DVDVideoSoft.AppFx;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// The program's user-interface language: the culture stored under the program's registry key
    /// (value "Culture") or else the system's, applied to the UI thread on construction when the
    /// program has it (English otherwise), and the windows that follow a change of it.
    /// </summary>
    public class LocalizationManager
    {
        private const string CultureValueName = "Culture";
        /// <summary>Culture of the neutral resources built into the program.</summary>
        private const string English = "en-US";

        private readonly string regKey;
        private readonly List<LocalizableForm> forms = new List<LocalizableForm>();

        public LocalizationManager(string regKey)
        {
            this.regKey = regKey;
            string stored = Regedit.ReadString(false, regKey, CultureValueName, null);
            string culture = !string.IsNullOrEmpty(stored) ? stored : CurrentCulture;
            // The program runs in one of its own languages (the Language menu lists them); any
            // other culture, the system's included, falls back to English.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(GetAvailableLanguages(null).Contains(culture) ? culture : English);
        }

        /// <summary>Name of the UI culture in use, such as "en-US".</summary>
        public string CurrentCulture
        {
            get { return Thread.CurrentThread.CurrentUICulture.Name; }
        }

        /// <summary>Adds a window that SetCulture is called on when the culture changes.</summary>
        public void Add(LocalizableForm form)
        {
            if (!forms.Contains(form))
            {
                forms.Add(form);
            }
        }

        /// <summary>Switches the UI thread to the culture and re-applies it to every open added window.</summary>
        public void ApplyCultureForAll(string cultureName)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
            forms.RemoveAll(form => form.IsDisposed);
            foreach (LocalizableForm form in forms.ToArray())
            {
                form.BeforeSetCulture();
                form.SetCulture(cultureName);
            }
        }

        /// <summary>Stores the culture in use, so the next start applies it.</summary>
        public void WriteCurrentCulture()
        {
            Regedit.WriteValue(false, regKey, CultureValueName, CurrentCulture);
        }

        /// <summary>
        /// English and every culture the program has translated resources for (a culture folder
        /// beside the assembly holding its satellite assembly); assembly null means the program.
        /// </summary>
        public static IList<string> GetAvailableLanguages(Assembly assembly)
        {
            Assembly program = assembly ?? typeof(LocalizationManager).Assembly;
            List<string> languages = new List<string> { English };
            string satellite = program.GetName().Name + ".resources.dll";
            foreach (string dir in Directory.GetDirectories(Path.GetDirectoryName(program.Location)))
            {
                string name = Path.GetFileName(dir);
                if (!languages.Contains(name) && File.Exists(Path.Combine(dir, satellite)) && IsCultureName(name))
                {
                    languages.Add(name);
                }
            }
            return languages;
        }

        private static bool IsCultureName(string name)
        {
            try
            {
                CultureInfo.GetCultureInfo(name);
                return true;
            }
            catch (CultureNotFoundException)
            {
                return false;
            }
        }
    }
}
