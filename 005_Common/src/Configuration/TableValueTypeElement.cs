/*
 * Maps one Table element of the corrosion tables section and the collection of its allowed service
 * lives. Unlike rows, both of a table's lists sit inside named child elements, AllowedValues and
 * CorrosionValueTypes. Each item is then read under its own tag. Allowed values are keyed by
 * years, and rows by name.
 */
using System.Configuration;

namespace Common.Configuration
{
    /// <summary>
    /// One corrosion table: its name, the service lives (years) it gives values for, and its rows.
    /// </summary>
    public class TableValueTypeElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }

        /// <summary>
        /// The list sits inside an AllowedValues element; AddItemName names the same AllowedValue
        /// tag that AllowedValueCollection gives as its ElementName.
        /// </summary>
        [ConfigurationProperty("AllowedValues")]
        [ConfigurationCollection(typeof(AllowedValueElement), AddItemName = "AllowedValue")]
        public AllowedValueCollection AllowedValues
        {
            get { return (AllowedValueCollection)base["AllowedValues"]; }
        }

        /// <summary>
        /// The rows are read from inside a CorrosionValueTypes child element of the table.
        /// </summary>
        [ConfigurationProperty("CorrosionValueTypes")]
        [ConfigurationCollection(typeof(CorrosionValueTypeElement), AddItemName = "CorrosionValueType")]
        public CorrosionValueTypeCollection CorrosionValueTypes
        {
            get { return (CorrosionValueTypeCollection)base["CorrosionValueTypes"]; }
        }
    }

    public class AllowedValueCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "AllowedValue"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new AllowedValueElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Keying by Years makes each allowed service life one lookup entry in the table.
            return ((AllowedValueElement)element).Years;
        }
    }
}
