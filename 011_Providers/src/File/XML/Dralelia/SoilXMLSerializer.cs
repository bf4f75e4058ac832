/*
 * Serializes the soil: the natural ground level as one child element and each layer as a repeated
 * sibling element under one shared name. ReadXml selects those layers in document order, so layer
 * order survives a round trip.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Interfaces;

namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class SoilXMLSerializer.
  /// </summary>
  public class SoilXMLSerializer : ExportXML<ISoil>
  {
    public override void ReadXml(XElement reader)
    {
      if (reader == null)
      {
        throw new XmlException();
      }
      XMLHelper.GetInstance<INaturalGroundLevel>(Item.GroundLevel).ReadXml(reader.XPathSelectElement(ConstantesXML.GroundLevel));
      // New SoilLayer objects are appended to the existing list without clearing it, and each is
      // added before SoilLayerXMLSerializer reads its attributes.
      foreach (var child in reader.XPathSelectElements(ConstantesXML.SoilLayers))
      {
        ISoilLayer element = new SoilLayer();
        Item.SoilLayers.Add(element);
        XMLHelper.GetInstance<ISoilLayer>(element).ReadXml(child);
      }
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteStartElement(ConstantesXML.GroundLevel);
      XMLHelper.GetInstance<INaturalGroundLevel>(Item.GroundLevel).WriteXml(writer);
      writer.WriteEndElement();
      foreach (ISoilLayer element in Item.SoilLayers)
      {
        writer.WriteStartElement(ConstantesXML.SoilLayers);
        XMLHelper.GetInstance<ISoilLayer>(element).WriteXml(writer);
        writer.WriteEndElement();
      }
    }
  }
}
