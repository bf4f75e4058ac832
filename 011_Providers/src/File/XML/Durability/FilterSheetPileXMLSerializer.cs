/*
 * Converts a sheet-pile filter between the object and the attributes of one XML element: three
 * numeric values (Ly, Tw, Tf), an enable flag for each, and one more flag stored under the
 * IsValidSheetPiles key. ReadXml fills the existing Item in place, and WriteXml emits the same
 * seven attribute keys, so a saved element reads back to the same settings.
 */
using Business.Durability;
using Business.Durability.Interface;
using System.Xml;
using System.Xml.Linq;


namespace Providers.File.XML.Durability
{
    public class FilterSheetPileXMLSerializer : ExportXML<IFilterSheetPile>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            // A value and its enable flag are stored separately, so a file can keep a value (say
            // Ly = 600) while its filter is switched off.
            Item.Ly = reader.DoubleAttributeValue(ConstantesXML.FilterLy, double.NaN);
            Item.Tw = reader.DoubleAttributeValue(ConstantesXML.FilterTw, double.NaN);
            Item.Tf = reader.DoubleAttributeValue(ConstantesXML.FilterTf, double.NaN);
            Item.IsLyEnabled = reader.BoolAttributeValue(ConstantesXML.IsFilterLyEnabled, false);
            Item.IsTwEnabled = reader.BoolAttributeValue(ConstantesXML.IsFilterTwEnabled, false);
            Item.IsTfEnabled = reader.BoolAttributeValue(ConstantesXML.IsFilterTfEnabled, false);
            // The property is named IsGoodSheetPilesEnabled but its attribute key is
            // IsValidSheetPiles, so a change to one name must keep reads and writes on the same
            // key.
            Item.IsGoodSheetPilesEnabled = reader.BoolAttributeValue(ConstantesXML.IsValidSheetPiles, false);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Values are written with InvariantCulture so that "600.5" parses back the same way on
            // any machine culture.
            writer.WriteAttributeString(ConstantesXML.FilterLy, Item.Ly.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.FilterTw, Item.Tw.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.FilterTf, Item.Tf.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsFilterLyEnabled, Item.IsLyEnabled.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsFilterTwEnabled, Item.IsTwEnabled.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsFilterTfEnabled, Item.IsTfEnabled.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.IsValidSheetPiles, Item.IsGoodSheetPilesEnabled.ToString(System.Globalization.CultureInfo.InvariantCulture));

        }

    }
}
