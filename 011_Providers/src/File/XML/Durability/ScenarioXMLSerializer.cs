/*
 * Maps a durability scenario to one XML element and back. Scalar settings are stored as
 * attributes. The head wall, anchor wall, gamma standard, specific gamma factors and anchor safety
 * factors become named child elements, each handled by the serializer XMLHelper.GetInstance
 * returns for that object. EPD scenarios and anchorages are written as repeated child elements.
 * ReadXml fills the existing Item in place, creating new EPDScenario and Anchorage objects for the
 * list entries, and finds children by name through XPath, so their order in the file does not
 * matter.
 */
namespace Providers.File.XML.Durability
{
    using Business;
    using Business.Durability;
    using Business.Durability.Anchor;
    using Business.Durability.EPD;
    using Business.Durability.Interface;
    using Business.Shared;
    using Business.Shared.Interface;
    using Common.Enums;
    using System.Globalization;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;

    public class ScenarioXMLSerializer : ExportXML<IDurabilityScenario>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing scenario element is an error, unlike the gamma factors reader, which just
            // returns.
            if (reader == null)
            {
                throw new XmlException();
            }
            // HeadWall and AnchorWall are reached through a cast to Business.Shared.IScenario.
            // XPathSelectElement returns null when the child is absent, and that null is passed on
            // to the nested reader.
            XMLHelper.GetInstance<Business.Shared.Interface.IWall>(((Business.Shared.IScenario)Item).HeadWall).ReadXml(reader.XPathSelectElement(ConstantesXML.HeadWall));
            XMLHelper.GetInstance<Business.Shared.Interface.IWall>(((Business.Shared.IScenario)Item).AnchorWall).ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorWall));
            // Missing attributes fall back to defaults: the enum's zero value here, false for
            // flags, NaN for safety factors, 0 for ServiceLife and empty strings for texts.
            Item.CalculationMethod = reader.EnumAttributeValue(ConstantesXML.CalculationMethod, default(Common.Enums.CalculationMethod));
            Item.SumEPDC3AndD = reader.BoolAttributeValue(ConstantesXML.SumEPDC3AndD, false);
            Item.SumEPDA4 = reader.BoolAttributeValue(ConstantesXML.SumEPDA4, false);
            Item.CalculateEPDHeadWall = reader.BoolAttributeValue(ConstantesXML.CalculateEPDHeadWall, false);
            Item.CalculateEPDAnchorWall = reader.BoolAttributeValue(ConstantesXML.CalculateEPDAnchorWall, false);
            Item.FS = reader.DoubleAttributeValue(ConstantesXML.FS, double.NaN);
            Item.WalingSfFactor.Sf = reader.DoubleAttributeValue(ConstantesXML.WalingFS, double.NaN);
            Item.FSMax = reader.DoubleAttributeValue(ConstantesXML.FSMax, double.NaN);
            Item.ServiceLife = reader.IntAttributeValue(ConstantesXML.ServiceLife, 0);
            Item.IsRetained = reader.BoolAttributeValue(ConstantesXML.IsRetained, false);
            ((Business.Shared.IScenario)Item).Description = reader.StringAttributeValue(ConstantesXML.ScenarioDescription, "");
            ((Business.Shared.IScenario)Item).PersonnalNotes = reader.StringAttributeValue(ConstantesXML.PersonnalNotes, "");
            Item.IsAnchorWallPresent = reader.BoolAttributeValue(ConstantesXML.IsAnchorWallPresent, false);

            XMLHelper.GetInstance<Business.Durability.Interface.IGammaStandard>(Item.GammaStandard).ReadXml(reader.XPathSelectElement(ConstantesXML.GammaStandard));
            XMLHelper.GetInstance<Business.Durability.Interface.IGammaFactors>(Item.SpecificGammaFactors).ReadXml(reader.XPathSelectElement(ConstantesXML.SpecificGammaFactors));
            XMLHelper.GetInstance<Business.Durability.Anchor.IAnchorSfFactors>(Item.AnchorSfFactors).ReadXml(reader.XPathSelectElement(ConstantesXML.AnchorSfFactors));

            // Each element becomes a new EPDScenario appended to the list. The list is not cleared
            // first, so entries already on Item are kept.
            foreach (var xEPDScenario in reader.XPathSelectElements(ConstantesXML.EPDScenario))
            {
                var newScenario = new EPDScenario();
                Item.EPDScenarios.Add(newScenario);
                XMLHelper.GetInstance<Business.Durability.EPD.IEPDScenario>(newScenario).ReadXml(xEPDScenario);
            }

            // This is read before the anchorage loop, so every GetSuggestedAnchorage call sees the
            // loaded method. It is EC35 when the attribute is absent.
            Item.AnchorCalculationMethod = reader.EnumAttributeValue(ConstantesXML.AnchorCalculationMethod, AnchorCalculationMethod.EC35);

            foreach (var xAnchorage in reader.XPathSelectElements(ConstantesXML.Anchorage))
            {
                // The anchorage is added to Item.Anchors before its own data is read.
                // GetSuggestedAnchorage runs right after, when Item holds the walls, factors and
                // anchorages read so far.
                var newAnchorage = new Anchorage();
                Item.Anchors.Add(newAnchorage);
                XMLHelper.GetInstance<Business.Durability.Anchor.IAnchorage>(newAnchorage).ReadXml(xAnchorage);
                XMLHelper.AnchorCalculationProvider.GetSuggestedAnchorage(Item, newAnchorage);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // All attributes must be written before the first WriteStartElement, because XmlWriter
            // accepts attributes only while the element's start tag is open. Enums are written as
            // their names.
            writer.WriteAttributeString(ConstantesXML.CalculationMethod, Item.CalculationMethod.ToString());
            // Flags are written as True or False and doubles in invariant form, so a NaN factor is
            // written as NaN.
            writer.WriteAttributeString(ConstantesXML.SumEPDA4, Item.SumEPDA4.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.SumEPDC3AndD, Item.SumEPDC3AndD.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CalculateEPDHeadWall, Item.CalculateEPDHeadWall.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CalculateEPDAnchorWall, Item.CalculateEPDAnchorWall.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.FS, Item.FS.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.WalingFS, Item.WalingSfFactor.Sf.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.FSMax, Item.FSMax.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ServiceLife, Item.ServiceLife.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsRetained, Item.IsRetained.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ScenarioDescription, ((Business.Shared.IScenario)Item).Description.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.PersonnalNotes, ((Business.Shared.IScenario)Item).PersonnalNotes.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsAnchorWallPresent, Item.IsAnchorWallPresent.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.AnchorCalculationMethod, Item.AnchorCalculationMethod.ToString());

            // Each child object is wrapped in its own named element, matching the names ReadXml
            // selects by XPath. The nested WriteXml writes only the element's contents.
            writer.WriteStartElement(ConstantesXML.HeadWall);
            XMLHelper.GetInstance<Business.Shared.Interface.IWall>(((Business.Shared.IScenario)Item).HeadWall).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.AnchorWall);
            XMLHelper.GetInstance<Business.Shared.Interface.IWall>(((Business.Shared.IScenario)Item).AnchorWall).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.GammaStandard);
            XMLHelper.GetInstance<Business.Durability.Interface.IGammaStandard>(Item.GammaStandard).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.AnchorSfFactors);
            XMLHelper.GetInstance<Business.Durability.Anchor.IAnchorSfFactors>(Item.AnchorSfFactors).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.SpecificGammaFactors);
            XMLHelper.GetInstance<Business.Durability.Interface.IGammaFactors>(Item.SpecificGammaFactors).WriteXml(writer);
            writer.WriteEndElement();

            // Every EPD scenario and anchorage gets a separate sibling element, which the loops in
            // ReadXml read back one by one.
            foreach (var epdScenario in Item.EPDScenarios)
            {
                writer.WriteStartElement(ConstantesXML.EPDScenario);
                XMLHelper.GetInstance<Business.Durability.EPD.IEPDScenario>(epdScenario).WriteXml(writer);
                writer.WriteEndElement();
            }

            foreach (var anchorage in Item.Anchors)
            {
                writer.WriteStartElement(ConstantesXML.Anchorage);
                XMLHelper.GetInstance<Business.Durability.Anchor.IAnchorage>(anchorage).WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
