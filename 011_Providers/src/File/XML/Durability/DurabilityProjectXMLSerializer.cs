/*
 * Serializes a durability project: four flags saying whether partial safety factors, reduction
 * factors, service life and steel quantities are shared, then one child element per scenario.
 * Scenarios are reached by casting Item to IScenarioManager<IDurabilityScenario>, so the project
 * object must implement that interface or both methods throw InvalidCastException. Each scenario's
 * content is handled by the serializer XMLHelper.GetInstance returns for it.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Business.Durability;

namespace Providers.File.XML.Durability
{
    public class DurabilityProjectXMLSerializer : ExportXML<IDurabilityProject>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing project element is an error here, not a silent no-op.
            if(reader == null)
                throw new XmlException();
            // All four flags default to true when their attributes are absent.
            Item.IsPartialSafetyCommon = reader.BoolAttributeValue(ConstantesXML.IsPartialSafetyCommon, true);
            Item.IsReductionFactorsCommon = reader.BoolAttributeValue(ConstantesXML.IsReductionFactorsCommon, true);
            Item.IsServiceLifeCommon = reader.BoolAttributeValue(ConstantesXML.IsServiceLifeCommon, true);
            Item.IsSteelQuantitiesCommon = reader.BoolAttributeValue(ConstantesXML.IsSteelQuantitiesCommon, true);

            foreach (var e in reader.XPathSelectElements(ConstantesXML.Scenario))
            {
                // The scenario is added to the list before it is filled, so scenarios keep file
                // order, and one whose read throws part way stays in the list half-filled.
                IDurabilityScenario scenario = new DurabilityScenario();
                ((IScenarioManager<IDurabilityScenario>)Item).Scenarios.Add(scenario);
                XMLHelper.GetInstance(scenario).ReadXml(e);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.IsPartialSafetyCommon, Item.IsPartialSafetyCommon.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsReductionFactorsCommon, Item.IsReductionFactorsCommon.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsServiceLifeCommon, Item.IsServiceLifeCommon.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsSteelQuantitiesCommon, Item.IsSteelQuantitiesCommon.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Scenarios are written in list order, each in its own Scenario element, which is the
            // order ReadXml restores.
            foreach (var scenario in ((IScenarioManager<IDurabilityScenario>)Item).Scenarios)
            {
                writer.WriteStartElement(ConstantesXML.Scenario);
                XMLHelper.GetInstance(scenario).WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
