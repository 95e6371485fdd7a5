using System.Resources;

namespace DVDVideoSoft.Utils
{
    public static class FrameworkUtils
    {
        private static readonly ResourceManager resources = new ResourceManager("DVDVideoSoft.Resources.CommonData", typeof(FrameworkUtils).Assembly);

        /// <summary>
        /// The shared resource text stored under the given id, or "" when there is none.
        /// </summary>
        public static string GetRawResource(string id)
        {
            return resources.GetString(id) ?? "";
        }
    }
}
