/*
 * Holds a list of steel sections that is loaded through XML serialization. Both Save overloads
 * return false, so the list is never written back.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.Assistants.Paroi;
using System.Xml.Serialization;

namespace KReaBusinessLibrary
{
    public class ExternalDataSteelSections : ExternalData
    {
        [XmlIgnore]
        public static ExternalDataSteelSections Instance { get; set; }
        public List<SteelSection> SteelSections { get; set; }

        // XmlSerializer should not be removed
        public ExternalDataSteelSections() : base() {}

        public override bool Save()
        {
            return false;
        }

        protected override bool Save(string iStrFilePath)
        {
            return false;
        }
    }
}
