// SKELETON
namespace RtmpDownloadDotNet
{
    public class RtmpDownloadMgr { }
}
