/*
 * Serializes one corrosion value at an elevation Z. For each of the front and back faces it stores
 * a surroundings name, a total loss, a rate, a protection value and a CIR value as attributes.
 * Only the Surroundings name of each face type is stored, and it is written onto whatever object
 * CorrosionFrontType and CorrosionBackType already hold, so both must be non-null before ReadXml
 * runs. CorrosionRatesXMLSerializer later swaps those objects for table lines with the same name.
 */
using System.Xml;
using System.Xml.Linq;
using Business.Durability;
using Business.Durability.Interface;

namespace Providers.File.XML.Durability
{
    public class CorrosionXMLSerializer : ExportXML<ICorrosionValue>
    {
        public override void ReadXml(XElement reader)
        {
            if (reader == null)
                return;
            // The elevation Z is stored under the CorrosionZ attribute and reads as NaN when
            // missing.
            Item.Z = reader.DoubleAttributeValue(ConstantesXML.CorrosionZ, double.NaN);
            // An absent surroundings name becomes an empty string, which the caller then matches
            // against the table lines like any other name.
            Item.CorrosionFrontType.Surroundings = reader.StringAttributeValue(ConstantesXML.CorrosionFrontType, string.Empty);
            Item.CorrosionFrontTotal = reader.DoubleAttributeValue(ConstantesXML.CorrosionFrontTotal, double.NaN);
            Item.CorrosionFrontRates = reader.DoubleAttributeValue(ConstantesXML.CorrosionFrontRates, double.NaN);
            Item.CorrosionBackType.Surroundings = reader.StringAttributeValue(ConstantesXML.CorrosionBackType, string.Empty);
            Item.CorrosionBackTotal = reader.DoubleAttributeValue(ConstantesXML.CorrosionBackTotal, double.NaN);
            Item.CorrosionBackRates = reader.DoubleAttributeValue(ConstantesXML.CorrosionBackRates, double.NaN);
            // Missing protection values default to int.MaxValue, while the missing double values
            // default to NaN.
            Item.ProtectionFront = reader.IntAttributeValue(ConstantesXML.CorrosionProtectionFront, int.MaxValue);
            Item.ProtectionBack = reader.IntAttributeValue(ConstantesXML.CorrosionProtectionBack, int.MaxValue);
            Item.CIRBack = reader.DoubleAttributeValue(ConstantesXML.CorrosionCIRBack, double.NaN);
            Item.CIRFront = reader.DoubleAttributeValue(ConstantesXML.CorrosionCIRFront, double.NaN);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ConstantesXML.CorrosionZ, Item.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CorrosionFrontType, Item.CorrosionFrontType.Surroundings);
            writer.WriteAttributeString(ConstantesXML.CorrosionFrontTotal, Item.CorrosionFrontTotal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CorrosionFrontRates, Item.CorrosionFrontRates.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CorrosionBackType, Item.CorrosionBackType.Surroundings);
            writer.WriteAttributeString(ConstantesXML.CorrosionBackTotal, Item.CorrosionBackTotal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CorrosionBackRates, Item.CorrosionBackRates.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Protection values are ints and CIR values are doubles. All numbers use the invariant
            // culture, so a file reads back the same under any locale.
            writer.WriteAttributeString(ConstantesXML.CorrosionProtectionFront, Item.ProtectionFront.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CorrosionProtectionBack, Item.ProtectionBack.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CorrosionCIRBack, Item.CIRBack.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString(ConstantesXML.CorrosionCIRFront, Item.CIRFront.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
