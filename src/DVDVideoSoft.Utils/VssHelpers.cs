using System.Collections.Generic;
using System.Globalization;
using static DVDVideoSoft.dlhpr_extern;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// The streams a video offers (StreamDef) and their descriptions.
    /// </summary>
    public static class VssHelpers
    {
        /// <summary>Resolution class of a frame height.</summary>
        public enum DRStandard
        {
            None,
            LD,
            SD,
            HD,
            FullHD,
            UHD
        }

        /// <summary>
        /// One downloadable stream of a video. Id numbers the streams of a video from 1; Size is
        /// in bytes, bitrates in bit/s.
        /// </summary>
        public class StreamDef
        {
            public StreamDef(string streamUrl, uint bitrate, uint averageBitrate, int frameHeight, ulong size, WebMediaFormatType videoFormat, bool isVideo)
            {
                StreamUrl = streamUrl;
                Bitrate = bitrate;
                AverageBitrate = averageBitrate;
                FrameHeight = frameHeight;
                Size = size;
                VideoFormat = videoFormat;
                IsVideo = isVideo;
            }

            public ulong Id { get; set; }
            public string StreamUrl { get; set; }
            /// <summary>The site's own number of the format.</summary>
            public int FormatId { get; set; }
            public uint Bitrate { get; set; }
            public uint AverageBitrate { get; set; }
            public int FrameWidth { get; set; }
            public int FrameHeight { get; set; }
            public ulong Size { get; set; }
            public WebMediaFormatType VideoFormat { get; set; }
            public bool IsVideo { get; set; }

            public DRStandard DRStandard
            {
                get { return GetDRStandard((uint)FrameHeight); }
            }
        }

        /// <summary>None for 0, then LD below 360, SD below 720, HD below 1080, Full HD below 2160.</summary>
        public static DRStandard GetDRStandard(uint frameHeight)
        {
            if (frameHeight == 0) return DRStandard.None;
            if (frameHeight < 360) return DRStandard.LD;
            if (frameHeight < 720) return DRStandard.SD;
            if (frameHeight < 1080) return DRStandard.HD;
            if (frameHeight < 2160) return DRStandard.FullHD;
            return DRStandard.UHD;
        }

        /// <summary>The resolution class as shown in file names; "" for a stream without frames.</summary>
        public static string GetStreamDRStandardStr(StreamDef def)
        {
            switch (def.DRStandard)
            {
                case DRStandard.LD: return "LD";
                case DRStandard.SD: return "SD";
                case DRStandard.HD: return "HD";
                case DRStandard.FullHD: return "FullHD";
                case DRStandard.UHD: return "4K";
                default: return "";
            }
        }

        public static StreamDef GetStreamDefById(List<StreamDef> defs, ulong id)
        {
            return defs.Find(def => def.Id == id);
        }

        /// <summary>
        /// Size of the stream in MB, with audioSize added for a stream without sound ("" when the
        /// size is unknown).
        /// </summary>
        public static string GetStreamSizeStr(StreamDef def, ulong audioSize)
        {
            if (def == null || def.Size == 0 || def.Size == ulong.MaxValue)
            {
                return "";
            }
            ulong size = def.Size + (def.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_VIDEO_ONLY ? audioSize : 0);
            return string.Format(CultureInfo.CurrentCulture, "{0:0.0} MB", size / (1024.0 * 1024.0));
        }

        /// <summary>
        /// "MP4 1280x720 HD, 12.3 MB": the format, the frame size and class (or the bitrate of an
        /// audio stream) and the size.
        /// </summary>
        public static string StreamDefToLongString(StreamDef def, ulong audioSize)
        {
            if (def == null)
            {
                return "";
            }
            string format = def.VideoFormat == WebMediaFormatType.MEDIA_FORMAT_TYPE_AUDIO ? "Audio" : MediaFormatHelper.fileExtensionByFormat(def.VideoFormat).ToUpperInvariant();
            string text = format.Length == 0 ? def.FormatId.ToString(CultureInfo.InvariantCulture) : format;
            if (def.FrameHeight != 0)
            {
                text += string.Format(CultureInfo.InvariantCulture, " {0}x{1} {2}", def.FrameWidth, def.FrameHeight, GetStreamDRStandardStr(def));
            }
            else if (def.Bitrate != 0)
            {
                text += string.Format(CultureInfo.InvariantCulture, " {0} kbit/s", def.Bitrate / 1000);
            }
            string size = GetStreamSizeStr(def, audioSize);
            return size.Length == 0 ? text : text + ", " + size;
        }
    }
}
