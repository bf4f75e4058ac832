/*
 * Serializes the wall anchor parameters as attributes for Ks, corrosion and the two anchoring
 * cases, with nested Load and WalingContext elements. Each case object is rebuilt from its enum
 * and then receives its counts from the file, and the nested elements are passed to the
 * serializers for the load and waling context already held by Item.
 */
using Business.Durability.Anchor;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.File.XML.Durability
{
    internal class WallAnchorParametersXMLSerializer : ExportXML<IWallAnchorParameters>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            Item.Ks = reader.DoubleAttributeValue(ConstantesXML.Ks, double.NaN);
            Item.SheetPileCorrosion = reader.DoubleAttributeValue(ConstantesXML.AnchorSheetPileMainCorrosion, double.NaN);
            // The Eurocode case is built anew from the stored enum value, so any earlier
            // EurocodeCase object is replaced on every read.
            var eurocodeCase = reader.EnumAttributeValue<EnumEurocodeAnchoringCase>(ConstantesXML.EurocodeCase);
            Item.EurocodeCase = new EurocodeAnchorCase(eurocodeCase);
            // N is assigned after construction, so the value from the file (1 when absent)
            // overrides whatever the constructor set.
            Item.EurocodeCase.N = reader.IntAttributeValue(ConstantesXML.AnchorNEurocode, 1);
            var eccentricCase = reader.EnumAttributeValue<Common.Enums.AnchorEccentricCaseType>(ConstantesXML.EccentricCase);
            Item.EccentricCase = new EccentricAnchorCase(eccentricCase);
            // NumberOfAnchor and N both default to 1 when missing; for example, a file with only
            // NumberOfAnchor="2" gives 2 anchors and N = 1.
            Item.EccentricCase.NumberOfAnchor = reader.IntAttributeValue(ConstantesXML.NumberOfAnchor, 1);
            Item.EccentricCase.N = reader.IntAttributeValue(ConstantesXML.AnchorNEccentric, 1);
            // The Load and WalingContext children are read into the objects Item already holds,
            // instead of replacing them.
            XMLHelper.GetInstance<Business.Durability.Interface.ILoads>(Item.Load).ReadXml(reader.XPathSelectElement(ConstantesXML.Load));
            XMLHelper.GetInstance<IWalingContext>(Item.WalingContext).ReadXml(reader.XPathSelectElement(ConstantesXML.WalingContext));
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.Ks, Item.Ks.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.AnchorSheetPileMainCorrosion, Item.SheetPileCorrosion.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.EurocodeCase, Item.EurocodeCase.Case.ToString());
            // IsSwivelPresent is written but not read back here; ReadXml rebuilds EurocodeCase
            // from the case enum and N only.
            writer.WriteAttributeString(ConstantesXML.IsSwivelPresent, Item.EurocodeCase.IsSwivelPresent.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.AnchorNEurocode, Item.EurocodeCase.N.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.EccentricCase, Item.EccentricCase.Case.ToString());
            writer.WriteAttributeString(ConstantesXML.NumberOfAnchor, Item.EccentricCase?.NumberOfAnchor.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.AnchorNEccentric, Item.EccentricCase.N.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteStartElement(ConstantesXML.Load);
            XMLHelper.GetInstance<Business.Durability.Interface.ILoads>(Item.Load).WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement(ConstantesXML.WalingContext);
            XMLHelper.GetInstance<IWalingContext>(Item.WalingContext).WriteXml(writer);
            writer.WriteEndElement();
        }
    }
}
