/*
 * Ranks the stream variants of one media item, choosing among audio size, container format, frame
 * dimensions and byte size according to three flags. The constructor enables the two dimension and
 * size flags and fixes the direction to descending, and no member changes that direction
 * afterwards. Compare computes a raw result as if ascending, then negates it at the end, so larger
 * sizes and frames come first.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using static DVDVideoSoft.Utils.VssHelpers;
using static DVDVideoSoft.dlhpr_extern;

namespace StreamSorting
{
    class StreamComparer : IComparer<StreamDef>
    {
        #region Private Fields
        /// <summary>
        /// Written only by the constructor, so it is always Descending and every raw result is
        /// negated.
        /// </summary>
        private SortOrder m_SortOrder;
        /// <summary>
        /// Despite its name, this flag enables the byte-size comparison in Compare.
        /// </summary>
        private bool m_bFrameHeightTieBreak;
        /// <summary>
        /// Despite its name, this flag enables the frame-height comparison, and in the no-format
        /// branch also the width fallback.
        /// </summary>
        private bool m_bSizeTieBreak;
        /// <summary>
        /// Left false by the constructor, so the format-based branch runs only after
        /// SetFormatTieBreak(true).
        /// </summary>
        private bool m_bFormatTieBreak;
        #endregion
        #region Accessors
        public bool GetFrameHeightTieBreak()
        {
            return m_bFrameHeightTieBreak;
        }
        public void SetFrameHeightTieBreak(bool value)
        {
            m_bFrameHeightTieBreak = value;
        }
        public bool GetSizeTieBreak()
        {
            return m_bSizeTieBreak;
        }
        public void SetSizeTieBreak(bool value)
        {
            m_bSizeTieBreak = value;
        }
        public bool GetFormatTieBreak()
        {
            return m_bFormatTieBreak;
        }
        public void SetFormatTieBreak(bool value)
        {
            m_bFormatTieBreak = value;
        }
        #endregion
        #region Constructor
        /// <summary>
        /// With both flags on and the format flag off, Compare takes the last branch, where size
        /// overrides the frame result.
        /// </summary>
        internal StreamComparer()
        {
            this.SetFrameHeightTieBreak(true);
            this.SetSizeTieBreak(true);
            this.m_SortOrder = SortOrder.Descending;
        }
        #endregion
        #region Public Methods
        public int Compare(StreamDef x, StreamDef y)
        {
            int nResult = 0;

            // Two audio streams are ranked by size alone, regardless of any flag.
            if (x.VideoFormat == y.VideoFormat && WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO == x.VideoFormat)
            {
                nResult = CompareSize(x, y);
            }
            else if (this.GetFormatTieBreak())
            {
                if (x.VideoFormat == y.VideoFormat)
                {
                    // When both flags are set, the frame-height result overwrites the size result,
                    // so size never decides in this branch.
                    if (this.GetFrameHeightTieBreak())
                    {
                        nResult = CompareSize(x, y);
                    }
                    if (this.GetSizeTieBreak())
                    {
                        nResult = CompareFrameHeight(x, y);
                    }
                }
                else
                {
                    // A format at or below the enum default loses to the other stream: x with the
                    // default value gets -1 before negation and so sorts after y.
                    if (x.VideoFormat <= default(WebMediaFormatType) || y.VideoFormat <= default(WebMediaFormatType))
                    {
                        if (default(WebMediaFormatType) == x.VideoFormat)
                        {
                            nResult = -1;
                        }
                        else
                        {
                            nResult = 1;
                        }
                    }
                    else
                    {
                        // A higher format value gets -1, which negation turns into 1, so streams
                        // with lower format values come first.
                        if (x.VideoFormat > y.VideoFormat)
                        {
                            nResult = -1;
                        }
                        else
                        {
                            nResult = 1;
                        }
                    }
                }
            }
            else
            {
                if (this.GetSizeTieBreak())
                {
                    // Width breaks a height tie, e.g. two 720-high streams are ranked by width.
                    nResult = CompareFrameHeight(x, y);
                    if (0 == nResult)
                    {
                        nResult = CompareFrameWidth(x, y);
                    }
                }
                // Runs after the frame comparison and overwrites it, so with both flags on the
                // order comes from size alone.
                if (this.GetFrameHeightTieBreak())
                {
                    nResult = CompareSize(x, y);
                }
            }

            // Raw results are ascending, so only the descending path flips the sign.
            if (SortOrder.Ascending == this.m_SortOrder)
            {
                return nResult;
            }
            else if (SortOrder.Descending == this.m_SortOrder)
            {
                return -nResult;
            }

            return 0;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Helpers compare with &lt; and &gt; instead of subtraction, returning only -1, 0 or 1 so
        /// negation in Compare is always safe.
        /// </summary>
        private static int CompareSize(StreamDef x, StreamDef y)
        {
            if (x.Size < y.Size)
            {
                return -1;
            }
            else if (x.Size > y.Size)
            {
                return 1;
            }
            return 0;
        }
        private static int CompareFrameHeight(StreamDef x, StreamDef y)
        {
            if (x.FrameHeight < y.FrameHeight)
            {
                return -1;
            }
            else if (x.FrameHeight > y.FrameHeight)
            {
                return 1;
            }
            return 0;
        }
        private static int CompareFrameWidth(StreamDef x, StreamDef y)
        {
            if (x.FrameWidth < y.FrameWidth)
            {
                return -1;
            }
            else if (x.FrameWidth > y.FrameWidth)
            {
                return 1;
            }
            return 0;
        }
        #endregion
    }
}
