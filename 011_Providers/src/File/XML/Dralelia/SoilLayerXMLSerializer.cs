/*
 * Serializes one soil layer. Identity, color, elevation and soil parameters are attributes, and
 * six earth-pressure parameter sets are child elements, each under its own name through the
 * IEarthPressureParameters serializer. The color is stored as text that WPF's ColorConverter
 * parses back, and when it is absent a color is taken from Soil.GetNewColor. SoilXMLSerializer
 * creates each layer and then calls ReadXml on it.
 */
using System.Globalization;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class SoilLayerXMLSerializer.
  /// </summary>
  public class SoilLayerXMLSerializer : ExportXML<ISoilLayer>
  {
    /// <summary>
    /// A null element throws XmlException, while SoilXMLSerializer passes only elements it has
    /// matched.
    /// </summary>
    public override void ReadXml(XElement reader)
    {
      if (reader == null)
      {
        throw new XmlException();
      }
      Item.Number = reader.IntAttributeValue(ConstantesXML.Number);
      Item.Name = reader.StringAttributeValue(ConstantesXML.Name);
      // A missing or empty Color attribute yields a new color instead of an error, so layers from
      // files without colors still get one. A non-empty string that ColorConverter cannot parse
      // fails instead.
      string colorStr = reader.StringAttributeValue(ConstantesXML.Color);
      if (!string.IsNullOrEmpty(colorStr))
      {
        Item.Color = (Color)ColorConverter.ConvertFromString(colorStr);
      }
      else
      {
        Item.Color = Soil.GetNewColor();
      }
      Item.ZTop = reader.DoubleAttributeValue(ConstantesXML.ZTop);
      Item.Gamma = reader.DoubleAttributeValue(ConstantesXML.Gamma);
      // Attribute names differ from property names here: GammaD holds GammaDry, Phi holds PhiK and
      // C holds CK, matching WriteXml.
      Item.GammaDry = reader.DoubleAttributeValue(ConstantesXML.GammaD);
      Item.GammaPrime = reader.DoubleAttributeValue(ConstantesXML.GammaPrime);
      Item.PhiK = reader.DoubleAttributeValue(ConstantesXML.Phi);
      Item.CK = reader.DoubleAttributeValue(ConstantesXML.C);
      // Undrained is the fallback handed to the enum reader for SeismicBehaviour.
      Item.SeismicBehaviour = reader.EnumAttributeValue(ConstantesXML.SeismicBehaviour, SeismicBehaviorType.Undrained);
      Item.HRefTop = reader.DoubleAttributeValue(ConstantesXML.HRefTop);
      Item.HRefBottom = reader.DoubleAttributeValue(ConstantesXML.HRefBottom);
      Item.Drained = reader.BoolAttributeValue(ConstantesXML.Drained);
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticActive).ReadXml(reader.XPathSelectElement(ConstantesXML.StaticActive));
      // StaticActiveDesign and StaticPassiveDesign are stored under the StaticActiveK and
      // StaticPassiveK element names, the same mapping WriteXml uses.
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticActiveDesign).ReadXml(reader.XPathSelectElement(ConstantesXML.StaticActiveK));
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.SeismicActive).ReadXml(reader.XPathSelectElement(ConstantesXML.SeismicActive));
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticPassive).ReadXml(reader.XPathSelectElement(ConstantesXML.StaticPassive));
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticPassiveDesign).ReadXml(reader.XPathSelectElement(ConstantesXML.StaticPassiveK));
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.SeismicPassive).ReadXml(reader.XPathSelectElement(ConstantesXML.SeismicPassive));
    }

    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.Number, Item.Number.ToString(CultureInfo.InvariantCulture));
      // Name must be non-null. string.ToString with a format provider returns the string itself,
      // so the name is written unchanged.
      writer.WriteAttributeString(ConstantesXML.Name, Item.Name.ToString(CultureInfo.InvariantCulture));
      // A WPF Color formats as a #AARRGGBB hex string, a form ColorConverter.ConvertFromString
      // accepts on read, so colors round-trip.
      writer.WriteAttributeString(ConstantesXML.Color, Item.Color.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.ZTop, Item.ZTop.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.Gamma, Item.Gamma.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.GammaD, Item.GammaDry.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.GammaPrime, Item.GammaPrime.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.Phi, Item.PhiK.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.C, Item.CK.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.SeismicBehaviour, Item.SeismicBehaviour.ToString());
      writer.WriteAttributeString(ConstantesXML.HRefTop, Item.HRefTop.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.HRefBottom, Item.HRefBottom.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.Drained, Item.Drained.ToString(CultureInfo.InvariantCulture));
      // The six child elements follow all attributes, as XmlWriter requires.
      writer.WriteStartElement(ConstantesXML.StaticActive);
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticActive).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.StaticActiveK);
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticActiveDesign).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.SeismicActive);
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.SeismicActive).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.StaticPassive);
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticPassive).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.StaticPassiveK);
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.StaticPassiveDesign).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.SeismicPassive);
      XMLHelper.GetInstance<IEarthPressureParameters>(Item.SeismicPassive).WriteXml(writer);
      writer.WriteEndElement();
    }
  }
}
