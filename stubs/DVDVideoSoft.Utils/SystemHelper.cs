// SKELETON
namespace DVDVideoSoft.Utils
{
    public static class SystemHelper { public enum ETranscoderAvailability { kNotTested, kGpuIsOk } }
}
