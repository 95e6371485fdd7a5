// Stand-in for the native video converter library's definitions: the kinds of GPU transcoder
// it could use. Conversion here goes to ffmpeg (see DVDVideoSoft.VideoUtils/MediaConverter.cs),
// which uses none, so the stored value stays kGpu_None.
namespace DVDVideoSoft.VideoFileToIPOD_EXTERN
{
    public enum EGpuTranscoder
    {
        kGpu_None,
        kGpu_CUDA,
        kGpu_ATI
    }
}
