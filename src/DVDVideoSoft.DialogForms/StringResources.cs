/*
 * Exposes each resource string as a static property that looks it up by name on every read, so the
 * text follows the calling thread's UI culture at that moment. Every property shares one
 * ResourceManager, which is created on first use.
 */
using System.Resources;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Names of the file name separators and the sample title shown in the options dialog, read in the current UI culture from DVDVideoSoft.DialogForms.StringResources.resources.
    /// </summary>
    public class StringResources
    {
        private static ResourceManager resourceManager;

        private static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access; later reads reuse the same instance.
                if (resourceManager == null)
                    resourceManager = new ResourceManager("DVDVideoSoft.DialogForms.StringResources", typeof(StringResources).Assembly);
                return resourceManager;
            }
        }

        public static string Comma
        {
            // ResourceManager.GetString returns null when the name is missing from the resources
            // for the culture and its fallbacks.
            get { return ResourceManager.GetString("Comma"); }
        }

        public static string Dash
        {
            get { return ResourceManager.GetString("Dash"); }
        }

        public static string Dot
        {
            get { return ResourceManager.GetString("Dot"); }
        }

        public static string None
        {
            get { return ResourceManager.GetString("None"); }
        }

        public static string OriginalName
        {
            get { return ResourceManager.GetString("OriginalName"); }
        }

        public static string Space
        {
            get { return ResourceManager.GetString("Space"); }
        }

        public static string Underline
        {
            get { return ResourceManager.GetString("Underline"); }
        }
    }
}
