/*
 * Looks up a reduction factor rho_p from a four-by-four table indexed by w and b_{T,min}/(b_T -
 * b_{T,min}). GetRhoP first handles values outside the table, then tries an exact key match, and
 * otherwise interpolates between the surrounding grid points. WaterPressureReductionFactor serves
 * as the (w, ratio) key of the RhoPValues table, which is why it defines its own equality and
 * hash.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Extensions;
using Common.Utils;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    /// <summary>
    /// Water pressure reduction factor
    /// </summary>
    public class WaterPressureReductionFactor : IEquatable<WaterPressureReductionFactor>
    {
        /// <summary>
        /// Creates water pressure reduction factor
        /// </summary>
        /// <param name="w">w</param>
        /// <param name="bTMinEpsilon">b_{T,min}/(b_T - b_{T,min})</param>
        public WaterPressureReductionFactor(double w, double bTMinEpsilon)
        {
            W = w;
            BTMinEpsilon = bTMinEpsilon;
        }

        /// <summary>
        /// W
        /// </summary>
        public double W { get; }
        /// <summary>
        /// b_{T,min}/(b_T - b_{T,min})
        /// </summary>
        public double BTMinEpsilon { get; }

        /// <summary>
        /// Get rho p
        /// </summary>
        /// <param name="w">w</param>
        /// <param name="bTMinEpsilon">b_{T,min}/(b_T - b_{T,min})</param>
        public static double GetRhoP(double w, double bTMinEpsilon)
        {
            // A NaN input, w at or below 5, or a ratio below 20 yields no reduction (1.0). This
            // check runs before the others, so w = 3 with a ratio of 60 still returns 1.0.
            if (w.IsNan() || bTMinEpsilon.IsNan() || w <= 5.0 || bTMinEpsilon < 20.0)
            {
                return 1.0;
            }
            // Past this point w > 5 and the ratio is at least 20, so a ratio above 50 gives 0 and
            // w above 20 gives NaN. After these checks, w lies in (5, 20] and the ratio lies in
            // [20, 50], which keeps every corner key below inside the table.
            if (bTMinEpsilon > 50.0)
            {
                return 0;
            }
            if (w > 20.0)
            {
                return double.NaN;
            }

            var waterPressureReductionFactor = new WaterPressureReductionFactor(w, bTMinEpsilon);
            double result;
            // An exact grid point such as (10, 40) is returned directly as 0.95.
            if (RhoPValues.TryGetValue(waterPressureReductionFactor, out result))
            {
                return result;
            }

            // For w = 12 and ratio 35, the brackets are (10, 15) and (30, 40), and the corners
            // read are x11 = 0.97, x12 = 0.95, x21 = 0.96 and x22 = 0.92.
            var wPair = FindSurroundingsW(w);
            var bTMinEpsilonPair = FindSurroundingsBTMinEpsilon(bTMinEpsilon);
            double x11 = RhoPValues[new WaterPressureReductionFactor(wPair.First, bTMinEpsilonPair.First)];
            double x12 = RhoPValues[new WaterPressureReductionFactor(wPair.First, bTMinEpsilonPair.Second)];
            double x21 = RhoPValues[new WaterPressureReductionFactor(wPair.Second, bTMinEpsilonPair.First)];
            double x22 = RhoPValues[new WaterPressureReductionFactor(wPair.Second, bTMinEpsilonPair.Second)];

            // When w is a multiple of 5, both w bounds are the same, so x21 equals x11 and only
            // the ratio direction is interpolated.
            if (wPair.First == wPair.Second)
            {
                return Utils.LinearInterpolation(x11, x12, bTMinEpsilonPair.First, bTMinEpsilonPair.Second, bTMinEpsilon);
            }

            if (bTMinEpsilonPair.First == bTMinEpsilonPair.Second)
            {
                return Utils.LinearInterpolation(x11, x21, wPair.First, wPair.Second, w);
            }

            // Bilinear case: interpolate across the ratio at each bracketing w, then interpolate
            // those two results across w.
            var firstStep = Utils.LinearInterpolation(x11, x12, bTMinEpsilonPair.First, bTMinEpsilonPair.Second, bTMinEpsilon);
            var secondStep = Utils.LinearInterpolation(x21, x22, bTMinEpsilonPair.First, bTMinEpsilonPair.Second, bTMinEpsilon);
            result = Utils.LinearInterpolation(firstStep, secondStep, wPair.First, wPair.Second, w);
            return result;
        }


        /// <summary>
        /// Returns w itself twice when it is a multiple of 5, otherwise the multiples of 5 just
        /// below and above it. The int cast truncates, so 12.5 gives (10, 15).
        /// </summary>
        private static Pair<double, double> FindSurroundingsW(double w)
        {
            if (w % 5 == 0)
            {
                return new Pair<double, double>(w, w);
            }

            return new Pair<double, double>((int)w / 5 * 5, ((int)w / 5 * 5) + 5);
        }

        /// <summary>
        /// This is the same bracketing on a grid step of 10. For example, 45.5 gives (40, 50) and
        /// 50 gives (50, 50).
        /// </summary>
        private static Pair<double, double> FindSurroundingsBTMinEpsilon(double bTMinEpsilon)
        {
            if (bTMinEpsilon % 10 == 0)
            {
                return new Pair<double, double>(bTMinEpsilon, bTMinEpsilon);
            }

            return new Pair<double, double>((int)bTMinEpsilon / 10 * 10, ((int)bTMinEpsilon / 10 + 1) * 10);
        }
        /// <summary>
        /// Table rho_p values
        /// </summary>
        public static readonly Dictionary<WaterPressureReductionFactor, double> RhoPValues = new Dictionary<WaterPressureReductionFactor, double>()
        {
            {new WaterPressureReductionFactor(5, 20), 1.0},
            {new WaterPressureReductionFactor(5, 30), 1.0},
            {new WaterPressureReductionFactor(5, 40), 1.0},
            {new WaterPressureReductionFactor(5, 50), 1.0},
            {new WaterPressureReductionFactor(10, 20), 0.99},
            {new WaterPressureReductionFactor(10, 30), 0.97},
            {new WaterPressureReductionFactor(10, 40), 0.95},
            {new WaterPressureReductionFactor(10, 50), 0.87},
            {new WaterPressureReductionFactor(15, 20), 0.98},
            {new WaterPressureReductionFactor(15, 30), 0.96},
            {new WaterPressureReductionFactor(15, 40), 0.92},
            {new WaterPressureReductionFactor(15, 50), 0.76},
            {new WaterPressureReductionFactor(20, 20), 0.98},
            {new WaterPressureReductionFactor(20, 30), 0.94},
            {new WaterPressureReductionFactor(20, 40), 0.88},
            {new WaterPressureReductionFactor(20, 50), 0.60}
        };
#region Equals
        /// <summary>
        /// Two keys are equal when both components differ by less than Constants.Epsilon.
        /// </summary>
        public bool Equals(WaterPressureReductionFactor other)
        {
            if (other == null)
            {
                return false;
            }

            if (Math.Abs(other.W - W) < Constants.Epsilon && Math.Abs(BTMinEpsilon - other.BTMinEpsilon) < Constants.Epsilon)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both components are mixed into one hash so that RhoPValues lookups depend on w and the
        /// ratio.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hash = 1873387251;
                hash = hash * -1521134295 + W.GetHashCode();
                return hash * -1521134295 + BTMinEpsilon.GetHashCode();
            }
        }

        public override bool Equals(object obj)
        {
            WaterPressureReductionFactor waterPressureReductionFactor = obj as WaterPressureReductionFactor;
            if (waterPressureReductionFactor == null)
            {
                return false;
            }

            return Equals(waterPressureReductionFactor);
        }

        public static bool operator !=(WaterPressureReductionFactor obj1, WaterPressureReductionFactor obj2)
        {
            return !(obj1 == obj2);
        }

        public static bool operator ==(WaterPressureReductionFactor obj1, WaterPressureReductionFactor obj2)
        {
            // Casting to object compares references directly, because comparing obj1 == null
            // without the cast would call this operator again and recurse.
            if ((object)obj1 == null)
            {
                return (object)obj2 == null;
            }

            return obj1.Equals(obj2);
        }
#endregion
    }
}
