/*
 * Serializes the EPD parameters of one wall. The lengths, recycling rate, number of uses,
 * calculation method, sheet pile type, transport and recycling flags, cutting mode with its length
 * and percentage, minimum length and reuse are all stored as attributes, followed by one child
 * element per transport. Each transport is created fresh, appended to Item.Transports and then
 * filled by the serializer XMLHelper.GetInstance returns for it. ReadXml only adds to Transports
 * and never clears it, so reading into an item that already has transports keeps them.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Business.Durability.EPD;
using Business.Durability.Enums;
using Common.Enums;

namespace Providers.File.XML.Durability
{
    public class EPDWallParameterXMLSerializer : ExportXML<IEPDWallParameters>
    {
        public override void ReadXml(XElement reader)
        {
            // A null element leaves every value as it is.
            if (reader == null)
                return;
            Item.InitialLength = reader.DoubleAttributeValue(ConstantesXML.InitialLength, double.NaN);
            Item.RecyclingRate = reader.DoubleAttributeValue(ConstantesXML.RecyclingRate, double.NaN);
            // A missing use count becomes 1, while the initial length and recycling rate become
            // NaN.
            Item.TimesSSpUsed = reader.IntAttributeValue(ConstantesXML.TimesSSpUsed, 1);
            // A missing method defaults to BusinessPractices, and a missing sheet pile type defaults
            // to EcoPlus.
            Item.EpdCalculationMethod = reader.EnumAttributeValue(ConstantesXML.EPDCalculationMethod, EpdCalculationMethod.BusinessPractices);
            Item.SheetPileType = reader.EnumAttributeValue(ConstantesXML.SheetPileType, SheetPileTypeEnum.EcoPlus);

            // Showing transport and recycling-and-reuse both default to true when absent.
            Item.ShowTransport = reader.BoolAttributeValue(ConstantesXML.ShowEPDTransport, true);
            Item.IsRecyclingAndReuse = reader.BoolAttributeValue(ConstantesXML.IsRecyclingAndReuse, true);
            // The cutting mode defaults to Length. A missing cutting length or
            // percentage becomes NaN.
            Item.CuttingPilesPerUseType = reader.EnumAttributeValue(ConstantesXML.CuttingPilesPerUseType, EPDCuttingPilesPerUseType.Length);
            Item.CuttingLength = reader.DoubleAttributeValue(ConstantesXML.CuttingLength, double.NaN);
            Item.CuttingPercentage = reader.DoubleAttributeValue(ConstantesXML.CuttingPercentage, double.NaN);
            // A missing minimum length or reuse value reads as NaN.
            Item.MinLength = reader.DoubleAttributeValue(ConstantesXML.MinLength, double.NaN);
            Item.Reuse = reader.DoubleAttributeValue(ConstantesXML.Reuse, double.NaN);

            foreach (var e in reader.XPathSelectElements(ConstantesXML.EPDTransport))
            {
                IEPDTransport epdTransport = new EPDTransport();
                Item.Transports.Add(epdTransport);
                XMLHelper.GetInstance(epdTransport).ReadXml(e);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.InitialLength, Item.InitialLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.RecyclingRate, Item.RecyclingRate.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.TimesSSpUsed, Item.TimesSSpUsed.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ShowEPDTransport, Item.ShowTransport.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsRecyclingAndReuse, Item.IsRecyclingAndReuse.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // The write order differs from the read order, which does not matter because
            // attributes are looked up by name.
            writer.WriteAttributeString(ConstantesXML.CuttingPilesPerUseType, Item.CuttingPilesPerUseType.ToString());
            writer.WriteAttributeString(ConstantesXML.CuttingLength, Item.CuttingLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CuttingPercentage, Item.CuttingPercentage.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Enums are written by member name; the culture argument passed for SheetPileType has
            // no effect on that name.
            writer.WriteAttributeString(ConstantesXML.EPDCalculationMethod, Item.EpdCalculationMethod.ToString());
            writer.WriteAttributeString(ConstantesXML.SheetPileType, Item.SheetPileType.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.MinLength, Item.MinLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Reuse, Item.Reuse.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Transports are written in list order, each inside its own EPDTransport element, so
            // reading them back restores that order.
            foreach (var transport in Item.Transports)
            {
                writer.WriteStartElement(ConstantesXML.EPDTransport);
                XMLHelper.GetInstance(transport).WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
