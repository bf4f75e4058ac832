/*
 * Copies a Caquot soil load (number, Z, Q, type and nature) to and from the attributes of one XML
 * element. Item is supplied through XMLHelper.GetInstance before either method runs. Numbers use
 * the invariant culture and enums are written by name.
 */
using System.Globalization;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using System.Xml.Linq;
namespace Providers.File.XML.Dralelia
{
    public class CaquotSoilLoadsXMLSerializer : ExportXML<ICaquotSoilLoads>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing element throws instead of leaving Item untouched.
            if (reader == null) throw new System.Xml.XmlException();
            Item.Number = reader.IntAttributeValue(ConstantesXML.Number);
            Item.Z = reader.DoubleAttributeValue(ConstantesXML.Z);
            Item.Q = reader.DoubleAttributeValue(ConstantesXML.Q);
            // If the attribute is absent, the defaults are Permanent and Unfavorable.
            Item.Type = reader.EnumAttributeValue(ConstantesXML.Type, SoilLoadsType.Permanent);
            Item.Nature = reader.EnumAttributeValue(ConstantesXML.Nature, LoadsNature.Unfavorable);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes attributes only, so the caller must have opened the element that holds them.
            writer.WriteAttributeString(ConstantesXML.Number, Item.Number.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Z, Item.Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Q, Item.Q.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Type, Item.Type.ToString());
            writer.WriteAttributeString(ConstantesXML.Nature, Item.Nature.ToString());
        }
    }
}
