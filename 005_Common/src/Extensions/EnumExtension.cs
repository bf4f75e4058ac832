using System;
using System.ComponentModel;
using System.Linq;

namespace Common.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// The text of the member's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
