/*
 * Reads and writes an anchor's two numeric filter values and the two flags that switch each filter
 * on, all as attributes of one XML element. Reading fills the existing Item in place and does
 * nothing when no element is given.
 */
using Business.Durability;
using Business.Durability.Anchor;
using System.Xml;
using System.Xml.Linq;

namespace Providers.File.XML.Durability
{
    public class FilterAnchorXMLSerializer : ExportXML<IFilterAnchor>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            // NaN is passed as the default for each numeric value and false for each flag, so a
            // missing attribute gives an undefined value and a filter that is off.
            Item.FilterDiameter = reader.DoubleAttributeValue(ConstantesXML.FilterDiameter, double.NaN);
            Item.FilterOnDiameter = reader.BoolAttributeValue(ConstantesXML.IsFilterDiameterActivated, false);
            Item.FilterFy = reader.DoubleAttributeValue(ConstantesXML.FilterFy, double.NaN);
            Item.FilterOnFy = reader.BoolAttributeValue(ConstantesXML.IsFilterFyActivated, false);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // InvariantCulture makes the output independent of the current culture: 0.5 is written
            // as "0.5", never "0,5", and the flags are written as "True" or "False".
            writer.WriteAttributeString(ConstantesXML.FilterDiameter, Item.FilterDiameter.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsFilterDiameterActivated, Item.FilterOnDiameter.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.FilterFy, Item.FilterFy.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsFilterFyActivated, Item.FilterOnFy.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

    }
}
