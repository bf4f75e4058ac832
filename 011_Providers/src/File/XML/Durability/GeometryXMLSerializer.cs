/*
 * Maps a sheet-pile geometry to the attributes of one XML element: six numeric values and two
 * buckling flags. ReadXml assigns each property of the existing Item in turn, and WriteXml writes
 * them back under the same keys. Attributes are found by name, so the order they are written in
 * (Lambda comes second here) does not matter for reading.
 */
using Business.Shared;
using Business.Shared.Interface;
using System.Xml;
using System.Xml.Linq;

namespace Providers.File.XML.Durability
{
    public class GeometryXMLSerializer : ExportXML<IGeometry>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            // Numeric properties get NaN and flags get false as the defaults, so an older file
            // that lacks an attribute still loads, with that value left undefined.
            Item.ZTopSheetPile = reader.DoubleAttributeValue(ConstantesXML.ZTopSheetPile, double.NaN);
            Item.L = reader.DoubleAttributeValue(ConstantesXML.L, double.NaN);
            Item.ZWBack = reader.DoubleAttributeValue(ConstantesXML.ZWBack, double.NaN);
            Item.ZWFront = reader.DoubleAttributeValue(ConstantesXML.ZWFront, double.NaN);
            Item.HzmAzRatio = reader.DoubleAttributeValue(ConstantesXML.HzmAzRatio, double.NaN);
            // CheckBuckling is stored under the CheckBucklingLength key and IsBucklingCommon under
            // BucklingLengthCommon; the write side uses these same pairs.
            Item.CheckBuckling = reader.BoolAttributeValue(ConstantesXML.CheckBucklingLength, false);
            Item.IsBucklingCommon = reader.BoolAttributeValue(ConstantesXML.BucklingLengthCommon, false);
            Item.Lambda = reader.DoubleAttributeValue(ConstantesXML.Lambda, double.NaN);

        }

        public override void WriteXml(XmlWriter writer)
        {
            // InvariantCulture fixes the decimal point, so a value of 12.25 is stored as "12.25"
            // whatever the user's regional settings.
            writer.WriteAttributeString(ConstantesXML.ZTopSheetPile, Item.ZTopSheetPile.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Lambda, Item.Lambda.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.L, Item.L.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ZWBack, Item.ZWBack.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.ZWFront, Item.ZWFront.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.HzmAzRatio, Item.HzmAzRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CheckBucklingLength, Item.CheckBuckling.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.BucklingLengthCommon, Item.IsBucklingCommon.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
