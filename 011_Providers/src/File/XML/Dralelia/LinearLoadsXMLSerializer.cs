/*
 * Copies a linear load between an object and the attributes of one XML element. The attributes are
 * number, depth Z, angle Alpha, force F, type and nature. Item is set through
 * XMLHelper.GetInstance. Numbers are written with the invariant culture and enums by name.
 */
using System.Globalization;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using System.Xml.Linq;
namespace Providers.File.XML.Dralelia
{
    public class LinearLoadsXMLSerializer : ExportXML<ILinearLoads>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing element throws instead of leaving Item unchanged.
            if (reader == null) throw new System.Xml.XmlException();
            Item.Number = reader.IntAttributeValue(ConstantesXML.Number);
            Item.Z = reader.DoubleAttributeValue(ConstantesXML.Z);
            Item.Alpha = reader.DoubleAttributeValue(ConstantesXML.Alpha);
            Item.F = reader.DoubleAttributeValue(ConstantesXML.F);
            // If the attribute is absent, the defaults are Permanent and Unfavorable.
            Item.Type = reader.EnumAttributeValue(ConstantesXML.Type, SoilLoadsType.Permanent);
            Item.Nature = reader.EnumAttributeValue(ConstantesXML.Nature, LoadsNature.Unfavorable);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes attributes only. The caller must already have opened the element that holds
            // them.
            writer.WriteAttributeString(ConstantesXML.Number, Item.Number.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Z, Item.Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Alpha, Item.Alpha.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.F, Item.F.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Type, Item.Type.ToString());
            writer.WriteAttributeString(ConstantesXML.Nature, Item.Nature.ToString());
        }
    }
}
