/*
 * Maps a scenario object to and from one XML element. Scalar settings are stored as attributes on
 * that element. Each sub-object (walls, factors, anchorages, strut, seismic conditions, drawing
 * option) is a named child element, handled by the serializer that XMLHelper.GetInstance returns
 * for its interface. ReadXml finds children by name, so their order in the file does not matter.
 * WriteXml must emit every attribute before the first child element, and both methods must use the
 * same ConstantesXML names for the data to round-trip.
 */
using Business;
using Business.Durability.Anchor;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.File.XML.Dralelia
{
  /// <summary>
  /// Class DraleliaScenarioXMLSerializer.
  /// </summary>
  public class DraleliaScenarioXMLSerializer : ExportXML<IDraleliaScenario>
  {
    /// <summary>
    /// Fills the existing Item from a scenario element, and a null element throws XmlException. A
    /// child missing from the file reaches its serializer as null, because XPathSelectElement
    /// returns null when nothing matches. The strut and seismic-condition serializers throw on
    /// null, so a file lacking either child makes this method throw.
    /// </summary>
    public override void ReadXml(XElement reader)
    {
      if (reader == null)
      {
        throw new XmlException();
      }
      Item.Description = reader.StringAttributeValue(ConstantesXML.ScenarioDescription);
      Item.PersonnalNotes = reader.StringAttributeValue(ConstantesXML.PersonnalNotes);
      // The attribute named DeltaT feeds PercentageOfF0 and DeltaE feeds DeltaF, the same pairing
      // WriteXml uses. Only PercentageOfF0 passes a fallback, 20, as the second argument.
      Item.PercentageOfF0 = reader.DoubleAttributeValue(ConstantesXML.DeltaT, 20);
      Item.DeltaF = reader.DoubleAttributeValue(ConstantesXML.DeltaE);
      XMLHelper.GetInstance<IWall>(Item.HeadWall).ReadXml(reader.XPathSelectElement(ConstantesXML.HeadWall));
      XMLHelper.GetInstance<IWall>(Item.AnchorWall).ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorWall));
      // CantileverWall, Eurocode7 and Elevation are the fallbacks handed to the enum reader for
      // these three enums.
      Item.ProjectType = reader.EnumAttributeValue(ConstantesXML.DraleliaProjectType, DraleliaProjectType.CantileverWall);
      Item.CalculationMethod = reader.EnumAttributeValue(ConstantesXML.CalculationMethod, DraleliaCalculationMethod.Eurocode7);
      // Factors and CustomFactor share one serializer type but sit under different element names,
      // so each keeps its own values.
      XMLHelper.GetInstance<IDraleliaFactors>(Item.Factors).ReadXml(reader.XPathSelectElement(ConstantesXML.DraleliaFactors));
      XMLHelper.GetInstance<IDraleliaFactors>(Item.CustomFactor).ReadXml(reader.XPathSelectElement(ConstantesXML.DraleliaCustomFactor));
      XMLHelper.GetInstance<IAnchorage>(Item.Anchor).ReadXml(reader.XPathSelectElement(ConstantesXML.Anchorage));
      XMLHelper.GetInstance<IAnchorage>(Item.TieRods).ReadXml(reader.XPathSelectElement(ConstantesXML.TieRod));
      XMLHelper.GetInstance<IAnchorage>(Item.AnchorTieRod).ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorTieRod));
      XMLHelper.GetInstance<IStrut>(Item.Strut).ReadXml(reader.XPathSelectElement(ConstantesXML.Strut));
      XMLHelper.GetInstance<ISeismicConditions>(Item.SeismicConditions).ReadXml(reader.XPathSelectElement(ConstantesXML.SeismicConditions));
      Item.SeismicCalculation = reader.BoolAttributeValue(ConstantesXML.SeismicCalculation);
      Item.ElevationDefinition = reader.EnumAttributeValue(ConstantesXML.ElevationDefinition, ElevationDefinitionType.Elevation);
      Item.CalculationStep = reader.DoubleAttributeValue(ConstantesXML.CalculationStep);
      Item.DistanceBetweenWalls = reader.DoubleAttributeValue(ConstantesXML.DistanceBetweenWalls);
      XMLHelper.GetInstance<IDraleliaDrawingCutOption>(Item.DrawingOption).ReadXml(reader.XPathSelectElement(ConstantesXML.DrawingOption));
    }

    /// <summary>
    /// Writes into an element the caller has already started. XmlWriter accepts attributes only
    /// before an element's first child content, so moving any WriteAttributeString below the first
    /// WriteStartElement would fail. Description and PersonnalNotes must be non-null, because
    /// ToString is called on them.
    /// </summary>
    public override void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(ConstantesXML.ScenarioDescription, Item.Description.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.PersonnalNotes, Item.PersonnalNotes.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.DraleliaProjectType, Item.ProjectType.ToString());
      writer.WriteAttributeString(ConstantesXML.CalculationMethod, Item.CalculationMethod.ToString());
      writer.WriteAttributeString(ConstantesXML.SeismicCalculation, Item.SeismicCalculation.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.ElevationDefinition, Item.ElevationDefinition.ToString());
      writer.WriteAttributeString(ConstantesXML.CalculationStep, Item.CalculationStep.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.DistanceBetweenWalls, Item.DistanceBetweenWalls.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.DeltaE, Item.DeltaF.ToString(CultureInfo.InvariantCulture));
      writer.WriteAttributeString(ConstantesXML.DeltaT, Item.PercentageOfF0.ToString(CultureInfo.InvariantCulture));
      // Each child is wrapped in a start/end pair whose name matches the XPath lookup in ReadXml,
      // and the child serializer writes inside the open element.
      writer.WriteStartElement(ConstantesXML.HeadWall);
      XMLHelper.GetInstance<IWall>(Item.HeadWall).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.AnchorWall);
      XMLHelper.GetInstance<IWall>(Item.AnchorWall).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.DraleliaFactors);
      XMLHelper.GetInstance<IDraleliaFactors>(Item.Factors).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.DraleliaCustomFactor);
      XMLHelper.GetInstance<IDraleliaFactors>(Item.CustomFactor).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.Anchorage);
      XMLHelper.GetInstance<IAnchorage>(Item.Anchor).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.TieRod);
      XMLHelper.GetInstance<IAnchorage>(Item.TieRods).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.AnchorTieRod);
      XMLHelper.GetInstance<IAnchorage>(Item.AnchorTieRod).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.Strut);
      XMLHelper.GetInstance<IStrut>(Item.Strut).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.SeismicConditions);
      XMLHelper.GetInstance<ISeismicConditions>(Item.SeismicConditions).WriteXml(writer);
      writer.WriteEndElement();
      writer.WriteStartElement(ConstantesXML.DrawingOption);
      XMLHelper.GetInstance<IDraleliaDrawingCutOption>(Item.DrawingOption).WriteXml(writer);
      writer.WriteEndElement();
    }
  }
}
