using System;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Validation.Donnees;

namespace KReaBusinessLibrary.Validation
{
    internal static class MathTools
    {
        internal static double CalcRatio(double n1, double n2)
        {
            double ratio = 0.0;
            if (n1 != n2)
            {
                // Relative gap |n1/n2 - 1|; equal values give 0. Example: 11 against 10 gives 0.1.
                // When n2 is zero, the gap is positive infinity whatever the sign of n1.
                ratio = n2 == 0.0 ? double.PositiveInfinity : Math.Abs((n1 / n2) - 1.0);
            }
            return ratio;
        }
    }
}
