namespace DVDVideoSoft.Utils
{
    public static class Helpers
    {
        /// <summary>The program's folder, where its packaged files are.</summary>
        public static string GetPk()
        {
            return FileUtils.InstallDir;
        }
    }
}
