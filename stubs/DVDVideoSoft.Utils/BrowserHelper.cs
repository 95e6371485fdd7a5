// Stand-in for the maker's browser integration helper, which added a "download with" item to
// the browsers' context menus. Internet Explorer takes such an item from the registry (the
// MenuExt key, written here pointing at this program); Firefox needs an add-on, which isn't
// here, so for Firefox nothing is changed and that is logged.
using System;
using System.Reflection;
using Microsoft.Win32;

namespace DVDVideoSoft.Utils
{
    public static class BrowserHelper
    {
        private const string IEMenuExtKey = @"Software\Microsoft\Internet Explorer\MenuExt";

        private static ILogWriter logger;

        public static void SetLogger(ILogWriter log)
        {
            logger = log;
        }

        public static void AddOrRemoveToBrowserCtxMenu(BrowserType browser, string appName, bool add)
        {
            if (browser != BrowserType.IEBrowser)
            {
                if (logger != null)
                    logger.Warning("BrowserHelper: no context menu add-on for " + browser + " here");
                return;
            }

            string itemName = "Download with " + appName;
            using (RegistryKey menuExt = Registry.CurrentUser.CreateSubKey(IEMenuExtKey))
            {
                if (add)
                {
                    using (RegistryKey item = menuExt.CreateSubKey(itemName))
                    {
                        Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                        item.SetValue("", program.Location);
                    }
                }
                else
                {
                    menuExt.DeleteSubKeyTree(itemName, false);
                }
            }

            if (logger != null)
                logger.Debug("BrowserHelper: context menu item " + (add ? "added" : "removed") + ": " + itemName);
        }
    }
}
