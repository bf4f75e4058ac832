/*
 * Stores ZSeaBed, T, H, Theta and the IsActive flag as invariant-culture attributes of one element
 * with no children.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;

namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class WaveLoadsXMLSerializer.
  /// </summary>
  public class WaveLoadsXMLSerializer : ExportXML<IWaveLoads>
  {
    public override void ReadXml(XElement reader)
    {
      // A null element returns without touching Item, so a file lacking this element keeps
      // whatever values Item already had.
      if (reader == null)
      {
        return;
      }
      Item.ZSeaBed = reader.DoubleAttributeValue(ConstantesXML.ZSeaBed);
      Item.T = reader.DoubleAttributeValue(ConstantesXML.T);
      Item.H = reader.DoubleAttributeValue(ConstantesXML.H);
      Item.Theta = reader.DoubleAttributeValue(ConstantesXML.Theta);
      Item.IsActive = reader.BoolAttributeValue(ConstantesXML.IsActive);
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.ZSeaBed, Item.ZSeaBed.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.T, Item.T.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.H, Item.H.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.Theta, Item.Theta.ToString(CultureInfo.InvariantCulture));
      // The flag is written as True or False, the text that bool.ToString produces.
      writer.WriteAttributeString(ConstantesXML.IsActive, Item.IsActive.ToString(CultureInfo.InvariantCulture));
    }
  }
}
