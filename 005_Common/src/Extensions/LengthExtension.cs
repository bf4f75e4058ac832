/*
 * Converts UnitsNet Length values into numbers or display strings for the current unit system,
 * pairing each metric unit with an imperial one: millimetres with inches or mils, metres with
 * feet, and kilometres with miles. Metric is the only case that keeps metric units; every other
 * system takes the imperial branch. The string methods return empty for NaN, while the numeric
 * ones pass NaN through.
 */
using Common.Enums;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class LengthExtension
    {
        public static double NumFromMillimetersOrInches(this Length length, UnitSystem currentUnitSystem)
        {
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return length.Millimeters;
            }
            return length.Inches;
        }

        /// <summary>
        /// Mils are thousandths of an inch, so 1 mm gives about 39.37 here.
        /// </summary>
        public static double NumFromMillimetersOrMils(this Length length, UnitSystem currentUnitSystem)
        {
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return length.Millimeters;
            }
            return length.Mils;
        }

        public static string FromMillimetersOrInches(this Length length, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            // This NaN check guards both branches; without it the text "NaN" would be returned.
            if (double.IsNaN(length.Millimeters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return length.Millimeters.ToString(format);
            }
            return length.Inches.ToString(imperialFormat);
        }

        /// <summary>
        /// The imperial default N0 shows whole mils; for example, 0.5 mm shows as 20.
        /// </summary>
        public static string FromMillimetersOrMils(this Length length, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = "N0")
        {
            if (double.IsNaN(length.Millimeters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return length.Millimeters.ToString(format);
            }
            return length.Mils.ToString(imperialFormat);
        }

        /// <summary>
        /// Example: 3 m shows as 3.00 in metric, and as 9.84 ft with F2 in imperial.
        /// </summary>
        public static string FromMetersOrFeet(this Length length, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(length.Meters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return length.Meters.ToString(format);
            }
            return length.Feet.ToString(imperialFormat);
        }

        /// <summary>
        /// Example: 5 km gives 3.11 miles with F2.
        /// </summary>
        public static string FromKiloMetersOrMiles(this Length length, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(length.Kilometers)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return length.Kilometers.ToString(format);
            }
            return length.Miles.ToString(imperialFormat);
        }

        /// <summary>
        /// Any unit would do for the NaN test; millimetres is used here.
        /// </summary>
        public static bool IsNaN(this Length length)
        {
            return double.IsNaN(length.Millimeters);
        }
    }
}
