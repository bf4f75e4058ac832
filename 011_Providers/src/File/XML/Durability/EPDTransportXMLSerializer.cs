/*
 * Serializes one transport entry of an EPD wall: a number, an id and a distance, each stored as an
 * invariant-culture attribute.
 */
using System.Xml;
using System.Xml.Linq;
using Business.Durability.EPD;

namespace Providers.File.XML.Durability
{
    public class EPDTransportXMLSerializer : ExportXML<IEPDTransport>
    {
        public override void ReadXml(XElement reader)
        {
            // A null element leaves the entry unchanged.
            if (reader == null)
                return;
            // A missing Number or Id reads as int.MaxValue and a missing distance as NaN, so an
            // absent value can be told apart from zero.
            Item.Number = reader.IntAttributeValue(ConstantesXML.EPDTRansportNumber, int.MaxValue);
            Item.Id = reader.IntAttributeValue(ConstantesXML.EPDTransportId, int.MaxValue);
            Item.Distance = reader.DoubleAttributeValue(ConstantesXML.EPDTransportDistance, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.EPDTRansportNumber, Item.Number.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.EPDTransportId, Item.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.EPDTransportDistance, Item.Distance.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
