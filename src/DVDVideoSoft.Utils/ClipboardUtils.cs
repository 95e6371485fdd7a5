using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class ClipboardUtils
    {
        /// <summary>Puts the text on the clipboard; empty text clears it. Call on an STA thread.</summary>
        public static void SetText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                Clipboard.Clear();
            }
            else
            {
                Clipboard.SetText(text);
            }
        }
    }
}
