/*
 * Reads and writes the corrosion rate settings: two enum modes, the name of a corrosion table, and
 * one child element per corrosion value. On read, the table is looked up by name among the tables
 * XMLHelper.ConfigurationProvider supplies. The front and back surroundings of each corrosion
 * value are read as bare names and then replaced by the matching line objects of that table. Only
 * the table name is stored, so the table's contents come from the configuration in use when the
 * file is opened.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Durability;
using Business.Durability.Interface;
using Common.Enums;

namespace Providers.File.XML.Durability
{
    public class CorrosionRatesXMLSerializer : ExportXML<ICorrosionRates>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null)
                throw new XmlException();
            Item.ManualCorrosionEntryType = reader.EnumAttributeValue(ConstantesXML.ManualCorrosionEntryType, ManualCorrosionEntryType.TotalLoss);
            Item.CorrosionType = reader.EnumAttributeValue(ConstantesXML.CorrosionEntryType, CorrosionEntryType.EC3);
            string tableName = reader.StringAttributeValue(ConstantesXML.CorrosionStandard, string.Empty);
            // Find returns null when no table has the stored name, including an empty one, and the
            // loop then keeps each value's surroundings as read.
            Item.Table = XMLHelper.ConfigurationProvider.GetCorrosionTables().Find(x => x.Name == tableName);
            foreach (var e in reader.XPathSelectElements(ConstantesXML.Corrosion))
            {
                ICorrosionValue corrosion = new CorrosionValue();
                XMLHelper.GetInstance(corrosion).ReadXml(e);
                if (Item.Table != null)
                {
                    corrosion.CorrosionBackType = Item.Table.Lines.Find(x => corrosion.CorrosionBackType.Surroundings == x.Surroundings);
                    if (corrosion.CorrosionBackType == null)
                        corrosion.CorrosionBackType = Item.Table.Lines.Find(x => x.Surroundings == "ATM_1");
                    corrosion.CorrosionFrontType = Item.Table.Lines.Find(x => corrosion.CorrosionFrontType.Surroundings == x.Surroundings);
                    if (corrosion.CorrosionFrontType == null)
                        corrosion.CorrosionFrontType = Item.Table.Lines.Find(x => x.Surroundings == "ATM_1");
                }
                Item.Corrosions.Add(corrosion);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.ManualCorrosionEntryType, Item.ManualCorrosionEntryType.ToString());
            writer.WriteAttributeString(ConstantesXML.CorrosionEntryType, Item.CorrosionType.ToString());
            // When no table is set, an empty name is written.
            writer.WriteAttributeString(ConstantesXML.CorrosionStandard, Item.Table?.Name ?? string.Empty);
            foreach (var corrosion in Item.Corrosions)
            {
                writer.WriteStartElement(ConstantesXML.Corrosion);
                XMLHelper.GetInstance(corrosion).WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
