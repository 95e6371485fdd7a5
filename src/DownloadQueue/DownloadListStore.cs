/*
 * Keeps a download history and a list of popular entries as XML files in a folder under the data
 * folder given to the constructor, and loads them back into in-memory lists. LoadItemIds reads the
 * items file. It keeps the URL of each top-level item whose state reads as Ready and gathers the
 * Completed items, which SaveItems(true) writes to a temp file that LoadDownloadList later reads
 * back into PendingItems. SaveItems(false) rewrites the items file from completed pending and
 * queued items, plus entries of the view's item collection that lie ahead of the selected one. All
 * parsing helpers advance one shared reader field that a load method opens and closes, and a
 * failed load empties PendingItems or PopularItems rather than keep a partial list. Reads and
 * writes of the items and temp files share one lock; the popular file is handled without it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DVDVideoSoft.Utils;
using System.Globalization;
using Core;
using Localization;

namespace DownloadQueue
{

    /// <summary>
    /// One instance serves one data folder: the constructor fixes every path, and this class only
    /// clears and refills the three lists it creates, never replacing them, so references handed
    /// out through the list properties stay valid.
    /// </summary>
    class DownloadListStore
    {
        /// <summary>
        /// Names used in the XML files, each typed object and cast to string at every use.
        /// UrlAttributeName and ImagePathAttributeName appear only in IsKnownElement's element
        /// list, while an item's URL and image path are read and written through UrlAttributeName2
        /// and ImagePathAttributeName2.
        /// </summary>
        public static readonly object RootElementName = PayloadLoader.DecryptText(74518);
        public static readonly object VersionAttributeName = PayloadLoader.DecryptText(74536);
        /// <summary>
        /// Serves as both the root and the entry element of the popular file, and ReadItems also
        /// lets it open or close inside the items file without treating it as an item.
        /// </summary>
        public static readonly object ItemElementName = PayloadLoader.DecryptText(74554);
        public static readonly object VideoElementName = PayloadLoader.DecryptText(74580);
        public static readonly object PlaylistElementName = PayloadLoader.DecryptText(74594);
        public static readonly object FormatAttributeName = PayloadLoader.DecryptText(74614);
        public static readonly object ChildCountAttributeName = PayloadLoader.DecryptText(74640);
        public static readonly object ThumbnailAttributeName = PayloadLoader.DecryptText(74670);
        public static readonly object UrlAttributeName = PayloadLoader.DecryptText(74696);
        public static readonly object ImagePathAttributeName = PayloadLoader.DecryptText(74712);
        public static readonly object ExtraAttributeName = PayloadLoader.DecryptText(74734);
        public static readonly object VideoCountAttributeName = PayloadLoader.DecryptText(74750);
        public static readonly object CheckedCountAttributeName = PayloadLoader.DecryptText(74788);
        public static readonly object EstimatedSizeAttributeName = PayloadLoader.DecryptText(74828);
        public static readonly object DefaultFormatAttributeName = PayloadLoader.DecryptText(74858);
        /// <summary>
        /// On read, kind 0 marks a single video and 1 a playlist; ReadItems parses it with
        /// ParseInt, so a missing or non-numeric kind reads as 0 and the element is handled as a
        /// video.
        /// </summary>
        public static readonly object KindAttributeName = PayloadLoader.DecryptText(74914);
        /// <summary>
        /// Holds an ItemState name that ParseState maps back, with anything it does not recognise
        /// read as Ready.
        /// </summary>
        public static readonly object StateAttributeName = PayloadLoader.DecryptText(74926);
        public static readonly object StatusAttributeName = PayloadLoader.DecryptText(74940);
        public static readonly object UrlAttributeName2 = PayloadLoader.DecryptText(74956);
        public static readonly object TitleAttributeName = PayloadLoader.DecryptText(74966);
        public static readonly object DurationAttributeName = PayloadLoader.DecryptText(74980);
        public static readonly object SelectedFormatAttributeName = PayloadLoader.DecryptText(75000);
        public static readonly object ImagePathAttributeName2 = PayloadLoader.DecryptText(75016);
        public static readonly object OutputFileNameAttributeName = PayloadLoader.DecryptText(75038);
        public static readonly object CheckedAttributeName = PayloadLoader.DecryptText(75062);
        public static readonly object LastErrorAttributeName = PayloadLoader.DecryptText(75080);
        public static readonly object LastErrorMessageAttributeName = PayloadLoader.DecryptText(75102);
        /// <summary>
        /// Written only for Completed items, formatted with dateFormat, and read back through
        /// ParseDownloadDate.
        /// </summary>
        public static readonly object DownloadDateAttributeName = PayloadLoader.DecryptText(75130);
        public static readonly object CultureAttributeName = PayloadLoader.DecryptText(75158);
        public static readonly object GroupIdAttributeName = PayloadLoader.DecryptText(75190);
        public static readonly object ImageResourceAttributeName = PayloadLoader.DecryptText(75208);
        public static readonly object CategoryAttributeName = PayloadLoader.DecryptText(75240);

        /// <summary>
        /// Used both as the folder name under dataFolder and as the stem of the items and temp file
        /// names.
        /// </summary>
        private static readonly string FolderName = PayloadLoader.DecryptText(75282);
        private static readonly string PopularFilePrefix = PayloadLoader.DecryptText(75300);
        /// <summary>
        /// Written as the version attribute on the root of both files; the loaders here read past
        /// it without checking it.
        /// </summary>
        private static readonly string VersionValue = PayloadLoader.DecryptText(75318);
        /// <summary>
        /// Shared pattern for DownloadDate: WriteItem formats with it and ParseDownloadDate parses
        /// with ParseExact, so the two sides must keep the same pattern or every stored date falls
        /// back to the current time.
        /// </summary>
        private static string dateFormat = PayloadLoader.DecryptText(75328);

        /// <summary>
        /// Shared by all instances; the first constructor to find it null creates it.
        /// </summary>
        private static ILogWriter logger;

        private string itemsFolder;
        private string itemsFilePath;
        private string popularFilePath;
        /// <summary>
        /// Receives SaveItems(true) output, the completed items LoadItemIds found in the items
        /// file; LoadDownloadList reads it and DeleteTempFile removes it.
        /// </summary>
        private string tempFilePath;
        /// <summary>
        /// The one reader all Read helpers advance. Each Load method assigns it and closes it in
        /// its finally block, so the helpers only work while a load is running.
        /// </summary>
        private System.Xml.XmlTextReader reader;
        /// <summary>
        /// The view's collection passed to the constructor; SaveItems(false) writes the entries of
        /// it that come before the selected item.
        /// </summary>
        private DVDVideoSoft.Controls.Dl2View.DliItemCollection itemCollection;
        /// <summary>
        /// Serialises access to the items and temp files across LoadDownloadList, LoadItemIds and
        /// SaveItems. LoadItemIds calls SaveItems while holding it, which works because a Monitor
        /// lock can be re-entered by the same thread. The popular-file methods do not take it.
        /// </summary>
        private object fileLock;

        /// <summary>
        /// Limits SaveItems(false): only collection entries before this item are written, or all of
        /// them when it is null.
        /// </summary>
        private DVDVideoSoft.Utils.DliItem selectedItem;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DliItem GetSelectedItem()
        {
            return selectedItem;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetSelectedItem(DliItem e)
        {
            selectedItem = e;
        }

        /// <summary>
        /// Session items. SaveItems(false) writes only the Completed ones and then skips every
        /// queued item while walking itemCollection, so a queued item reaches the file only when
        /// Completed, and only once.
        /// </summary>
        public System.Collections.Generic.List<DVDVideoSoft.Utils.DliItem> QueuedItems;
        /// <summary>
        /// Filled by ReadItem with the Completed items of the file being loaded; SaveItems writes
        /// its Completed entries before anything else.
        /// </summary>
        public System.Collections.Generic.List<DVDVideoSoft.Utils.DliItem> PendingItems;//downloaded items
        /// <summary>
        /// Replaced as a whole by LoadPopularItems and written out unchanged by SavePopularItems.
        /// </summary>
        public System.Collections.Generic.List<DVDVideoSoft.Utils.MediaFormatHelper.PopularListItem> PopularItems;//popular list
        // Main reads the session's finished items under these names too.
        public List<DliItem> Items { get { return QueuedItems; } }
        /// <summary>
        /// Every one of these properties returns the same QueuedItems object, so a change made
        /// through any of them shows through all the others.
        /// </summary>
        public List<DliItem> ActiveItems { get { return QueuedItems; } }
        public List<DliItem> ExpiredItems { get { return QueuedItems; } }
        public List<DliItem> HistoryItems { get { return QueuedItems; } }
        public List<DliItem> ProblemItems { get { return QueuedItems; } }

        private bool dirty;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsDirty()
        {
            // True when the flag is set or any queued item exists, whatever its state; for
            // example, one queued item that is still downloading makes this true while the flag is
            // clear.
            return dirty || (QueuedItems != null && (QueuedItems.Count > 0));
        }
        public bool IsReady()
        {
            // Gives exactly the IsDirty result.
            return IsDirty();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDirtyFlag(bool e)
        {
            // Writes the same field as SetDirty; ReadItem calls it when it loads a Completed item.
            dirty = e;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AnyItemCompleted()
        {
            // Scans the queued items for a Completed one. When none is found, the result falls
            // back to the dirty flag, so after a completed item has been loaded from file this
            // returns true even while QueuedItems is empty.
            if (QueuedItems != null)
            {
                if (QueuedItems.Count > 0)
                {
                    foreach (DVDVideoSoft.Utils.DliItem i in QueuedItems)
                    {
                        if (i.State == DVDVideoSoft.Utils.DliItem.ItemState.Completed)
                        {
                            return true;
                        }
                    }
                }
            }
            return dirty;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDirty(bool e)
        {
            // Same field as SetDirtyFlag.
            dirty = e;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DownloadListStore(DVDVideoSoft.Controls.Dl2View.DliItemCollection items, string dataFolder)
        {
            // The lists and the lock are created before anything can fail, and the logger is set
            // before the move attempts below, which log through it.
            QueuedItems = new List<DVDVideoSoft.Utils.DliItem>();
            PendingItems = new List<DVDVideoSoft.Utils.DliItem>();
            PopularItems = new List<DVDVideoSoft.Utils.MediaFormatHelper.PopularListItem>();
            fileLock = new object();
            if (logger == null)
            {
                logger = (ILogWriter)DVDVideoSoft.AppFx.Logger.GetLogger(typeof(DownloadListStore).Name);
            }

            itemCollection = items;
            // All four paths hang off itemsFolder, which is dataFolder plus FolderName. Nothing is
            // created here; the folder is made by the first save that needs it.
            itemsFolder = System.IO.Path.Combine(dataFolder, FolderName);
            itemsFilePath = System.IO.Path.Combine(itemsFolder, FolderName + PayloadLoader.DecryptText(70974));
            popularFilePath = System.IO.Path.Combine(itemsFolder, PopularFilePrefix + PayloadLoader.DecryptText(70986));
            tempFilePath = System.IO.Path.Combine(itemsFolder, FolderName + PayloadLoader.DecryptText(70998));

            // When the items file is missing, an older folder is looked for under the
            // application-data root, keyed by the last segment of dataFolder, and moved into place
            // whole if it holds an items file. Directory.Move throws when the destination already
            // exists or lies on another volume; the catch only logs, leaving the store to start
            // empty.
            if (!System.IO.File.Exists(itemsFilePath))
            {
                try
                {
                    string oldRoot = DVDVideoSoft.Utils.FileUtils.GetDvsPath(DVDVideoSoft.Utils.FileUtils.DvsFolderType.AppData, PayloadLoader.DecryptText(71018)) + PayloadLoader.DecryptText(71034);
                    // dataFolder is trimmed when it ends with the tested text, and GetFileName of
                    // the result then names the matching subfolder under the older root.
                    string trimmedFolder = dataFolder.EndsWith(PayloadLoader.DecryptText(71040))
                        ? dataFolder.TrimEnd(PayloadLoader.DecryptText(71046).ToCharArray())
                        : dataFolder;
                    string oldFolder = System.IO.Path.Combine(System.IO.Path.Combine(oldRoot, System.IO.Path.GetFileName(trimmedFolder)), FolderName);
                    string oldItemsFile = System.IO.Path.Combine(oldFolder, FolderName + PayloadLoader.DecryptText(71052));
                    if (System.IO.File.Exists(oldItemsFile))
                    {
                        System.IO.Directory.Move(oldFolder, itemsFolder);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(PayloadLoader.DecryptText(71064) + ex.Message);
                }
            }

            // The same move is tried for the popular file alone. If the block above already moved
            // the folder, the old items path is gone and the old popular file with it, so this
            // block does nothing.
            if (!System.IO.File.Exists(popularFilePath))
            {
                try
                {
                    string oldRoot = DVDVideoSoft.Utils.FileUtils.GetDvsPath(DVDVideoSoft.Utils.FileUtils.DvsFolderType.AppData, PayloadLoader.DecryptText(71140)) + PayloadLoader.DecryptText(71156);
                    string trimmedFolder = dataFolder.EndsWith(PayloadLoader.DecryptText(71162))
                        ? dataFolder.TrimEnd(PayloadLoader.DecryptText(71168).ToCharArray())
                        : dataFolder;
                    string oldFolder = System.IO.Path.Combine(System.IO.Path.Combine(oldRoot, System.IO.Path.GetFileName(trimmedFolder)), FolderName);
                    string oldPopularFile = System.IO.Path.Combine(oldFolder, PopularFilePrefix + PayloadLoader.DecryptText(71174));
                    if (System.IO.File.Exists(oldPopularFile))
                    {
                        System.IO.Directory.Move(oldFolder, itemsFolder);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(PayloadLoader.DecryptText(71186) + ex.Message);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetPopularFilePath()
        {
            return popularFilePath;
        }

        private List<string> itemIds;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IList<string> GetItemIds()
        {
            // itemIds is null until LoadItemIds runs, so this must come after it. The wrapper
            // follows later changes to the list it wraps, but LoadItemIds puts a new list in place
            // on each call, so an earlier wrapper keeps showing the old ids.
            return itemIds.AsReadOnly();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string JoinItemIds()
        {
            // Starts from null, so an empty id list returns null rather than an empty string; like
            // GetItemIds, it needs LoadItemIds to have run. The separator goes before each id once
            // result holds text: ids a, b, c build a, then a+sep+b, then a+sep+b+sep+c. Null or
            // empty ids at the front add neither text nor a separator.
            string result = null;
            foreach (string id in itemIds)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result = result + PayloadLoader.DecryptText(71262);
                }
                result = result + id;
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearItems()
        {
            // Resets both lists and the selection, so a following SaveItems(false) walks the whole
            // itemCollection; no file is touched here.
            QueuedItems.Clear();
            PendingItems.Clear();
            SetSelectedItem(null);
            dirty = false;
        }

        /// <summary>
        /// Clearing the history empties both lists; the SaveItems that follows writes the empty list.
        /// </summary>
        public void SaveDownloadList()
        {
            ClearItems();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EmptyItemsFolder()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info(PayloadLoader.DecryptText(71268));
            }
            // Hands itemsFolder to FileUtils.EmptyDirectory. The items, temp and popular files
            // live there, as do the thumbnails WriteItem saves. The in-memory lists keep their
            // contents.
            DVDVideoSoft.Utils.FileUtils.EmptyDirectory(itemsFolder, null);
            dirty = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadDownloadList()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(PayloadLoader.DecryptText(71310));
            }
            // Runs only when the temp file exists, which SaveItems(true) creates during
            // LoadItemIds. Items read here are appended to PendingItems, which is not cleared
            // first.
            if (System.IO.File.Exists(tempFilePath))
            {
                lock (fileLock)
                {
                    try
                    {
                        reader = new System.Xml.XmlTextReader(tempFilePath);
                        // A null XmlResolver stops the reader from fetching external DTDs or
                        // entities that the file names.
                        reader.XmlResolver = null;
                    }
                    catch (Exception e)
                    {
                        if (logger.IsWarningEnabled)
                        {
                            logger.Warning
                            (
                                string.Format(PayloadLoader.DecryptText(71362), e.Message)
                            );
                        }
                    }
                    try
                    {
                        // The expected order is the declaration, then the root start tag, then
                        // ReadItems up to the root's end tag; any break in that order throws
                        // XmlException.
                        ReadXmlDeclaration();
                        ExpectStartElement((string)RootElementName);
                        ReadItems();
                    }
                    catch (System.Xml.XmlException m)
                    {
                        if (logger.IsWarningEnabled)
                        {
                            logger.Warning
                            (
                                string.Format(PayloadLoader.DecryptText(71520), m.Message)
                            );
                        }
                        // Any failure drops every pending item, including ones that were there
                        // before this call, rather than keep a partial list.
                        PendingItems.Clear();
                    }
                    catch (Exception ex)
                    {
                        if (logger.IsWarningEnabled)
                        {
                            logger.Warning
                            (
                                string.Format(PayloadLoader.DecryptText(71678), ex.Message)
                            );
                        }
                        PendingItems.Clear();
                    }
                    finally
                    {
                        // Closing here releases the file handle, so the temp file can be rewritten
                        // or deleted afterwards.
                        reader.Close();
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadPopularItems()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(PayloadLoader.DecryptText(71800));
            }
            // Without a popular file, PopularItems keeps whatever it already holds. Unlike the
            // other loads, this one takes no lock.
            if (!System.IO.File.Exists(popularFilePath))
            {
                return;
            }
            try
            {
                reader = new System.Xml.XmlTextReader(popularFilePath);
                reader.XmlResolver = null;
            }
            catch (Exception e)
            {
                if (logger.IsWarningEnabled)
                {
                    logger.Warning
                    (
                        string.Format(PayloadLoader.DecryptText(71852), e.Message)
                    );
                }
            }
            try
            {
                // Cleared before parsing, so a successful load replaces the list rather than
                // appending to it. The root carries ItemElementName too, matching what
                // SavePopularItems writes.
                PopularItems.Clear();
                ReadXmlDeclaration();
                ExpectStartElement((string)ItemElementName);
                // After the root, every start tag must be ItemElementName and becomes one entry;
                // other node types, end tags included, pass through the loop unchecked.
                while (reader.Read())
                {
                    System.Xml.XmlNodeType nodeType = reader.NodeType;
                    if (nodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.Name.Equals((string)ItemElementName))
                        {
                            ReadPopularItem();
                        }
                        else
                        {
                            throw new System.Xml.XmlException(PayloadLoader.DecryptText(72010) + reader.Name);
                        }
                    }
                }
            }
            catch (System.Xml.XmlException m)
            {
                if (logger.IsWarningEnabled)
                {
                    logger.Warning
                    (
                        string.Format(PayloadLoader.DecryptText(72064), m.Message)
                    );
                }
                // A failure anywhere empties the popular list entirely.
                PopularItems.Clear();
            }
            catch (Exception ex)
            {
                if (logger.IsWarningEnabled)
                {
                    logger.Warning
                    (
                        string.Format(PayloadLoader.DecryptText(72222), ex.Message)
                    );
                }
                PopularItems.Clear();
            }
            finally
            {
                reader.Close();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadItemIds()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(PayloadLoader.DecryptText(72344));
            }
            lock (fileLock)
            {
                try
                {
                    // No existence check is made for the items file; when it cannot be opened or
                    // read, the catches below log the problem and PendingItems ends empty.
                    reader = new System.Xml.XmlTextReader(itemsFilePath);
                    reader.XmlResolver = null;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error
                        (
                            string.Format(PayloadLoader.DecryptText(72396), e.Message)
                        );
                    }
                }
                try
                {
                    // itemIds gets a fresh list before parsing, so after a failed read it holds
                    // only the ids gathered before the failure, never ids from an earlier call.
                    itemIds = new List<string>();
                    PendingItems.Clear();
                    ReadXmlDeclaration();
                    ExpectStartElement((string)RootElementName);
                    ReadItems();
                    // SaveItems(true) writes the Completed items just read to the temp file, and
                    // PendingItems is then emptied. After this call only itemIds carries data, and
                    // LoadDownloadList has to read the temp file to get the completed items back.
                    SaveItems(true);
                    PendingItems.Clear();
                }
                catch (System.Xml.XmlException m)
                {
                    if (logger.IsWarningEnabled)
                    {
                        logger.Warning
                        (
                            string.Format(PayloadLoader.DecryptText(72554), m.Message)
                        );
                    }
                    PendingItems.Clear();
                }
                catch (Exception)
                {
                    if (logger.IsWarningEnabled)
                    {
                        logger.Warning(PayloadLoader.DecryptText(72712));
                    }
                    PendingItems.Clear();
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadXmlDeclaration()
        {
            // The file's first node must be the declaration that WriteStartDocument emits; a file
            // that starts any other way fails here.
            reader.Read();
            if (reader.NodeType != System.Xml.XmlNodeType.XmlDeclaration)
            {
                throw new System.Xml.XmlException(PayloadLoader.DecryptText(72794));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExpectStartElement(string e)
        {
            // IsStartElement first moves past whitespace and comments, then tests for a start tag
            // with exactly this name, so spacing after the declaration is accepted.
            reader.Read();
            if (!reader.IsStartElement(e))
            {
                throw new System.Xml.XmlException(PayloadLoader.DecryptText(72856) + e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadItems()
        {
            // Records whether the root's end tag was seen; without it the file counts as cut
            // short, and the method throws after the loop.
            bool rootClosed = false;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        // Each known element at this level begins an item, and its kind tells
                        // ReadItem how to read it. ReadItem leaves the reader on a video's start
                        // tag, so that video's end tag comes back here as an EndElement and is
                        // passed over.
                        if (IsKnownElement(reader.Name))
                        {
                            int kind;
                            ParseInt(reader.GetAttribute((string)KindAttributeName), out kind);
                            ReadItem(kind);
                        }
                        else if (!reader.Name.Equals((string)ItemElementName))
                        {
                            throw new System.Xml.XmlException(PayloadLoader.DecryptText(72926) + reader.Name);
                        }
                        break;
                    case System.Xml.XmlNodeType.Whitespace:
                    case System.Xml.XmlNodeType.Comment:
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        // End tags of item elements are ignored. Any other end tag must be the
                        // root's, and every other name throws.
                        if (!IsKnownElement(reader.Name) && !reader.Name.Equals((string)ItemElementName))
                        {
                            if (!reader.Name.Equals((string)RootElementName))
                            {
                                throw new System.Xml.XmlException(PayloadLoader.DecryptText(72980) + reader.Name);
                            }
                            rootClosed = true;
                        }
                        break;
                    // Text, CDATA, processing instructions and any other node type are rejected.
                    default:
                        throw new System.Xml.XmlException
                            (
                                PayloadLoader.DecryptText(73030) + reader.NodeType.ToString()
                            );
                }
                // DoEvents runs pending window messages after each node, so the UI keeps
                // responding during a long load; it also means UI handlers can run while the
                // reader is mid-file.
                System.Windows.Forms.Application.DoEvents();
            }
            if (!rootClosed)
            {
                throw new System.Xml.XmlException(PayloadLoader.DecryptText(73076));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadItem(int kind)
        {
            // ParseState reads a missing or unknown state as Ready, so such items are collected as
            // ids too.
            DVDVideoSoft.Utils.DliItem.ItemState state = ParseState(reader.GetAttribute((string)StateAttributeName));
            if (state == DVDVideoSoft.Utils.DliItem.ItemState.Ready)
            {
                // A Ready item keeps only its URL in itemIds. For a Ready playlist,
                // SkipPlaylistElement consumes its child videos so that they are not read as items
                // of their own.
                itemIds.Add(reader.GetAttribute((string)UrlAttributeName2));
                if (kind > 0)
                {
                    SkipPlaylistElement();
                }
                return;
            }
            // Failed and Cancelled top-level items are dropped, and nothing is recorded for them.
            if (state != DVDVideoSoft.Utils.DliItem.ItemState.Completed)
            {
                return;
            }
            // Loading a completed item sets the dirty flag, which IsDirty and AnyItemCompleted
            // then report.
            SetDirtyFlag(true);
            string url = reader.GetAttribute((string)UrlAttributeName2);
            DVDVideoSoft.Utils.DliItem item = new DVDVideoSoft.Utils.DliItem(url);
            item.State = state;
            // Kind 0 reads a video and kind 1 a playlist with its videos. Any other kind still
            // adds an item that carries only its URL and state.
            if (kind == 0)
            {
                ReadVideoItem(item, false);
            }
            else if (kind == 1)
            {
                ReadPlaylistItem(item);
            }
            PendingItems.Add(item);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadPopularItem()
        {
            // A title must be present, because a null title throws on ToLower and LoadPopularItems
            // then drops the whole list. Entries whose lowercased title contains the tested text
            // are skipped.
            string url = reader.GetAttribute((string)UrlAttributeName2);
            string title = reader.GetAttribute((string)TitleAttributeName);
            if (title.ToLower().Contains(PayloadLoader.DecryptText(73174)))
            {
                return;
            }
            string groupIdText = reader.GetAttribute((string)GroupIdAttributeName);
            string imageResourceName = reader.GetAttribute((string)ImageResourceAttributeName);
            string categoryText = reader.GetAttribute((string)CategoryAttributeName);
            // uint.TryParse leaves 0 for missing or non-numeric text, so "7" gives 7 and "x" gives
            // 0. The category number is cast to the enum without a range check.
            uint groupId = 0;
            uint.TryParse
            (
                groupIdText,
                out groupId
            );
            uint category = 0;
            uint.TryParse
            (
                categoryText,
                out category
            );
            PopularItems.Add
            (
                new DVDVideoSoft.Utils.MediaFormatHelper.PopularListItem
                (
                    url,
                    title,
                    groupId,
                    (DVDVideoSoft.Utils.MediaFormatHelper.PopularListCategory)category,
                    imageResourceName
                )
            );
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DateTime ParseDownloadDate(string e)
        {
            // Empty input yields the current time, as does any parse failure below, since result
            // starts at DateTime.Now.
            if (string.IsNullOrEmpty(e))
            {
                logger.Debug(PayloadLoader.DecryptText(73196));
                return DateTime.Now;
            }

            DateTime result = DateTime.Now;
            CultureInfo formatCulture = CultureInfo.InvariantCulture;

            // Five text substitutions run before parsing. WriteItem formats the date under the
            // thread's current culture, while ParseExact below uses the invariant one.
            e = e.Replace(PayloadLoader.DecryptText(73300),
                    PayloadLoader.DecryptText(73306));

            e = e.Replace(PayloadLoader.DecryptText(73312),
                    PayloadLoader.DecryptText(73318));

            e = e.Replace(PayloadLoader.DecryptText(73324),
                    PayloadLoader.DecryptText(73330));

            e = e.Replace(PayloadLoader.DecryptText(73336),
                    PayloadLoader.DecryptText(73342));

            e = e.Replace(PayloadLoader.DecryptText(73348),
                    PayloadLoader.DecryptText(73354));

            try
            {
                // ParseExact needs the whole string to match dateFormat; on a mismatch the
                // exception is logged and the current time is returned.
                result = System.DateTime.ParseExact(e, dateFormat, formatCulture);
            }
            catch (Exception ex)
            {
                logger.Debug(PayloadLoader.DecryptText(73360) + e + PayloadLoader.DecryptText(73422) + ex.ToString());
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadVideoItem(DliItem item, bool belongsToPlaylist)
        {
            // Reads attributes only and never moves the reader, leaving the element's children and
            // end tag to the caller.
            string title = reader.GetAttribute((string)TitleAttributeName);
            string duration = reader.GetAttribute((string)DurationAttributeName);
            string selectedFormat = reader.GetAttribute((string)SelectedFormatAttributeName);
            string downloadDate = reader.GetAttribute((string)DownloadDateAttributeName);
            reader.GetAttribute((string)CultureAttributeName);
            string imagePath = reader.GetAttribute((string)ImagePathAttributeName2);
            string status = reader.GetAttribute((string)StatusAttributeName);
            string outputFileNameAfterDownloading = reader.GetAttribute((string)OutputFileNameAttributeName);
            string lastErrorMessage = reader.GetAttribute((string)LastErrorMessageAttributeName);
            string estimatedSize = reader.GetAttribute((string)EstimatedSizeAttributeName);
            uint lastError = 0;
            System.TimeSpan durationSpan = System.TimeSpan.FromSeconds(0);

            item.Title = title;
            item.EstimatedSize = estimatedSize;
            item.ImagePath = imagePath;
            try
            {
                // TryParse does not throw here; failures leave lastError at 0 and the duration at
                // zero. Durations are stored as TimeSpan text: 205 seconds is written as 00:03:25
                // and parses back to 205, and the int cast drops any fraction of a second.
                System.UInt32.TryParse(reader.GetAttribute((string)LastErrorAttributeName), out lastError);
                System.TimeSpan.TryParse(duration, out durationSpan);
            }
            catch { }
            item.Duration = (int)durationSpan.TotalSeconds;
            item.SelectedFormat = selectedFormat;

            // Each loaded item gets a new info object marked as detected, with its date taken from
            // the stored attribute.
            DVDVideoSoft.Utils.DliItemInfo info = new DVDVideoSoft.Utils.DliItemInfo();
            info.InfoDetectedSuccessfully = true;
            info.BelongsToPlaylist = belongsToPlaylist;
            info.OutputFileNameAfterDownloading = outputFileNameAfterDownloading;
            info.DownloadDate = ParseDownloadDate(downloadDate);

            // Only playlist children carry their own checked and state attributes; a top-level
            // video keeps the Completed state ReadItem gave it. Checked is true only for the value
            // 1, so a missing attribute reads as unchecked.
            if (belongsToPlaylist)
            {
                int isChecked;
                ParseInt(reader.GetAttribute((string)CheckedAttributeName), out isChecked);
                item.Checked = (isChecked == 1);
                item.State = ParseState(reader.GetAttribute((string)StateAttributeName));
            }
            item.Status = status;

            // A Failed item without status text gets NoVideoToDownload, which the test below then
            // marks as a fatal failure. Status is dereferenced in that test, so an item that is
            // not Failed and lacks the status attribute throws, and the whole load fails.
            if (item.State == DVDVideoSoft.Utils.DliItem.ItemState.Failed && System.String.IsNullOrEmpty(item.Status))
            {
                item.Status = DVDVideoSoft.YouTubeResources.Strings.NoVideoToDownload;
            }
            if (item.Status.Equals(DVDVideoSoft.YouTubeResources.Strings.NoVideoToDownload) ||
                item.Status.Equals(DVDVideoSoft.YouTubeResources.Strings.DownloadingError) ||
                item.Status.Equals(DVDVideoSoft.YouTubeResources.Strings.ConversionError))
            {
                item.IsFailedFatally = true;
            }
            info.LastError = lastError;
            info.LastErrorMessage = lastErrorMessage;
            item.UserData = info;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadPlaylistItem(DVDVideoSoft.Utils.DliItem item)
        {
            // ReadPlaylistInfo only reads attributes and leaves the reader on the playlist start
            // tag, so IsEmptyElement still applies to it. A self-closed playlist has no children
            // and no end tag to wait for.
            DVDVideoSoft.Utils.DliItemInfo info = ReadPlaylistInfo(item);
            if (reader.IsEmptyElement)
            {
                return;
            }
            // Each child element becomes a sub-item, read with belongsToPlaylist set and added to
            // the playlist's info. The loop ends on the playlist's end tag, and ReadItems
            // continues from there.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        {
                            // Child element names must appear in IsKnownElement's list; any other
                            // name throws.
                            if (!IsKnownElement(reader.Name))
                            {
                                throw new System.Xml.XmlException
                                    (
                                        PayloadLoader.DecryptText(73438) + reader.Name
                                    );
                            }
                            DVDVideoSoft.Utils.DliItem subItem = new DVDVideoSoft.Utils.DliItem(
                                reader.GetAttribute((string)UrlAttributeName2)
                            );
                            ReadVideoItem(subItem, true);
                            info.AddSubItem(subItem);
                        }
                        break;
                    case System.Xml.XmlNodeType.Comment:
                    case System.Xml.XmlNodeType.Whitespace:
                        break;
                    // A video's end tag is passed over; any end tag other than the playlist's or a
                    // video's throws.
                    case System.Xml.XmlNodeType.EndElement:
                        if (reader.Name == (string)PlaylistElementName)
                        {
                            return;
                        }
                        if (reader.Name != (string)VideoElementName)
                        {
                            throw new System.Xml.XmlException
                                (
                                    PayloadLoader.DecryptText(73492) + reader.Name
                                );
                        }
                        break;
                    default:
                        throw new System.Xml.XmlException(PayloadLoader.DecryptText(73542) + reader.NodeType.ToString());
                }
                System.Windows.Forms.Application.DoEvents();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DVDVideoSoft.Utils.DliItemInfo ReadPlaylistInfo(DVDVideoSoft.Utils.DliItem item)
        {
            string title = reader.GetAttribute((string)TitleAttributeName);
            string imagePath = reader.GetAttribute((string)ImagePathAttributeName2);
            string status = reader.GetAttribute((string)StatusAttributeName);
            string downloadDate = reader.GetAttribute((string)DownloadDateAttributeName);
            reader.GetAttribute((string)CultureAttributeName);
            string estimatedSize = reader.GetAttribute((string)EstimatedSizeAttributeName);
            string duration = reader.GetAttribute((string)DurationAttributeName);
            int videoCount = 0;
            int checkedCount = 0;
            int defaultFormat = 0;
            string outputFileName = reader.GetAttribute((string)OutputFileNameAttributeName);
            string selectedFormat = reader.GetAttribute((string)SelectedFormatAttributeName);
            string lastErrorMessage = reader.GetAttribute((string)LastErrorMessageAttributeName);
            uint lastError = 0;
            System.TimeSpan durationSpan = System.TimeSpan.FromSeconds(0);
            try
            {
                // Missing or non-numeric counts and default format become 0.
                System.UInt32.TryParse(reader.GetAttribute((string)LastErrorAttributeName), out lastError);
                System.Int32.TryParse(reader.GetAttribute((string)VideoCountAttributeName), out videoCount);
                System.Int32.TryParse(reader.GetAttribute((string)CheckedCountAttributeName), out checkedCount);
                System.Int32.TryParse(reader.GetAttribute((string)DefaultFormatAttributeName), out defaultFormat);
                System.TimeSpan.TryParse(duration, out durationSpan);
            }
            catch (Exception)
            {
            }

            item.Kind = DVDVideoSoft.Utils.DliItem.DownloadItemKind.Playlist;
            item.Title = title;
            item.VideoCount = videoCount;
            item.CheckedVideoCount = checkedCount;
            item.Duration = (int)durationSpan.TotalSeconds;
            item.EstimatedSize = estimatedSize;
            item.SelectedFormat = selectedFormat;
            item.ImagePath = imagePath;
            // The state is parsed again from the element rather than taken from ReadItem. Both
            // read the same attribute, so on this path it stays Completed.
            item.State = ParseState(reader.GetAttribute((string)StateAttributeName));
            item.Status = status;
            if (item.State == DVDVideoSoft.Utils.DliItem.ItemState.Failed && System.String.IsNullOrEmpty(item.Status))
            {
                item.Status = DVDVideoSoft.YouTubeResources.Strings.NoVideoToDownload;
            }
            if (item.Status.Equals(DVDVideoSoft.YouTubeResources.Strings.NoVideoToDownload) ||
                item.Status.Equals(DVDVideoSoft.YouTubeResources.Strings.DownloadingError) ||
                item.Status.Equals(DVDVideoSoft.YouTubeResources.Strings.ConversionError))
            {
                item.IsFailedFatally = true;
            }

            DVDVideoSoft.Utils.DliItemInfo info = new DVDVideoSoft.Utils.DliItemInfo();
            info.InfoDetectedSuccessfully = true;
            info.BelongsToPlaylist = false;
            info.ItemsReadyToDownload = true;
            // OutputFolder and OutputFileNameAfterDownloading both get the single output
            // attribute, which WriteItem fills from OutputFileNameAfterDownloading.
            info.OutputFolder = outputFileName;
            info.OutputFileNameAfterDownloading = outputFileName;
            info.LastErrorMessage = lastErrorMessage;
            info.LastError = lastError;
            info.DefaultFormatForPlaylist = defaultFormat;
            info.DownloadDate = ParseDownloadDate(downloadDate);
            item.UserData = info;
            return info;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SkipPlaylistElement()
        {
            // Consumes a Ready playlist's children without building anything; inside it, only
            // video elements may start.
            while (reader.Read())
            {
                System.Xml.XmlNodeType type = reader.NodeType;
                switch (type)
                {
                    case System.Xml.XmlNodeType.Element:
                        if (reader.Name != (string)VideoElementName)
                        {
                            throw new System.Xml.XmlException(PayloadLoader.DecryptText(73588) + reader.Name);
                        }
                        break;
                    case System.Xml.XmlNodeType.Whitespace:
                    case System.Xml.XmlNodeType.Comment:
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        if (reader.Name == (string)VideoElementName)
                        {
                            // This break leaves the switch, not the loop, so skipping goes on
                            // after a video's end tag.
                            break;
                        }
                        // Only the end tag compared here ends the skip; every other end tag except
                        // a video's throws.
                        if (reader.Name == PayloadLoader.DecryptText(73654))
                        {
                            return;
                        }
                        throw new System.Xml.XmlException(PayloadLoader.DecryptText(73674) + reader.Name);
                    default:
                        throw new System.Xml.XmlException(PayloadLoader.DecryptText(73740) + reader.NodeType.ToString());
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DVDVideoSoft.Utils.DliItem.ItemState ParseState(string e)
        {
            // Compares with the enum names exactly and case-sensitively: "Completed" gives
            // Completed, while "completed", null or "Opening" give Ready.
            if (DVDVideoSoft.Utils.DliItem.ItemState.Ready.ToString().Equals(e))
            {
                return DVDVideoSoft.Utils.DliItem.ItemState.Ready;
            }
            else if (DVDVideoSoft.Utils.DliItem.ItemState.Completed.ToString().Equals(e))
            {
                return DVDVideoSoft.Utils.DliItem.ItemState.Completed;
            }
            else if (DVDVideoSoft.Utils.DliItem.ItemState.Failed.ToString().Equals(e))
            {
                return DVDVideoSoft.Utils.DliItem.ItemState.Failed;
            }
            else if (DVDVideoSoft.Utils.DliItem.ItemState.Cancelled.ToString().Equals(e))
            {
                return DVDVideoSoft.Utils.DliItem.ItemState.Cancelled;
            }
            return DVDVideoSoft.Utils.DliItem.ItemState.Ready;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsKnownElement(string e)
        {
            // Seven names count as item elements, five of them held in fields whose names end in
            // AttributeName. The list is rebuilt on every call and matched by ordinal string
            // equality.
            string[] elementNames = new string[7];
            elementNames[0] = (string)PlaylistElementName;
            elementNames[1] = (string)FormatAttributeName;
            elementNames[2] = (string)ChildCountAttributeName;
            elementNames[3] = (string)ThumbnailAttributeName;
            elementNames[4] = (string)UrlAttributeName;
            elementNames[5] = (string)ImagePathAttributeName;
            elementNames[6] = (string)VideoElementName;
            System.Collections.Generic.List<string> knownNames = new System.Collections.Generic.List<string>(elementNames);
            return (knownNames.IndexOf(e) != -1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ParseInt(string text, out int value)
        {
            // Int32.TryParse always assigns its out value and does not throw on null or bad text,
            // giving 0 in those cases: "1" gives 1, while null or "a" gives 0.
            value = -1;
            try
            {
                System.Int32.TryParse(text, out value);
            }
            catch (Exception) { 
                throw new System.Xml.XmlException(PayloadLoader.DecryptText(73786) + text);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveIfNeeded()
        {
            // Writes the full items file every time; the dirty flag is not consulted.
            logger.Debug(PayloadLoader.DecryptText(73824));
            SaveItems(false);
            logger.Debug(PayloadLoader.DecryptText(73880));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteTempFile()
        {
            try
            {
                // File.Delete does nothing when the file is absent; other failures, such as a
                // locked file or a missing folder, are only logged.
                System.IO.File.Delete(tempFilePath);
            }
            catch (Exception)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(PayloadLoader.DecryptText(73938) + tempFilePath);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SavePopularItems()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info(PayloadLoader.DecryptText(73990));
            }
            // Creates itemsFolder on demand; if that fails, nothing is written.
            if (!System.IO.Directory.Exists(itemsFolder))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(itemsFolder);
                }
                catch (Exception)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error(PayloadLoader.DecryptText(74032) + itemsFolder);
                    }
                    return;
                }
            }
            try
            {
                // Overwrites the popular file in place. A null encoding makes XmlTextWriter write
                // UTF-8 and leave the encoding out of the declaration. Root and entries both use
                // ItemElementName, which is what LoadPopularItems expects.
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(popularFilePath, null);
                try
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement((string)ItemElementName);

                    writer.WriteAttributeString((string)VersionAttributeName, VersionValue);
                    foreach (DVDVideoSoft.Utils.MediaFormatHelper.PopularListItem item in PopularItems)
                    {
                        writer.WriteStartElement((string)ItemElementName);
                        writer.WriteAttributeString((string)UrlAttributeName2, item.Url);
                        writer.WriteAttributeString((string)TitleAttributeName, item.Title);
                        writer.WriteAttributeString((string)GroupIdAttributeName, item.GroupId.ToString());
                        writer.WriteAttributeString((string)ImageResourceAttributeName, item.ImageResourceName);
                        writer.WriteAttributeString((string)CategoryAttributeName, ((int)item.Category).ToString());
                        // WriteFullEndElement writes an explicit end tag even though the entry has
                        // no content.
                        writer.WriteFullEndElement();
                    }
                    writer.WriteFullEndElement();
                    writer.Flush();
                    writer.Close();
                }
                finally
                {
                    if (writer != null)
                        ((System.IDisposable)writer).Dispose();
                }
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(PayloadLoader.DecryptText(74064) + ex.Message);
                }
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info(PayloadLoader.DecryptText(74124));
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveItems(bool e = false)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info(PayloadLoader.DecryptText(74166));
            }
            if (!System.IO.Directory.Exists(itemsFolder))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(itemsFolder);
                }
                catch (Exception)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error(PayloadLoader.DecryptText(74186) + itemsFolder);
                    }
                    return;
                }
            }
            try
            {
                lock (fileLock)
                {
                    // The writer opens under fileLock, so loads of the same files cannot
                    // interleave with the write; opening it truncates the target.
                    System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(e ? tempFilePath : itemsFilePath, null);
                    try
                    {
                        writer.WriteStartDocument();
                        writer.WriteStartElement((string)RootElementName);
                        writer.WriteAttributeString((string)VersionAttributeName, VersionValue);

                        for (int i = 0; i < PendingItems.Count; i++)
                        {
                            DVDVideoSoft.Utils.DliItem pendingItem = PendingItems[i];
                            // WriteItem returns true when it has opened an element, and only then
                            // is that element closed here. The && keeps WriteItem from being
                            // called for items that are not Completed.
                            if (pendingItem.State == DVDVideoSoft.Utils.DliItem.ItemState.Completed && WriteItem(writer, pendingItem))
                            {
                                writer.WriteFullEndElement();
                            }
                        }
                        if (!e)
                        {
                            for (int i = 0; i < QueuedItems.Count; i++)
                            {
                                DVDVideoSoft.Utils.DliItem queuedItem = QueuedItems[i];
                                if (queuedItem.State == DVDVideoSoft.Utils.DliItem.ItemState.Completed && WriteItem(writer, queuedItem))
                                {
                                    writer.WriteFullEndElement();
                                }
                            }

                            int lastIndex;
                            // The collection walk starts just before the selected item and runs
                            // down to index 0, leaving out the selected item and everything after
                            // it. With 5 entries and the selection at index 2, indices 1 then 0
                            // are written; with no selection, 4 down to 0; a selection missing
                            // from the collection gives -2, and none are written.
                            if (GetSelectedItem() == null)
                            {
                                lastIndex = itemCollection.Count - 1;
                            }
                            else
                            {
                                lastIndex = itemCollection.IndexOf(GetSelectedItem()) - 1;
                            }
                            for (int i = lastIndex; i >= 0; i--)
                            {
                                DVDVideoSoft.Utils.DliItem item = itemCollection[i];
                                // Queued items were handled above, with the Completed ones written
                                // and the rest left out, so any collection entry also in
                                // QueuedItems is skipped.
                                if (QueuedItems.Count > 0 && QueuedItems.IndexOf(item) >= 0)
                                {
                                    continue;
                                }
                                if (WriteItem(writer, item))
                                {
                                    writer.WriteFullEndElement();
                                }
                            }
                        }
                        // Closes the root, the end tag ReadItems needs before it accepts a file.
                        writer.WriteFullEndElement();
                        writer.Flush();
                        writer.Close();
                    }
                    finally
                    {
                        if (writer != null)
                            ((System.IDisposable)writer).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(
                        PayloadLoader.DecryptText(74218) + ex.Message
                    );
                }
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info(PayloadLoader.DecryptText(74278));
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool WriteItem(System.Xml.XmlTextWriter e, DVDVideoSoft.Utils.DliItem m)
        {
            // An item still in Opening state is written as a Ready video with only URL, title,
            // duration and format, plus empty image, status and output, and needs no info object.
            // On reload it goes to itemIds. The element is left open for the caller.
            if (m.State == DVDVideoSoft.Utils.DliItem.ItemState.Opening)
            {
                e.WriteStartElement((string)VideoElementName);
                e.WriteAttributeString((string)KindAttributeName, PayloadLoader.DecryptText(74422));
                e.WriteAttributeString((string)StateAttributeName, DVDVideoSoft.Utils.DliItem.ItemState.Ready.ToString());
                e.WriteAttributeString((string)UrlAttributeName2, m.Url);
                e.WriteAttributeString((string)TitleAttributeName, m.Title);
                e.WriteAttributeString((string)DurationAttributeName, System.TimeSpan.FromSeconds(m.Duration).ToString());
                e.WriteAttributeString((string)SelectedFormatAttributeName, m.SelectedFormat);
                e.WriteAttributeString((string)ImagePathAttributeName2, String.Empty);
                e.WriteAttributeString((string)StatusAttributeName, String.Empty);
                e.WriteAttributeString((string)OutputFileNameAttributeName, String.Empty);
                return true;
            }

            DVDVideoSoft.Utils.DliItemInfo o;
            // Without item info nothing is written, and false tells the caller not to close an
            // element.
            if (!DownloadItemHelper.TryGetItemInfo(m, out o))
            {
                return false;
            }
            // Playlists and videos differ in element name and kind value; a playlist records its
            // counts and default format, a video its selected format.
            e.WriteStartElement((string)(m.IsMultiItem ? PlaylistElementName : VideoElementName));
            e.WriteAttributeString((string)KindAttributeName, m.IsMultiItem ? PayloadLoader.DecryptText(74434) : PayloadLoader.DecryptText(74428));
            e.WriteAttributeString((string)StateAttributeName, m.State.ToString());
            e.WriteAttributeString((string)UrlAttributeName2, m.Url);
            e.WriteAttributeString((string)TitleAttributeName, m.Title);
            e.WriteAttributeString((string)EstimatedSizeAttributeName, m.EstimatedSize);
            if (m.IsMultiItem)
            {
                e.WriteAttributeString((string)VideoCountAttributeName, m.VideoCount.ToString());
                // When the info's checked list exists, its count wins over the item's stored
                // count.
                e.WriteAttributeString((string)CheckedCountAttributeName,
                    o.CheckedSubItems != null ? o.CheckedSubItems.Count.ToString() : m.CheckedVideoCount.ToString());
                e.WriteAttributeString((string)DurationAttributeName, System.TimeSpan.FromSeconds(m.Duration).ToString());
                e.WriteAttributeString((string)DefaultFormatAttributeName, o.DefaultFormatForPlaylist.ToString());
            }
            else
            {
                e.WriteAttributeString((string)DurationAttributeName, System.TimeSpan.FromSeconds(m.Duration).ToString());
                e.WriteAttributeString((string)SelectedFormatAttributeName, m.SelectedFormat);
            }

            // With no usable image file but a thumbnail in memory, the thumbnail is saved into
            // itemsFolder under a name built from the title made file-safe, and
            // AppendIndexToFileName picks another name if that file exists. On success the path is
            // written and kept in ImagePath, so the next save reuses the file; on failure the
            // image attribute is left out.
            if ((System.String.IsNullOrEmpty(m.ImagePath) || !System.IO.File.Exists(m.ImagePath)) && m.Thumbnail != null)
            {
                string thumbnailFileName = string.Format(PayloadLoader.DecryptText(74440), DVDVideoSoft.Utils.FileUtils.MakeSafeName(m.Title), PayloadLoader.DecryptText(74456));
                string thumbnailPath = System.IO.Path.Combine(itemsFolder, thumbnailFileName);

                if (System.IO.File.Exists(thumbnailPath))
                {
                    thumbnailPath = DVDVideoSoft.Utils.FileUtils.AppendIndexToFileName(thumbnailPath);
                }

                try
                {
                    m.Thumbnail.Save(thumbnailPath);
                    e.WriteAttributeString((string)ImagePathAttributeName2, thumbnailPath);
                    m.ImagePath = thumbnailPath;
                }
                catch (Exception ex)
                {
                    logger.Error(PayloadLoader.DecryptText(74468) + ex.ToString());
                }
            }
            else
            {
                e.WriteAttributeString((string)ImagePathAttributeName2, m.ImagePath);
            }
            // Status and output name are written for every item, the error attributes only for
            // Failed items, and the date with the UI culture name only for Completed ones.
            e.WriteAttributeString((string)StatusAttributeName, m.Status);
            e.WriteAttributeString((string)OutputFileNameAttributeName, o.OutputFileNameAfterDownloading);
            if (m.State == DVDVideoSoft.Utils.DliItem.ItemState.Failed)
            {
                e.WriteAttributeString((string)LastErrorAttributeName, o.LastError.ToString());
                e.WriteAttributeString((string)LastErrorMessageAttributeName, o.LastErrorMessage);
            }
            if (m.State == DVDVideoSoft.Utils.DliItem.ItemState.Completed)
            {
                // Formatted under the current thread culture; ParseDownloadDate reads it with the
                // invariant culture after its substitutions.
                e.WriteAttributeString((string)DownloadDateAttributeName, o.DownloadDate.ToString(dateFormat));
                e.WriteAttributeString((string)CultureAttributeName, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            }
            // A playlist's videos go inside its element, where ReadPlaylistItem and
            // SkipPlaylistElement read them, each with its check mark.
            if (m.IsMultiItem && o.SubItems != null)
                foreach (DliItem child in o.SubItems)
                    if (WriteItem(e, child))
                    {
                        // A single video's WriteItem writes only attributes, so the child's start
                        // tag is still open and can take this attribute before it is closed.
                        e.WriteAttributeString((string)CheckedAttributeName, child.Checked ? "1" : "0");
                        e.WriteFullEndElement();
                    }
            // The caller closes this element; any children were already written inside it.
            return true;
        }
    }    
}
