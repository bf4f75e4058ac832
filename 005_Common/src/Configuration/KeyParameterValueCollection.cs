/*
 * BasicMap collection of KeyParameterValue elements, each identified by the pair of its Key and
 * Parameter. Lookups by pair or by two strings both go through BaseGet, the string form building a
 * new pair first. The int indexer's setter replaces whatever sits at a position.
 */
using System.Configuration;
using Common.Utils;

namespace Common.Configuration
{
    public class KeyParameterValueCollection : ConfigurationElementCollection
    {
        public KeyParameterValueElement this[int index]
        {
            get { return (KeyParameterValueElement)BaseGet(index); }
            set
            {
                // Removing first makes the setter overwrite the slot; BaseAdd alone would insert
                // ahead of the element already there.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            // With BasicMap, each child tag is named by ElementName, KeyParameterValue, and no
            // add, remove or clear tags are used.
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "KeyParameterValue"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new KeyParameterValueElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            KeyParameterValueElement convert = (KeyParameterValueElement)element;
            if (convert != null)
            {
                return new Pair<string, string>(convert.Key, convert.Parameter);
            }

            return null;
        }

        public KeyParameterValueElement this[Pair<string,string> keyParameter]
        {
            get { return (KeyParameterValueElement)BaseGet(keyParameter); }
        }

        public KeyParameterValueElement this[string key, string Parameter]
        {
            get { return (KeyParameterValueElement)BaseGet(new Pair<string, string>(key,Parameter)); }
        }
    }
}
