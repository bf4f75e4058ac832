using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Common.Enums;
using Common.Language;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    /// <summary>
    /// Reads the values the user types. Text that is no number gives NaN (int.MaxValue for ToInt),
    /// which the callers treat as "no value". Metric text is in the metric unit named first,
    /// imperial text in the imperial one.
    /// </summary>
    public static class StringExtension
    {
        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static bool IsNullOrWhiteSpace(this string s)
        {
            return string.IsNullOrWhiteSpace(s);
        }

        /// <summary>
        /// Reads a number written in the current culture (group separators allowed), or else in
        /// the invariant culture; NaN when neither reads it.
        /// </summary>
        public static double ToDouble(this string s)
        {
            double result;
            if (s == null)
                return double.NaN;
            const NumberStyles styles = NumberStyles.Float | NumberStyles.AllowThousands;
            if (double.TryParse(s.Trim(), styles, CultureInfo.CurrentCulture, out result)
                || double.TryParse(s.Trim(), styles, CultureInfo.InvariantCulture, out result))
                return result;
            return double.NaN;
        }

        /// <summary>
        /// int.MaxValue when the text is no whole number, as FromInt shows it back as "no value".
        /// </summary>
        public static int ToInt(this string s)
        {
            int result;
            if (s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out result))
                return result;
            return int.MaxValue;
        }

        public static Duration ToSeconds(this string s)
        {
            return Duration.FromSeconds(s.ToDouble());
        }

        /// <summary>
        /// Metres or feet; decimals, when given, rounds the value read (in the unit typed), and
        /// imperialDecimals, when given, takes its place for feet. More than 15 decimals
        /// (int.MaxValue) leaves the value as typed.
        /// </summary>
        public static Length ToMetersOrFeet(this string s, UnitSystem currentUnitSystem, int? decimals = null, int? imperialDecimals = null)
        {
            var value = RoundTo(s.ToDouble(), currentUnitSystem == UnitSystem.Metric ? decimals : imperialDecimals ?? decimals);
            return currentUnitSystem == UnitSystem.Metric ? Length.FromMeters(value) : Length.FromFeet(value);
        }

        /// <summary>
        /// Millimetres or inches, rounded as ToMetersOrFeet rounds.
        /// </summary>
        public static Length ToMillimetersOrInches(this string s, UnitSystem currentUnitSystem, int? decimals = null, int? imperialDecimals = null)
        {
            var value = RoundTo(s.ToDouble(), currentUnitSystem == UnitSystem.Metric ? decimals : imperialDecimals ?? decimals);
            return currentUnitSystem == UnitSystem.Metric ? Length.FromMillimeters(value) : Length.FromInches(value);
        }

        private static double RoundTo(double value, int? decimals)
        {
            if (decimals.HasValue && decimals.Value <= 15 && !double.IsNaN(value))
                return Math.Round(value, decimals.Value);
            return value;
        }

        public static Length ToMillimetersOrMils(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            return currentUnitSystem == UnitSystem.Metric ? Length.FromMillimeters(value) : Length.FromMils(value);
        }

        public static Length ToMKilometersOrMiles(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            return currentUnitSystem == UnitSystem.Metric ? Length.FromKilometers(value) : Length.FromMiles(value);
        }

        /// <summary>
        /// kN, or kips (per foot of wall, as FromKNewtonsOrKipsByMetersOrFeet shows them).
        /// </summary>
        public static Force ToKNewtonOrKipsByMetersOrFeet(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            if (currentUnitSystem == UnitSystem.Metric)
                return Force.FromKilonewtons(value);
            return Force.FromKilopoundsForce(value * Constants.MetersToFeetRatio);
        }

        public static Force ToKNewtonOrKips(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            return currentUnitSystem == UnitSystem.Metric ? Force.FromKilonewtons(value) : Force.FromKilopoundsForce(value);
        }

        /// <summary>
        /// kN/m², or lbf/ft² turned back to kN/m² (the inverse of FromKiloNewtonPerm2OrLbfrFt2).
        /// </summary>
        public static double ToKiloNewtonM2OrLbfFt2(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            return currentUnitSystem == UnitSystem.Metric ? value : value / 20.88543388;
        }

        /// <summary>
        /// kN/m³, or lbf/ft³ turned back to kN/m³ (the inverse of FromKiloNewtonM3OrLbfFt3).
        /// </summary>
        public static double ToKiloNewtonM3OrLbfFt3(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            return currentUnitSystem == UnitSystem.Metric ? value : value / 6.36588;
        }

        /// <summary>
        /// MN/m³, or kips/ft³ turned back to MN/m³ (the inverse of FromMegaNewtonM3OrKipsFt3).
        /// </summary>
        public static double ToMegaNewtonM3OrKipsFt3(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            return currentUnitSystem == UnitSystem.Metric ? value : value / 6.36588;
        }

        /// <summary>
        /// cm⁴/m, or in⁴/ft (the inverse of FromCentimeters4OrInches4ByMetersOrFeet).
        /// </summary>
        public static AreaMomentOfInertia ToCentimeters4OrInches4ByMetersOrFeet(this string s, UnitSystem currentUnitSystem)
        {
            var value = s.ToDouble();
            if (currentUnitSystem == UnitSystem.Metric)
                return AreaMomentOfInertia.FromCentimetersToTheFourth(value);
            return AreaMomentOfInertia.FromInchesToTheFourth(value * Constants.MetersToFeetRatio);
        }

        /// <summary>
        /// The translation of this key (LanguageProvider.Get).
        /// </summary>
        public static string Get(this string key)
        {
            return LanguageProvider.Get(key);
        }

        /// <summary>
        /// The error text of this key (LanguageProvider.GetError).
        /// </summary>
        public static string GetError(this string key)
        {
            return LanguageProvider.GetError(key);
        }

        /// <summary>
        /// True when the text holds a string.Format placeholder such as {0}.
        /// </summary>
        public static bool HasPlaceholder(this string s)
        {
            return s != null && Regex.IsMatch(s, @"\{\d+(,-?\d+)?(:[^}]*)?\}");
        }

        /// <summary>
        /// The enum member of this name (case ignored), or defaultValue when the text is null or
        /// names no member.
        /// </summary>
        public static T ToEnum<T>(this string s, T defaultValue) where T : struct
        {
            T result;
            if (s != null && Enum.TryParse(s.Trim(), true, out result) && Enum.IsDefined(typeof(T), result))
                return result;
            return defaultValue;
        }

        /// <summary>
        /// The enum member whose Description (or name, when it has none) is this text.
        /// </summary>
        /// <exception cref="ArgumentException">No member has this description.</exception>
        public static T GetValueFromDescription<T>(this string description)
        {
            foreach (Enum value in Enum.GetValues(typeof(T)))
            {
                if (value.GetDescription() == description)
                    return (T)(object)value;
            }
            throw new ArgumentException("No " + typeof(T).Name + " has the description " + description, "description");
        }

        /// <summary>
        /// A level shown as a depth has the opposite sign of its elevation: "-3.00" becomes "3.00"
        /// and "3.00" becomes "-3.00". Elevations, empty text and zero are left as they are.
        /// </summary>
        public static string ToStrDepth(this string value, ElevationDefinitionType definition = ElevationDefinitionType.Depth)
        {
            if (definition != ElevationDefinitionType.Depth || string.IsNullOrWhiteSpace(value))
                return value;
            var text = value.Trim();
            if (text.StartsWith("-"))
                return text.Substring(1);
            if (text.ToDouble() == 0)
                return text;
            return "-" + text;
        }
    }
}
