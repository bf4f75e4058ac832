/*
 * Reads and writes the Dralelia partial-factor set. Scalar factors are stored as attributes of one
 * element. Six nested factor objects are stored as named child elements. The nested objects are
 * not handled here: for each one, the serializer registered for its declared type is fetched from
 * XMLHelper.GetInstance. ReadXml finds each child with an XPath using the same constant that
 * WriteXml uses as the element name, so the two methods must stay paired.
 */
using System.Globalization;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.File.XML.Dralelia
{
    public class DraleliaFactorsXMLSerializer : ExportXML<IDraleliaFactors>
    {
        public override void ReadXml(XElement reader)
        {
            // A missing element throws instead of keeping Item's current factors.
            if (reader == null) throw new System.Xml.XmlException();

            // If the attribute is absent, the default is NationalAnnex.
            Item.FactorsType = reader.EnumAttributeValue(ConstantesXML.FactorsType, DraleliaFactorsApproachType.NationalAnnex);

            // Several properties are stored under differently named attributes: ClassicalSf under
            // FS, GammaPaDst under GammaPa, and GammaWallWeight under GammaW. A rename must change
            // ReadXml and WriteXml together.
            Item.ClassicalSf = reader.DoubleAttributeValue(ConstantesXML.FS);
            // WriteXml stores this with bool.ToString, which gives "True" or "False".
            Item.DifferentiateDestStab = reader.BoolAttributeValue(ConstantesXML.DifferentiateDestStab);
            Item.GammaPaDst = reader.DoubleAttributeValue(ConstantesXML.GammaPa);
            Item.GammaPaStb = reader.DoubleAttributeValue(ConstantesXML.GammaPaStb);
            Item.GammaPb = reader.DoubleAttributeValue(ConstantesXML.GammaPb);
            Item.GammaPwDst = reader.DoubleAttributeValue(ConstantesXML.GammaPwDst);
            Item.GammaPwStb = reader.DoubleAttributeValue(ConstantesXML.GammaPwStb);
            Item.GammaWallWeight = reader.DoubleAttributeValue(ConstantesXML.GammaW);
            Item.GammaAnc = reader.DoubleAttributeValue(ConstantesXML.GammaAnc);
            Item.GammaKrz = reader.DoubleAttributeValue(ConstantesXML.GammaKrz);

            // XPathSelectElement returns the first matching child, or null if there is none. The
            // nested serializer decides what a null element means. GetInstance returns one shared
            // serializer per type and points its Item at the object passed in, so each read
            // finishes before the next starts.
            XMLHelper.GetInstance(Item.FavorableSoilLoads).ReadXml(reader.XPathSelectElement(ConstantesXML.FavorableSoilLoads));
            XMLHelper.GetInstance(Item.UnfavorableSoilLoads).ReadXml(reader.XPathSelectElement(ConstantesXML.UnfavorableSoilLoads));

            XMLHelper.GetInstance(Item.FavorableWallLoads).ReadXml(reader.XPathSelectElement(ConstantesXML.FavorableWallLoads));
            XMLHelper.GetInstance(Item.UnfavorableWallLoads).ReadXml(reader.XPathSelectElement(ConstantesXML.UnfavorableWallLoads));

            // Drained and Undrained are read into the objects Item already holds. They are never
            // replaced, so both properties must be non-null before the read.
            XMLHelper.GetInstance(Item.Drained).ReadXml(reader.XPathSelectElement(ConstantesXML.Drained));
            XMLHelper.GetInstance(Item.Undrained).ReadXml(reader.XPathSelectElement(ConstantesXML.Undrained));
            
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // FactorsType is written by enum name so that ReadXml can parse it back.
            writer.WriteAttributeString(ConstantesXML.FactorsType, Item.FactorsType.ToString());

            writer.WriteAttributeString(ConstantesXML.FS, Item.ClassicalSf.ToString(CultureInfo.InvariantCulture));
            // Written without a culture argument, since bool.ToString does not vary by culture.
            writer.WriteAttributeString(ConstantesXML.DifferentiateDestStab, Item.DifferentiateDestStab.ToString());
            writer.WriteAttributeString(ConstantesXML.GammaPa, Item.GammaPaDst.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaPaStb, Item.GammaPaStb.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaPb, Item.GammaPb.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaPwDst, Item.GammaPwDst.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaPwStb, Item.GammaPwStb.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaW, Item.GammaWallWeight.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaAnc, Item.GammaAnc.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.GammaKrz, Item.GammaKrz.ToString(CultureInfo.InvariantCulture));

            // Each nested object gets its own child element so its attributes do not collide with
            // the factor attributes above. The element name is the constant ReadXml later passes
            // to XPathSelectElement.
            writer.WriteStartElement(ConstantesXML.FavorableSoilLoads);
            XMLHelper.GetInstance(Item.FavorableSoilLoads).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.UnfavorableSoilLoads);
            XMLHelper.GetInstance(Item.UnfavorableSoilLoads).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.FavorableWallLoads);
            XMLHelper.GetInstance(Item.FavorableWallLoads).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.UnfavorableWallLoads);
            XMLHelper.GetInstance(Item.UnfavorableWallLoads).WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ConstantesXML.Drained);
            XMLHelper.GetInstance(Item.Drained).WriteXml(writer);
            writer.WriteEndElement();


            // Undrained is the last child written, matching the order ReadXml reads them in,
            // although the XPath lookups do not depend on order.
            writer.WriteStartElement(ConstantesXML.Undrained);
            XMLHelper.GetInstance(Item.Undrained).WriteXml(writer);
            writer.WriteEndElement();

        }
    }
}
