using System;
using Common.Extensions;
using UnitsNet;

namespace Providers.Conversion
{
    /// <summary>
    /// Conversion items for all types with components
    /// </summary>
    /// <typeparam name="T">The type of wanted conversion item</typeparam>
    public class ConversionItem<T> : IConversionItem where T : struct, IComparable<T>
    {
        /// <summary>
        /// Initializes an new instance of the <see cref="ConversionItem{T}"/>-class.
        /// </summary>
        public ConversionItem(Func<string, Common.Enums.UnitSystem, T> toString, Func<T, Common.Enums.UnitSystem, string> fromString, Func<double, T> toSystem, Func<T, double> fromSystem)
        {
            // The first argument is stored in ToStringItem, the text parser, despite its parameter
            // name.
            this.ToStringItem = toString;
            this.FromString = fromString;
            this.FromSystem = fromSystem;
            this.ToSystem = toSystem;
        }

        /// <summary>
        /// Gets the <see cref="Func{T,TResult}"/> to convert an <see cref="String"/> into the specified value type.
        /// </summary>
        public Func<string, Common.Enums.UnitSystem, T> ToStringItem
        {
            get;
        }

        /// <summary>
        /// Gets the <see cref="Func{T,TResult}"/> to convert an number to the specified <see cref="String"/>-string.
        /// </summary>
        public Func<T, Common.Enums.UnitSystem, string> FromString
        {
            get;
        }

        /// <summary>
        /// Gets the <see cref="Func{T,TResult}"/> to convert an <see cref="Double"/> into the specified value type.
        /// </summary>
        public Func<double, T> ToSystem
        {
            get;
        }

        /// <summary>
        /// Gets the <see cref="Func{T,TResult}"/> to convert a type into thr <see cref="double"/> value type.
        /// </summary>
        public Func<T, double> FromSystem
        {
            get;
        }
    }

    /// <summary>
    /// The conversion item factory.
    /// </summary>
    public static class ConversionItemFactory
    {
        /// <summary>
        /// Gets a conversion item for a <see cref="Length"/> in meters or feet.
        /// </summary>
        /// <param name="format">The format of the <see cref="Length"/>.</param>
        public static ConversionItem<Length> GetConversionMeterOrFeet(string format = "F2")
        {
            // Text is read as meters or feet depending on the unit system, while the stored double
            // is always meters.
            return new ConversionItem<Length>((string x, Common.Enums.UnitSystem y) => x.ToMetersOrFeet(y), (Length x, Common.Enums.UnitSystem y) => x.FromMetersOrFeet(y, format), (double x) => Length.FromMeters(x), (Length x) => x.Meters);
        }

        public static ConversionItem<Length> GetConversionMilliMeterOrInch(string format = "F2")
        {
            // ToSystem reads the stored double as meters but FromSystem returns millimeters, so a
            // value that goes out and comes back changes by a factor of 1000.
            return new ConversionItem<Length>((string x, Common.Enums.UnitSystem y) => x.ToMillimetersOrInches(y), (Length x, Common.Enums.UnitSystem y) => x.FromMillimetersOrInches(y, format), (double x) => Length.FromMeters(x), (Length x) => x.Millimeters);
        }

        public static ConversionItem<double> GetConversionDouble(string format = "F2")
        {
            // The number passes through unchanged and the unit system is ignored, so only the
            // format affects the text.
            return new ConversionItem<double>((string x, Common.Enums.UnitSystem y) => x.ToDouble(), (double x, Common.Enums.UnitSystem y) => x.FromDouble(format), (double x) => x, (double x) => x);
        }

        public static ConversionItem<double> GetConversionKiloNewtonPerm2OrLbfrFt2(string format = "F2")
        {
            // The stored double is kept unchanged; any conversion to lbf/ft² takes place only in
            // the text helpers.
            return new ConversionItem<double>((string x, Common.Enums.UnitSystem y) => x.ToKiloNewtonM2OrLbfFt2(y), (double x, Common.Enums.UnitSystem y) => x.FromKiloNewtonPerm2OrLbfrFt2(y, format), (double x) => x, (double x) => x);
        }

        public static ConversionItem<double> GetConversionKiloNewtonPerm3OrLbfrFt3(string format = "F2")
        {
            return new ConversionItem<double>((string x, Common.Enums.UnitSystem y) => x.ToKiloNewtonM3OrLbfFt3(y), (double x, Common.Enums.UnitSystem y) => x.FromKiloNewtonM3OrLbfFt3(y, format), (double x) => x, (double x) => x);
        }

        public static ConversionItem<Force> GetConversionKNewtonMOrKipsFtPerMeter(string format = "F2")
        {
            // Text is read as force per meter or per foot, and the stored double is kilonewtons.
            return new ConversionItem<Force>((string x, Common.Enums.UnitSystem y) => x.ToKNewtonOrKipsByMetersOrFeet(y), (Force x, Common.Enums.UnitSystem y) => x.FromKNewtonsOrKipsByMetersOrFeet(y, format), (double x) => Force.FromKilonewtons(x), (Force x) => x.Kilonewtons);
        }
        
        public static ConversionItem<Force> GetConversionKNewtonOrKips(string format = "F2")
        {
            return new ConversionItem<Force>((string x, Common.Enums.UnitSystem y) => x.ToKNewtonOrKips(y), (Force x, Common.Enums.UnitSystem y) => x.FromKNewtonsOrKips(y, format), (double x) => Force.FromKilonewtons(x), (Force x) => x.Kilonewtons);
        }

        public static ConversionItem<Duration> GetConversionSeconds()
        {
            // Formatted with N0, so text shows whole seconds with group separators, for example
            // 1234.6 s becomes "1,235" in a culture that uses commas.
            return new ConversionItem<Duration>((string x, Common.Enums.UnitSystem y) => x.ToSeconds(), (Duration x, Common.Enums.UnitSystem y) => DurationExtension.FromSeconds(x, "N0"), (double x) => Duration.FromSeconds(x), (Duration x) => x.Seconds);
        }
    }
}
