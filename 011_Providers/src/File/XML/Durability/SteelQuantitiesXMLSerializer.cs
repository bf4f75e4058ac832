/*
 * Reads and writes the LSsp and LWall values as two attributes of one element, with NaN as the
 * default when read; attributes are looked up by name, so the write order does not matter.
 */
using Business.Durability.Interface;
using System.Xml;
using System.Xml.Linq;

namespace Providers.File.XML.Durability
{
    public class SteelQuantitiesXMLSerializer : ExportXML<ISteelQuantities>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            Item.LSsp = reader.DoubleAttributeValue(ConstantesXML.LSsp, double.NaN);
            Item.LWall = reader.DoubleAttributeValue(ConstantesXML.LWall, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.LWall, Item.LWall.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.LSsp, Item.LSsp.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
