/*
 * Converts UnitsNet AreaMomentOfInertia values to cm⁴ for metric, or to in⁴ divided by
 * Constants.MetersToFeetRatio for any other unit system, as a number or a display string.
 */
using Common.Enums;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class AreaMomentOfInertiaExtension
    {
        /// <summary>
        /// NaN passes straight through.
        /// </summary>
        public static double
            NumFromCentimeters4OrInches4ByMetersOrFeet(this AreaMomentOfInertia inertia, UnitSystem currentUnitSystem)
        {
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return inertia.CentimetersToTheFourth;
            }
            return inertia.InchesToTheFourth / Constants.MetersToFeetRatio;
        }

        /// <summary>
        /// The string form returns empty for NaN. Its imperial default format is N2, so both
        /// systems show group separators, unlike the F2 imperial default of the area and force
        /// formatters.
        /// </summary>
        public static string FromCentimeters4OrInches4ByMetersOrFeet(this AreaMomentOfInertia inertia,
            UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.DoubleToStringFormat)
        {
            if (double.IsNaN(inertia.CentimetersToTheFourth)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return inertia.CentimetersToTheFourth.ToString(format);
            }
            return (inertia.InchesToTheFourth / Constants.MetersToFeetRatio).ToString(imperialFormat);
        }

        /// <summary>
        /// NaN stays NaN through any unit conversion, so checking cm⁴ covers every unit.
        /// </summary>
        public static bool IsNaN(this AreaMomentOfInertia inertia)
        {
            return double.IsNaN(inertia.CentimetersToTheFourth);
        }
    }
}
