/*
 * Checks DliItemComparer by building items with Item, sorting them by every SortType in both
 * orders through Sorted, and comparing pairs that lack the data a key needs. Each comparer must
 * get SetSortType and SetSortOrder before it compares. The asserts expect a result of 0 for
 * SortOrder.None, for a missing item info and for a missing selected stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.Utils;
using Interop;
using Xunit;
using static DVDVideoSoft.Utils.MediaFormatHelper;

namespace FreeAllDownload.Tests
{
    public class DliItemComparerTests
    {
        /// <summary>
        /// The size is kept only on the one stream. Its Id 1 matches SelectedItemFileId, so BySize
        /// can find it. uploadDay and downloadDay choose days in January.
        /// </summary>
        private static DliItem Item(string name, int index, string title, int seconds, ulong size, int uploadDay, int downloadDay)
        {
            var def = new VssHelpers.StreamDef("", 0, 0, 360, size, DVDVideoSoft.dlhpr_extern.WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4, true) { Id = 1 };
            var info = new DliItemInfo(1, new List<VssHelpers.StreamDef> { def })
            {
                SelectedItemFileId = 1,
                VideoIndex = index,
                UploadDate = new DateTime(2020, 1, uploadDay),
                DownloadDate = new DateTime(2021, 1, downloadDay)
            };
            return new DliItem(name) { Title = title, Duration = seconds, UserData = info };
        }

        /// <summary>
        /// Sorts a copy, so the shared list keeps its order from one key to the next. Returns the
        /// items' Url values joined together, which the asserts expect to be the names given to
        /// Item.
        /// </summary>
        private static string Sorted(List<DliItem> items, SortType type, SortOrder order)
        {
            var comparer = new DliItemComparer();
            comparer.SetSortType(type);
            comparer.SetSortOrder(order);
            var list = new List<DliItem>(items);
            list.Sort(comparer);
            return string.Concat(list.Select(i => i.Url));
        }

        [Fact]
        public void EachKeySortsBothWays()
        {
            // Each key gives a different order of the same three items; descending is its reverse.
            var items = new List<DliItem> { Item("A", 1, "b", 30, 200, 1, 3), Item("B", 2, "c", 10, 100, 3, 2), Item("C", 3, "a", 20, 300, 2, 1) };
            // Traced through the data: ByDuration ranks B (10), C (20), A (30), giving BCA.
            // ByDownloadDate ranks C (day 1), B (day 2), A (day 3), giving CBA.
            var ascending = new Dictionary<SortType, string>
            {
                { SortType.ById, "ABC" }, { SortType.ByTitle, "CAB" }, { SortType.ByDuration, "BCA" },
                { SortType.BySize, "BAC" }, { SortType.ByUploadDate, "ACB" }, { SortType.ByDownloadDate, "CBA" }
            };
            foreach (var pair in ascending)
            {
                Assert.Equal(pair.Value, Sorted(items, pair.Key, SortOrder.Ascending));
                Assert.Equal(new string(pair.Value.Reverse().ToArray()), Sorted(items, pair.Key, SortOrder.Descending));
            }
        }

        [Fact]
        public void MissingDataAndNoOrderCompareEqual()
        {
            var comparer = new DliItemComparer();
            DliItem a = Item("A", 1, "a", 1, 1, 1, 1), b = Item("B", 2, "b", 2, 2, 2, 2);
            // Without an item info, or without a selected stream for the size, the pair is a tie.
            comparer.SetSortType(SortType.ById);
            Assert.Equal(0, comparer.Compare(a, new DliItem("X")));
            comparer.SetSortType(SortType.BySize);
            ((DliItemInfo)b.UserData).SelectedItemFileId = 9;
            Assert.Equal(0, comparer.Compare(a, b));
            // SortOrder.None orders nothing.
            comparer.SetSortType(SortType.ByTitle);
            comparer.SetSortOrder(SortOrder.None);
            Assert.Equal(0, comparer.Compare(a, b));
        }
    }
}
