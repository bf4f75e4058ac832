/*
 * Converts a swivel to a steel grade reference plus five numeric attributes, with NaN as the
 * default for each. The grade is stored by name and resolved against the provider's plate steel
 * grades on reading.
 */
using Business.Durability.Anchor;
using System.Xml;
using System.Xml.Linq;

namespace Providers.File.XML.Durability
{
    public class SwivelXMLSerializer : ExportXML<ISwivel>
    {
        public override void ReadXml(XElement reader)
        {
            var steelGradeName = reader.StringAttributeValue(ConstantesXML.SteelGrade, "");
            // Unlike the plate, which also accepts an Id, the swivel's grade is matched by Name
            // only; when no grade matches, SteelGrade becomes null.
            Item.SteelGrade = XMLHelper.SheetPileProvider.GetPlateSteelGradeList(false).Find(x => x.Name == steelGradeName);
            // The numeric values are read after the grade lookup and do not depend on it.
            Item.Bsp = reader.DoubleAttributeValue(ConstantesXML.Bsp, double.NaN);
            Item.Hsp = reader.DoubleAttributeValue(ConstantesXML.Hsp, double.NaN);
            Item.Tsp = reader.DoubleAttributeValue(ConstantesXML.Tsp, double.NaN);
            Item.Dsp = reader.DoubleAttributeValue(ConstantesXML.Dsp, double.NaN);
            Item.Wsp = reader.DoubleAttributeValue(ConstantesXML.Wsp, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The grade attribute is written only when a grade is set, so reading such a file sets
            // SteelGrade to null.
            if (Item.SteelGrade != null)
                writer.WriteAttributeString(ConstantesXML.SteelGrade, Item.SteelGrade.Name.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Bsp, Item.Bsp.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Hsp, Item.Hsp.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Tsp, Item.Tsp.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Dsp, Item.Dsp.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Wsp, Item.Wsp.ToString(System.Globalization.CultureInfo.InvariantCulture));

        }
    }
}
