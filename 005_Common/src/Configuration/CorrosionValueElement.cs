/*
 * Maps one CorrosionValue element, which gives a loss of thickness for a number of years, and the
 * collection that gathers these elements under a corrosion table row. The collection keys each
 * element by its years.
 */
using System.Configuration;

namespace Common.Configuration
{
    /// <summary>
    /// Loss of thickness (mm) after the given number of years.
    /// </summary>
    public class CorrosionValueElement : ConfigurationElement
    {
        /// <summary>
        /// Because the attribute is required, the configuration system reports an error when the
        /// section is read and an element lacks years.
        /// </summary>
        [ConfigurationProperty("years", IsRequired = true, IsKey = true)]
        public int Years
        {
            get { return (int)base["years"]; }
            set { base["years"] = value; }
        }

        [ConfigurationProperty("value", IsRequired = true)]
        public double Value
        {
            // The configuration system has already turned the attribute text into a double, so the
            // cast does not parse anything.
            get { return (double)base["value"]; }
            set { base["value"] = value; }
        }
    }

    public class CorrosionValueCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "CorrosionValue"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new CorrosionValueElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Keying by Years gives one lookup entry per service life within a row.
            return ((CorrosionValueElement)element).Years;
        }
    }
}
