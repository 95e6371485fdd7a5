using System;
using System.Text;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Reversible encoding of stored secrets (proxy and account passwords), so they are not kept
    /// as plain text: the UTF-8 bytes are mixed with the bytes of a key and written as Base64.
    /// </summary>
    public static class ecdc
    {
        /// <summary>
        /// Encodes text with key (encode true) or decodes it (false); text that is not an encoding
        /// decodes to "".
        /// </summary>
        public static string make(string text, string key, bool encode)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            byte[] data;
            if (encode)
            {
                data = Encoding.UTF8.GetBytes(text);
            }
            else
            {
                try
                {
                    data = Convert.FromBase64String(text);
                }
                catch (FormatException)
                {
                    return "";
                }
            }
            byte[] keyBytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? "ecdc" : key);
            for (int i = 0; i < data.Length; i++)
            {
                data[i] ^= keyBytes[i % keyBytes.Length];
            }
            return encode ? Convert.ToBase64String(data) : Encoding.UTF8.GetString(data);
        }
    }
}
