/*
 * Stores the two load factors of an ILoadsFactors, GammaLoadsSoilQ and GammaLoadsSoilG, as
 * attributes of one element. They are read with double.NaN as second argument and written in the
 * invariant culture, so 1.35 is always "1.35".
 */
using System.Xml.Linq;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.File.XML.Dralelia
{
	public class LoadsFactorsXMLSerializer : ExportXML<ILoadsFactors>
	{
		public override void ReadXml(XElement reader)
		{
			if (reader == null)
				throw new System.Xml.XmlException();

			Item.GammaLoadsSoilQ = reader.DoubleAttributeValue(ConstantesXML.GammaLoadsSoilQ, double.NaN);
			Item.GammaLoadsSoilG = reader.DoubleAttributeValue(ConstantesXML.GammaLoadsSoilG, double.NaN);
		}

		public override void WriteXml(System.Xml.XmlWriter writer) {
			writer.WriteAttributeString(ConstantesXML.GammaLoadsSoilQ, Item.GammaLoadsSoilQ.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.GammaLoadsSoilG, Item.GammaLoadsSoilG.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
