// Stands in for WPF's System.Windows.Media.ColorConverter under Mono, for the tests: reads a
// colour back from the text Color.ToString writes (#AARRGGBB, also #RRGGBB, #ARGB, #RGB) or
// from the name of one of the Colors.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace System.Windows.Media
{
    public sealed class ColorConverter : TypeConverter
    {
        public static object ConvertFromString(string value)
        {
            if (value == null)
            {
                return null;
            }

            var text = value.Trim();
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                var digits = text.Substring(1);
                if ((digits.Length == 3 || digits.Length == 4 || digits.Length == 6 || digits.Length == 8)
                    && uint.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out _))
                {
                    if (digits.Length <= 4)
                    {
                        // One digit a channel: #RGB and #ARGB double each digit.
                        var wide = string.Empty;
                        foreach (var digit in digits)
                        {
                            wide += new string(digit, 2);
                        }

                        digits = wide;
                    }

                    if (digits.Length == 6)
                    {
                        digits = "FF" + digits;
                    }

                    var argb = uint.Parse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
                    return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
                }
            }
            else
            {
                var named = typeof(Colors).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                if (named != null)
                {
                    return named.GetValue(null, null);
                }
            }

            throw new FormatException("Token is not valid.");
        }
    }
}
