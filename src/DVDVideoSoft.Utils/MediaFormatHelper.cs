using static DVDVideoSoft.dlhpr_extern;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// File extensions of the stream formats, list sort orders and the popular-list entries.
    /// </summary>
    public static class MediaFormatHelper
    {
        /// <summary>Sort orders of video lists, in the order of the sort menus.</summary>
        public enum SortType
        {
            ById,
            ByTitle,
            ByDuration,
            BySize,
            ByUploadDate,
            ByDownloadDate
        }

        /// <summary>How a popular-list entry is worded in the menu.</summary>
        public enum PopularListCategory
        {
            Plain,
            Latest,
            LatestFunny
        }

        /// <summary>An entry of the popular (charts) menu.</summary>
        public class PopularListItem
        {
            public PopularListItem(string url, string title, uint groupId, PopularListCategory category, string imageResourceName)
            {
                Url = url;
                Title = title;
                GroupId = groupId;
                Category = category;
                ImageResourceName = imageResourceName;
            }

            public string Url { get; private set; }
            public string Title { get; private set; }
            /// <summary>Entries of one group are listed together; a separator parts groups.</summary>
            public uint GroupId { get; private set; }
            public PopularListCategory Category { get; private set; }
            public string ImageResourceName { get; private set; }
        }

        /// <summary>The stream format of a file extension, with or without its dot.</summary>
        public static WebMediaFormatType GetFormatByExt(string ext)
        {
            switch ((ext ?? "").TrimStart('.').ToLowerInvariant())
            {
                case "mp4":
                case "m4v":
                    return WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4;
                case "flv":
                    return WebMediaFormatType.MEDIA_FORMAT_TYPE_FLV;
                case "3gp":
                    return WebMediaFormatType.MEDIA_FORMAT_TYPE_3GP;
                case "webm":
                    return WebMediaFormatType.MEDIA_FORMAT_TYPE_WEBM;
                case "jpg":
                case "jpeg":
                    return WebMediaFormatType.MEDIA_FORMAT_TYPE_JPEG;
                case "mp3":
                case "m4a":
                case "aac":
                    return WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO;
                default:
                    return WebMediaFormatType.MEDIA_FORMAT_TYPE_UNKNOWN;
            }
        }

        /// <summary>The extension (without dot) of a stream format; "" for an unknown one.</summary>
        public static string fileExtensionByFormat(WebMediaFormatType format)
        {
            switch (format)
            {
                case WebMediaFormatType.MEDIA_FORMAT_TYPE_MP4:
                case WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY:
                    return "mp4";
                case WebMediaFormatType.MEDIA_FORMAT_TYPE_FLV:
                    return "flv";
                case WebMediaFormatType.MEDIA_FORMAT_TYPE_3GP:
                    return "3gp";
                case WebMediaFormatType.MEDIA_FORMAT_TYPE_WEBM:
                    return "webm";
                case WebMediaFormatType.MEDIA_FORMAT_TYPE_JPEG:
                    return "jpg";
                case WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO:
                    return "m4a";
                default:
                    return "";
            }
        }
    }
}
