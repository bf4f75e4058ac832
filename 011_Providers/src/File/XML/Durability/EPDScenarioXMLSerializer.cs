/*
 * Serializes an EPD scenario. Its calculation type, retained calculation type, number, compared
 * and retained flags, and common-wall flag are stored as attributes. The head wall parameters and
 * the real anchor wall parameters are stored as two child elements. Child contents go through the
 * serializer XMLHelper.GetInstance returns, and attributes are written before either child element
 * is opened, as XmlWriter requires.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Durability.EPD;
using Common.Enums;

namespace Providers.File.XML.Durability
{
    public class EPDScenarioXMLSerializer : ExportXML<IEPDScenario>
    {
        public override void ReadXml(XElement reader)
        {
            // A null element leaves the scenario's current values in place.
            if (reader == null)
                return;
            // Both calculation types default to PerTonne, and Number defaults to 1 when
            // the attribute is absent.
            Item.CalculationType = reader.EnumAttributeValue(ConstantesXML.EPDCalculationType, EPDCalculationType.PerTonne);
            Item.RetainedCalculationType = reader.EnumAttributeValue(ConstantesXML.EPDRetainedCalculationType, EPDCalculationType.PerTonne);
            Item.Number = reader.IntAttributeValue(ConstantesXML.EPDScenarioNumber, 1);
            // The compared, retained and common-wall flags all default to false.
            Item.IsCompared = reader.BoolAttributeValue(ConstantesXML.EPDIsCompared, false);
            Item.IsRetained = reader.BoolAttributeValue(ConstantesXML.IsRetained, false);
            Item.AreWallParametersCommon = reader.BoolAttributeValue(ConstantesXML.AreWallParametersCommon, false);

            // A missing child element passes null on to the wall parameter serializer.
            XMLHelper.GetInstance(Item.HeadWallParameters).ReadXml(reader.XPathSelectElement(ConstantesXML.EPDHeadWallParameters));
            XMLHelper.GetInstance(Item.RealAnchorWallParameters).ReadXml(reader.XPathSelectElement(ConstantesXML.EPDAnchorWallParameters));
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Enums are written by member name, so renaming a member changes what is stored.
            writer.WriteAttributeString(ConstantesXML.EPDCalculationType, Item.CalculationType.ToString());
            writer.WriteAttributeString(ConstantesXML.EPDRetainedCalculationType, Item.RetainedCalculationType.ToString());
            writer.WriteAttributeString(ConstantesXML.EPDScenarioNumber, Item.Number.ToString());
            writer.WriteAttributeString(ConstantesXML.EPDIsCompared, Item.IsCompared.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // This writes the attribute under ConstantesXML.IsRetained, which ReadXml reads.
            writer.WriteAttributeString(ConstantesXML.IsRetained, Item.IsRetained.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.AreWallParametersCommon, Item.AreWallParametersCommon.ToString(System.Globalization.CultureInfo.InvariantCulture));

            writer.WriteStartElement(ConstantesXML.EPDHeadWallParameters);
            XMLHelper.GetInstance(Item.HeadWallParameters).WriteXml(writer);
            writer.WriteEndElement();
            // The real anchor wall parameters go under the EPDAnchorWallParameters element name,
            // the same one ReadXml selects.
            writer.WriteStartElement(ConstantesXML.EPDAnchorWallParameters);
            XMLHelper.GetInstance(Item.RealAnchorWallParameters).WriteXml(writer);
            writer.WriteEndElement();
        }
    }
}
