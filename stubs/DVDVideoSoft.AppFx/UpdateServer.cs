// Reads the answer of the update server stand-in for UpdateChecker and DownloadInstallHelper.
// The maker's update server is replaced by the update folder of the local site on this machine,
// which DvsUrls.UpdateDirectoryUrl points at (data/update/ of stubs/LocalSite). Its file
// programs.txt names, one program a line with fields separated by " | ", the program id (a
// Programs.ID name), its newest version, the installer's file name in the same folder and
// what's new; '#' starts a comment line.
using System;
using System.IO;
using System.Net;
using System.Text;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    internal static class UpdateServer
    {
        internal const string ProgramsFile = "programs.txt";

        internal sealed class Entry
        {
            public Version Version;
            public string Installer;
            public string WhatsNew;
        }

        internal static string Url(string fileName)
        {
            return DvsUrls.UpdateDirectoryUrl + fileName;
        }

        /// <summary>
        /// The server's entry for the program, or null when it lists none. Throws WebException
        /// when the server can't be asked, FormatException when its answer is broken.
        /// </summary>
        internal static Entry Read(Programs.ID programId)
        {
            string answer;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                answer = client.DownloadString(Url(ProgramsFile));
            }

            foreach (string line in answer.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.TrimStart().StartsWith("#", StringComparison.Ordinal))
                    continue;
                string[] fields = line.Split(new[] { " | " }, 4, StringSplitOptions.None);
                if (fields[0].Trim() != programId.ToString())
                    continue;
                if (fields.Length < 3)
                    throw new FormatException("The update server's line for " + programId + " lacks fields: " + line);

                Entry entry = new Entry();
                entry.Version = Version.Parse(fields[1].Trim());
                entry.Installer = fields[2].Trim();
                entry.WhatsNew = fields.Length > 3 ? fields[3].Trim() : "";
                return entry;
            }
            return null;
        }

        /// <summary>The error code of a failed request: the HTTP status, or the failure kind.</summary>
        internal static int ErrorCode(WebException ex)
        {
            HttpWebResponse response = ex.Response as HttpWebResponse;
            return response != null ? (int)response.StatusCode : (int)ex.Status;
        }
    }
}
