/*
 * Converts UnitsNet Area values to numbers or display strings for the current unit system: metric
 * uses square centimetres or square metres, and any other system uses square inches or square
 * feet. The "ByMetersOrFeet" variants divide the imperial figure by Constants.MetersToFeetRatio
 * and return the metric figure unchanged. The string methods return an empty string for NaN
 * instead of the text "NaN".
 */
using Common.Enums;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class AreaExtension
    {
        public static double NumFromCentimeters2OrInches2ByMetersOrFeet(this Area area, UnitSystem currentUnitSystem)
        {
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return area.SquareCentimeters;
            }
            // There is no NaN check here, so NaN passes through; for example, 10 in² gives 10 /
            // 3.28084 ≈ 3.048.
            return area.SquareInches / Constants.MetersToFeetRatio;
        }

        public static string FromCentimeters2OrInches2ByMetersOrFeet(this Area area, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(area.SquareCentimeters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return area.SquareCentimeters.ToString(format);
            }
            return (area.SquareInches / Constants.MetersToFeetRatio).ToString(imperialFormat);
        }

        public static string FromCentimeters2OrInches2(this Area area, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(area.SquareCentimeters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return area.SquareCentimeters.ToString(format);
            }
            // Unlike the ByMetersOrFeet variant, the imperial value is plain square inches, not
            // divided by the ratio.
            return (area.SquareInches).ToString(imperialFormat);
        }

        public static string FromMeters2OrFeet2ByMetersORFeet(this Area area, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat)
        {
            if (double.IsNaN(area.SquareMeters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return area.SquareMeters.ToString(format);
            }
            // Both systems use the same format here; for example, 10 ft² becomes about 3.05 with
            // the default N2.
            return (area.SquareFeet / Constants.MetersToFeetRatio).ToString(format);
        }

        public static bool IsNaN(this Area area)
        {
            return double.IsNaN(area.SquareCentimeters);
        }
    }
}
