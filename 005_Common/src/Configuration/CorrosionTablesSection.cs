/*
 * Maps the CorrosionTables configuration section, which ConfigurationHandler.CorrosionTables reads
 * through ConfigurationManager.GetSection. The section's default collection takes each Table
 * element in it, builds it through CreateNewElement and files it under its name.
 */
using System.Configuration;

namespace Common.Configuration
{
    /// <summary>
    /// Config section holding the corrosion tables, each as a "Table" element directly inside the
    /// section.
    /// </summary>
    public class CorrosionTablesSection : ConfigurationSection
    {
        /// <summary>
        /// The empty property name with IsDefaultCollection lets Table elements sit straight inside
        /// the section, with no wrapping element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public TableValueTypeCollection List
        {
            get { return (TableValueTypeCollection)base[""]; }
        }
    }

    public class TableValueTypeCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            // BasicMap reads child elements by their ElementName tag rather than as
            // add/remove/clear entries.
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "Table"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new TableValueTypeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Tables are keyed, and so found, by their name attribute.
            return ((TableValueTypeElement)element).Name;
        }
    }
}
