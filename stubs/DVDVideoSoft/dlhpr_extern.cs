// SKELETON
namespace DVDVideoSoft
{
    public static class dlhpr_extern { public enum UrlType { } public enum WebMediaFormatType { MEDIA_FORMAT_TYPE_UNKNOWN, MEDIA_FORMAT_TYPE_3GP, MEDIA_FORMAT_TYPE_FLV, MEDIA_FORMAT_TYPE_VIDEO_ONLY } }
}
