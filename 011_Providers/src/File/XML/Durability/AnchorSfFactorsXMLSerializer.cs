/*
 * Round-trips three safety factors of an anchor as attributes of the current element. Missing
 * attributes read back as NaN. Values are written with the invariant culture, so the decimal
 * separator does not depend on the machine's locale.
 */
using System.Xml;
using System.Xml.Linq;
using Business.Durability.Anchor;

namespace Providers.File.XML.Durability
{
    public class AnchorSfFactorsXMLSerializer : ExportXML<IAnchorSfFactors>
    {
        public override void ReadXml(XElement reader)
        {
            // A null element leaves Item as it was rather than throwing.
            if (reader == null)
                return;
            Item.SfTorrevanNetArea = reader.DoubleAttributeValue(ConstantesXML.SfTorrevanNetArea, double.NaN);
            Item.SfAsdoShaft = reader.DoubleAttributeValue(ConstantesXML.SfAsdoShaft, double.NaN);
            Item.SfAsdoThread = reader.DoubleAttributeValue(ConstantesXML.SfAsdoThread, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.SfTorrevanNetArea, Item.SfTorrevanNetArea.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.SfAsdoShaft, Item.SfAsdoShaft.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.SfAsdoThread, Item.SfAsdoThread.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
} 
