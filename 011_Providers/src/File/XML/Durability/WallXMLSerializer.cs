/*
 * Maps a sheet-pile wall to XML and back for durability scenarios. Flags, SoilLayer and
 * EarthSupport are stored as attributes. Filter, beta factors, steel quantities, geometry, main
 * picker, corrosion rates, side properties and wave loads are named child elements, each handled
 * by the serializer XMLHelper.GetInstance supplies. Loads, linear loads, distributed loads and
 * buckling length lines are repeated child elements. ReadXml fills the existing Item in place and
 * appends a new object for each repeated element. The chart picker is never stored; it is rebuilt
 * from the main picker on read.
 */
namespace Providers.File.XML.Durability
{
    using Business.Durability.Interface;
    using Business.Shared;
    using Business.Shared.Interface;
    using Common.Enums;
    using System.Globalization;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;

    public class WallXMLSerializer : ExportXML<IWall>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null)
            {
                // A null element is an error, as in the scenario reader.
                throw new XmlException();
            }
            // Each flag reads as false when its attribute is absent.
            Item.FilterActivated = reader.BoolAttributeValue(ConstantesXML.FilterActivated, false);
            Item.ShowAllSteelGrades = reader.BoolAttributeValue(ConstantesXML.ShowAllSteelGrades, false);
            Item.UseWel = reader.BoolAttributeValue(ConstantesXML.UseWel, false);
            Item.ReduceFyForClass3 = reader.BoolAttributeValue(ConstantesXML.ReduceFyForClass3, false);
            Item.WeldedZPiles = reader.BoolAttributeValue(ConstantesXML.WeldedZPiles, false);
            // Each nested object reads from its named child. An absent child passes null to that
            // object's reader.
            XMLHelper.GetInstance<Business.Durability.Interface.IFilterSheetPile>(Item.Filter).ReadXml(reader.XPathSelectElement(ConstantesXML.Filter));
            XMLHelper.GetInstance<Business.Shared.Interface.IBetaFactors>(Item.BetaFactors).ReadXml(reader.XPathSelectElement(ConstantesXML.BetaFactors));
            XMLHelper.GetInstance<Business.Durability.Interface.ISteelQuantities>(Item.SteelQuantities).ReadXml(reader.XPathSelectElement(ConstantesXML.SteelQuantities));
            XMLHelper.GetInstance<Business.Shared.Interface.IGeometry>(Item.Geometry).ReadXml(reader.XPathSelectElement(ConstantesXML.Geometry));
            XMLHelper.GetInstance<Business.Shared.Interface.ISheetPilePicker>(Item.MainPicker).ReadXml(reader.XPathSelectElement(ConstantesXML.MainPicker));
            // This must follow the MainPicker read. ChartPicker is set to a copy of the loaded
            // main picker, replacing whatever object it held before.
            Item.ChartPicker = Item.MainPicker.CopyFrom();
            XMLHelper.GetInstance<Business.Durability.Interface.ICorrosionRates>(Item.CorrosionRates).ReadXml(reader.XPathSelectElement(ConstantesXML.CorrosionRates));
            // Each Loads element becomes a new object appended to Item.Loads; existing entries are
            // not removed.
            foreach (var xElement in reader.XPathSelectElements(ConstantesXML.Loads))
            {
                var load = new Loads();
                Item.Loads.Add(load);
                XMLHelper.GetInstance<Business.Durability.Interface.ILoads>(load).ReadXml(xElement);
            }
            // SoilLayer defaults to LayerInGuideSpace, the case in which FillSoil overwrites all
            // of a layer's coefficients. EarthSupport defaults to Free.
            Item.SoilLayer = reader.EnumAttributeValue(ConstantesXML.SoilLayer, SoiLayerType.LayerInGuideSpace);
            Item.EarthSupport = reader.EnumAttributeValue(ConstantesXML.EarthSupport, EarthSupportType.Free);
            // The side properties are stored under the element names FrontSideGeometry and
            // BackSideGeometry, which WriteXml uses as well.
            XMLHelper.GetInstance<Business.Dralelia.Interface.ISideWallProperties>(Item.FrontSideProperties).ReadXml(reader.XPathSelectElement(ConstantesXML.FrontSideGeometry));
            XMLHelper.GetInstance<Business.Dralelia.Interface.ISideWallProperties>(Item.BackSideProperties).ReadXml(reader.XPathSelectElement(ConstantesXML.BackSideGeometry));
            XMLHelper.GetInstance<Business.Dralelia.Interface.IWaveLoads>(Item.WaveLoads).ReadXml(reader.XPathSelectElement(ConstantesXML.WaveLoads));
            foreach (var xElement in reader.XPathSelectElements(ConstantesXML.LinearLoads))
            {
                // Linear and distributed loads use the Business.Dralelia types, unlike the
                // durability Loads list above.
                var linearLoads = new Business.Dralelia.LinearLoads();
                Item.LinearLoads.Add(linearLoads);
                XMLHelper.GetInstance<Business.Dralelia.Interface.ILinearLoads>(linearLoads).ReadXml(xElement);
            }

            foreach (var xElement in reader.XPathSelectElements(ConstantesXML.DistributedLoads))
            {
                var distributedLoads = new Business.Dralelia.DistributedLoads();
                Item.DistributedLoads.Add(distributedLoads);
                XMLHelper.GetInstance<Business.Dralelia.Interface.IDistributedLoads>(distributedLoads).ReadXml(xElement);
            }

            foreach (var xElement in reader.XPathSelectElements(ConstantesXML.BucklingLengthLine))
            {
                // Buckling length lines follow the same pattern: one new object appended per
                // element.
                var bucklingLength = new Business.Durability.BucklingLengthLine();
                Item.BucklingLengthLines.Add(bucklingLength);
                XMLHelper.GetInstance<Business.Durability.Interface.IBucklingLengthLine>(bucklingLength).ReadXml(xElement);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Attributes come first because XmlWriter refuses attributes once a child element has
            // been started. Their order differs from ReadXml, which looks them up by name.
            writer.WriteAttributeString(ConstantesXML.FilterActivated, Item.FilterActivated.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.UseWel, Item.UseWel.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ReduceFyForClass3, Item.ReduceFyForClass3.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ShowAllSteelGrades, Item.ShowAllSteelGrades.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.WeldedZPiles, Item.WeldedZPiles.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.SoilLayer, Item.SoilLayer.ToString());
            writer.WriteAttributeString(ConstantesXML.EarthSupport, Item.EarthSupport.ToString());

            // Each nested object goes in its own named element; the nested WriteXml writes only
            // its contents.
            writer.WriteStartElement(ConstantesXML.Filter);
            XMLHelper.GetInstance<Business.Durability.Interface.IFilterSheetPile>(Item.Filter).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.BetaFactors);
            XMLHelper.GetInstance<Business.Shared.Interface.IBetaFactors>(Item.BetaFactors).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.SteelQuantities);
            XMLHelper.GetInstance<Business.Durability.Interface.ISteelQuantities>(Item.SteelQuantities).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.Geometry);
            XMLHelper.GetInstance<Business.Shared.Interface.IGeometry>(Item.Geometry).WriteXml(writer);
            writer.WriteEndElement();

            // Only the main picker is written. ChartPicker is left out and rebuilt from it on
            // read.
            writer.WriteStartElement(ConstantesXML.MainPicker);
            XMLHelper.GetInstance<Business.Shared.Interface.ISheetPilePicker>(Item.MainPicker).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.CorrosionRates);
            XMLHelper.GetInstance<Business.Durability.Interface.ICorrosionRates>(Item.CorrosionRates).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.FrontSideGeometry);
            XMLHelper.GetInstance<Business.Dralelia.Interface.ISideWallProperties>(Item.FrontSideProperties).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.BackSideGeometry);
            XMLHelper.GetInstance<Business.Dralelia.Interface.ISideWallProperties>(Item.BackSideProperties).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.WaveLoads);
            XMLHelper.GetInstance<Business.Dralelia.Interface.IWaveLoads>(Item.WaveLoads).WriteXml(writer);
            writer.WriteEndElement();

            // Repeated items are written as sibling elements with the same name, one per list
            // entry. An empty list writes none, so reading it back adds nothing.
            foreach (var load in Item.Loads)
            {
                writer.WriteStartElement(ConstantesXML.Loads);
                XMLHelper.GetInstance<Business.Durability.Interface.ILoads>(load).WriteXml(writer);
                writer.WriteEndElement();
            }

            foreach (var ll in Item.LinearLoads)
            {
                writer.WriteStartElement(ConstantesXML.LinearLoads);
                XMLHelper.GetInstance<Business.Dralelia.Interface.ILinearLoads>(ll).WriteXml(writer);
                writer.WriteEndElement();
            }

            foreach (var distributedLoad in Item.DistributedLoads)
            {
                writer.WriteStartElement(ConstantesXML.DistributedLoads);
                XMLHelper.GetInstance<Business.Dralelia.Interface.IDistributedLoads>(distributedLoad).WriteXml(writer);
                writer.WriteEndElement();
            }

            foreach (var bucklingLength in Item.BucklingLengthLines)
            {
                writer.WriteStartElement(ConstantesXML.BucklingLengthLine);
                XMLHelper.GetInstance<Business.Durability.Interface.IBucklingLengthLine>(bucklingLength).WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
