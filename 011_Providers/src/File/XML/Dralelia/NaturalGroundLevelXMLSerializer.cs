/*
 * Converts an INaturalGroundLevel to attributes of one element and back: an NGLType stored as Type
 * plus six doubles. ReadXml throws XmlException on a null element and passes default(NGLType) or
 * double.NaN as second arguments. WriteXml formats the doubles with InvariantCulture so the
 * separator is always a period.
 */
using System.Xml.Linq;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.File.XML.Dralelia
{
	public class NaturalGroundLevelXMLSerializer : ExportXML<INaturalGroundLevel>
	{
		public override void ReadXml(XElement reader)
		{
			if (reader == null)
				throw new System.Xml.XmlException();

			// default(NGLType) is the enum's zero value, which need not match any named member.
			Item.Type = reader.EnumAttributeValue(ConstantesXML.Type, default(NGLType));
			Item.Z0 = reader.DoubleAttributeValue(ConstantesXML.Z0, double.NaN);
			Item.Z1 = reader.DoubleAttributeValue(ConstantesXML.Z1, double.NaN);
			Item.A = reader.DoubleAttributeValue(ConstantesXML.A, double.NaN);
			Item.B = reader.DoubleAttributeValue(ConstantesXML.B, double.NaN);
			Item.Beta = reader.DoubleAttributeValue(ConstantesXML.Beta, double.NaN);
			Item.DeltaA = reader.DoubleAttributeValue(ConstantesXML.DeltaA, double.NaN);
		}

		public override void WriteXml(System.Xml.XmlWriter writer) {
			// Enum.ToString writes the member name, not its number, so renaming an NGLType member
			// changes what is written. Files written under the old name will then hold a name that
			// no longer exists, and a value with no named member is written as digits.
			writer.WriteAttributeString(ConstantesXML.Type, Item.Type.ToString());
			writer.WriteAttributeString(ConstantesXML.Z0, Item.Z0.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.Z1, Item.Z1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.A, Item.A.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.B, Item.B.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.Beta, Item.Beta.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DeltaA, Item.DeltaA.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
