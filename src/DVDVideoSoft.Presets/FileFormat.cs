// SKELETON
namespace DVDVideoSoft.Presets
{
    public enum FileFormat { }
}
