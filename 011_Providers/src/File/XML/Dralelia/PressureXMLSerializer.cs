/*
 * Reads and writes one IPressure as three attributes. Number is an int read with int.MaxValue as
 * second argument, and Z and U are doubles read with double.NaN.
 */
using System.Xml.Linq;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.File.XML.Dralelia
{
	public class PressureXMLSerializer : ExportXML<IPressure>
	{
		public override void ReadXml(XElement reader)
		{
			if (reader == null)
				throw new System.Xml.XmlException();

			Item.Number = reader.IntAttributeValue(ConstantesXML.Number, int.MaxValue);
			Item.Z = reader.DoubleAttributeValue(ConstantesXML.Z, double.NaN);
			Item.U = reader.DoubleAttributeValue(ConstantesXML.U, double.NaN);
		}

		public override void WriteXml(System.Xml.XmlWriter writer) {
			// If Number holds int.MaxValue it is written as "2147483647". All three values use
			// InvariantCulture, so U = 0.5 becomes "0.5".
			writer.WriteAttributeString(ConstantesXML.Number, Item.Number.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.Z, Item.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.U, Item.U.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
