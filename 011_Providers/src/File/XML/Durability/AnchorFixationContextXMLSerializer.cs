/*
 * Serializes an anchor fixation context. The database type, loss of diameter and Kt are
 * attributes, and the anchor fixation, two plates and filter are named child elements handled by
 * their own serializers. On read, Kt is held to an entry of Common.Constants.KtValues, and the
 * anchor fixation is replaced by the object its serializer holds afterwards.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Durability.Anchor;
using Common.Enums;

namespace Providers.File.XML.Durability
{
  /// <summary>
  /// Class AnchorFixationContextXMLSerializer.
  /// </summary>
  public class AnchorFixationContextXMLSerializer : ExportXML<IAnchorFixationContext>
  {
    public override void ReadXml(XElement reader)
    {
      // A null element returns without changes, so a missing context element is not an error.
      if (reader == null)
      {
        return;
      }
      Item.DbType = reader.EnumAttributeValue(ConstantesXML.AnchorDbType, DataBaseAnchorType.CEBTP);
      Item.LossOfDiameter = reader.DoubleAttributeValue(ConstantesXML.LossOfDiameter);
      // Exact equality is used, so a stored Kt that differs from every entry of KtValues is
      // replaced by KtValues[0]. For example, if the list held only 1 and 2, a stored 1.5 would
      // load as 1.
      double kt = reader.DoubleAttributeValue(ConstantesXML.Kt);
      Item.Kt = Common.Constants.KtValues.Exists(x => x == kt) ? kt : Common.Constants.KtValues[0];
      var aFixation = XMLHelper.GetInstance<IAnchorFixation>(Item.AnchorFixation);
      aFixation.ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorFixation));
      // The property is set from the serializer's Item after reading, so the context holds
      // whatever object that serializer ends with.
      Item.AnchorFixation = aFixation.Item;
      XMLHelper.GetInstance<IPlate>(Item.FrontPlate).ReadXml(reader.XPathSelectElement(ConstantesXML.FrontPlate));
      XMLHelper.GetInstance<IPlate>(Item.BackPlate).ReadXml(reader.XPathSelectElement(ConstantesXML.BackPlate));
      XMLHelper.GetInstance<IFilterAnchor>(Item.Filter).ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorFilter));
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.AnchorDbType, Item.DbType.ToString());
      writer.WriteAttributeString(ConstantesXML.LossOfDiameter, Item.LossOfDiameter.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.Kt, Item.Kt.ToString(CultureInfo.InvariantCulture));
      writer.WriteStartElement(ConstantesXML.AnchorFixation);
      XMLHelper.GetInstance<IAnchorFixation>(Item.AnchorFixation).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.FrontPlate);
      XMLHelper.GetInstance<IPlate>(Item.FrontPlate).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.BackPlate);
      XMLHelper.GetInstance<IPlate>(Item.BackPlate).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.AnchorFilter);
      XMLHelper.GetInstance<IFilterAnchor>(Item.Filter).WriteXml(writer);
      writer.WriteEndElement();
    }
  }
}
