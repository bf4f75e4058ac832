/*
 * Stores the two beta factors, BetaB and BetaD, as invariant-culture attributes, and a missing
 * attribute reads back as NaN.
 */
using System.Xml;
using System.Xml.Linq;
using Business.Shared.Interface;

namespace Providers.File.XML.Durability
{
    public class BetaFactorsXMLSerializer : ExportXML<IBetaFactors>
    {
        public override void ReadXml(XElement reader)
        {
            // Unlike the anchor serializers, a missing element is treated as malformed input and
            // raises XmlException.
            if (reader == null)
                throw new XmlException();
            Item.BetaB = reader.DoubleAttributeValue(ConstantesXML.BetaB, double.NaN);
            Item.BetaD = reader.DoubleAttributeValue(ConstantesXML.BetaD, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.BetaB, Item.BetaB.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.BetaD, Item.BetaD.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
