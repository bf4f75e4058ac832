using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class VolumeExtension
    {
        /// <summary>
        /// Section modulus per width of wall: cm³/m, or in³/ft (cubic inches divided by 3.28084).
        /// NaN passes through.
        /// </summary>
        public static double NumFromCentimeters3OrInches3ByMetersOrFeet(this Volume volume, UnitSystem currentUnitSystem)
        {
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return volume.CubicCentimeters;
            }
            return volume.CubicInches / Constants.MetersToFeetRatio;
        }

        /// <summary>
        /// Returns "" for NaN, else the value of NumFromCentimeters3OrInches3ByMetersOrFeet.
        /// </summary>
        public static string FromCentimeters3OrInches3ByMetersOrFeet(this Volume volume, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(volume.CubicCentimeters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return volume.CubicCentimeters.ToString(format);
            }
            return (volume.CubicInches / Constants.MetersToFeetRatio).ToString(imperialFormat);
        }
    }
}
