using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DVDVideoSoft.Presets
{
    /// <summary>
    /// The presets of a preset file, in file order, with their categories and the index of the
    /// default preset. The file is
    /// &lt;Presets DefaultPreset="n" DefaultCategory=".."&gt;&lt;Preset Name=".." Category=".." .../&gt;...&lt;/Presets&gt;.
    /// </summary>
    public class PresetCollection
    {
        public List<Preset> Presets { get; private set; }

        /// <summary>Distinct categories in the order they first appear.</summary>
        public List<string> Categories { get; private set; }

        public int DefaultPreset { get; private set; }

        /// <summary>The category shown first; "" when the file names none.</summary>
        public string DefaultCategory { get; private set; }

        public PresetCollection()
        {
            Presets = new List<Preset>();
            Categories = new List<string>();
            DefaultCategory = "";
        }

        /// <summary>
        /// Replaces the collection with the presets of the file; throws when the file is missing
        /// or malformed.
        /// </summary>
        public void Load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlElement root = doc.DocumentElement;

            List<Preset> presets = new List<Preset>();
            List<string> categories = new List<string>();
            foreach (XmlElement e in root.GetElementsByTagName("Preset"))
            {
                Preset p = Preset.FromXml(e);
                presets.Add(p);
                if (!categories.Contains(p.Category))
                {
                    categories.Add(p.Category);
                }
            }

            Presets = presets;
            Categories = categories;
            DefaultCategory = root.GetAttribute("DefaultCategory");
            DefaultPreset = root.HasAttribute("DefaultPreset") ? int.Parse(root.GetAttribute("DefaultPreset"), CultureInfo.InvariantCulture) : 0;
        }
    }
}
