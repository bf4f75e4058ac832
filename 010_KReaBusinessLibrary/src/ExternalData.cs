/*
 * Abstract root of the reference-data stores. The XmlInclude attributes let the serializer read
 * and write the three subclasses through this base type.
 */
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;
using KReaBusinessLibrary.Serialization;

namespace KReaBusinessLibrary
{
    [XmlInclude(typeof(ExternalDataSteelSections))]
    [XmlInclude(typeof(ExternalDataSoils))]
    [XmlInclude(typeof(ExternalDataPiles))]
    public abstract class ExternalData : SerializableDataCenter<ExternalData>
    {
        // XmlSerializer should not be removed
        protected ExternalData() : base() { }

    }
}
