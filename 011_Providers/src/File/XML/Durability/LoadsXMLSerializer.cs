/*
 * Stores a load set as the attributes of one XML element: eight numeric values, each with NaN as
 * the default when read. In this file the load sits in a Load child of the wall-anchor parameters
 * element, so keys such as E or L cannot collide with attributes of the same name on other
 * elements.
 */
using Business.Durability.Interface;
using System.Xml;
using System.Xml.Linq;

namespace Providers.File.XML.Durability
{
    public class LoadsXMLSerializer : ExportXML<ILoads>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            // Each property is read independently, and a missing attribute leaves only that
            // property at NaN.
            Item.NEd = reader.DoubleAttributeValue(ConstantesXML.NEd, double.NaN);
            Item.MEd = reader.DoubleAttributeValue(ConstantesXML.MEd, double.NaN);
            Item.MEdManual = reader.DoubleAttributeValue(ConstantesXML.MEdManual, double.NaN);
            Item.VEd = reader.DoubleAttributeValue(ConstantesXML.VEd, double.NaN);
            Item.E = reader.DoubleAttributeValue(ConstantesXML.E, double.NaN);
            Item.Z = reader.DoubleAttributeValue(ConstantesXML.LoadsZ, double.NaN);
            // BucklingLength is stored under the generic L key, and Z under LoadsZ; both
            // directions must use the same key or the value is lost on reload.
            Item.BucklingLength = reader.DoubleAttributeValue(ConstantesXML.L, double.NaN);
            Item.Corrosion = reader.DoubleAttributeValue(ConstantesXML.Corrosion, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // A NaN value is written as the text "NaN", which the read side can parse back as NaN.
            writer.WriteAttributeString(ConstantesXML.NEd, Item.NEd.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.MEd, Item.MEd.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.MEdManual, Item.MEdManual.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.VEd, Item.VEd.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.E, Item.E.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.LoadsZ, Item.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.L, Item.BucklingLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Corrosion, Item.Corrosion.ToString(System.Globalization.CultureInfo.InvariantCulture));

        }
    }
}
