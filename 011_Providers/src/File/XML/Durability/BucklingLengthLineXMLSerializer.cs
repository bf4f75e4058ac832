/*
 * Serializes one buckling length line: the top and bottom elevations of a range and the buckling
 * length that applies to it. Each value is stored as an invariant-culture attribute. Absent
 * attributes read as NaN, and a null element leaves Item unchanged.
 */
using System.Xml;
using System.Xml.Linq;
using Business.Durability.Interface;

namespace Providers.File.XML.Durability
{
    public class BucklingLengthLineXMLSerializer : ExportXML<IBucklingLengthLine>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null)
                return;
            Item.ZTop = reader.DoubleAttributeValue(ConstantesXML.ZTop, double.NaN);
            Item.ZBottom = reader.DoubleAttributeValue(ConstantesXML.ZBottom, double.NaN);
            Item.BucklingLength = reader.DoubleAttributeValue(ConstantesXML.BucklingLength, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The write order is irrelevant to ReadXml, which looks each attribute up by name.
            writer.WriteAttributeString(ConstantesXML.ZTop, Item.ZTop.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ZBottom, Item.ZBottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.BucklingLength, Item.BucklingLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
