/*
 * Orders download-list items for display, either ascending or descending, by duration,
 * selected-format size, upload date, download date, index or title. Callers pick the key and
 * direction through the setters, then pass the comparer to a sort routine that calls Compare for
 * each pair. Both settings live in two fields that every Compare call reads, so changing them
 * between sorts changes the next ordering without a new instance. Keys other than duration and
 * title come from the DliItemInfo held in each item's UserData, and an item without one compares
 * as equal to anything.
 */
using System;
using System.Collections.Generic;
using DVDVideoSoft.Utils;
using System.Windows.Forms;

namespace Interop
{
    /// <summary>
    /// Compare returns only -1, 0 or 1, and 0 whenever a key cannot be read, so such items stay
    /// mixed with their equals rather than being pushed to either end.
    /// </summary>
    internal class DliItemComparer : IComparer<DliItem>
    {
        #region Private Fields

        /// <summary>
        /// Selects which switch case in Compare supplies the key; a sort type with no case there
        /// leaves every pair at 0.
        /// </summary>
        private MediaFormatHelper.SortType m_SortType;
        /// <summary>
        /// Only Ascending and Descending reach a switch; any other SortOrder value makes every pair
        /// compare as 0.
        /// </summary>
        private SortOrder m_SortOrder;

        #endregion

        #region Constructor

        /// <summary>
        /// A new comparer orders by video index, lowest first, until a setter changes it.
        /// </summary>
        internal DliItemComparer()
        {
            this.SetSortType(MediaFormatHelper.SortType.ById);
            this.SetSortOrder(SortOrder.Ascending);
        }

        #endregion

        #region Accessors

