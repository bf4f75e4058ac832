/*
 * Reads and writes a nut's Dsg and E values as two attributes, with NaN as the default when read.
 * In this file it works on the Nut child element of a plate, so its E is kept apart from the
 * plate's own E attribute.
 */
using Business.Durability.Anchor;
using System.Xml;
using System.Xml.Linq;


namespace Providers.File.XML.Durability
{
    public class NutXMLSerializer : ExportXML<INut>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            Item.Dsg = reader.DoubleAttributeValue(ConstantesXML.Dsg, double.NaN);
            Item.E = reader.DoubleAttributeValue(ConstantesXML.E, double.NaN);

        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.Dsg, Item.Dsg.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.E, Item.E.ToString(System.Globalization.CultureInfo.InvariantCulture));

        }

    }
}
