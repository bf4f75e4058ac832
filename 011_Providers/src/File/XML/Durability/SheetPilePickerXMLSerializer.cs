/*
 * Saves a sheet-pile selection: three enum attributes plus nested SheetSection and
 * HzmAzCombination elements. ReadXml runs in dependency order: the section is read first, its
 * steel grade is copied to the picker, and then both the section and the solution type are handed
 * to the combination serializer before it reads its element. Writing emits the enum attributes
 * before the two child elements.
 */
using Business.Shared;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Providers.File.XML.Shared;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.File.XML.Durability
{
    public class SheetPilePickerXMLSerializer : ExportXML<ISheetPilePicker>

    {

        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;
            // Enums are written with ToString, so they are stored by member name and read back by
            // that name.
            Item.DataBaseType = reader.EnumAttributeValue<DataBaseSerieType>(ConstantesXML.DataBaseType);
            var sheetSectionSerializer = XMLHelper.GetInstance<ISheetSection>(Item.SheetSection);
            sheetSectionSerializer.ReadXml(reader.XPathSelectElement(ConstantesXML.SheetSection));
            // The section serializer may replace its Item with a catalog sheet pile found by name,
            // so the result is copied back to the picker instead of relying on the original
            // object.
            Item.SheetSection = sheetSectionSerializer.Item;
            // The picker's steel grade follows the section's grade and is null when no section was
            // resolved.
            Item.SteelGrade = Item.SheetSection?.Grade;
            Item.HzmSolution = reader.EnumAttributeValue<HzmSolutionType>(ConstantesXML.HzmSolutionType);
            Item.HzmSort = reader.EnumAttributeValue<HzmSortType>(ConstantesXML.HzmSort);
            // The cast is needed to set SheetSection and SolutionType, which the combination
            // serializer must have before ReadXml runs; both are assigned from values read just
            // above.
            var sheetCombSerializer = (XMLHelper.GetInstance<IHzmAzCombination>(Item.HzmAzCombination) as HzmAzCombinationXMLSerializer);
            sheetCombSerializer.SheetSection = Item.SheetSection;
            sheetCombSerializer.SolutionType = Item.HzmSolution;
            sheetCombSerializer.ReadXml(reader.XPathSelectElement(ConstantesXML.HzmAzCombination));
            Item.HzmAzCombination = sheetCombSerializer.Item;
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Written as enum member names, matching the name-based read in ReadXml.
            writer.WriteAttributeString(ConstantesXML.DataBaseType, Item.DataBaseType.ToString());
            writer.WriteAttributeString(ConstantesXML.HzmSolutionType, Item.HzmSolution.ToString());
            writer.WriteAttributeString(ConstantesXML.HzmSort, Item.HzmSort.ToString());
            writer.WriteStartElement(ConstantesXML.SheetSection);
            XMLHelper.GetInstance<ISheetSection>(Item.SheetSection).WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement(ConstantesXML.HzmAzCombination);
            XMLHelper.GetInstance<IHzmAzCombination>(Item.HzmAzCombination).WriteXml(writer);
            writer.WriteEndElement();
        }

    }
}
