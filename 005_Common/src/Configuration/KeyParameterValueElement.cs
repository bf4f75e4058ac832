/*
 * One configuration entry with the string attributes key, parameter and value. The static
 * constructor builds the property collection that Properties returns, and each accessor reads and
 * writes the base indexer by attribute name.
 */
using System.Configuration;

namespace Common.Configuration
{
    public class KeyParameterValueElement : ConfigurationElement
    {
        private static readonly ConfigurationPropertyCollection _proprietes;

        private static readonly ConfigurationProperty _key;
        private static readonly ConfigurationProperty _parameter;

        private static readonly ConfigurationProperty _value;

        static KeyParameterValueElement()
        {
            // Only key carries IsKey here; the collection builds its own lookup key from both key
            // and parameter.
            _key = new ConfigurationProperty("key", typeof(string), null, ConfigurationPropertyOptions.IsKey);
            _parameter = new ConfigurationProperty("parameter", typeof(string), null, ConfigurationPropertyOptions.IsRequired);
            // Parameter and value are marked IsRequired, so an entry lacking either fails to load.
            _value = new ConfigurationProperty("value", typeof(string), null, ConfigurationPropertyOptions.IsRequired);

            _proprietes = new ConfigurationPropertyCollection { _key, _parameter, _value };
        }

        [ConfigurationProperty("key", IsRequired = true)]
        public string Key
        {
            get { return (string) base["key"]; }
            set { base["key"] = value; }
        }

        [ConfigurationProperty("parameter", IsRequired = true)]
        public string Parameter
        {
            get { return (string)base["parameter"]; }
            set { base["parameter"] = value; }
        }


        [ConfigurationProperty("value", IsRequired = true)]
        public string Value
        {
            get { return (string)base["value"]; }
            set { base["value"] = value; }
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _proprietes; }
        }
    }
}
