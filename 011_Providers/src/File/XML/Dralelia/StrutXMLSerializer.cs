/*
 * Stores the strut's Z and Alpha as two invariant-culture attributes. Reading a null element
 * throws XmlException, so a scenario element without a strut child makes the scenario's ReadXml
 * throw.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using Business.Dralelia.Interface;

namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class StrutXMLSerializer.
  /// </summary>
  public class StrutXMLSerializer : ExportXML<IStrut>
  {
    public override void ReadXml(XElement reader)
    {
      if (reader == null)
      {
        throw new XmlException();
      }
      Item.Z = reader.DoubleAttributeValue(ConstantesXML.Z);
      Item.Alpha = reader.DoubleAttributeValue(ConstantesXML.Alpha);
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.Z, Item.Z.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.Alpha, Item.Alpha.ToString(CultureInfo.InvariantCulture));
    }
  }
}
