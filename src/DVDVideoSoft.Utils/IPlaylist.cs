using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft.Presets;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// The dialog that shows the videos of a playlist item and lets the user pick them.
    /// </summary>
    public interface IPlaylist
    {
        DialogResult ShowDialog(DliItem item, string strOutputFolder, IList<Preset> presets, Preset convPreset = null);
    }
}
