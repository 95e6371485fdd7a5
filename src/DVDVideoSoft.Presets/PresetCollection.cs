// SKELETON
namespace DVDVideoSoft.Presets
{
    public class PresetCollection { }
}
