/*
 * Saves a waling context as its type, check and seismic flags, spacing value S, and the names of
 * its steel grade and waling profile. Reading restores the grade and the profile from provider
 * lists by name; the profile list depends on the type, so the type must be read first.
 */
using Business.Durability.Anchor;
using System;
using System.Xml;
using System.Xml.Linq;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.File.XML.Durability
{
    public class WalingContextXMLSerializer : ExportXML<IWalingContext>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            // Type must be set before the waling lookup below, because GetWalings filters its list
            // by this type.
            Item.Type = reader.EnumAttributeValue<WalingType>(ConstantesXML.WalingType);
            Item.CheckWaling = reader.BoolAttributeValue(ConstantesXML.CheckWaling, false);
            Item.S = reader.DoubleAttributeValue(ConstantesXML.WalingS, double.NaN);
            Item.IsSeismic = reader.BoolAttributeValue(ConstantesXML.WalingIsSeismic, false);
            // The grade is matched by name against the provider's waling steel grades; a name with
            // no match sets SteelGrade to null.
            Item.SteelGrade = XMLHelper.SheetPileProvider.GetWalingSteelGrades().Find(x => x.Name == reader.StringAttributeValue(ConstantesXML.WalingSteelGrade, ""));
            var nameWaling = reader.StringAttributeValue(ConstantesXML.WalingName, "");
            // A profile name that is not in the list for the stored type gives a null Waling.
            Item.Waling = XMLHelper.SheetPileProvider.GetWalings(Item.Type).Find(x => x.Name == nameWaling);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.WalingType, Item.Type?.ToString());
            writer.WriteAttributeString(ConstantesXML.CheckWaling, Item.CheckWaling.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.WalingIsSeismic, Item.IsSeismic.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.WalingS, Item.S.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The grade and waling names are optional attributes, written only when those objects
            // are set.
            if (Item.SteelGrade != null)
                writer.WriteAttributeString(ConstantesXML.WalingSteelGrade, Item.SteelGrade.Name.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (Item.Waling != null)
                writer.WriteAttributeString(ConstantesXML.WalingName, Item.Waling.Name.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

    }
}
