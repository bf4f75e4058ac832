using System;
using System.Globalization;
using Common.Enums;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class DoubleExtension
    {
        /// <summary>
        /// Imperial output is d × 20.88543388, so an input of 1 gives "20.89". NaN gives "".
        /// </summary>
        public static string FromMegaNewtonPerm2OrKipsPerFt2(this double d, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(d)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return d.ToString(format);
            }
            return (d * 20.88543388).ToString(imperialFormat);
        }

        // Use for example of sheet piles caracteristics
        // From Anchor Wall Project we have all the number in this format independently of the unit system.
        // As a consequent we need this function.
        public static string FromKiloNewtonPerm2OrLbfrFt2(this double d, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat)
        {
            // Uses the same factor as above, but one format serves both unit systems.
            if (double.IsNaN(d)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return d.ToString(format);
            }
            return (d * 20.88543388).ToString(format);
        }

        // Use for example of sheet piles caracteristics
        // From Anchor Wall Project we have all the number in this format independently of the unit system.
        // As a consequent we need this function.
        public static string FromKiloNewtonM3OrLbfFt3(this double d, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat)
        {
            // Imperial output is d × 6.36588; for example, 2 gives "12.73".
            if (double.IsNaN(d)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return d.ToString(format);
            }
            return (d * 6.36588).ToString(format);
        }

        public static string FromMegaNewtonM3OrKipsFt3(this double d, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat)
        {
            // Same factor and output as FromKiloNewtonM3OrLbfFt3.
            if (double.IsNaN(d)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return d.ToString(format);
            }
            return (d * 6.36588).ToString(format);
        }

        public static string FromMegaNewtonM2PermeterOrKipsFt2PerFt(this double d, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat)
        {
            // Imperial output is d × 737.5621402; for example, 0.01 gives "7.38".
            if (double.IsNaN(d)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return d.ToString(format);
            }
            return (d * 737.5621402).ToString(format);
        }

        /// <summary>
        /// Format "N2" by default.
        /// </summary>
        /// <param name="d">A double.</param>
        /// <param name="format">Format "N2" by default.</param>
        /// <param name="defaultValue">Default value return If NaN.</param>
        /// <returns>A double to string.</returns>
        public static string FromDouble(this double d, string format = Constants.DoubleToStringFormat, string defaultValue = "")
        {
            //NaV to format returns "".
            if (double.IsNaN(d))
                return defaultValue;
            // The format follows the thread's CurrentCulture, which ChangeLanguage leaves
            // unchanged.
            return d.ToString(format);
        }
        
        /// <summary>
        /// Format "N2".
        /// </summary>
        /// <param name="d">A double.</param>
        /// <param name="currentUnitSystem">metric or imperial.</param>
        /// <param name="format">format "N2".</param>
        /// <param name="imperialFormat">format "F2".</param>
        /// <returns>A string.</returns>
        public static string ToStrMillimetersOrInches(this double d, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            // Every value other than Metric takes the imperial path. NaN is not mapped to "" here,
            // unlike FromDouble.
            if (currentUnitSystem != UnitSystem.Metric)
            {
                return Length.FromMeters(d).Inches.ToString(imperialFormat);
            }
            return Length.FromMeters(d).Millimeters.ToString(format);
        }

        /// <summary>
        /// Format "N2".
        /// </summary>
        /// <param name="d">A double.</param>
        /// <param name="currentUnitSystem">metric or imperial.</param>
        /// <param name="format">format "N2".</param>
        /// <param name="imperialFormat">format "F2".</param>
        /// <returns>A string.</returns>
        public static string ToStrMetersOrFeet(this double d, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            // d is in metres; for example, 1 gives "1.00" in metric and "3.28" in imperial.
            if (currentUnitSystem != UnitSystem.Metric)
            {
                return Length.FromMeters(d).Feet.ToString(imperialFormat);
            }
            return Length.FromMeters(d).Meters.ToString(format);
        }

        /// <summary>
        /// Converts degrees to radians; 180 gives π.
        /// </summary>
        public static double ToRadians(this double d)
        {
            return d * Math.PI / 180;
        }
        
        public static double FromRadians(this double d)
        {
            return (d / Math.PI) * 180;
        }

        /// <summary>
        /// Test if it is NaN.
        /// </summary>
        /// <param name="d">A double.</param>
        /// <returns>A boolean.</returns>
        public static bool IsNan(this double d)
        {
            return double.IsNaN(d);
        }

        /// <summary>
        /// round to nth.
        /// </summary>
        /// <param name="value">double.</param>
        /// <param name="precision">precision.</param>
        /// <returns>A double.</returns>
        public static double Round(double value, int precision)
        {
            // precision must be between 0 and 9 so that 10^precision fits in an int; a negative
            // precision makes factor 0. Math.Round rounds halves to even, so Round(0.125, 2) gives
            // 0.12.
            var factor = (int)(Math.Pow(10, precision));
            return Math.Round(value * factor) / factor;
        }

        /// <summary>
        /// a counts as less only when it is below b by more than epsilon, so 1.0 against 1.0 +
        /// 1e-10 gives false. Any NaN gives false.
        /// </summary>
        public static bool IsLessThan(this double a, double b, double epsilon = 1e-9)
        {
            return a < b && a + epsilon < b;
        }

        public static bool IsGreaterThan(this double a, double b, double epsilon = 1e-9)
        {
            return a > b && a - epsilon > b;
        }

        /// <summary>
        /// Always uses "." as the decimal mark and adds no grouping, whatever the UI culture.
        /// </summary>
        public static string ToStrInvariant(this double d)
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }
        
        /// <summary>
        /// NaN is written as "0" rather than "NaN".
        /// </summary>
        public static string ToStrInvariantNoNaN(this double d)
        {
            if (double.IsNaN(d))
                d = 0;

            return d.ToString(CultureInfo.InvariantCulture);
        }
    }
}
