/*
 * Stateless numeric helpers: straight-line interpolation rounded to four decimals, two interval
 * tests, and the resultant of a trapezoidal load.
 */
using System;

namespace Common.Calculation
{
    public static class CalculationTools
    {
        public static double GetInterpolatedValue(double z, double z1, double y1, double z2, double y2)
        {
            double a = (y2 - y1)/(z2 - z1);
            double b = y1 - a*z1;
            return Math.Round(a*z + b, 4);
        }

        public static bool IsInsideInterval(double Z, double Z1, double Z2)
        {
            // The product is zero or negative only when Z lies between the bounds in either order,
            // ends included; Z=2, Z1=3, Z2=1 gives -1, so true.
            return (Z1 - Z) * (Z2 - Z) <= 0;
        }

        public static bool IsInsideIntervalButNotAtTop(double Z, double Z1, double Z2)
        {
            return Z < Z1 && Z2 <= Z;
        }

        public static double GetResultantForceFromTrapezoidalDistribution(double zTop, double zBottom, double qTop, double qBottom)
        {
            return 0.5*(qTop + qBottom)*(zTop - zBottom);
        }

    }
}
