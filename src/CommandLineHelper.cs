/*
 * Parses process arguments into one shared dictionary and exposes each recognised option through a
 * static property. ReadCmdArgs must run first: until it fills the dictionary, every property sees
 * an empty map, so Exit and Fast read false, AutoDownload reads true, the string options read null
 * and the index options read 0. Each key and its value come from consecutive tokens. Keys are told
 * apart from values by prefixes returned by Localization.PayloadLoader.DecryptText.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace FreeAllDownload
{
    public class CommandLineHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ReadCmdArgs()
        {
            // Element 0 is the program path, so scanning starts at index 1, and a count of one
            // means no options were given.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length <= 1)
                return false;

            for (int i = 1; i < args.Length; ++i)
            {
                string key = args[i];
                // Only tokens starting with the DecryptText(62592) prefix become keys; any other
                // token reached here is skipped.
                if (!key.StartsWith(Localization.PayloadLoader.DecryptText(62592)))
                    continue;

                // A repeated key keeps its first value, and calling ReadCmdArgs again never
                // overwrites a value. The repeat's own value tokens are then met by the outer loop
                // and skipped unless they carry the key prefix.
                if (arguments.ContainsKey(key))
                    continue;
                                
                string value = "";
                // The inner loop advances the same i as the outer loop, so the value tokens it
                // consumes are not scanned again as keys.
                for (i = i + 1; i < args.Length; ++i)
                {
                    if (args[i].StartsWith(Localization.PayloadLoader.DecryptText(62604)))
                    {
                        // Stepping back lets the outer ++i land on this token, so it is read as
                        // the next key.
                        i--;
                        break;
                    }

                    // Every token is followed by the DecryptText(62598) separator, which joins a
                    // multi-token value into one string; trailing spaces are trimmed after the
                    // loop.
                    value += args[i] + Localization.PayloadLoader.DecryptText(62598);
                }

                value = value.TrimEnd(new char[] {' '});
                // A key with no following tokens is stored with an empty value, so presence-only
                // options are still found by ContainsKey.
                arguments.Add(key, value);
            }
            
            return true;
        }

        public static bool Exit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This property and the other flag properties only test whether a key is present;
                // any value given with the key is ignored.
                return arguments.ContainsKey(Localization.PayloadLoader.DecryptText(62610));
            }
        }		
        
        public static bool RemoveUrlAfterProcessing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return arguments.ContainsKey(Localization.PayloadLoader.DecryptText(62618)) || arguments.ContainsKey(Localization.PayloadLoader.DecryptText(62626));
            }
        }		
        
        public static string OutputDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string value = "";
                
                // TryGetValue sets value to null when the key is missing, so OutputDir returns
                // null rather than empty; the guard keeps Replace from running on null.
                arguments.TryGetValue(Localization.PayloadLoader.DecryptText(62646), out value);
                
                if (!string.IsNullOrEmpty(value))
                    value = value.Replace(Localization.PayloadLoader.DecryptText(62666), Localization.PayloadLoader.DecryptText(62672));
                
                return value;
            }
        }		
        
        public static int PresetDIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string value = "";
                int intOut = 0;
                
                // A missing key or unparsable text leaves intOut at 0, because int.TryParse writes
                // 0 on failure, so 0 is both the default and a valid index.
                if (arguments.TryGetValue(Localization.PayloadLoader.DecryptText(62678), out value))
                    int.TryParse(value, out intOut);
                
                return intOut;
            }
        }		
        
        public static int PresetCIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string value = "";
                int intOut = 0;
                
                if (arguments.TryGetValue(Localization.PayloadLoader.DecryptText(62702), out value))
                    int.TryParse(value, out intOut);
                
                return intOut;
            }
        }		
        
        public static string Urls
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string value = "";
                
                // Returns null when the option is absent and the joined value text when it is
                // present.
                arguments.TryGetValue(Localization.PayloadLoader.DecryptText(62726), out value);
                
                return value;
            }
        }		
        
        public static string UrlsFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string value = "";
                
                arguments.TryGetValue(Localization.PayloadLoader.DecryptText(62742), out value);
                
                return value;
            }
        }		
        
        public static bool AutoDownload
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Inverted: AutoDownload is true unless this key is present, which includes the
                // case where ReadCmdArgs was never called.
                return !arguments.ContainsKey(Localization.PayloadLoader.DecryptText(62766));
            }
        }		
        
        public static bool Fast
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return arguments.ContainsKey(Localization.PayloadLoader.DecryptText(62796));
            }
        }

        #region Private methods and properties

        /// <summary>
        /// Static store shared by ReadCmdArgs and every property, keyed by the full key token with
        /// its prefix.
        /// </summary>
        private static IDictionary<string, string> arguments = new Dictionary<string, string>();

        #endregion
    }
}
