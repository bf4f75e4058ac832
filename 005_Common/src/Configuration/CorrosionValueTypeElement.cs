/*
 * Maps one CorrosionValueType row, a named set of surroundings with its CorrosionValue children,
 * and the collection of rows. The collection builds each row through CreateNewElement and keys it
 * by name. The rows' CorrosionValue children sit directly inside the row element, read through the
 * default collection.
 */
using System.Configuration;

namespace Common.Configuration
{
    /// <summary>
    /// One row of a corrosion table: the surroundings (named ATM_n, SOIL_n or WATER_n) and the loss
    /// of thickness for each service life.
    /// </summary>
    public class CorrosionValueTypeElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }

        /// <summary>
        /// With the empty name and IsDefaultCollection, CorrosionValue elements are read straight
        /// from inside the row, without a wrapping element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public CorrosionValueCollection CorrosionValues
        {
            get { return (CorrosionValueCollection)base[""]; }
        }
    }

    public class CorrosionValueTypeCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            // This tag matches the AddItemName that TableValueTypeElement gives for its
            // CorrosionValueTypes collection.
            get { return "CorrosionValueType"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new CorrosionValueTypeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Rows are keyed by name, so a row is found by its surroundings name.
            return ((CorrosionValueTypeElement)element).Name;
        }
    }
}
