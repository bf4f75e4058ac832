/*
 * Formats a torque as text in kilonewton metres or kip-feet according to the unit system, each
 * with its own number format.
 */
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Common.Extensions
{
    public static class TorqueExtension
    {
        /// <summary>
        /// kNm, or kip·ft in imperial; NaN gives "".
        /// </summary>
        public static string FromKiloNewtonMeterOrKiloPoundForceFeet(this Torque torque, UnitSystem currentUnitSystem,
            string format = Constants.DoubleToStringFormat, string imperialFormat = Constants.ImperialDoubleToStringFormat)
        {
            if (double.IsNaN(torque.KilonewtonMeters)) return "";
            if (currentUnitSystem == UnitSystem.Metric)
            {
                return torque.KilonewtonMeters.ToString(format);
            }
            // Any unit system other than Metric falls through to here, giving kip·ft with
            // imperialFormat.
            return torque.KilopoundForceFeet.ToString(imperialFormat);
        }
    }
}
