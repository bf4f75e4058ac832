/*
 * Serializes an anchor plate as seven numeric attributes, a steel grade reference, and nested Nut
 * and Swivel elements. Reading resolves the grade against the provider's plate steel grades, then
 * passes each child element to the serializer for the Nut and Swivel objects already held by the
 * plate. Writing mirrors this, wrapping each child in its own named element.
 */
using Business.Durability.Anchor;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.File.XML.Durability
{
    public class PlateXMLSerializer : ExportXML<IPlate>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            // NaN is the default for every numeric attribute, so a partial element still loads.
            Item.Ba = reader.DoubleAttributeValue(ConstantesXML.Ba, double.NaN);
            Item.Ha = reader.DoubleAttributeValue(ConstantesXML.Ha, double.NaN);
            Item.Ta = reader.DoubleAttributeValue(ConstantesXML.Ta, double.NaN);
            Item.D = reader.DoubleAttributeValue(ConstantesXML.D, double.NaN);
            Item.E = reader.DoubleAttributeValue(ConstantesXML.E, double.NaN);
            Item.Da = reader.DoubleAttributeValue(ConstantesXML.Da, double.NaN);
            Item.DPrime = reader.DoubleAttributeValue(ConstantesXML.DPrime, double.NaN);
            var steelGradeId = reader.StringAttributeValue(ConstantesXML.SteelGrade, "");
            // The stored text is matched against either the grade's Id (as text) or its Name, so
            // files that hold either form resolve; the write side stores the Id. When no grade
            // matches, or the list is null, SteelGrade becomes null.
            Item.SteelGrade = XMLHelper.SheetPileProvider.GetPlateSteelGradeList(false)?.Find(x => x.Id.ToString() == steelGradeId || x.Name == steelGradeId);
            // XPathSelectElement returns the first child with that name, or null when there is
            // none; the nut serializer then returns early and leaves the existing nut untouched.
            XMLHelper.GetInstance<INut>(Item.Nut).ReadXml(reader.XPathSelectElement(ConstantesXML.Nut));
            XMLHelper.GetInstance<ISwivel>(Item.Swivel).ReadXml(reader.XPathSelectElement(ConstantesXML.Swivel));

        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.Ba, Item.Ba.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Ha, Item.Ha.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Ta, Item.Ta.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.D, Item.D.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.E, Item.E.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.Da, Item.Da.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.DPrime, Item.DPrime.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The grade attribute is omitted when no grade is set, and the read side then finds no
            // match and sets SteelGrade to null.
            if (Item.SteelGrade != null)
                writer.WriteAttributeString(ConstantesXML.SteelGrade, Item.SteelGrade.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The Nut and Swivel children must use the same element names that ReadXml selects.
            writer.WriteStartElement(ConstantesXML.Nut);
            XMLHelper.GetInstance<INut>(Item.Nut).WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement(ConstantesXML.Swivel);
            XMLHelper.GetInstance<ISwivel>(Item.Swivel).WriteXml(writer);
            writer.WriteEndElement();

        }
    }
}
