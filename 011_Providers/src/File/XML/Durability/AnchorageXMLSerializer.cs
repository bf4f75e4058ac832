/*
 * Serializes an anchorage. Its flags, elevations, lengths, reactions and Beta become attributes of
 * the current element. The bolt context, anchor context, head wall parameters and anchor wall
 * parameters become child elements, and each child's content is handled by the serializer
 * XMLHelper.GetInstance returns for that object. WriteXml must emit every attribute before opening
 * the first child element, because an XmlWriter cannot add attributes to an element once its
 * content has started. ReadXml finds children by name with XPath, so their order in the file does
 * not matter.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Durability.Anchor;

namespace Providers.File.XML.Durability
{
    public class AnchorageXMLSerializer : ExportXML<IAnchorage>
    {
        public override void ReadXml(XElement reader)
        {
            // A null element leaves the anchorage unchanged.
            if (reader == null)
                return;
            // When absent, the anchor wall and seismic checks default to off, while plate
            // verification defaults to on.
            Item.AnchorWallVerification = reader.BoolAttributeValue(ConstantesXML.AnchorWallVerification, false);
            Item.PlateVerification = reader.BoolAttributeValue(ConstantesXML.PlateVerification, true);
            Item.SismicalCheck = reader.BoolAttributeValue(ConstantesXML.SismicalCheck, false);
            Item.ZHeadWall = reader.DoubleAttributeValue(ConstantesXML.ZHeadWall, double.NaN);
            Item.ZAnchorWall = reader.DoubleAttributeValue(ConstantesXML.ZAnchorWall, double.NaN);
            // A missing anchor count becomes 1, whereas the missing elevations, lengths, reactions
            // and Beta become NaN.
            Item.NumberOfAnchor = reader.IntAttributeValue(ConstantesXML.NumberOfAnchor, 1);
            Item.LFree = reader.DoubleAttributeValue(ConstantesXML.LFree, double.NaN);
            Item.LEmbedded = reader.DoubleAttributeValue(ConstantesXML.LEmbedded, double.NaN);
            // The ULS and SLS axial reactions per unit length are stored under the short Uls and
            // Sls attribute names.
            Item.ReactionUlsAxialPerUnitLength = reader.DoubleAttributeValue(ConstantesXML.Uls, double.NaN);
            Item.ReactionSlsAxialPerUnitLength = reader.DoubleAttributeValue(ConstantesXML.Sls, double.NaN);
            Item.Beta = reader.DoubleAttributeValue(ConstantesXML.Beta, double.NaN);

            // XPathSelectElement returns null when the named child is absent, and that null is
            // passed straight to the sub-serializer.
            XMLHelper.GetInstance(Item.BoltContext).ReadXml(reader.XPathSelectElement(ConstantesXML.BoltContext));
            XMLHelper.GetInstance(Item.AnchorContext).ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorContext));

            XMLHelper.GetInstance(Item.HeadWallParameters).ReadXml(reader.XPathSelectElement(ConstantesXML.HeadWallParameters));
            XMLHelper.GetInstance(Item.AnchorWallParameters).ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorWallParameters));
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Booleans are written as True or False; bool.ToString ignores the culture argument.
            writer.WriteAttributeString(ConstantesXML.AnchorWallVerification, Item.AnchorWallVerification.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.PlateVerification, Item.PlateVerification.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.SismicalCheck, Item.SismicalCheck.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ZHeadWall, Item.ZHeadWall.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ZAnchorWall, Item.ZAnchorWall.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.NumberOfAnchor, Item.NumberOfAnchor.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.LFree, Item.LFree.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.LEmbedded, Item.LEmbedded.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Uls, Item.ReactionUlsAxialPerUnitLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Sls, Item.ReactionSlsAxialPerUnitLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Beta, Item.Beta.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Each sub-object gets its own element, named by the same constant ReadXml selects,
            // and the nested serializer writes inside it before the element is closed.
            writer.WriteStartElement(ConstantesXML.BoltContext);
            XMLHelper.GetInstance(Item.BoltContext).WriteXml(writer);
            writer.WriteEndElement();
            
            writer.WriteStartElement(ConstantesXML.AnchorContext);
            XMLHelper.GetInstance(Item.AnchorContext).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.HeadWallParameters);
            XMLHelper.GetInstance(Item.HeadWallParameters).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.AnchorWallParameters);
            XMLHelper.GetInstance(Item.AnchorWallParameters).WriteXml(writer);
            writer.WriteEndElement();

        }
    }
}
