/*
 * Numeric helpers for interpolation, for moving a point along an angle in degrees, for
 * NaN-tolerant min and max, and for picking rounded axis maxima and tick spacing. All members are
 * static and keep no state.
 */
using System;
using Common.Extensions;
using UnitsNet;

namespace Common.Utils
{
    public static class Utils
    {
        // inf inf value
        // sup sup value
        // coef distance between inf and sup
        public static double LinearInterpolation(double inf, double sup, double coef)
        {
            // A coef of 0 returns inf and a coef of 1 returns sup; values outside 0..1
            // extrapolate.
            return inf + (sup - inf) * coef;
        }

        public static double LinearInterpolation(double ya, double yb, double xa, double xb, double x)
        {
            // Evaluates the line through (xa, ya) and (xb, yb) at x; for example, ya 0, yb 10, xa
            // 0, xb 2, x 1 gives 5. Equal xa and xb divide by zero.
            return (ya - yb) / (xa - xb) * x + (xa * yb - xb * ya) / (xa - xb);
        }

        /// <summary>
        /// The angle is in degrees measured from the Y axis: sine drives X and cosine drives Y, so
        /// angle 0 moves straight along Y and 90 moves along X.
        /// </summary>
        public static double RotateX(double x, double angle, double length)
        {
            return x + length * Math.Sin(angle.ToRadians());
        }

        public static double RotateY(double y, double angle, double length)
        {
            return y + length * Math.Cos(angle.ToRadians());
        }

        /// <summary>
        /// NaN loses to any number; two NaN inputs return NaN.
        /// </summary>
        public static double NoNaNMax(this double a, double b)
        {
            if (double.IsNaN(a))
            {
                return b;
            }
            if (double.IsNaN(b))
            {
                return a;
            }
            return Math.Max(a, b);
        }

        public static double NoNaNMax(this double? a, double? b)
        {
            // Null is treated like NaN.
            if (a == null || double.IsNaN(a.Value))
            {
                if (b == null || double.IsNaN(b.Value))
                {
                    return double.NaN;
                }
                return b.Value;
            }
            if (b == null || double.IsNaN(b.Value))
            {
                if (a == null || double.IsNaN(a.Value))
                {
                    return double.NaN;
                }
                return a.Value;
            }

            return Math.Max(a.Value, b.Value);
        }

        public static double NoNaNMin(this double a, double b)
        {
            if (double.IsNaN(a))
            {
                return b;
            }
            if (double.IsNaN(b))
            {
                return a;
            }
            return Math.Min(a, b);
        }
        public static double NoNaNMin(this double? a, double? b)
        {
            if (a == null || double.IsNaN(a.Value))
            {
                if (b == null || double.IsNaN(b.Value))
                {
                    return double.NaN;
                }
                return b.Value;
            }
            if (b == null || double.IsNaN(b.Value))
            {
                if (a == null || double.IsNaN(a.Value))
                {
                    return double.NaN;
                }
                return a.Value;
            }

            return Math.Min(a.Value, b.Value);
        }

        /// <summary>
        /// Rounds a value up to the next step of one tenth of its power of ten. For 37: index 1,
        /// newMax 37, alpha 3, read 7 is over 5, so the result is 40. For 32, read is 2 and the
        /// result is 33. Whole numbers from 1 to 9 just add 1.
        /// </summary>
        public static double GetNewMax(double max)
        {
            int index = (int)Math.Log10(max);
            if (index == 0 && max % 1 == 0)
            {
                return max + 1;
            }

            int newMax = (int)(max / Math.Pow(10, index - 1));
            int alpha = newMax / 10;
            int read = newMax % 10;
            if (read <= 5)
            {
                return alpha * Math.Pow(10, index) + (read + 1) * Math.Pow(10, index - 1);
            }
            else
            {
                return (alpha + 1) * Math.Pow(10, index);
            }
        }

        /// <summary>
        /// Rounds up to the next half or whole step instead: 32 returns half, which is 35; 35 stays
        /// 35 since it is not above half; 37 gives 40.
        /// </summary>
        public static double GetNewMax2(double max)
        {
            int index = (int)Math.Log10(max);
            if (index == 0 && max % 1 == 0)
            {
                return max + 1;
            }
            int newMax = (int)(max / Math.Pow(10, index - 1));
            int alpha = newMax / 10;
            double half = alpha * Math.Pow(10, index) + 5 * Math.Pow(10, index - 1);
            if (newMax % 10 < 5 || (newMax % 10 == 5 && max <= half))
            {
                return half;
            }
            return (alpha + 1) * Math.Pow(10, index);
        }

        /// <summary>
        /// Returns the tick spacing for an axis up to max. From 1 to just under 10 the spacing is
        /// 1. Otherwise, a leading digit under 4 gives 2 tenths of the power of ten, and any other
        /// digit gives 5 tenths; for example, 37 gives 2 and 70 gives 5.
        /// </summary>
        public static double GetThicks(double max)
        {
            int index = (int)Math.Log10(max);
            if (index == 0)
            {
                return 1;
            }
            var newMax = (int)(max / Math.Pow(10, index));
            if (newMax < 4)
            {
                return 2 * Math.Pow(10, index - 1);
            }
            return 5 * Math.Pow(10, index - 1);
        }
    }
}
