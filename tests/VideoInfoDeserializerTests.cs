using DVDVideoSoft.Utils;
using Xunit;
using static DVDVideoSoft.dlhpr_extern;

namespace FreeAllDownload.Tests
{
    public class VideoInfoDeserializerTests
    {
        [Fact]
        public void ParseReadsStreamsAndPageValues()
        {
            var props = new PropsProvider(null);
            var parser = new VideoInfoDeserializer(props);
            Assert.Equal(2u, parser.parse(""));
            Assert.Null(parser.getLastError());
            uint rc = parser.parse("{\"title\":\"A\",\"timestamp\":17,\"formats\":["
                + "{\"url\":\"http://h/v.mp4\",\"formatType\":0,\"formatId\":22,\"contentLength\":-5,\"bitrate\":7,\"averageBitrate\":6},"
                + "{\"url\":\"http://h/v.webm\",\"formatType\":4},{\"url\":\"http://h/WebM\"}]}");
            Assert.Equal(0u, rc);
            Assert.Equal("A", props.getString("title"));
            Assert.Equal((object)17, props.get<object>("timestamp"));
            // formatType 0 becomes FLV; a negative length 0, a missing one the largest size and a
            // missing type -1; "video" is a case-sensitive look at the URL.
            VssHelpers.StreamDef first = parser.m_vStreams[0], second = parser.m_vStreams[1], third = parser.m_vStreams[2];
            Assert.Equal("http://h/v.mp4", first.StreamUrl);
            Assert.Equal(WebMediaFormatType.MEDIA_FORMAT_TYPE_FLV, first.VideoFormat);
            Assert.Equal(22, first.FormatId);
            Assert.Equal(0ul, first.Size);
            Assert.Equal(7u, first.Bitrate);
            Assert.Equal(6u, first.AverageBitrate);
            Assert.True(first.IsVideo);
            Assert.Equal(WebMediaFormatType.MEDIA_FORMAT_TYPE_WEBM, second.VideoFormat);
            Assert.Equal(ulong.MaxValue, second.Size);
            Assert.False(second.IsVideo);
            Assert.Equal((WebMediaFormatType)(-1), third.VideoFormat);
            Assert.True(third.IsVideo);
            // Broken input fails with its reason; without "formats" the title is still taken and
            // the streams of earlier calls stay.
            Assert.Equal(1u, parser.parse("{\"title\":"));
            Assert.NotNull(parser.getLastError());
            Assert.Equal(1u, parser.parse("{\"title\":\"T\"}"));
            Assert.Equal("T", props.getString("title"));
            Assert.Equal(3, parser.m_vStreams.Count);
        }
    }
}
