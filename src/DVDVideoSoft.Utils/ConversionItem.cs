using DVDVideoSoft.Presets;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// A conversion of a downloaded file: source and output file, the preset, the tags to write
    /// (Info) and the state of the tags dialog for the playlist it belongs to.
    /// </summary>
    public class ConversionItem
    {
        public ConversionItem(string inFilePath, string outFilePath, TagsInfo info, Preset preset, TagsFormStateData stateData)
        {
            InFilePath = inFilePath;
            OutFilePath = outFilePath;
            Info = info;
            Preset = preset;
            StateData = stateData;
        }

        public string InFilePath { get; set; }
        public string OutFilePath { get; set; }
        public TagsInfo Info { get; set; }
        public Preset Preset { get; set; }
        public TagsFormStateData StateData { get; set; }
    }
}
