/*
 * Copies a Boussinesq load between an object and the attributes of one XML element. ReadXml fills
 * the Item that XMLHelper.GetInstance attached, and WriteXml writes the same eight attributes onto
 * the element the writer has open. Numbers are written with the invariant culture and enums by
 * name, so the file reads the same on any machine locale.
 */
using System.Globalization;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using System.Xml.Linq;

namespace Providers.File.XML.Dralelia
{
    public class BoussinesqLoadsXMLSerializer : ExportXML<IBoussinesqLoads>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing element throws here instead of leaving Item as it was.
            if(reader == null)throw new System.Xml.XmlException();
            Item.Number = reader.IntAttributeValue(ConstantesXML.Number);
            Item.Z = reader.DoubleAttributeValue(ConstantesXML.Z);
            Item.A = reader.DoubleAttributeValue(ConstantesXML.A);
            Item.Q = reader.DoubleAttributeValue(ConstantesXML.Q);
            Item.L = reader.DoubleAttributeValue(ConstantesXML.L);
            // Type and Nature fall back to Permanent and Unfavorable, while Side falls back to the
            // extension's default.
            Item.Type = reader.EnumAttributeValue(ConstantesXML.Type, SoilLoadsType.Permanent);
            Item.Nature = reader.EnumAttributeValue(ConstantesXML.Nature, LoadsNature.Unfavorable);
            Item.Side = reader.EnumAttributeValue<SideType>(ConstantesXML.Side);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Only attributes are written, so the caller must already have opened the enclosing
            // start element. DraleliaFactorsXMLSerializer does this around each nested object.
            writer.WriteAttributeString(ConstantesXML.Number, Item.Number.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Z, Item.Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.A, Item.A.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Q, Item.Q.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.L, Item.L.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Type, Item.Type.ToString());
            writer.WriteAttributeString(ConstantesXML.Nature, Item.Nature.ToString());
            // The attribute names here must match the ones ReadXml looks up, or the value will not
            // be read back.
            writer.WriteAttributeString(ConstantesXML.Side, Item.Side.ToString());
        }
    }
}
