/*
 * Saves a gamma standard as its Id plus a nested GammaFactors element, and restores it by looking
 * that Id up in the provider's list of standards. Only the project-specific standard takes its
 * factors from the file; every other standard takes them from the catalog entry.
 */
using Business.Durability.Interface;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.File.XML.Durability
{
    internal class GammaStandardXMLSerializer : ExportXML<IGammaStandard>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null) return;

            Item.Id = reader.IntAttributeValue(ConstantesXML.GammaId,Common.Constants.ProjectSpecificGammaStandard);
            // The lookup matches on Id alone, and the names shown to the user always come from the
            // catalog entry, not from the file.
            var gammaStandard = XMLHelper.SheetPileProvider.GetGammaStandards().Find(x => x.Id == Item.Id);
            Item.Names = gammaStandard.Names;

            if (Item.Id == Common.Constants.ProjectSpecificGammaStandard)
                XMLHelper.GetInstance<IGammaFactors>(Item.GammaFactor).ReadXml(reader.XPathSelectElement(ConstantesXML.GammaFactors));
            else
                Item.GammaFactor = gammaStandard.GammaFactor.CopyFrom();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.GammaId, Item.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The factors are always written, even for a catalog standard, but ReadXml ignores
            // them unless the Id is the project-specific one.
            writer.WriteStartElement(ConstantesXML.GammaFactors);
            XMLHelper.GetInstance<IGammaFactors>(Item.GammaFactor).WriteXml(writer);
            writer.WriteEndElement();
        }

    }
}
