/*
 * Holds one conversion preset as plain settable properties and builds it from the attributes of an
 * XML element. FromXml parses the text attributes into enums and numbers using the invariant
 * culture. Missing numbers become 0, and a missing video codec becomes None, which IsAudioOnly
 * then reports as audio-only. AsString prints all the settings on one line.
 */
using System;
using System.Globalization;
using System.Xml;
using DVDVideoSoft.Presets.MediaProperties;

namespace DVDVideoSoft.Presets
{
    /// <summary>
    /// One conversion preset: what the output file is (category, extension, container) and the
    /// audio and video settings a converter needs. Bitrates are in kbit/s, frame sizes in pixels;
    /// 0 leaves a value to the converter.
    /// </summary>
    public class Preset
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string Extension { get; set; }
        public string AdditionalParams { get; set; }
        public FileFormat Container { get; set; }

        /// <summary>An AudioCodec number; -2 (Copy) keeps the downloaded audio.</summary>
        public int AudioFormat { get; set; }
        public int AudioBitrate { get; set; }
        public int AudioSampleRate { get; set; }
        public int AudioChannels { get; set; }

        public VideoCodec VideoCodec { get; set; }
        public int VideoBitrate { get; set; }
        public int VideoWidth { get; set; }
        public int VideoHeight { get; set; }
        public double VideoFrameRate { get; set; }

        public bool IsAudioOnly()
        {
            return VideoCodec == VideoCodec.None;
        }

        public string AsString()
        {
            // Example: an MP3 preset with AudioFormat 0, 128 kbit/s, 44100 Hz, 2 channels and no
            // video ends in "audio MP3 128 kbit/s 44100 Hz 2 ch; video None 0x0 0 kbit/s 0 fps".
            // An AudioFormat of -2 prints as Copy.
            return string.Format(CultureInfo.InvariantCulture,
                "{0} [{1}] .{2} {3}; audio {4} {5} kbit/s {6} Hz {7} ch; video {8} {9}x{10} {11} kbit/s {12} fps",
                Name, Category, Extension, Container,
                (AudioCodec)AudioFormat, AudioBitrate, AudioSampleRate, AudioChannels,
                VideoCodec, VideoWidth, VideoHeight, VideoBitrate, VideoFrameRate);
        }

        /// <summary>
        /// Reads a preset from the attributes of a Preset element; absent numbers are 0.
        /// </summary>
        internal static Preset FromXml(XmlElement e)
        {
            Preset p = new Preset();
            p.Name = e.GetAttribute("Name");
            p.Category = e.GetAttribute("Category");
            p.Description = e.GetAttribute("Description");
            p.Extension = e.GetAttribute("Extension");
            p.AdditionalParams = e.GetAttribute("AdditionalParams");
            // Container and AudioFormat are required: GetAttribute returns an empty string for a
            // missing attribute, and Enum.Parse throws on that. Names match without regard to
            // case, so "mp4" reads as MP4.
            p.Container = (FileFormat)Enum.Parse(typeof(FileFormat), e.GetAttribute("Container"), true);
            // Parsed as an AudioCodec name, e.g. "Copy", then stored as its number, -2.
            p.AudioFormat = (int)(AudioCodec)Enum.Parse(typeof(AudioCodec), e.GetAttribute("AudioFormat"), true);
            p.AudioBitrate = ReadInt(e, "AudioBitrate");
            p.AudioSampleRate = ReadInt(e, "AudioSampleRate");
            p.AudioChannels = ReadInt(e, "AudioChannels");
            p.VideoCodec = e.HasAttribute("VideoCodec") ? (VideoCodec)Enum.Parse(typeof(VideoCodec), e.GetAttribute("VideoCodec"), true) : VideoCodec.None;
            p.VideoBitrate = ReadInt(e, "VideoBitrate");
            p.VideoWidth = ReadInt(e, "VideoWidth");
            p.VideoHeight = ReadInt(e, "VideoHeight");
            // With the invariant culture, "29.97" reads as 29.97 whatever the machine's decimal
            // separator is.
            p.VideoFrameRate = e.HasAttribute("VideoFrameRate") ? double.Parse(e.GetAttribute("VideoFrameRate"), CultureInfo.InvariantCulture) : 0;
            return p;
        }

        private static int ReadInt(XmlElement e, string name)
        {
            // A missing attribute gives 0; one that is present but not a whole number makes
            // int.Parse throw FormatException.
            return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : 0;
        }
    }
}
