/*
 * Converts UnitsNet Force values to kilonewtons for metric, or to kips (pounds-force divided by
 * 1000) for any other unit system, as numbers or display strings. The ByMetersOrFeet variants also
 * divide the kips by Constants.MetersToFeetRatio, and the string forms return empty for NaN.
 */
using Common.Enums;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class ForceExtension
    {
        public static double NumFromKNewtonsOrKipsByMetersOrFeet(this Force force, UnitSystem currentUnitSystem)
        {
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return force.Kilonewtons;
            }
            // Example: 1000 lbf is 1 kip, and dividing by 3.28084 gives about 0.3048.
            return (force.PoundsForce / 1000.0) / Constants.MetersToFeetRatio;
        }

        public static double NumFromKNewtonsOrKips(this Force force, UnitSystem currentUnitSystem)
        {
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return force.Kilonewtons;
            }
            // The numeric forms skip the NaN check, so a NaN force yields NaN.
            return force.PoundsForce / 1000.0;
        }

        public static string FromKNewtonsOrKipsByMetersOrFeet(this Force force, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(force.Kilonewtons)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return force.Kilonewtons.ToString(format);
            }
            return (force.PoundsForce / 1000.0 / Constants.MetersToFeetRatio).ToString(imperialFormat);

        }

        public static string FromKNewtonsOrKips(this Force force, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            var result = string.Empty;
            // The NaN test on kilonewtons decides emptiness for both unit systems.
            if (double.IsNaN(force.Kilonewtons)) result = string.Empty;
            else if (currentUnitSystem == UnitSystem.Metric)
            {
                result = force.Kilonewtons.ToString(format);
            }
            else
            {
                result = (force.PoundsForce / 1000.0).ToString(imperialFormat);
            }
            return result;
        }

        /// <summary>
        /// Checking kilonewtons is enough, since NaN stays NaN through any unit conversion.
        /// </summary>
        public static bool IsNaN(this Force force)
        {
            return double.IsNaN(force.Kilonewtons);
        }
    }
}
