/*
 * Stores a sheet section by reference, as its name, type and steel grade name, rather than by its
 * properties. Reading looks the name up in the sheet-pile provider and replaces Item with the
 * catalog object, then resolves the grade by name in the configured unit system and applies the
 * stored type.
 */
using Business.Shared.Interface;
using Common.Enums;
using System;
using System.Xml;
using System.Xml.Linq;
using Common.Extensions;
using Common.Configuration;

namespace Providers.File.XML.Durability
{
    public class SheetSectionXMLSerializer : ExportXML<ISheetSection>

    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;
            var sheetSectionName = reader.StringAttributeValue(ConstantesXML.SheetSectionName, "");
            var sheetSectionSteelgrade = reader.StringAttributeValue(ConstantesXML.SheetSectionSteelGrade, "");
            

            // When the name is empty or no provider is set, Item is left as it was passed in, and
            // only the type may be applied to it.
            if (!sheetSectionName.IsNullOrEmpty() && XMLHelper.SheetPileProvider != null)           
            {
                Item = XMLHelper.SheetPileProvider.GetSheetPile(sheetSectionName);

                // The grade is resolved with the unit system from configuration, and only when the
                // sheet pile was found and a grade name is stored.
                if (Item != null && !sheetSectionSteelgrade.IsNullOrEmpty())
                    Item.Grade = XMLHelper.SheetPileProvider.GetSteelGrade(sheetSectionSteelgrade, ConfigurationHandler.GetUnitSystem());

            }

            // The type is applied whether Item came from the catalog or was left as passed in.
            if (Item != null)
                Item.Type = reader.EnumAttributeValue<SheetPileType>(ConstantesXML.SheetSectionType);


        }

        public override void WriteXml(XmlWriter writer)
        {
            if (Item != null)
            {
                writer.WriteAttributeString(ConstantesXML.SheetSectionName, Item.Name);
                writer.WriteAttributeString(ConstantesXML.SheetSectionType, Item.Type.ToString());
                writer.WriteAttributeString(ConstantesXML.SheetSectionSteelGrade, Item.Grade != null ? Item.Grade.Name : "");
            }
            else
            {
                // A missing section is written as an empty name, which ReadXml treats as "no
                // lookup".
                writer.WriteAttributeString(ConstantesXML.SheetSectionName, "");

            }


        }


    }
}
