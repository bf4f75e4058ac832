using System;
using System.Xml.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Linq;
using System.Globalization;
using Common.Extensions;

namespace Providers.File.XML
{
    /// <summary>
    /// The Convert used in generated Xml files are the InvariantCulture
    /// If you need to use another Culture, because your file should be readible
    /// in your native culture (excel reading, language XML),
    /// Provide a new XmlExtension class to provide specific read/write.
    /// </summary>
    public static class XElementExtension
    {
        /// <summary>
        /// Reads a boolean attribute. Missing attribute or null element gives the default. Text
        /// other than "True" or "False" (any letter case) throws FormatException.
        /// </summary>
        public static bool BoolAttributeValue(this XElement elem, string attribute, bool defaultValue = false)
        {
            XAttribute att = elem?.Attribute(attribute);

            if (att != null)
            {
                return Convert.ToBoolean(att.Value, CultureInfo.InvariantCulture.NumberFormat);
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads a double with the invariant culture, so "1.5" works on any machine locale. Missing
        /// or unparsable text gives the default, which is NaN unless one is passed.
        /// </summary>
        public static double DoubleAttributeValue(this XElement elem, string attribute, double defaultValue = Double.NaN)
        {
            XAttribute att = elem?.Attribute(attribute);
            if (att == null)
            {
                return defaultValue;
            }

            double result = defaultValue;
            if (Double.TryParse(att.Value, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Missing or unparsable text gives the default, which is int.MaxValue unless one is
        /// passed. NumberStyles.Any rejects text with a fractional part such as "2.5".
        /// </summary>
        public static int IntAttributeValue(this XElement elem, string attribute, int defaultValue = int.MaxValue)
        {
            XAttribute att = elem?.Attribute(attribute);
            if (att == null)
            {
                return defaultValue;
            }

            int result = defaultValue;
            if (int.TryParse(att.Value, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// A missing attribute gives the default. An attribute that is present but empty gives an
        /// empty string, not the default.
        /// </summary>
        public static string StringAttributeValue(this XElement elem, string attribute, string defaultValue = "")
        {
            XAttribute att = elem?.Attribute(attribute);

            return att?.Value ?? defaultValue;
        }

        /// <summary>
        ///     Extension which retreive an enum value from a string
        ///     Example in xml : enum attribute="MyEnumValue"
        ///     string str = xml.EnumAttribute("attribute", defaultValue)
        /// </summary>
        /// <typeparam name="T">Enum Type</typeparam>
        /// <param name="elem">The Xml element</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="defaultValue">return this enum if the attribute is not found</param>
        /// <returns></returns>
        public static T EnumAttributeValue<T>(this XElement elem, string attribute, T defaultValue = default(T)) where T : struct, IConvertible
        {
            // C# generic constraints cannot require an enum type, so the check happens at run
            // time.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            // Null is passed through to ToEnum when the element or the attribute is missing.
            return (elem?.Attribute(attribute)?.Value).ToEnum(defaultValue);
        }
    }
}
