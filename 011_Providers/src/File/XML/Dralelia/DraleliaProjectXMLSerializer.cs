/*
 * Serializes a project as a run of Scenario child elements, one per entry in Item.Scenarios. Each
 * scenario's own content is handed to the serializer that XMLHelper returns for IDraleliaScenario.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Dralelia.Interface;
using Business.Shared.Interface;


namespace Providers.File.XML.Dralelia
{
	public class DraleliaProjectXMLSerializer: ExportXML<IDraleliaProject>
	{
		public override void ReadXml(XElement reader)
		{
			// Unlike the other serializers here, a null element is skipped without an exception.
			if (reader == null)
				return;

			foreach (var element in reader.XPathSelectElements(ConstantesXML.Scenario))
			{
				var scenario = new Business.Dralelia.DraleliaScenario();
				// Each scenario is added before it is filled. Existing entries are not removed, so
				// reading into a non-empty project appends to it.
				Item.Scenarios.Add(scenario);
				XMLHelper.GetInstance<IDraleliaScenario>(scenario).ReadXml(element);
			}
		}

		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			foreach (var scenario in Item.Scenarios)
			{
				writer.WriteStartElement(ConstantesXML.Scenario);
				XMLHelper.GetInstance<IDraleliaScenario>(scenario).WriteXml(writer);
				writer.WriteEndElement();
			}
		}
	}
}
