using System;
using System.Globalization;

namespace DVDVideoSoft.Utils
{
    public static class YouTubeHelper
    {
        public enum YoutubeTopListType
        {
            WeeklyTop,
            Billboard20
        }

        /// <summary>
        /// The date of the latest chart of the given kind: the weekly top starts on the last Sunday,
        /// the Billboard chart is dated on the coming Saturday.
        /// </summary>
        public static string GetYouTubeTopListsDateString(YoutubeTopListType type)
        {
            DateTime today = DateTime.Today;
            DateTime date = type == YoutubeTopListType.Billboard20
                ? today.AddDays(((int)DayOfWeek.Saturday - (int)today.DayOfWeek + 7) % 7)
                : today.AddDays(-(int)today.DayOfWeek);
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
