// SKELETON
namespace DVDVideoSoft.Presets
{
    public class Preset { }
}