        internal MediaFormatHelper.SortType GetSortType()
        {
            return m_SortType;
        }
        internal void SetSortType(MediaFormatHelper.SortType value)
        {
            m_SortType = value;
        }
        internal SortOrder GetSortOrder()
        {
            return m_SortOrder;
        }
        internal void SetSortOrder(SortOrder value)
        {
            m_SortOrder = value;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Ascending and Descending branches repeat the same cases with the sign flipped, so a
        /// change to one key must be made in both branches to keep the orders mirror images.
        /// </summary>
        public int Compare(DliItem x, DliItem y)
        {
            int nResult = 0;

            // nResult starts at 0 and each case only overwrites it when both keys are available,
            // so missing data falls through as a tie.
            if (SortOrder.Ascending == this.m_SortOrder)
            {
                switch (this.m_SortType)
                {
                    case MediaFormatHelper.SortType.ByDuration:
                        {
                            // Durations compare as doubles; a NaN duration is neither greater nor
                            // less, so it ties with everything, e.g. 120.5 against 90 gives 1 here
                            // and -1 in the descending branch.
                            double dx = x.Duration;
                            double dy = y.Duration;
                            if (dx > dy)
                            {
                                nResult = 1;
                            }
                            else if (dx < dy)
                            {
                                nResult = -1;
                            }
                            else
                            {
                                nResult = 0;
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.BySize:
                        {
                            // The as cast yields null instead of throwing when UserData is missing
                            // or of another type, and the null check then keeps the result at 0.
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                // The cast of y sits inside the try so that anything thrown while
                                // reading either item's format or size ends as a tie instead of
                                // aborting the whole sort.
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        // Size is unsigned 64-bit and compared with < and >,
                                        // avoiding the overflow a subtraction could cause; e.g.
                                        // 5000 against 3000 gives 1.
                                        UInt64 unsizeX = dliItemX.GetSelectedFormat().Size;
                                        UInt64 unsizeY = dliItemY.GetSelectedFormat().Size;
                                        if (unsizeX > unsizeY)
                                        {
                                            nResult = 1;
                                        }
                                        else if (unsizeX < unsizeY)
                                        {
                                            nResult = -1;
                                        }
                                        else
                                        {
                                            nResult = 0;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // Any exception is swallowed here and the pair treated as
                                    // equal.
                                    nResult = 0;
                                }
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.ByUploadDate:
                        {
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        System.DateTime timeX = dliItemX.UploadDate;
                                        // DateTime.CompareTo gives the earlier date the smaller
                                        // result, so older uploads come first in this branch.
                                        nResult = timeX.CompareTo(dliItemY.UploadDate);
                                    }
                                }
                                catch (Exception)
                                {
                                    nResult = 0;
                                }
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.ByDownloadDate:
                        {
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        System.DateTime timeX = dliItemX.DownloadDate;
                                        // Same pattern as upload date, using the download date
                                        // instead.
                                        nResult = timeX.CompareTo(dliItemY.DownloadDate);
                                    }
                                }
                                catch (Exception)
                                {
                                    nResult = 0;
                                }
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.ById:
                        {
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        // Video index is an int, so its CompareTo yields a sign
                                        // that is used directly as the result.
                                        int idx = dliItemX.VideoIndex;
                                        nResult = idx.CompareTo(dliItemY.VideoIndex);
                                    }
                                }
                                catch (Exception)
                                {
                                    nResult = 0;
                                }
                            }
                        }
                        break;

                    case MediaFormatHelper.SortType.ByTitle:
                        {
                            // String.Compare is culture-sensitive and treats a null title as less
                            // than any non-null one; it is evaluated a second time only when the
                            // first result is not positive.
                            if (String.Compare(x.Title, y.Title) > 0)
                            {
                                nResult = 1;
                            }
                            else if (String.Compare(x.Title, y.Title) < 0)
                            {
                                nResult = -1;
                            }
                            else
                            {
                                nResult = 0;
                            }
                        }
                        break;
                }
            }
            else if (SortOrder.Descending == this.m_SortOrder)
            {
                // Mirror of the ascending branch: each comparison is reversed so larger keys sort
                // first.
                switch (this.m_SortType)
                {
                    case MediaFormatHelper.SortType.ByDuration:
                        {
                            double dx = x.Duration;
                            double dy = y.Duration;
                            // Operators are swapped rather than the result negated, e.g. 90
                            // against 120.5 now gives 1 so the longer item comes first.
                            if (dx < dy)
                            {
                                nResult = 1;
                            }
                            else if (dx > dy)
                            {
                                nResult = -1;
                            }
                            else
                            {
                                nResult = 0;
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.BySize:
                        {
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        UInt64 unsizeX = dliItemX.GetSelectedFormat().Size;
                                        UInt64 unsizeY = dliItemY.GetSelectedFormat().Size;
                                        // Same swapped comparison for size, so the largest
                                        // selected format comes first.
                                        if (unsizeX < unsizeY)
                                        {
                                            nResult = 1;
                                        }
                                        else if (unsizeX > unsizeY)
                                        {
                                            nResult = -1;
                                        }
                                        else
                                        {
                                            nResult = 0;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    nResult = 0;
                                }
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.ByUploadDate:
                        {
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        System.DateTime timeX = dliItemX.UploadDate;
                                        // Negating CompareTo flips the order so the newest upload
                                        // comes first; a tie stays 0.
                                        nResult = - timeX.CompareTo(dliItemY.UploadDate);
                                    }
                                }
                                catch (Exception)
                                {
                                    nResult = 0;
                                }
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.ByDownloadDate:
                        {
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        System.DateTime timeX = dliItemX.DownloadDate;
                                        // Negated likewise so the most recent download comes
                                        // first.
                                        nResult = -timeX.CompareTo(dliItemY.DownloadDate);
                                    }
                                }
                                catch (Exception)
                                {
                                    nResult = 0;
                                }
                            }
                        }
                        break;
                    case MediaFormatHelper.SortType.ById:
                        {
                            DliItemInfo dliItemX = x.UserData as DliItemInfo;
                            if (null != dliItemX)
                            {
                                try
                                {
                                    DliItemInfo dliItemY = y.UserData as DliItemInfo;
                                    if ((null != dliItemY))
                                    {
                                        int idx = dliItemX.VideoIndex;
                                        // Negated so the highest index comes first.
                                        nResult = -idx.CompareTo(dliItemY.VideoIndex);
                                    }
                                }
                                catch (Exception)
                                {
                                    nResult = 0;
                                }
                            }
                        }
                        break;

                    case MediaFormatHelper.SortType.ByTitle:
                        {
                            // Swapped comparisons put titles later in culture order first.
                            if (String.Compare(x.Title, y.Title) < 0)
                            {
                                nResult = 1;
                            }
                            else if (String.Compare(x.Title, y.Title) > 0)
                            {
                                nResult = -1;
                            }
                            else
                            {
                                nResult = 0;
                            }
                        }
                        break;
                }
            }

            // A single exit returns whatever the chosen case left, or 0 when no case ran.
            return nResult;
        }

        #endregion
    }
}
