/*
 * Reads and writes Kh, Kv, the inertial-force flag and the calculation method as attributes of one
 * element with no children.
 */
using Business.Dralelia.Interface;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class SeismicConditionsXMLSerializer.
  /// </summary>
  class SeismicConditionsXMLSerializer : ExportXML<ISeismicConditions>
  {
    /// <summary>
    /// Throws XmlException on a null element, so a scenario file without this child makes the
    /// scenario's ReadXml throw.
    /// </summary>
    public override void ReadXml(XElement reader)
    {
      if (reader == null)
      {
        throw new XmlException();
      }
      Item.Kh = reader.DoubleAttributeValue(ConstantesXML.Kh);
      Item.Kv = reader.DoubleAttributeValue(ConstantesXML.Kv);
      Item.InertialForceWallEquilibrium = reader.BoolAttributeValue(ConstantesXML.InertialForceWallEquilibrium);
      // Files without a seismic calculation method attribute load as Monobe.
      Item.CalculationMethod = reader.EnumAttributeValue(ConstantesXML.CalculationMethod, Common.Enums.SeismicCalculationMethod.Monobe);
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.Kh, Item.Kh.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.Kv, Item.Kv.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.InertialForceWallEquilibrium, Item.InertialForceWallEquilibrium.ToString(CultureInfo.InvariantCulture));
      // This uses the same attribute name as the scenario's own calculation method. The two do not
      // clash because each is written on its own element.
      writer.WriteAttributeString(ConstantesXML.CalculationMethod, Item.CalculationMethod.ToString());
    }
  }
}
