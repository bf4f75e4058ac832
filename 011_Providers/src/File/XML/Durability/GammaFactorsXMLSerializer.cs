/*
 * Reads and writes the four gamma factors of an IGammaFactors object as attributes of one XML
 * element. Writing uses the invariant culture so the decimal point does not depend on locale.
 */
namespace Providers.File.XML.Durability
{
    using Business.Durability.Interface;
    using System.Globalization;
    using System.Xml;
    using System.Xml.Linq;

    public class GammaFactorsXMLSerializer : ExportXML<IGammaFactors>
    {
        public override void ReadXml(XElement reader)
        {
            // Unlike the scenario and wall readers, a missing element is not an error here: the
            // factors simply keep their current values.
            if (reader == null)
            {
                return;
            }
            // An absent attribute yields NaN rather than 0, so a missing factor stays
            // distinguishable from a real zero.
            Item.Gamma0 = reader.DoubleAttributeValue(ConstantesXML.Gamma0, double.NaN);
            Item.Gamma1 = reader.DoubleAttributeValue(ConstantesXML.Gamma1, double.NaN);
            Item.Gamma2 = reader.DoubleAttributeValue(ConstantesXML.Gamma2, double.NaN);
            Item.GammaMtser = reader.DoubleAttributeValue(ConstantesXML.GammaMtser, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.Gamma0, Item.Gamma0.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Gamma1, Item.Gamma1.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Gamma2, Item.Gamma2.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaMtser, Item.GammaMtser.ToString(CultureInfo.InvariantCulture));
        }
    }
}
