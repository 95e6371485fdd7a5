using System;
using System.IO;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// Folders of the program and the user, and file-name helpers.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>The longest full path Windows file functions take.</summary>
        private const int MaxPath = 259;
        /// <summary>Characters Windows does not allow in file names.</summary>
        private static readonly char[] UnsafeNameChars = "<>:\"/\\|?*".ToCharArray();

        /// <summary>
        /// AppData: the maker's folder in the user's application data (logs, program data);
        /// CommonBin: the maker's helper tools shared by its programs.
        /// </summary>
        public enum DvsFolderType { AppData, CommonBin }

        /// <summary>The folder the program runs from.</summary>
        public static string InstallDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>The maker's folder of the given type, or subPath inside it; not created here.</summary>
        public static string GetDvsPath(DvsFolderType type, string subPath = "")
        {
            string root = type == DvsFolderType.AppData
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DVDVideoSoft")
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DVDVideoSoft", "bin");
            return Path.Combine(root, subPath);
        }

        public static string GetMyVideoFolderPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
        }

        public static string GetMyMusicFolderPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
        }

        public static string GetMyPicturesFolderPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        public static bool IsEmptyString(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// The first free name of "name (n).ext" in the folder of fileName, counting n from 1.
        /// </summary>
        public static string AppendIndexToFileName(string fileName)
        {
            string folder = Path.GetDirectoryName(fileName);
            string name = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            for (int i = 1; ; i++)
            {
                string candidate = Path.Combine(folder, string.Format("{0} ({1}){2}", name, i, ext));
                if (!File.Exists(candidate) && !Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
        }

        /// <summary>The name with each character Windows forbids in file names replaced by "_".</summary>
        public static string MakeSafeName(string name)
        {
            char[] chars = (name ?? "").ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] < ' ' || Array.IndexOf(UnsafeNameChars, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// The path with its file name shortened (extension kept) so the whole path fits in
        /// MaxPath characters.
        /// </summary>
        public static string MakeCorrectPathLenght(string path)
        {
            if (path.Length <= MaxPath)
            {
                return path;
            }
            string folder = Path.GetDirectoryName(path);
            string ext = Path.GetExtension(path);
            string name = Path.GetFileNameWithoutExtension(path);
            int room = Math.Max(1, name.Length - (path.Length - MaxPath));
            return Path.Combine(folder, name.Substring(0, room) + ext);
        }

        /// <summary>
        /// A path (without extension) in folder for a helper file: fileName made safe, or name when
        /// fileName is empty.
        /// </summary>
        public static string GetTempFileName(string name, string folder, string fileName)
        {
            return Path.Combine(folder, MakeSafeName(string.IsNullOrEmpty(fileName) ? name : fileName));
        }

        /// <summary>Bytes free for the user on the file system holding path; 0 for no path.</summary>
        public static ulong GetFreeSpaceOnDriveEx(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return 0;
            }
            string full = Path.GetFullPath(path);
            DriveInfo best = null;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                string root = drive.RootDirectory.FullName;
                if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && drive.IsReady
                    && (best == null || root.Length > best.RootDirectory.FullName.Length))
                {
                    best = drive;
                }
            }
            return best == null ? 0 : (ulong)best.AvailableFreeSpace;
        }

        /// <summary>Deletes the files matching searchPattern (all when null) and the subfolders of folder.</summary>
        public static void EmptyDirectory(string folder, string searchPattern)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, searchPattern ?? "*"))
            {
                File.Delete(file);
            }
            if (searchPattern == null)
            {
                foreach (string dir in Directory.GetDirectories(folder))
                {
                    Directory.Delete(dir, true);
                }
            }
        }

        /// <summary>
        /// The first of folder, fallbackFolder and the user's video folder that exists (or can be
        /// made) and takes a new file.
        /// </summary>
        public static string VerifyOutputFolder(string folder, string fallbackFolder)
        {
            foreach (string candidate in new string[] { folder, fallbackFolder, GetMyVideoFolderPath() })
            {
                if (IsWritableFolder(candidate))
                {
                    return candidate;
                }
            }
            return folder;
        }

        /// <summary>Shows the folder in the file manager.</summary>
        public static void OpenDirectory(string folder)
        {
            ProcUtils.OpenWithShell(folder);
        }

        /// <summary>Shows the folder holding the file in the file manager.</summary>
        public static void OpenContainingFolder(string fileName)
        {
            ProcUtils.OpenWithShell(Path.GetDirectoryName(fileName));
        }

        private static bool IsWritableFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(folder);
                string probe = Path.Combine(folder, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
        }
    }
}
