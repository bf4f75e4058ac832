/*
 * Formats a pressure for display in the chosen unit system, as megapascals for metric and as
 * kilopounds per square inch otherwise. A NaN pressure gives empty text instead.
 */
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class PressureExtension
    {
        /// <summary>
        /// MPa, or ksi in imperial; NaN gives "".
        /// </summary>
        public static string FromMegaPascalOrKsi(this Pressure pressure, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            // This check comes before the unit branch, so a NaN pressure gives empty text in both
            // unit systems.
            if (double.IsNaN(pressure.Megapascals)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return pressure.Megapascals.ToString(format);
            }
            // Any unit system other than Metric falls through to this line and is shown in ksi
            // with the imperial format.
            return pressure.KilopoundsForcePerSquareInch.ToString(imperialFormat);
        }
    }
}
