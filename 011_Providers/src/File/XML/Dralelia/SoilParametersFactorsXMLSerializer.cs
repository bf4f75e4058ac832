/*
 * Stores GammaPhi and GammaC as attributes of one element, formatted with the invariant culture so
 * that a locale using a decimal comma does not change the text.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using Business.Dralelia.Interface;


namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class SoilParametersFactorsXMLSerializer.
  /// </summary>
  public class SoilParametersFactorsXMLSerializer : ExportXML<ISoilParametersFactors>
  {
    public override void ReadXml(XElement reader)
    {
      // Unlike the side-wall and wave-load serializers, this one treats a null element as an
      // error, not a no-op.
      if (reader == null)
      {
        throw new XmlException();
      }
      Item.GammaPhi = reader.DoubleAttributeValue(ConstantesXML.GammaPhi);
      Item.GammaC = reader.DoubleAttributeValue(ConstantesXML.GammaC);
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.GammaPhi, Item.GammaPhi.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.GammaC, Item.GammaC.ToString(CultureInfo.InvariantCulture));
    }
  }
}
