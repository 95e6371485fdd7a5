using System;
using System.Collections.Generic;
using System.Globalization;
using DVDVideoSoft.AppFxApi;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Named preference values with typed access. A value not set in this run is taken from the
    /// reader (the program's stored preferences; none for a null reader). Values registered with
    /// addStorableValue are the ones written back (StorableKeys, getAsString), and get their
    /// default when nothing is stored. Stored text converts to the type asked for: "1"/"True" to
    /// bool, an enum's name or number to the enum.
    /// </summary>
    public class PropsProvider : IPropsCache, IPropsSaveToHelper
    {
        private readonly IPropsReader reader;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly List<string> storableKeys = new List<string>();
        private readonly object sync = new object();

        public PropsProvider(IPropsReader reader)
        {
            this.reader = reader;
        }

        /// <summary>The names of the values to store, in registration order.</summary>
        public IList<string> StorableKeys
        {
            get
            {
                lock (sync)
                {
                    return storableKeys.ToArray();
                }
            }
        }

        public void addStorableValue(string name, object defaultValue)
        {
            lock (sync)
            {
                if (!storableKeys.Contains(name))
                {
                    storableKeys.Add(name);
                }
                object value;
                if (!TryGetValue(name, out value))
                {
                    values[name] = defaultValue;
                }
            }
        }

        /// <summary>The built-in texts that go with the preferences.</summary>
        public ProviderDefaults getDefaultProvider()
        {
            return ProviderDefaults.Instance;
        }

        public bool containsKey(string name)
        {
            object value;
            return TryGetValue(name, out value);
        }

        public void set(string name, object value)
        {
            lock (sync)
            {
                values[name] = value;
            }
        }

        public T get<T>(string name, T defaultValue)
        {
            object value;
            if (!TryGetValue(name, out value) || value == null)
            {
                return defaultValue;
            }
            try
            {
                return ConvertTo<T>(value);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return defaultValue;
            }
        }

        public T get<T>(string name)
        {
            return get(name, default(T));
        }

        public bool getBool(string name)
        {
            return get(name, false);
        }

        public int getInt(string name)
        {
            return get(name, 0);
        }

        public string getString(string name)
        {
            return get(name, "");
        }

        /// <summary>The value as stored text (invariant culture); "" when there is none.</summary>
        public string getAsString(string name)
        {
            object value;
            if (!TryGetValue(name, out value) || value == null)
            {
                return "";
            }
            return value is DateTime ? ((DateTime)value).ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private bool TryGetValue(string name, out object value)
        {
            lock (sync)
            {
                if (values.TryGetValue(name, out value))
                {
                    return true;
                }
                value = reader == null ? null : reader.read(name);
                if (value == null)
                {
                    return false;
                }
                values[name] = value;
                return true;
            }
        }

        private static T ConvertTo<T>(object value)
        {
            if (value is T)
            {
                return (T)value;
            }
            Type type = typeof(T);
            string text = value as string;
            if (type.IsEnum)
            {
                return (T)(text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, value));
            }
            if (type == typeof(bool) && text != null)
            {
                return (T)(object)FormattingFunctions.IsTrueValue(text);
            }
            if (type == typeof(DateTime) && text != null)
            {
                return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
