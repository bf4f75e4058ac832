using System.Configuration;

namespace Common.Configuration
{
    /// <summary>
    /// A service life, in years, that a corrosion table gives values for.
    /// </summary>
    public class AllowedValueElement : ConfigurationElement
    {
        [ConfigurationProperty("years", IsRequired = true, IsKey = true)]
        public int Years
        {
            get { return (int)base["years"]; }
            set { base["years"] = value; }
        }
    }
}
