/*
 * Formats a UnitsNet Mass as text in the user's unit system: kilograms per square metre or tonnes
 * when metric, pounds per square foot or short tons when imperial. The two format strings let
 * callers set the shown decimals for each system.
 */
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class MassExtension
    {
        /// <summary>
        /// Mass per square metre of wall: kg/m², or lb/ft² (pounds divided by 3.28084²). NaN gives
        /// "".
        /// </summary>
        public static string FromKgOrPoundPerMeters2OrFeet2(this Mass mass, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(mass.Kilograms)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return mass.Kilograms.ToString(format);
            }
            // The mass is taken per square metre of wall, so the area part is converted too: 100
            // kg is about 220.46 lb, divided by 10.764 gives about 20.48 lb/ft².
            return (mass.Pounds / (Constants.MetersToFeetRatio * Constants.MetersToFeetRatio)).ToString(imperialFormat);
        }

        /// <summary>
        /// Tonnes, or short tons (2000 lb). NaN gives "".
        /// </summary>
        public static string FromTonOrShortTon(this Mass mass, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(mass.Kilograms)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return mass.Tonnes.ToString(format);
            }
            return mass.ShortTons.ToString(imperialFormat);
        }
    }
}
