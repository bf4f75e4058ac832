/*
 * Reads and writes an anchor fixation as a single name attribute. On read, when the name is
 * non-empty and a sheet pile provider is set, Item is replaced by the provider's object for that
 * name. The lookup is by anchor when Item is an IAnchor and by bolt otherwise.
 */
using System.Xml;
using System.Xml.Linq;
using Business.Durability.Anchor;
using Common.Extensions;

namespace Providers.File.XML.Durability
{
    public class AnchorFixationXMLSerializer : ExportXML<IAnchorFixation>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null)
                return;
            Item.Name = reader.StringAttributeValue(ConstantesXML.AnchorName, string.Empty);
            if (!Item.Name.IsNullOrEmpty()
                && XMLHelper.SheetPileProvider != null )
            {
                if (Item is IAnchor)
                    Item = XMLHelper.SheetPileProvider.GetAnchor(Item.Name);
                else
                    Item = XMLHelper.SheetPileProvider.GetBolt(Item.Name);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // A null Item writes no attribute, so a later read finds an empty name and skips the
            // provider lookup.
            if (Item != null)
                writer.WriteAttributeString(ConstantesXML.AnchorName, Item.Name);
        }
    }
}
