/*
 * Stores a hydraulic condition as attributes (condition type and water level Zw) plus one child
 * element per pressure point. Each pressure point is handled by the serializer registered for
 * IPressure in XMLHelper.
 */
using System.Globalization;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.File.XML.Dralelia
{
    public class HydraulicConditionXMLSerializer : ExportXML<IHydraulicCondition>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing element throws an XmlException.
            if (reader == null) throw new System.Xml.XmlException();
            
            Item.Condition = reader.EnumAttributeValue<HydraulicConditionType>(ConstantesXML.Condition);
            Item.Zw = reader.DoubleAttributeValue(ConstantesXML.Zw);
            // Every child matching the Pressures path becomes a new Pressure, in document order.
            // Item.Pressures is not cleared first, so reading into a populated item appends to it.
            foreach (var subReader in reader.XPathSelectElements(ConstantesXML.Pressures))
            {
                // The variable is typed IPressure because GetInstance looks up by the declared
                // type. A variable of type Pressure would miss the map entry and throw.
                IPressure pressure = new Pressure();
                Item.Pressures.Add(pressure);
                XMLHelper.GetInstance(pressure).ReadXml(subReader);
            }
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.Condition, Item.Condition.ToString());
            writer.WriteAttributeString(ConstantesXML.Zw, Item.Zw.ToString(CultureInfo.InvariantCulture));
            // Writes one child element per list entry, named with the same constant ReadXml
            // selects by. A list of two points gives two sibling elements.
            foreach (var point in Item.Pressures)
            {
                writer.WriteStartElement(ConstantesXML.Pressures);
                XMLHelper.GetInstance(point).WriteXml(writer);
                writer.WriteEndElement();
            }

        }
    }
}
