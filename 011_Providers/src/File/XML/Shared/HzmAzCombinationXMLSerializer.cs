/*
 * Stores a sheet-pile combination as just its name, in a single attribute. Reading uses that name
 * to fetch the full combination from XMLHelper.SheetPileProvider. The lookup uses SolutionType and
 * SheetSection, which must be set on this serializer beforehand.
 */
using Business.Shared.Interface;
using Common.Extensions;
using Common.Enums;
using System.Xml.Linq;
using Business.Dralelia;


namespace Providers.File.XML.Shared
{
    public class HzmAzCombinationXMLSerializer : ExportXML<IHzmAzCombination>
    {
        /// <summary>
        /// These are set on the shared serializer and stay set between calls until changed.
        /// </summary>
        public ISheetSection SheetSection { get; set; }
        public HzmSolutionType SolutionType { get; set; }

        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;
            var sheetPileName = reader.StringAttributeValue(ConstantesXML.HzmName);
            // If the name is empty or no provider is set, Item keeps whatever GetInstance
            // assigned.
            if (!sheetPileName.IsNullOrEmpty() && XMLHelper.SheetPileProvider != null)
                Item = XMLHelper.SheetPileProvider.GetHzmAzCombination(SolutionType, new HzmSection { Name = sheetPileName }, SheetSection);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // A null Item is written as an empty name. On reading, an empty name leaves Item
            // unchanged.
            if (Item != null)
                writer.WriteAttributeString(ConstantesXML.HzmName, Item.Name);
            else writer.WriteAttributeString(ConstantesXML.HzmName, "");
        }
    }
}
