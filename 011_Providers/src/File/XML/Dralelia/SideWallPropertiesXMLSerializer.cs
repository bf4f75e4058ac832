/*
 * Serializes one wall side. The hydraulic condition, Caquot loads and soil are single named child
 * elements, and the Westergaard flag is an attribute. Any number of Boussinesq loads are stored as
 * repeated sibling elements that share one name, and ReadXml rebuilds that list by selecting every
 * child with that name in document order.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Dralelia;
using Business.Dralelia.Interface;

namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class SideWallPropertiesXMLSerializer.
  /// </summary>
  public class SideWallPropertiesXMLSerializer : ExportXML<ISideWallProperties>
  {
    public override void ReadXml(XElement reader)
    {
      // A null element returns without changes, so a missing side-wall element leaves Item as it
      // was instead of failing.
      if (reader == null)
      {
        return;
      }
      XMLHelper.GetInstance<IHydraulicCondition>(Item.HydraulicCondition).ReadXml(reader.XPathSelectElement(ConstantesXML.HydraulicCondition));
      XMLHelper.GetInstance<ICaquotSoilLoads>(Item.CaquotLoads).ReadXml(reader.XPathSelectElement(ConstantesXML.CaquotLoads));
      XMLHelper.GetInstance<ISoil>(Item.Soil).ReadXml(reader.XPathSelectElement(ConstantesXML.Soil));
      Item.IsWestergaardActive = reader.BoolAttributeValue(ConstantesXML.IsWestergaardActive);
      // Each match becomes a new BoussinesqLoads appended to the existing list, which is not
      // cleared first. The object joins the list before its fields are read. With no matching
      // children the list is unchanged.
      foreach (var child in reader.XPathSelectElements(ConstantesXML.BoussinesqLoads))
      {
        IBoussinesqLoads element = new BoussinesqLoads();
        Item.BoussinesqLoads.Add(element);
        XMLHelper.GetInstance<IBoussinesqLoads>(element).ReadXml(child);
      }
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.IsWestergaardActive, Item.IsWestergaardActive.ToString(CultureInfo.InvariantCulture));
      writer.WriteStartElement(ConstantesXML.HydraulicCondition);
      XMLHelper.GetInstance<IHydraulicCondition>(Item.HydraulicCondition).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.CaquotLoads);
      XMLHelper.GetInstance<ICaquotSoilLoads>(Item.CaquotLoads).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.Soil);
      XMLHelper.GetInstance<ISoil>(Item.Soil).WriteXml(writer);
      writer.WriteEndElement();
      // Each load gets its own element under the shared name, so the count written equals the
      // count ReadXml will select back.
      foreach (IBoussinesqLoads element in Item.BoussinesqLoads)
      {
        writer.WriteStartElement(ConstantesXML.BoussinesqLoads);
        XMLHelper.GetInstance<IBoussinesqLoads>(element).WriteXml(writer);
        writer.WriteEndElement();
      }
    }
  }
}
