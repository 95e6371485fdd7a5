using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Access to the registry, where the programs keep their preferences: static one-shot reads
    /// and writes (localMachine picks HKEY_LOCAL_MACHINE over HKEY_CURRENT_USER), and an instance
    /// bound to one key for several operations.
    /// </summary>
    public class Regedit
    {
        public enum HKEY { HKEY_CURRENT_USER, HKEY_LOCAL_MACHINE }

        private readonly RegistryKey root;
        private readonly string subKey;
        private readonly bool create;
        private RegistryKey key;

        /// <summary>
        /// Binds to subKey under hkey; with create, Open makes the key when it is missing.
        /// </summary>
        public Regedit(HKEY hkey, string subKey, bool create)
        {
            this.root = hkey == HKEY.HKEY_LOCAL_MACHINE ? Registry.LocalMachine : Registry.CurrentUser;
            this.subKey = subKey;
            this.create = create;
        }

        /// <summary>Binds to subKey under HKEY_CURRENT_USER, made when missing.</summary>
        public Regedit(string subKey) : this(HKEY.HKEY_CURRENT_USER, subKey, true)
        {
        }

        /// <summary>Opens the key, writable or not; false when it does not exist.</summary>
        public bool Open(bool writable)
        {
            key = create && writable ? root.CreateSubKey(subKey) : root.OpenSubKey(subKey, writable);
            return key != null;
        }

        public List<string> GetSubkeyNames()
        {
            return new List<string>(key.GetSubKeyNames());
        }

        public bool IsValueExists(string name)
        {
            return key.GetValue(name) != null;
        }

        public void SetValue(string name, object value)
        {
            key.SetValue(name, value);
            key.Flush();
        }

        public void DeleteValue(string name, bool throwOnMissingValue)
        {
            key.DeleteValue(name, throwOnMissingValue);
            key.Flush();
        }

        public static bool KeyExists(bool localMachine, string subKey)
        {
            using (RegistryKey k = Root(localMachine).OpenSubKey(subKey))
            {
                return k != null;
            }
        }

        /// <summary>The stored value, or null when the key or the value is missing.</summary>
        public static object ReadValue(bool localMachine, string subKey, string name)
        {
            using (RegistryKey k = Root(localMachine).OpenSubKey(subKey))
            {
                return k == null ? null : k.GetValue(name);
            }
        }

        public static string ReadString(bool localMachine, string subKey, string name, string defaultValue)
        {
            object value = ReadValue(localMachine, subKey, name);
            return value == null ? defaultValue : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The stored number (a DWORD or a numeric string), else defaultValue.</summary>
        public static int ReadInt(bool localMachine, string subKey, string name, int defaultValue)
        {
            object value = ReadValue(localMachine, subKey, name);
            int result;
            if (value is int)
            {
                return (int)value;
            }
            return value != null && int.TryParse(value.ToString(), out result) ? result : defaultValue;
        }

        /// <summary>Writes the value, making the key when it is missing.</summary>
        public static void WriteValue(bool localMachine, string subKey, string name, object value)
        {
            using (RegistryKey k = Root(localMachine).CreateSubKey(subKey))
            {
                k.SetValue(name, value);
            }
        }

        private static RegistryKey Root(bool localMachine)
        {
            return localMachine ? Registry.LocalMachine : Registry.CurrentUser;
        }
    }
}
