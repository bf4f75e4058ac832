/*
 * Copies a distributed load between an object and the attributes of one XML element. The
 * attributes are number, two depths, two intensities, the angle Alpha, type and nature.
 * XMLHelper.GetInstance sets Item first. ReadXml fills Item and WriteXml writes the same names
 * back, with numbers in the invariant culture and enums by name.
 */
using System.Globalization;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using System.Xml.Linq;

namespace Providers.File.XML.Dralelia
{
    public class DistributedLoadsXMLSerializer : ExportXML<IDistributedLoads>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing element throws an XmlException.
            if (reader == null) throw new System.Xml.XmlException();
            Item.Number = reader.IntAttributeValue(ConstantesXML.Number);
            Item.Z = reader.DoubleAttributeValue(ConstantesXML.Z);
            // Z and Z2 are separate attributes, and so are Q1 and Q2. Each pair must be read and
            // written under the same constants to round-trip.
            Item.Z2 = reader.DoubleAttributeValue(ConstantesXML.Z2);
            Item.Q1 = reader.DoubleAttributeValue(ConstantesXML.Q1);
            Item.Q2 = reader.DoubleAttributeValue(ConstantesXML.Q2);
            Item.Alpha = reader.DoubleAttributeValue(ConstantesXML.Alpha);
            // If the attribute is absent, the defaults are Permanent and Unfavorable.
            Item.Type = reader.EnumAttributeValue(ConstantesXML.Type, SoilLoadsType.Permanent);
            Item.Nature = reader.EnumAttributeValue(ConstantesXML.Nature, LoadsNature.Unfavorable);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Only attributes are emitted, so the caller must have opened the element that holds
            // them.
            writer.WriteAttributeString(ConstantesXML.Number, Item.Number.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Z, Item.Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Z2, Item.Z2.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Q1, Item.Q1.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Q2, Item.Q2.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Alpha, Item.Alpha.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Type, Item.Type.ToString());
            writer.WriteAttributeString(ConstantesXML.Nature, Item.Nature.ToString());
        }
    }
}
