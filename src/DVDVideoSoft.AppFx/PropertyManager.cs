using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// The program's own properties: its folder (AppPath, ending with a separator), its title
    /// (App_Title) and the settings of the program's configuration file (appSettings of FreeAllDownload.exe.config), which may
    /// replace the title. Read-only while the program runs.
    /// </summary>
    public class PropertyManager
    {
        private readonly Dictionary<string, string> props = new Dictionary<string, string>();

        public PropertyManager(string appPath, string appTitle)
        {
            this.props[DVDVideoSoft.AppFxApi.Defs.PN.AppPath.ToString()] = appPath;
            this.props[DvsMain.App_Title_PN] = appTitle;
            KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(typeof(PropertyManager).Assembly.Location).AppSettings.Settings;
            foreach (string key in settings.AllKeys)
            {
                this.props[key] = settings[key].Value;
            }
        }

        /// <summary>The value of a property, or null when the program has none.</summary>
        public string this[string key]
        {
            get
            {
                string value;
                return this.props.TryGetValue(key, out value) ? value : null;
            }
        }

        public bool ContainsKey(string key)
        {
            return this.props.ContainsKey(key);
        }

        public object GetObject(string key)
        {
            return this[key];
        }

        /// <summary>
        /// Creates an instance of the class whose full name the property holds; null when the
        /// property or the class is missing.
        /// </summary>
        public object GetCodeObject(string key)
        {
            string typeName = this[key];
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            Type type = Type.GetType(typeName);
            if (type == null)
            {
                type = typeof(PropertyManager).Assembly.GetType(typeName);
            }
            return type == null ? null : Activator.CreateInstance(type);
        }
    }
}
