/*
 * Configuration section holding one unnamed default collection of key/parameter/value elements,
 * read through the List property. Both indexers pass the lookup on to that collection, either by a
 * ready-made pair or by the two strings.
 */
using System.Configuration;
using Common.Utils;

namespace Common.Configuration
{
    public class KeyParameterValue : ConfigurationSection
    {
        private static readonly ConfigurationPropertyCollection _proprietes;
        private static readonly ConfigurationProperty _listes;

        static KeyParameterValue()
        {
            // The empty name with IsDefaultCollection lets the elements sit directly under the
            // section tag, with no wrapping element.
            _listes = new ConfigurationProperty("", typeof (KeyParameterValueCollection), null, ConfigurationPropertyOptions.IsDefaultCollection|ConfigurationPropertyOptions.IsRequired);
            _proprietes = new ConfigurationPropertyCollection {_listes};
        }

        public KeyParameterValueCollection List
        {
            get { return (KeyParameterValueCollection) base[_listes]; }
        }

        public KeyParameterValueElement this[Pair<string, string> keyParameter]
        {
            get { return List[keyParameter]; }
        }

        public KeyParameterValueElement this[string key, string parameter]
        {
            get { return List[key, parameter]; }
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _proprietes; }
        }
    }
}
