// Stand-in for the maker's native dialogs library (dlforms): the premium offer, the update
// notices and the connection error dialog. Each is a plain message box offering the same
// choices, and returns the code of the choice as the native dialog did. Nothing is bought or
// installed here: the premium offer only hands the store choice back to the program.
using System;
using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class dlforms
    {
        // The choice codes that the program tells apart.
        private const int Closed = 0;
        private const int InstallLater = 1;
        private const int InstallNow = 2;
        private const int DownloadUpdate = 3;
        private const int OpenStore = 4;
        private const int SendLogReport = 8;
        private const int OpenProxySettings = 13;

        /// <summary>Offers the premium version; OpenStore when the user wants the store page.</summary>
        public static int showPremiumOfferForm(uint hwndParent, string language)
        {
            DialogResult answer = MessageBox.Show(Owner(hwndParent),
                "This needs the premium version of the program.\n\nOpen the store page to get it?",
                "Premium", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            return answer == DialogResult.Yes ? OpenStore : Closed;
        }

        /// <summary>Tells that a new version is out; DownloadUpdate when it is to be downloaded now.</summary>
        public static int showUpdateAvailable(string whatsNew, string programName)
        {
            string text = "A new version of " + programName + " is available.";
            if (!string.IsNullOrEmpty(whatsNew))
                text += "\n\nWhat's new:\n" + whatsNew;
            DialogResult answer = MessageBox.Show(text + "\n\nDownload it now?", "Update",
                MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            return answer == DialogResult.Yes ? DownloadUpdate : Closed;
        }

        /// <summary>Asks what to do with the downloaded update.</summary>
        public static int showUpdateSelectionForm(uint hwndParent, string language, string title)
        {
            DialogResult answer = MessageBox.Show(Owner(hwndParent),
                "The update has been downloaded.\n\nYes: install it now.\nNo: install it later.\nCancel: do nothing.",
                title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
                return InstallNow;
            if (answer == DialogResult.No)
                return InstallLater;
            return Closed;
        }

        /// <summary>Shows a connection error and offers the proxy settings or a log report.</summary>
        public static int showInfoErrorForm(string language, string text, string textMessage)
        {
            DialogResult answer = MessageBox.Show(
                text + (string.IsNullOrEmpty(textMessage) ? "" : "\n\n" + textMessage)
                + "\n\nYes: open the proxy settings.\nNo: send a log report.\nCancel: close.",
                "Connection error", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
            if (answer == DialogResult.Yes)
                return OpenProxySettings;
            if (answer == DialogResult.No)
                return SendLogReport;
            return Closed;
        }

        private static IWin32Window Owner(uint hwnd)
        {
            return Control.FromHandle((IntPtr)(long)hwnd);
        }
    }
}
