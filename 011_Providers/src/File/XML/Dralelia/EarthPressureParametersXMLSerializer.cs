/*
 * Copies the earth-pressure coefficients (DeltaPhi, KGamma, KC and KMin) to and from attributes of
 * one XML element. Numbers use the invariant culture.
 */
using System.Globalization;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Extensions;
using System.Xml.Linq;

namespace Providers.File.XML.Dralelia
{
    public class EarthPressureParametersXMLSerializer : ExportXML<IEarthPressureParameters>
    {
        public override void ReadXml(XElement reader)
        {
            // Unlike the load serializers, a missing element here does not throw. It returns and
            // leaves Item's current coefficients in place.
            if (reader == null) return;

            Item.DeltaPhi = reader.DoubleAttributeValue(ConstantesXML.DeltaPhi);
            Item.KGamma = reader.DoubleAttributeValue(ConstantesXML.KGamma);
            
            Item.KC = reader.DoubleAttributeValue(ConstantesXML.KC);
            Item.KMin = reader.DoubleAttributeValue(ConstantesXML.KMin);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // The four attribute names must match those read in ReadXml for a round trip.
            writer.WriteAttributeString(ConstantesXML.DeltaPhi, Item.DeltaPhi.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.KGamma, Item.KGamma.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.KC, Item.KC.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.KMin, Item.KMin.ToString(CultureInfo.InvariantCulture));
          
        }
    }
}
