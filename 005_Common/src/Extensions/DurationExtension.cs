/*
 * Formats a UnitsNet Duration as whole seconds ("N0" by default), returning empty when the seconds
 * value is NaN.
 */
using UnitsNet;

namespace Common.Extensions
{
    public static class DurationExtension
    {
        public static string FromSeconds(this UnitsNet.Duration d, string format = "N0")
        {
            if (double.IsNaN(d.Seconds)) return "";
            return d.Seconds.ToString(format);
        }
    }
}
